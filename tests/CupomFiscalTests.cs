/*
 * Tests GetCupomFiscalVendaByCaixa on receipts seeded into Id_movh. tipoBusca, valor and idECF
 * travel in the query string, and take, skip, sort and filter choices travel in the body. The
 * constructor seeds the rows, Caixa and Busca call the route and assert that there is no error,
 * and Ids and Total read the answer. Each expected id set follows from the seeded columns:
 * register, seller, client, status, ChaveNfe, reference and malote.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class CupomFiscalTests : IClassFixture<App>
    {
        readonly App app;
        readonly string token;

        /// <summary>
        /// xUnit builds this class anew for each test, so the seed runs each time. INSERT IGNORE
        /// keeps the first copy of each row instead of failing on duplicate keys.
        /// </summary>
        public CupomFiscalTests(App app)
        {
            this.app = app;
            // A token no professional has picks the default tenant base.
            token = "cupom" + app.Id;
            // Registers 1 and 2 (3 has none); receipt 5 is status 200 with a note, a reference and
            // its own payment; 6 is in a malote and 7 in another status, so neither is open.
            App.Sql(app.Id + "_movh", @"
INSERT IGNORE INTO SituacoesItens (IdSituacoesItens, Descricao, CorFonte) VALUES (1, 'Aberta', 'Black'), (3, 'Cancelada', 'Red'), (200, 'Pendente', 'Blue');
INSERT IGNORE INTO Pessoa (idPessoa, nome) VALUES (901, 'Vendedor Um'), (902, 'Vendedor Dois'), (903, 'Cliente Um'), (904, 'Cliente Dois');
INSERT IGNORE INTO Funcionarios (IdFuncionarios, Vendedor) VALUES (901, 1), (902, 1);
INSERT IGNORE INTO Ecf (IdEcf) VALUES (1), (2), (3);
INSERT IGNORE INTO FormaPagamento (IdFormaPagamento, Descricao, Ativo) VALUES (1, 'Dinheiro', 1), (2, 'Cartao', 1);
INSERT IGNORE INTO CupomFiscalVenda (IdCupomFiscalVenda, DataInicioEmissao, Desconto, Acrescimo, ValorTotalLiquido, IdClientes, IdEcf, IdVendedor, IdSituacoesItens, ChaveNfe, NomeReferenciaPreVenda, IdMaloteCuponsFiscais) VALUES
 (1, '2024-01-01 10:00', 1, 0, 10, 903, 1, 901, 1, '', NULL, NULL),
 (2, '2024-01-02 10:00', 0, 2, 20, 904, 1, 902, 1, '0', NULL, NULL),
 (3, '2024-01-03 10:00', 0, 0, 30, 903, 1, NULL, 1, '', '', NULL),
 (4, '2024-01-04 10:00', 0, 0, 40, 903, 2, 901, 1, '', NULL, NULL),
 (5, '2024-01-05 10:00', 0, 0, 50, 904, 1, 902, 200, '2824', 'Mesa 5', NULL),
 (6, '2024-01-06 10:00', 0, 0, 60, 903, 1, 901, 1, '', NULL, 7),
 (7, '2024-01-07 10:00', 0, 0, 70, 903, 1, 901, 3, '', NULL, NULL);
INSERT IGNORE INTO ItensCupomFiscal (IdItensCupomFiscal, IdCupomFiscalVenda, IdProdutos, IdSituacoesItens) VALUES (1, 1, 1, 1), (2, 2, 1, 1), (3, 3, 1, 1), (4, 4, 1, 1), (5, 5, 1, 1);
INSERT IGNORE INTO PagamentosCupomFiscal (IdPagamentosCupomFiscal, IdCupomFiscalVenda, IdFormaPagamento) VALUES (1, 1, 1), (2, 2, 1), (3, 3, 1), (4, 4, 1), (5, 5, 2);");
        }

        /// <summary>
        /// A plain listing of a register (tipoBusca 0, empty valor). Each (chave, escolha) pair is
        /// one filter choice.
        /// </summary>
        JToken Caixa(int idECF, params (int chave, int escolha)[] filtrar) => Busca(0, "", idECF, new { take = 20, filtrar = filtrar.Select(f => new { f.chave, f.escolha }) });

        JToken Busca(int tipoBusca, string valor, int idECF, object queryDado)
        {
            var res = app.Post("api/mob/CupomFiscalVendaMob/GetCupomFiscalVendaByCaixa?tipoBusca=" + tipoBusca + "&valor=" + valor + "&idECF=" + idECF, queryDado, token);
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            return res;
        }

        /// <summary>
        /// Sorted, so that the route's own order doesn't matter.
        /// </summary>
        static int[] Ids(JToken res) => res["listaItens"].Select(t => (int)t["id"]).OrderBy(i => i).ToArray();

        /// <summary>
        /// totais is a list of {chave, total}; First throws when the key is absent.
        /// </summary>
        static decimal Total(JToken res, string chave) => (decimal)res["totais"].First(t => (string)t["chave"] == chave)["total"];

        [Fact]
        public void Register_answers_its_open_receipts_with_totals_of_status_1()
        {
            // Open receipts of register 1: receipt 4 is on register 2, 6 is in a malote and 7 has
            // status 3.
            var res = Caixa(1);
            Assert.Equal(new[] { 1, 2, 3, 5 }, Ids(res));
            var um = res["listaItens"].First(t => (int)t["id"] == 1);
            Assert.Equal(("Vendedor Um", "Cliente Um", "Aberta"), ((string)um["vendedor"], (string)um["cliente"], (string)um["situacao"]));
            // Only status 1 counts: Total 60 = 10 + 20 + 30, leaving out receipt 5's 50. Desconto
            // 1 comes from receipt 1 and Acrescimo 2 from receipt 2. That gives 3 comandas, and 60
            // / 3 = 20 is the ticket.
            Assert.Equal((60m, 1m, 2m, 3m, 20m), (Total(res, "Total"), Total(res, "Desconto"), Total(res, "Acrescimo"), Total(res, "Comandas"), Total(res, "Ticket Médio")));
            // Key 1 lists sellers. The positive ids are the two sellers of register 1; receipt 3
            // has none.
            Assert.Equal(new[] { 901, 902 }, res["filtrar"].Where(f => (int)f["chaveInt"] == 1 && (int)f["idInfo"] > 0).Select(f => (int)f["idInfo"]).OrderBy(i => i));
            Assert.Equal(new[] { 4 }, Ids(Caixa(2)));
            Assert.Empty(Caixa(3)["listaItens"]);
        }

        [Fact]
        public void Choices_of_one_key_are_ored_and_of_different_keys_anded()
        {
            // Key 1 is the seller: 901 sold only receipt 1 on this register.
            Assert.Equal(new[] { 1 }, Ids(Caixa(1, (1, 901))));
            // Two choices of the same key are ored: 901 or 902.
            Assert.Equal(new[] { 1, 2, 5 }, Ids(Caixa(1, (1, 901), (1, 902))));
            // Different keys are anded: seller 902 and client 904 (key 2) hold for receipts 2 and
            // 5.
            Assert.Equal(new[] { 2, 5 }, Ids(Caixa(1, (1, 902), (2, 904))));
            // Seller 901 never sold to client 904.
            Assert.Empty(Caixa(1, (1, 901), (2, 904))["listaItens"]);
            // Choice 0 of key 1 matches a receipt without a seller (receipt 3), ored with 901.
            Assert.Equal(new[] { 1, 3 }, Ids(Caixa(1, (1, 901), (1, 0))));
            Assert.Equal(new[] { 5 }, Ids(Caixa(1, (4, 2))));
            // Receipt 5 is the only one whose ChaveNfe is neither '' nor '0'; choice 2 takes the
            // other three.
            Assert.Equal(new[] { 5 }, Ids(Caixa(1, (6, 1))));
            Assert.Equal(new[] { 1, 2, 3 }, Ids(Caixa(1, (6, 2))));
            // Key 5 is the status: 200 is receipt 5's.
            Assert.Equal(new[] { 5 }, Ids(Caixa(1, (5, 200))));
        }

        [Fact]
        public void Search_kinds_order_and_pages()
        {
            // tipoBusca 0 matches valor against the seller.
            Assert.Equal(new[] { 2, 5 }, Ids(Busca(0, "902", 1, new { take = 20 })));
            // tipoBusca 1 matches it against the client.
            Assert.Equal(new[] { 1, 3 }, Ids(Busca(1, "903", 1, new { take = 20 })));
            // tipoBusca 4 matches the reference, and only receipt 5 has "Mesa 5".
            Assert.Equal(new[] { 5 }, Ids(Busca(4, "Mesa", 1, new { take = 20 })));
            // An empty reference search keeps receipts whose reference is empty or null, so
            // receipt 5 drops out.
            Assert.Equal(new[] { 1, 2, 3 }, Ids(Busca(4, "", 1, new { take = 20 })));
            // Any other kind keeps the whole register, malote and other statuses too.
            Assert.Equal(new[] { 1, 2, 3, 5, 6, 7 }, Ids(Busca(9, "", 1, new { take = 20 })));
            // skip counts pages; an unknown sort falls back to newest first.
            var pagina = Busca(0, "", 1, new { take = 2, skip = 1, orderby = "valortotalliquido", orderbyAD = " desc" });
            Assert.Equal(new[] { 20, 10 }, pagina["listaItens"].Select(t => (int)t["total"]));
            // An unknown column name is ignored, and the first of the newest-first order is
            // receipt 5, the latest open one.
            var invalida = Busca(0, "", 1, new { take = 1, orderby = "nada;drop", orderbyAD = "" });
            Assert.Equal(5, (int)invalida["listaItens"][0]["id"]);
        }
    }
}
