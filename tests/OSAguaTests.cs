/*
 * Tests the water service-order mobile routes: technician login, client lookup, opening an order,
 * saving its items and closing it, and releasing it, with the entry and exit notices read from
 * WhatsApp requests captured by App.Recebidos. The constructor seeds a closing status and people
 * with fixed ids 801 to 805 into the movement base, and every test relies on those rows. Names,
 * identifications and user names carry app.Id so searches only find this run's rows.
 */
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class OSAguaTests : IClassFixture<App>
    {
        readonly App app;
        readonly string u;

        /// <summary>
        /// xUnit builds a new instance for each test, so this seeding runs before every test;
        /// INSERT IGNORE keeps the rows already there.
        /// </summary>
        public OSAguaTests(App app)
        {
            this.app = app;
            u = app.Id;
            // The orders run on the default tenant base whatever the token; status 10 closes orders (1-9 are the seeded open ones).
            App.Sql(app.Id + "_movh", @"
INSERT IGNORE INTO StatusOrdemServico (idStatusOrdemServico, descricao, fechaOS) VALUES (10, 'Concluida', 1);
INSERT IGNORE INTO Pessoa (idPessoa, nome, usuarioAcesso, senhaAcesso, func) VALUES (801, 'Tecnico " + u + @"', 'tec" + u + @"', 'senha1', 1), (802, 'Cliente " + u + @"', NULL, NULL, 0);
INSERT IGNORE INTO Pessoa (idPessoa, nome, email, senhaAcesso, idSituacao) VALUES (803, 'Cliente " + u + @" removido', NULL, NULL, 500), (804, 'Novo " + u + @"', 'novo" + u + @"@x.com', NULL, 1), (805, 'Inativo " + u + @"', 'inativo" + u + @"@x.com', 'senha1', 2);");
        }

        static string Whats(string texto)
        {
            // Polls up to 100 times, 100 ms apart, about ten seconds, and answers the first
            // captured message holding the text; null on timeout makes the caller's assertion
            // fail.
            for (int i = 0; i < 100; i++)
            {
                var msg = App.Recebidos("whatsapp").Select(r => (string)r["body"]["mensagem"]).FirstOrDefault(m => m.Contains(texto));
                if (msg != null) return msg;
                Thread.Sleep(100);
            }
            return null;
        }

        [Fact]
        public void Open_fill_close_and_release_an_order()
        {
            var login = app.Post("api/mob/OSAguaMob/Login", new { usuario = "tec" + u, senha = "senha1" });
            Assert.Equal(801, (int)login["objeto"]["idPessoa"]);
            // The removed client (situation 500) is not offered.
            var clientes = app.Post("api/mob/OSAguaMob/GetSelPessoa", new { take = 10, valor = "Cliente " + u });
            Assert.Equal(802, (int)clientes["listaItens"].Single()["idPessoa"]);

            // valorInt is the client, valor the identification; valor2 "3" comes back as
            // quantEntrada 3.
            var aberta = app.Post("api/mob/OSAguaMob/GetAbrirOS", new { valorInt = 802, valor = "ID-" + u, valor2 = "3" });
            Assert.True(aberta["erros"].Type == JTokenType.Null, (string)aberta["erros"]);
            int idOS = (int)aberta["objeto"]["idOS"];
            var entrada = Whats("Identificação: ID-" + u);
            Assert.StartsWith("Registro de Entrada\n\nPessoa: Cliente " + u, entrada);
            // The entry notice must end with a date and time in dd/mm/yyyy hh:mm form.
            Assert.Matches(@"Data: \d\d/\d\d/\d{4} \d\d:\d\d$", entrada);
            var achada = app.Post("api/mob/OSAguaMob/GetOrdemServicoByBuscaAddOS", new { valor = "ID-" + u, take = 10 })["listaItens"].Single();
            Assert.Equal((idOS, 3, false, "Aberto"), ((int)achada["idOS"], (int)achada["quantEntrada"], (bool)achada["fechada"], (string)achada["descricaoStatus"]));

            var itens = new[] { new { idProdutos = 1, codigo = "A1", descricao = "Galao", quantidade = 2.5m }, new { idProdutos = 2, codigo = "B2", descricao = "Tampa", quantidade = 1m } };
            // concluir=true closes the order, so it takes status 10, the seeded status with
            // fechaOS set, and keeps the obs text.
            var gravados = app.Post("api/mob/OSAguaMob/UpdateOrdemServico?idOS=" + idOS + "&concluir=true&obs=ok" + u + "&fonte=app&user=tec", itens);
            Assert.Equal(2, (int)gravados["totItens"]);
            var lidos = app.Post("api/mob/OSAguaMob/GetItensOS", new { valorInt = idOS })["listaItens"];
            Assert.Equal(new[] { "A1:2.5", "B2:1" }, lidos.Select(i => (string)i["codigo"] + ":" + (decimal)i["quantidade"]));
            // Searching by the id's digits can match other orders, so the order is picked by idOS.
            var fechada = app.Post("api/mob/OSAguaMob/GetOrdemServicoByBuscaAddOS", new { valor = idOS.ToString(), take = 10 })["listaItens"].First(o => (int)o["idOS"] == idOS);
            Assert.Equal((true, 10, "ok" + u), ((bool)fechada["fechada"], (int)fechada["idStatusOS"], (string)fechada["obs"]));

            var liberada = app.Post("api/mob/OSAguaMob/GetLiberarOS", new { valorInt = idOS });
            Assert.True(liberada["erros"].Type == JTokenType.Null, (string)liberada["erros"]);
            // The exit notice is found by its "Saída" line followed by the client name.
            Assert.StartsWith("Registro e Saída\n\nPessoa: Cliente " + u, Whats("Saída\n\nPessoa: Cliente " + u));
        }

        [Fact]
        public void Login_refuses_wrong_unknown_and_inactive_and_sets_a_first_password()
        {
            // Local helper that answers only the erros text of a login attempt.
            string Erro(string usuario, string senha) => (string)app.Post("api/mob/OSAguaMob/Login", new { usuario, senha })["erros"];
            Assert.Equal("Usuário ou senha inválidos", Erro("tec" + u, "errada"));
            Assert.Equal("Usuário ou senha inválidos", Erro("ninguem" + u, "senha1"));
            // An empty password counts as missing.
            Assert.Equal("Informe um usuário e senha", Erro("tec" + u, ""));
            Assert.Equal("Usuário inátivo", Erro("inativo" + u + "@x.com", "senha1"));
            // A person with no password yet keeps the first one given, by e-mail too.
            Assert.Null(Erro("novo" + u + "@x.com", "primeira"));
            // After "primeira" was stored by the first login, any other password is refused.
            Assert.Equal("Usuário ou senha inválidos", Erro("novo" + u + "@x.com", "outra"));
            Assert.Contains(app.Get("api/mob/OSAguaMob/GetSelPessoaTeste")["listaItens"], p => (int)p["idPessoa"] == 802);
        }

        [Fact]
        public void Update_keeps_the_list_sent_and_unknown_ids_are_refused()
        {
            Assert.Equal("Cliente não localizado", (string)app.Post("api/mob/OSAguaMob/GetAbrirOS", new { valorInt = 99999, valor = "X" })["erros"]);
            Assert.Equal("Ordem de serviço não localizada", (string)app.Post("api/mob/OSAguaMob/GetLiberarOS", new { valorInt = 99999 })["erros"]);
            // An unknown order id makes the update answer comErros.
            var semOS = app.Post("api/mob/OSAguaMob/UpdateOrdemServico?idOS=99999&concluir=false", new object[0]);
            Assert.True((bool)semOS["comErros"]);

            // Opened without valor2; the answer carries both idOS and iduOS, used below.
            var os = app.Post("api/mob/OSAguaMob/GetAbrirOS", new { valorInt = 802, valor = "UP-" + u })["objeto"];
            string url = "api/mob/OSAguaMob/UpdateOrdemServico?idOS=" + (int)os["idOS"] + "&concluir=false&obs=x";
            // Items sent with id 0 are created, and the answer lists them with their new ids.
            var dois = app.Post(url, new[] { new { id = 0, codigo = "A1", quantidade = 1m }, new { id = 0, codigo = "B2", quantidade = 1m } })["listaItens"];
            int idA = (int)dois.First(i => (string)i["codigo"] == "A1")["id"];
            // The second update sends only A1 with its id and quantity 4; B2, left out of the
            // list, is gone afterwards.
            app.Post(url, new[] { new { id = idA, codigo = "A1", quantidade = 4m } });
            // GetItensOS also finds the order by its iduOS in valor.
            var porIdu = app.Post("api/mob/OSAguaMob/GetItensOS", new { valor = (string)os["iduOS"] })["listaItens"].Single();
            Assert.Equal((idA, 4m), ((int)porIdu["id"], (decimal)porIdu["quantidade"]));
            // Release by iduOS answers the manual identification, and fechada is false since
            // concluir was false.
            var liberada = app.Post("api/mob/OSAguaMob/GetLiberarOS", new { valor = (string)os["iduOS"] })["objeto"];
            Assert.Equal(("UP-" + u, false), ((string)liberada["identManual"], (bool)liberada["fechada"]));
        }
    }
}
