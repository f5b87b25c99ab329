/*
 * Exercises the dictionary and lookup-list routes of the server through the shared App fixture,
 * which posts or gets JSON and runs SQL against the fixture's databases. Each test registers
 * entries through a CadLista route or seeds rows with App.Sql, then reads them back through the
 * matching Get route and compares one projected field per item. Most assertions compare ordered
 * string arrays built by Campo. All tests of the class receive the same App instance, as xUnit
 * class fixtures do.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class DicTests : IClassFixture<App>
    {
        readonly App app;
        public DicTests(App app) { this.app = app; }

        /// <summary>
        /// Reads field campo of every element of listaItens as a string, keeping the order the
        /// server answered in.
        /// </summary>
        static string[] Campo(JToken res, string campo) => res["listaItens"].Select(it => (string)it[campo]).ToArray();

        [Fact]
        public void Departments_and_a_category_added_through_Dic_come_back_from_ProdDic_and_repeats_or_empties_are_refused()
        {
            // Each entry's tipoInt picks the dictionary: the reads below show 1 lands in
            // departments and 2 in categories. The second argument of Assert.False prints the
            // server's error text if the batch fails.
            var res = app.Post("api/Dic/CadLista", new[] { new { tipoInt = 1, objeto = "Bebidas" }, new { tipoInt = 1, objeto = "Frios" }, new { tipoInt = 2, objeto = "Importados" } });
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            Assert.Equal(new[] { "Bebidas", "Frios" }, Campo(app.Post("api/ProdDic/GetDepartamentos", new { take = 50 }), "descricao"));
            Assert.Equal(new[] { "Importados" }, Campo(app.Post("api/ProdDic/GetCategorias", new { take = 50 }), "descricao"));

            // Re-sending an existing name is flagged as a validation error rather than a general
            // failure.
            res = app.Post("api/Dic/CadLista", new[] { new { tipoInt = 1, objeto = "Frios" } });
            Assert.True((bool)res["errosValidacao"]);
            Assert.Equal("Departamento já cadastrado", (string)res["erros"]);
            // An empty objeto is refused with its own message.
            Assert.Equal("Informe um valor", (string)app.Post("api/Dic/CadLista", new[] { new { tipoInt = 1, objeto = "" } })["erros"]);
            // A department sent without colours is stored (the columns take the null, or their default).
            Assert.False((bool)app.Post("api/ProdDic/CadListaDept", new[] { new { tipo = 0, objeto = new { descricao = "Sem Cor" } } })["comErros"]);
            // Contains rather than Equal, since the list now holds the earlier departments as
            // well.
            Assert.Contains("Sem Cor", Campo(app.Post("api/ProdDic/GetDepartamentos", new { take = 50 }), "descricao"));
        }

        [Fact]
        public void A_refused_entry_saves_none_of_its_batch()
        {
            // tipoInt 4 is the colour dictionary, as the GetCores read below shows.
            app.Post("api/Dic/CadLista", new[] { new { tipoInt = 4, objeto = "Azul" } });
            // Verde is new but Azul repeats the entry saved above, so the batch fails on its
            // second entry.
            var res = app.Post("api/Dic/CadLista", new[] { new { tipoInt = 4, objeto = "Verde" }, new { tipoInt = 4, objeto = "Azul" } });
            Assert.Equal("Cor já cadastrada", (string)res["erros"]);
            // Verde is absent, so the valid first entry was not kept when the second one was
            // refused.
            Assert.Equal(new[] { "Azul" }, Campo(app.Post("api/ProdDic/GetCores", new { take = 50 }), "descricao"));
        }

        [Fact]
        public void A_Dic_list_asked_with_its_own_md5_answers_no_items_and_GetMultiDic_sends_only_the_changed_lists()
        {
            // The answer carries an md5 value alongside the items.
            var lista = app.Get("api/Dic/GetSituacao");
            var md5 = (string)lista["md5"];
            Assert.Equal(new[] { "Ativo", "Bloqueado", "Aplicativo", "Removido" }, Campo(lista, "descricao"));

            // Sending back the md5 just received yields a null listaItens, so an unchanged list
            // costs no items.
            var igual = app.Get("api/Dic/GetSituacao?md5=" + md5);
            Assert.Equal(JTokenType.Null, igual["listaItens"].Type);
            // Any other md5 resends all four items together with the current md5.
            var outro = app.Get("api/Dic/GetSituacao?md5=antigo");
            Assert.Equal(4, outro["listaItens"].Count());
            Assert.Equal(md5, (string)outro["md5"]);

            // Situacao goes with its current md5 and is left out of the answer; the empty md5 of
            // TipoIe and Uf never matches, so both are sent.
            var multi = app.Post("api/Dic/GetMultiDic", new { listaDic = new[] { new { nomeDic = "Situacao", md5 }, new { nomeDic = "TipoIe", md5 = "" }, new { nomeDic = "Uf", md5 = "" } } });
            Assert.Equal(new[] { "TipoIe", "Uf" }, multi["listaDic"].Select(d => (string)d["nomeDic"]).ToArray());
            // TipoIe carries three items.
            Assert.Equal(3, multi["listaDic"][0]["listaItens"].Count());
            Assert.Equal(new[] { "SE", "SP" }, Campo(multi["listaDic"][1], "codigoUf"));
        }

        [Fact]
        public void Pick_lists_answer_their_names()
        {
            // The assertions below expect these to be the only rows in Paises and TributacaoISSQN.
            App.Sql(app.Id + "_movh", "INSERT INTO Paises VALUES ('1058', 'Brasil'); INSERT INTO TributacaoISSQN VALUES ('N', 'Normal');");
            Assert.Equal(new[] { "Mercadoria para revenda" }, Campo(app.Get("api/Dic/GetTipoProduto"), "descricao"));
            Assert.Equal(new[] { "Sergipe", "São Paulo" }, Campo(app.Get("api/Dic/GetUf"), "nome"));
            Assert.Equal(new[] { "Brasil" }, Campo(app.Get("api/Dic/GetPaises"), "nome"));
            Assert.Equal(new[] { "Normal" }, Campo(app.Get("api/Dic/GetTributacaoIssqn"), "descricao"));
        }

        [Fact]
        public void Breeds_event_types_and_printers_saved_through_CadLista_come_back_from_their_Get()
        {
            // tipo 0 inserts, and the answer's listaItens carries the saved row with its generated
            // idRacas.
            var raca = app.Post("api/Racas/CadLista", new[] { new { tipo = 0, objeto = (object)new { descricao = "Nelore" } } })["listaItens"][0];
            // tipo 1 updates the row with that idRacas.
            app.Post("api/Racas/CadLista", new[] { new { tipo = 1, objeto = (object)new { idRacas = (int)raca["idRacas"], descricao = "Nelore Mocho" } } });
            // Only the new name remains, so the update replaced the row rather than adding one.
            Assert.Equal(new[] { "Nelore Mocho" }, Campo(app.Post("api/Racas/GetRacas", new { take = 10 }), "descricao"));

            var eventos = app.Post("api/TipoEventosAnimais/CadLista", new[] { new { tipo = 0, objeto = new { descricao = "Vacina" } }, new { tipo = 0, objeto = new { descricao = "Parto" } } });
            Assert.False((bool)eventos["comErros"], (string)eventos["erros"]);
            // tipo 2 with the first saved item (Vacina) removes it.
            app.Post("api/TipoEventosAnimais/CadLista", new[] { new { tipo = 2, objeto = eventos["listaItens"][0] } });
            Assert.Equal(new[] { "Parto" }, Campo(app.Post("api/TipoEventosAnimais/GetTipoEventosAnimais", new { take = 10 }), "descricao"));

            app.Post("api/ImpNaoFiscais/CadLista", new[] { new { tipo = 0, objeto = new { descricao = "Cozinha" } } });
            var imp = app.Post("api/ImpNaoFiscais/GetImpNaoFiscais", new { take = 10 });
            Assert.Equal(new[] { "Cozinha" }, Campo(imp, "descricao"));
            // totItens gives the count of matching rows.
            Assert.Equal(1, (int)imp["totItens"]);
        }

        [Fact]
        public void Municipalities_load_by_state_by_several_states_and_by_code_or_name()
        {
            // Adds a third Sergipe municipality; the assertion below expects Aracaju and Nossa
            // Senhora do Socorro to exist already.
            App.Sql(app.Id + "_movh", "INSERT INTO Municipios (codigoMunicipio, nome, codigoUF) VALUES ('2800605', 'Barra dos Coqueiros', 'SE');");
            var se = app.Post("api/Municipios/GetMunicipiosByUF", new { valor = "SE", take = 10 });
            Assert.Equal(new[] { "Aracaju", "Barra dos Coqueiros", "Nossa Senhora do Socorro" }, Campo(se, "nome"));
            // skip counts pages of take rows.
            var pagina = app.Post("api/Municipios/GetMunicipiosByUF", new { valor = "SE", skip = 1, take = 2 });
            // skip 1 with take 2 passes over the first page of two rows, leaving only the third.
            Assert.Equal(new[] { "Nossa Senhora do Socorro" }, Campo(pagina, "nome"));
            // totItens counts every match, not just the page: 3.
            Assert.Equal(3, (int)pagina["totItens"]);

            // The value is split on semicolons and the empty pieces add nothing: 3 Sergipe cities
            // plus 1 in São Paulo give 4.
            Assert.Equal(4, (int)app.Post("api/Municipios/GetMunicipiosByVariasUF", new { valor = "SE;;SP;", take = 10 })["totItens"]);
            Assert.Equal(new[] { "Aracaju", "Barra dos Coqueiros" }, Campo(app.Post("api/Municipios/GetMunicipios", new { take = 2 }), "nome"));
            // A column of the list sorts it; an unknown one leaves the order by name.
            Assert.Equal(new[] { "São Paulo", "Nossa Senhora do Socorro" }, Campo(app.Post("api/Municipios/GetMunicipios", new { take = 2, orderby = "Nome", orderbyAD = " desc" }), "nome"));
            Assert.Equal(new[] { "Aracaju", "Barra dos Coqueiros" }, Campo(app.Post("api/Municipios/GetMunicipios", new { take = 2, orderby = "Cidade" }), "nome"));
            // The value is matched against the code here and against the name in the next call.
            Assert.Equal(new[] { "Barra dos Coqueiros" }, Campo(app.Post("api/Municipios/GetMunicipiosByCodigoMunicipio", new { valor = "2800605", take = 10 }), "nome"));
            Assert.Equal(new[] { "3550308" }, Campo(app.Post("api/Municipios/GetMunicipiosByCodigoMunicipio", new { valor = "São Paulo", take = 10 }), "codigoMunicipio"));
        }

        [Fact]
        public void IPI_situations_get_their_code_prefix_once()
        {
            App.Sql(app.Id + "_movh", "INSERT INTO SituacaoTributariaIpi (IdSituacaoTributariaIpi, Descricao, Info) VALUES (3, 'Entrada com Recuperação de crédito', 'Entrada');");
            // The first read runs once before the checked one, so a prefix applied on each read
            // would show twice.
            app.Get("api/Dic/GetSituacaoTributariaIpi");
            // Id 3 becomes the two-digit prefix "03 - " in front of the Info text.
            Assert.Equal(new[] { "03 - Entrada" }, Campo(app.Get("api/Dic/GetSituacaoTributariaIpi"), "info"));
        }

        [Fact]
        public void Payment_methods_filter_the_active_by_text_or_id_and_natures_of_operation_default_to_model_55()
        {
            // Cheque is inactive, and the Venda nature has a null Modelo.
            App.Sql(app.Id + "_movh", "INSERT INTO FormaPagamento (IdFormaPagamento, Descricao, DescricaoPagEcf, Ativo) VALUES (1, 'Dinheiro', 'DINHEIRO', 1), (2, 'Cartão de crédito', 'CARTAO', 1), (3, 'Cheque', 'CHEQUE', 0);"
                + "INSERT INTO NaturezaOperacaoNfe (Descricao, Modelo) VALUES ('Venda', NULL), ('Devolução', '65');");
            // A text value selects by description.
            Assert.Equal(new[] { "Cartão de crédito" }, Campo(app.Get("api/FormaPagamento/GetFormaPagamentoByFilter?valor=CART"), "descricao"));
            // A numeric value selects by id: 1 is Dinheiro.
            Assert.Equal(new[] { "Dinheiro" }, Campo(app.Get("api/FormaPagamento/GetFormaPagamentoByFilter?valor=1"), "descricao"));
            // Cheque matches by text but is inactive, so nothing comes back.
            Assert.Empty(app.Get("api/FormaPagamento/GetFormaPagamentoByFilter?valor=Cheque")["listaItens"]);

            var nat = app.Get("api/NaturezaOperacaoNFE/GetNaturezaOperacaoNFE");
            // The nature stored with a null Modelo comes back as 55.
            Assert.Equal(new[] { "65", "55" }, Campo(nat, "modelo"));
            // The default is written to the row, not only to the answer; Trim drops the line end
            // of App.Sql's output.
            Assert.Equal("55", App.Sql(app.Id + "_movh", "SELECT Modelo FROM NaturezaOperacaoNfe WHERE Descricao = 'Venda'").Trim());
        }
    }
}
