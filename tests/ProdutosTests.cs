/*
 * Tests for the back-office product routes (api/Produtos, ProdDic, ProdutosSeriais,
 * ProdutosImagens and AcaoDado). They are called without a token and checked with raw SQL on the
 * "_movh" base. Produto builds one product body, Cad posts a list of them as new items (tipo 0),
 * and Novos also asserts success and returns the new ids. Every test of the class works in the
 * same movh base, so each test uses its own product codes and compares only the ids it created.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class ProdutosTests : IClassFixture<App>
    {
        readonly App app;
        public ProdutosTests(App app) { this.app = app; }

        /// <summary>
        /// Runs SQL on the "_movh" base and trims the output. Multi-column results come back
        /// tab-separated.
        /// </summary>
        string Movh(string sql) => App.Sql(app.Id + "_movh", sql).Trim();

        // A product as the back office posts it: base, ICMS and stock rows, NCM 94036000 (13.45% in
        // the shipped IBPT table), in a payment category registered through api/ProdDic.
        JObject Produto(string codigo, decimal estoque, decimal custo = 0)
        {
            // The payment category is registered only while the table is empty. Every product then
            // uses the lowest category id.
            if (Movh("SELECT COUNT(*) FROM CategoriaPagamento") == "0")
                app.Post("api/ProdDic/CadListaCategoriaPagamento", new[] { new { tipo = 0, objeto = new { Descricao = "Varejo" } } });
            // Returned as a JObject, so that tests can change or null fields before posting. Names
            // are PascalCase, as the back office sends them.
            return JObject.FromObject(new
            {
                IdTipoProduto = 1, CodigoSituacaoTributariaEcf = "T1", ValorVenda = 10m, ValorCusto = custo,
                IdCategoriasPagamento = int.Parse(Movh("SELECT MIN(IdCategoriasPagamento) FROM CategoriaPagamento")),
                IdProdutosBaseNavigation = new { Codigo = codigo, Descricao = "Mesa " + codigo, Iat = "A", Ippt = "P", CodigoUnidade = "UN", UnidadeEstoque = "UN", CodigoUnidadeTributada = "UN", CodigoNcm = "94036000" },
                ProdutosIcms = new { CodigoSituacaoTributariaIcms = "00", Aliquota = 18m },
                ProdutosEstoque = new { Estoque = estoque }
            });
        }

        /// <summary>
        /// Each product goes in as { tipo = 0, objeto }. tipo 1 is used further down to update an
        /// existing product.
        /// </summary>
        JToken Cad(params JObject[] produtos) => app.Post("api/Produtos/CadLista", produtos.Select(p => new { tipo = 0, objeto = p }));

        int[] Novos(params JObject[] produtos)
        {
            var res = Cad(produtos);
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            // listaItens returns the saved products in the order they were posted, so ids[0]
            // belongs to the first argument.
            return res["listaItens"].Select(p => (int)p["idProdutos"]).ToArray();
        }

        [Fact]
        public void Dois_produtos_cadastrados_sao_achados_e_o_codigo_repetido_recusado()
        {
            var ids = Novos(Produto("1", 5), Produto("2", 2));
            // The ICMS and stock rows share their id with the product (IdProdutosIcms and
            // IdProdutosEstoque equal IdProdutos). The stock prints with 30 decimal places.
            Assert.Equal("1\t00\t5.000000000000000000000000000000", Movh($"SELECT b.Codigo, i.CodigoSituacaoTributariaIcms, e.Estoque FROM Produtos p JOIN ProdutosBase b ON b.IdProdutosBase = p.IdProdutosBase JOIN ProdutosICMS i ON i.IdProdutosIcms = p.IdProdutos JOIN ProdutosEstoque e ON e.IdProdutosEstoque = p.IdProdutos WHERE p.IdProdutos = {ids[0]}"));

            var prod = app.Post("api/Produtos/GetProdutosById", new { valor = ids[1].ToString() })["objeto"];
            Assert.Equal("2", (string)prod["idProdutosBaseNavigation"]["codigo"]);
            Assert.Equal(2m, (decimal)prod["produtosEstoque"]["estoque"]);
            Assert.Equal(ids[0], (int)app.Post("api/Produtos/GetProdutosByCodigo", new { valor = "1" })["listaItens"].Single()["idProdutos"]);
            foreach (var rota in new[] { "GetByFiltro", "GetProdutosByFiltroAutoComplete" })
            {
                // valor in the query string matches the "Mesa ..." descriptions. Only this test's
                // ids are kept, since the base holds other products.
                var lista = app.Post($"api/Produtos/{rota}?valor=mesa", new { take = 50 });
                Assert.Equal(ids.OrderBy(i => i), lista["listaItens"].Select(p => (int)p["idProdutos"]).Where(ids.Contains).OrderBy(i => i));
            }
            // With codes "1" and "2" in use, the next code offered is 3.
            Assert.Equal(3, (int)app.Get("api/Produtos/GetProximoCodigoProduto")["listaItens"][0]["codigo"]);
            // With a synced company the codes in use are still passed over; one with no connection answers an error.
            Movh("INSERT INTO EmpresaSinc (Descricao, StringConexao) VALUES ('Filial', 'Server=filial')");
            // A synced company with a connection string still yields 3. An empty connection string
            // makes the same call return comErros, and the row is removed afterwards so that other
            // calls are not affected.
            Assert.Equal(3, (int)app.Get("api/Produtos/GetProximoCodigoProduto")["listaItens"][0]["codigo"]);
            Movh("UPDATE EmpresaSinc SET StringConexao = ''");
            Assert.True((bool)app.Get("api/Produtos/GetProximoCodigoProduto")["comErros"]);
            Movh("DELETE FROM EmpresaSinc");

            var dup = Cad(Produto("2", 1));
            Assert.True((bool)dup["comErros"]);
            // A repeated code is refused, and the count below shows no second row was written.
            Assert.StartsWith("Codigo do produto já existente", (string)dup["erros"]);
            Assert.Equal("1", Movh("SELECT COUNT(*) FROM ProdutosBase WHERE Codigo = '2'"));
        }

        [Fact]
        public void Estoque_sobe_e_desce_com_historico_e_recusa_quantidade_ou_id_invalidos()
        {
            var id = Novos(Produto("E1", 5))[0];
            Assert.False((bool)app.Get($"api/Produtos/GetAtualizaEstoque?idProduto={id}&incrementa=true&quantidade=3&motivo=compra")["comErros"]);
            Assert.False((bool)app.Get($"api/Produtos/GetAtualizaEstoque?idProduto={id}&incrementa=false&quantidade=1&motivo=quebra")["comErros"]);
            // 5 + 3 - 1 = 7 after one increment and one decrement.
            Assert.Equal(7m, (decimal)app.Post("api/Produtos/GetProdutosById", new { valor = id.ToString() })["objeto"]["produtosEstoque"]["estoque"]);

            var hist = app.Post($"api/Produtos/GetProdutosHistMudancaByIdProdBusca?idProd={id}&tipo=10", new { take = 10 })["listaItens"];
            // The history comes newest first. Each entry is a header line, then the reason, then
            // stock before and after: compra 5→8, quebra 8→7.
            Assert.Equal(new[] { "ABATE MANUAL DE ESTOQUE:\nquebra|8|7", "INCREMENTO MANUAL DE ESTOQUE:\ncompra|5|8" },
                hist.Select(h => $"{h["descricao"]}|{(decimal)h["estoqueAntes"]:0}|{(decimal)h["estoque"]:0}"));

            // A quantity of zero is refused, and so is an unknown product id on the next line.
            Assert.Equal("Informe uma quantidade positiva", (string)app.Get($"api/Produtos/GetAtualizaEstoque?idProduto={id}&incrementa=true&quantidade=0")["erros"]);
            Assert.Equal("ID de produto não localizado", (string)app.Get("api/Produtos/GetAtualizaEstoque?idProduto=999999&incrementa=true&quantidade=1")["erros"]);
        }

        [Fact]
        public void Alterar_preco_grava_historico_e_imposto_IBPT()
        {
            var id = Novos(Produto("A1", 1))[0];
            var prod = (JObject)app.Post("api/Produtos/GetProdutosById", new { valor = id.ToString() })["objeto"];
            prod["valorVenda"] = 12.5m;
            // The product read back is edited and posted with tipo 1, as an update.
            var res = app.Post("api/Produtos/CadLista", new[] { new { tipo = 1, objeto = prod } });
            Assert.False((bool)res["comErros"], (string)res["erros"]);

            // The price moves from 10 to 12.50 and the old price is kept in ValorVendaAnterior.
            // ImpostoIbpt holds the NCM's rate of 13.45, not an amount.
            Assert.Equal("12.50\t10.00\t13.45", Movh($"SELECT ROUND(ValorVenda, 2), ROUND(ValorVendaAnterior, 2), ROUND(ImpostoIbpt, 2) FROM Produtos WHERE IdProdutos = {id}"));
            var hist = app.Post($"api/Produtos/GetProdutosHistMudancaByIdProdBusca?idProd={id}", new { take = 10 })["listaItens"].Single();
            Assert.Equal("Modificação produto", (string)hist["descricao"]);
            Assert.Equal(12.5m, (decimal)hist["valorVenda"]);
        }

        [Fact]
        public void Fornecedor_repetido_e_produto_incompleto_recusados_e_nota_leva_ao_produto()
        {
            // A person and supplier with the fixed id 9001 are inserted straight into the base for
            // the supplier checks.
            Movh("INSERT INTO Pessoa (idPessoa, nome) VALUES (9001, 'Madeireira'); INSERT INTO Fornecedores (IdFornecedores) VALUES (9001)");
            JObject DoFornecedor(string codigo)
            {
                var p = Produto(codigo, 0);
                var b = (JObject)p["IdProdutosBaseNavigation"];
                // Ippt "T" here goes with a supplier and that supplier's product code. A second
                // product may not reuse "M-77" for the same supplier.
                b["Ippt"] = "T"; b["IdFornecedores"] = 9001; b["CodigoFornecedor"] = "M-77"; b["DescricaoFornecedor"] = "Mesa rústica";
                return p;
            }
            var id = Novos(DoFornecedor("F1"))[0];
            var dup = Cad(DoFornecedor("F2"));
            Assert.StartsWith("Codigo de produto do fornecedor já cadastrado para este fornecedor", (string)dup["erros"]);

            // An invoice of that supplier whose item carries the supplier's code leads to the product.
            Movh("INSERT INTO Nfe (IdNfe, Serie, Numero, IdStatusNfe, IdPessoaEmitente) VALUES (9001, 1, 1, 1, 9001); INSERT INTO ItensNfe (IdNfe, OrigemCadastro, CodigoProduto, IdFornecedorProd) VALUES (9001, 0, 'M-77', 9001), (9001, 0, 'outro', 9001)");
            foreach (var rota in new[] { "GetListaProdutosByNFe?listaNFe=9001", "GetListaProdutos?listaOrigem=1;1&listaIdsNFE=9001" })
                Assert.Equal(id, (int)app.Post("api/Produtos/" + rota, new { take = 10 })["listaItens"].Single()["idProdutos"]);
            // Product and supplier codes asked together, after an empty entry, each by its own origin.
            var outro = Novos(Produto("F4", 0))[0];
            // listaProdutos and listaOrigem are split on ';' and paired by position. The empty
            // entry pairs with 1, "F4" with 0 (own code), and "M-77" with 1 (supplier code). Both
            // products must be found.
            var ambos = app.Post("api/Produtos/GetListaProdutos?listaProdutos=;F4;M-77&listaOrigem=1;0;1", new { take = 10 })["listaItens"];
            Assert.Equal(new[] { id, outro }.OrderBy(i => i), ambos.Select(p => (int)p["idProdutos"]).OrderBy(i => i));

            var vazio = Produto("F3", 0);
            // Type 0, no ECF situation, and Ippt "T" with no supplier each add one message. All
            // three must appear in a single error text.
            vazio["IdTipoProduto"] = 0; vazio["CodigoSituacaoTributariaEcf"] = null;
            ((JObject)vazio["IdProdutosBaseNavigation"])["Ippt"] = "T";
            var erros = (string)Cad(vazio)["erros"];
            foreach (var msg in new[] { "Tipo do Produto é obrigatório", "Selecione a situação tributária para o ECF", "Informe o Fornecedor" })
                Assert.Contains(msg, erros);
        }

        [Fact]
        public void Filtros_sem_venda_em_3_e_6_meses_e_com_imagem()
        {
            var novos = Cad(Produto("Q1", 1), Produto("Q2", 1), Produto("Q3", 1))["listaItens"];
            var ids = novos.Select(p => (int)p["idProdutos"]).ToArray();
            // Q1 sold four months ago, Q2 yesterday; Q3 never sold, with a picture.
            Movh("INSERT INTO CupomFiscalVenda (IdCupomFiscalVenda, DataInicioEmissao, Desconto, Acrescimo, ValorTotalLiquido, IdSituacoesItens) VALUES (9201, NOW() - INTERVAL 4 MONTH, 0, 0, 0, 1), (9202, NOW() - INTERVAL 1 DAY, 0, 0, 0, 1);"
                + $"INSERT INTO ItensCupomFiscal (IdCupomFiscalVenda, IdProdutos, IdSituacoesItens) VALUES (9201, {ids[0]}, 1), (9202, {ids[1]}, 1); INSERT INTO ProdutosImagens (IdProdutosBase, Padrao) VALUES ({novos[2]["idProdutosBase"]}, 1)");
            // Filter 28 (no sale in 3 months) finds Q1 and Q3. Filter 29 (no sale in 6 months)
            // finds only Q3, since Q1 sold four months ago. Filter 30 finds Q3, the product with a
            // picture.
            foreach (var (filtro, achados) in new[] { (28, new[] { ids[0], ids[2] }), (29, new[] { ids[2] }), (30, new[] { ids[2] }) })
                Assert.Equal(achados, app.Post($"api/Produtos/GetByFiltro?valor=mesa%20q&idFiltros={filtro}", new { take = 50 })["listaItens"].Select(p => (int)p["idProdutos"]).OrderBy(i => i));
        }

        [Fact]
        public void Serial_e_imagem_voltam_pelas_suas_rotas()
        {
            var res = Cad(Produto("S1", 1));
            var id = (int)res["listaItens"][0]["idProdutos"];
            var idBase = (int)res["listaItens"][0]["idProdutosBase"];

            JToken Serial() => app.Post("api/ProdutosSeriais/CadLista", new[] { new { tipo = 0, objeto = new { IdProdutos = id, Serial = "SN-" + app.Id, Disponivel = true } } });
            var ser = Serial();
            Assert.False((bool)ser["comErros"], (string)ser["erros"]);
            ser = Serial();
            // The same serial for the same product is refused as a validation error, with this
            // message.
            Assert.Equal((true, "PRODUTO JÁ TEM ESTE SERIAL CADASTRADO"), ((bool)ser["errosValidacao"], (string)ser["erros"]));
            var porProduto = app.Post("api/ProdutosSeriais/GetProdutosSeriaisByIdProduto", new { valor = id.ToString(), take = 10 })["listaItens"].Single();
            Assert.Equal("SN-" + app.Id, (string)porProduto["serial"]);
            // The generated EAN has 13 digits and starts with 2.
            Assert.Matches("^2[0-9]{12}$", (string)porProduto["eansistema"]);
            // The search text is app.Id, which is part of the serial "SN-"+app.Id.
            var busca = app.Post($"api/ProdutosSeriais/GetProdutosSeriaisByBusca?texto={app.Id}&disponivel=true", new { take = 10 })["listaItens"].Single();
            Assert.Equal(id, (int)busca["idProdutos"]);

            var img = app.Post("api/ProdutosImagens/CadLista", new[] { new { tipo = 0, objeto = new { IdProdutosBase = idBase, Padrao = true } } });
            Assert.False((bool)img["comErros"], (string)img["erros"]);
            foreach (var rota in new[] { "GetProdutosImagensById", "GetProdutosImagensByIdPadrao" })
                Assert.Equal(idBase, (int)app.Post("api/ProdutosImagens/" + rota, new { valor = idBase.ToString(), take = 10 })["listaItens"].Single()["idProdutosBase"]);
        }

        [Fact]
        public void AcaoDado_mescla_exclui_produto_e_pessoa_e_recusa_linha_invalida()
        {
            var ids = Novos(Produto("M1", 5), Produto("M2", 3, custo: 4), Produto("M3", 1));
            JToken Acao(int tipo, string conteudo) => app.Post("api/AcaoDado/CadLista", new[] { new { tipo = 0, objeto = new { tipo, conteudo } } });

            // Action 3 takes "source;target" lines and merges M2 into M1. M1 then has stock 5+3=8
            // and takes M2's cost of 4, and its IBPT rate stays 13.45.
            Assert.False((bool)Acao(3, $"{ids[1]};{ids[0]}\n")["comErros"]);
            Assert.Equal("8.00\t4.00\t13.45", Movh($"SELECT ROUND(e.Estoque, 2), ROUND(p.ValorCusto, 2), ROUND(p.ImpostoIbpt, 2) FROM Produtos p JOIN ProdutosEstoque e ON e.IdProdutosEstoque = p.IdProdutos WHERE p.IdProdutos = {ids[0]}"));
            // The source M2 is left in situation 500, with "M2 => M1" as its alternative
            // description and zero stock.
            Assert.Equal("500\tM2 => M1\t0.00", Movh($"SELECT p.IdSituacoesProduto, p.DescricaoAlternativa, ROUND(e.Estoque, 2) FROM Produtos p JOIN ProdutosEstoque e ON e.IdProdutosEstoque = p.IdProdutos WHERE p.IdProdutos = {ids[1]}"));
            Assert.Equal("MESCLAGEM DE PRODUTO ORIGEM: M2", Movh($"SELECT Descricao FROM ProdutosHistMudanca WHERE IdProdutos = {ids[0]}"));

            // This stock change creates a history row, so the deletion below is shown to remove
            // history as well.
            app.Get($"api/Produtos/GetAtualizaEstoque?idProduto={ids[2]}&incrementa=true&quantidade=1");
            // Action 1 deletes the product by id. The base, stock, ICMS and history rows all go,
            // as the counts of zero show.
            Assert.False((bool)Acao(1, ids[2].ToString())["comErros"]);
            Assert.Equal(JTokenType.Null, app.Post("api/Produtos/GetProdutosById", new { valor = ids[2].ToString() })["objeto"].Type);
            Assert.Equal("0\t0\t0\t0", Movh($"SELECT (SELECT COUNT(*) FROM ProdutosBase WHERE Codigo = 'M3'), (SELECT COUNT(*) FROM ProdutosEstoque WHERE IdProdutosEstoque = {ids[2]}), (SELECT COUNT(*) FROM ProdutosICMS WHERE IdProdutosIcms = {ids[2]}), (SELECT COUNT(*) FROM ProdutosHistMudanca WHERE IdProdutos = {ids[2]})"));

            Movh("INSERT INTO Pessoa (idPessoa, nome) VALUES (9101, 'Fornecedor antigo'); INSERT INTO Fornecedores (IdFornecedores) VALUES (9101)");
            // Action 2 removes the person 9101 together with its supplier row.
            Assert.False((bool)Acao(2, "9101")["comErros"]);
            Assert.Equal("0\t0", Movh("SELECT (SELECT COUNT(*) FROM Pessoa WHERE idPessoa = 9101), (SELECT COUNT(*) FROM Fornecedores WHERE IdFornecedores = 9101)"));

            // A merge line without ';' is refused.
            Assert.True((bool)Acao(3, "sem ponto e virgula")["comErros"]);
        }
    }
}
