/*
 * Checks NF-e numbering and the contingency lookup against rows inserted straight into the
 * movement base app.Id + "_movh", then NCM and CEST registration, text search and the sync that
 * links each NCM to a CEST through the NCM routes. The NCM test depends on its order: the sync is
 * first tried while the CEST table is empty, then both tables are filled and the sync is run
 * again.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class NfeNcmTests : IClassFixture<App>
    {
        readonly App app;
        public NfeNcmTests(App app) { this.app = app; }

        [Fact]
        public void Next_NFe_number_follows_the_highest_of_its_model_series_and_issuer_and_contingency_is_told()
        {
            // For model 55, series 1, issuer 3 only numbers 7 and 9 count; the model 65 row and
            // the issuer 4 row have higher numbers that must be ignored, so the next is 9 + 1 =
            // 10.
            App.Sql(app.Id + "_movh", "INSERT INTO Nfe (Modelo, Serie, Numero, IdStatusNfe, IdPessoaEmitente) VALUES ('55', 1, 7, 100, 3), ('55', 1, 9, 100, 3), ('65', 1, 40, 100, 3), ('55', 1, 50, 100, 4);");
            var prox = app.Get("api/NFE/GetProximoNumeroNFE?modelo=55&serie=1&idEmitente=3")["listaItens"][0];
            Assert.Equal(10m, (decimal)prox["valor"]);
            Assert.Equal(1m, (decimal)prox["valorTotal"]);
            // Series 2 has no rows, so numbering starts at 1.
            Assert.Equal(1m, (decimal)app.Get("api/NFE/GetProximoNumeroNFE?modelo=55&serie=2&idEmitente=3")["listaItens"][0]["valor"]);

            Assert.Equal(JTokenType.Null, app.Get("api/NFE/GetTemNFEByContingencia")["listaItens"].Type);
            // The call takes no model, so the model 65 row given status 600 is the one found.
            App.Sql(app.Id + "_movh", "UPDATE Nfe SET IdStatusNfe = 600 WHERE Numero = 40;");
            Assert.Single(app.Get("api/NFE/GetTemNFEByContingencia")["listaItens"]);
        }

        [Fact]
        public void NCM_and_CEST_rows_saved_through_CadLista_come_back_and_the_sync_links_each_NCM_to_its_CEST()
        {
            // Run before any CEST is saved, so the sync is refused with a message starting "Tabela
            // CEST sem itens".
            var recusa = app.Post("api/NCM/GetSincNCMCEST", new { });
            Assert.True((bool)recusa["comErros"]);
            Assert.StartsWith("Tabela CEST sem itens", (string)recusa["erros"]);

            var ncm = app.Post("api/NCM/CadLista", new[] {
                new { tipo = 0, objeto = new { codigoNcm = "22021000", descricao = "Aguas minerais" } },
                new { tipo = 0, objeto = new { codigoNcm = "22030000", descricao = "Cervejas de malte" } },
                new { tipo = 0, objeto = new { codigoNcm = "84713012", descricao = "Computadores portateis" } } });
            Assert.False((bool)ncm["comErros"], (string)ncm["erros"]);
            // The second CEST is keyed by "2203", a prefix of 22030000; no CEST matches 84713012.
            app.Post("api/NCM/CESTCadLista", new[] {
                new { tipo = 0, objeto = new { ncm = "22021000", cest1 = "0300700", descricao = "Agua mineral" } },
                new { tipo = 0, objeto = new { ncm = "2203", cest1 = "0302100", descricao = "Cerveja" } } });
            // The text "Cerveja" only matches the description "Cervejas de malte".
            Assert.Equal(new[] { "22030000" }, app.Post("api/NCM/GetNCMByValor", new { valor = "Cerveja", take = 10 })["listaItens"].Select(it => (string)it["codigoNcm"]));
            Assert.Equal(new[] { "0300700" }, app.Post("api/NCM/GetCEST", new { valor = "Agua", take = 10 })["listaItens"].Select(it => (string)it["cest1"]));

            var sinc = app.Post("api/NCM/GetSincNCMCEST", new { });
            Assert.False((bool)sinc["comErros"], (string)sinc["erros"]);
            // An exact key first, else the longest prefix of the code; no match leaves the NCM as it was.
            var cests = app.Post("api/NCM/GetNCMByValor", new { take = 10 })["listaItens"].Select(it => (string)it["cest"]);
            // Traced: 22021000 matches its key exactly and gets 0300700, 22030000 falls back to
            // the prefix 2203 and gets 0302100, and 84713012 matches nothing so its cest stays
            // null.
            Assert.Equal(new[] { "0300700", "0302100", null }, cests);
        }
    }
}
