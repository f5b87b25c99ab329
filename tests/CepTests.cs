/*
 * Checks postal code lookup on the public route api/Cep/GetCep and on the authenticated
 * api/mob/CepMob/GetCep, including answers read from the program's cache. It checks that a
 * municipality in the tenant base overrides the city code, and that an unknown or empty code
 * answers resposta 0 without an error.
 */
using Xunit;

namespace SiServCore.Tests
{
    /// <summary>
    /// One App is shared by all three tests. The Municipios row inserted in the second test stays
    /// for the others, but only the code looked up there has that name and state.
    /// </summary>
    public class CepTests : IClassFixture<App>
    {
        readonly App app;
        public CepTests(App app) { this.app = app; }

        [Fact]
        public void A_postal_code_answers_its_address_and_the_city_code_on_both_routes()
        {
            var cep = app.Post("api/Cep/GetCep", new { valor = "49000-000" })["listaItens"][0];
            Assert.Equal(1, (int)cep["resposta"]);
            Assert.Equal("Ivo do Prado", (string)cep["logradouro"]);
            Assert.Equal("Centro", (string)cep["bairro"]);
            Assert.Equal("Aracaju", (string)cep["cidade"]);
            Assert.Equal("SE", (string)cep["estado"]);
            Assert.Equal("2800308", (string)cep["codigoMunicipio"]);

            var token = app.NovoProfissional();
            // usaCache is static program state. It is switched on only inside this try, and the
            // finally turns it off again for the other tests.
            JalneVik.Config.ObjMem.usaCache = true;
            try
            {
                // The second call is answered from the cache, and must read the same.
                for (int i = 0; i < 2; i++)
                    Assert.Equal(cep.ToString(), app.Post("api/mob/CepMob/GetCep", new { valor = "49000000" }, token)["listaItens"][0].ToString());
            }
            finally { JalneVik.Config.ObjMem.usaCache = false; }
        }

        [Fact]
        public void The_city_code_comes_from_the_tenant_base_when_a_municipality_of_that_name_and_state_is_there()
        {
            // The code answered before the base holds a municipality of that name and state.
            Assert.Equal("3304557", (string)app.Post("api/Cep/GetCep", new { valor = "20040-002" })["listaItens"][0]["codigoMunicipio"]);
            // A code of the base's own, to tell which one answers.
            App.Sql(app.Id + "_movh", "INSERT INTO Municipios (codigoMunicipio, nome, codigoUF) VALUES ('3399999', 'Rio de Janeiro', 'RJ');");
            // After the insert, the base's row of the same name and state wins.
            Assert.Equal("3399999", (string)app.Post("api/Cep/GetCep", new { valor = "20040-002" })["listaItens"][0]["codigoMunicipio"]);
        }

        [Fact]
        public void An_unknown_code_and_an_empty_value_answer_Resposta_0()
        {
            // Neither the unknown code nor the empty string is an error: both answer a single item
            // with resposta 0 and no city.
            foreach (var valor in new[] { "99999-999", "" })
            {
                var res = app.Post("api/Cep/GetCep", new { valor });
                Assert.False((bool)res["comErros"]);
                Assert.Equal(0, (int)res["listaItens"][0]["resposta"]);
                Assert.Null((string)res["listaItens"][0]["cidade"]);
            }
        }
    }
}
