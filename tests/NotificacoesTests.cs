/*
 * Tests push notifications: the NotificacoesApp fixture creates a professional and a client with a
 * project and registers a device for each, and the tests call notification routes and inspect the
 * push requests captured under "push" by App.Recebidos. Captured pushes pile up across tests
 * sharing the fixture, so each test counts them first and looks only at those added after its own
 * call. The history kept by the program is checked through GetNotificacoes and the
 * NotificacoesDestinatarios table. Two tests change shared settings, the professional's
 * preferences and the static push endpoint, and put them back so the other tests see the defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;
using ObjMem = JalneVik.Config.ObjMem;

namespace SiServCore.Tests
{
    /// <summary>The program with one professional, a client of his with a project, and a device each.</summary>
    public class NotificacoesApp : App
    {
        /// <summary>
        /// Set once in the constructor and read by every test: the professional's token and the two
        /// device tokens.
        /// </summary>
        public readonly string Prof, DevCli, DevProf;
        public readonly int IdCli, IdOS;
        public NotificacoesApp()
        {
            Prof = NovoProfissional();
            DevCli = "devC" + Id;
            DevProf = "devP" + Id;
            var email = "cli" + Id + "@x.com";
            // Registering the client answers its person id and the id of its project, the target
            // of project and upload notices.
            var cad = Post("api/mob/PessoaMhMob/UpdatePessoaMh", new { nome = "Cliente N", email, ddd = "79", telefone = "988887777", dataNasc = "1990-01-02" }, Prof)["objeto"];
            IdCli = (int)cad["idPessoa"];
            IdOS = (int)cad["osRef"]["idOS"];
            // The client's device is registered by its e-mail and the professional's by his token;
            // pushes to them then carry these device ids.
            Post("api/mob/GerMob/RegistrarTokenCli", new { valor2 = DevCli, valor3 = email }, Prof);
            Post("api/mob/GerMob/RegistrarTokenProf", new { valor2 = DevProf, valor = Prof }, Prof);
        }
    }

    public class NotificacoesTests : IClassFixture<NotificacoesApp>
    {
        readonly NotificacoesApp app;
        public NotificacoesTests(NotificacoesApp app) { this.app = app; }

        /// <summary>
        /// Keeps only captured pushes whose registration_ids contains the given device.
        /// </summary>
        static List<JToken> Pushes(string dev) => App.Recebidos("push").Where(p => p["body"]["registration_ids"].Any(t => (string)t == dev)).ToList();

        /// <summary>
        /// Every notification route is called as the fixture's professional.
        /// </summary>
        JToken N(string rota, object body) => app.Post("api/mob/NotificacoesMob/" + rota, body, app.Prof);


        [Fact]
        public void Upload_reaches_the_clients_device_and_download_the_professionals()
        {
            // Counted first so that Single below sees only the push from this call.
            int antes = Pushes(app.DevCli).Count;
            Assert.Null((string)N("EnviarNotificacaoUpload", new { valorInt = app.IdOS })["erros"]);
            var push = Pushes(app.DevCli).Skip(antes).Single();
            // Pushes to a client's device are sent with the client key.
            Assert.Equal("key=chave-cli-local", (string)push["authorization"]);
            Assert.Equal(new[] { "Envio arquivos", ObjMem.msgUpload, "Upload" },
                new[] { (string)push["body"]["notification"]["title"], (string)push["body"]["notification"]["body"], (string)push["body"]["data"]["tipo"] });
            var lista = app.Post("api/mob/GerMob/GetNotificacoes", new { take = 10, valor = "Upload" }, app.Prof)["listaItens"];
            // The send is also stored, marked ok and addressed to "cli".
            Assert.Contains(lista, n => (bool)n["ok"] && (string)n["destino"] == "cli" && (string)n["titulo"] == "Envio arquivos");

            // A client's download goes to the professional's device, with the admin key.
            antes = Pushes(app.DevProf).Count;
            Assert.Null((string)N("EnviarNotificacaoDownload", new { valor = "Fulano" })["erros"]);
            push = Pushes(app.DevProf).Skip(antes).Single();
            Assert.Equal(new[] { "key=chave-adm-local", "Cliente Fulano" }, new[] { (string)push["authorization"], (string)push["body"]["notification"]["title"] });
        }

        [Fact]
        public void Switches_texts_and_missing_targets()
        {
            var pref = (JObject)app.Post("api/mob/GerMob/GetPreferencias", new { valor = app.Prof }, app.Prof)["objeto"];
            // With push1 off, the upload call still answers no error but sends nothing, as the
            // count check below shows.
            pref["push1"] = false;
            // msgPush2 becomes the body of the MudaProjeto push sent by UpdateOS.
            pref["msgPush2"] = "Projeto mudou " + app.Id;
            app.Post("api/mob/GerMob/UpdatePreferencias", pref, app.Prof);
            int antes = Pushes(app.DevCli).Count;
            Assert.Null((string)N("EnviarNotificacaoUpload", new { valorInt = app.IdOS })["erros"]);
            Assert.Equal(antes, Pushes(app.DevCli).Count);

            // UpdateOS (service orders) sends its MudaProjeto push on its own, with the professional's text.
            app.Post("api/mob/OSMhAdmMob/UpdateOS", new { idOS = app.IdOS, idCliente = app.IdCli, status = 1, visitas = 1, reunioes = 1 }, app.Prof);
            // The push is awaited through App.Esperar rather than read right after the call.
            var push = App.Esperar(() => Pushes(app.DevCli).Skip(antes).FirstOrDefault());
            Assert.Equal(new[] { "Projeto", "Projeto mudou " + app.Id, "MudaProjeto" },
                new[] { (string)push["body"]["notification"]["title"], (string)push["body"]["notification"]["body"], (string)push["body"]["data"]["tipo"] });

            // A client with no device: nothing sent, nothing stored, no error.
            var semDisp = app.Post("api/mob/PessoaMhMob/UpdatePessoaMh", new { nome = "Sem Disp", email = "sd" + app.Id + "@x.com", ddd = "79", telefone = "1234", dataNasc = "1990-01-02" }, app.Prof);
            // The total is read before and after to show that a client with no device leaves no
            // stored notification.
            var total = app.Post("api/mob/GerMob/GetNotificacoes", new { take = 1 }, app.Prof)["totItens"];
            Assert.Null((string)N("EnviarNotificacaoMudaObra", new { valorInt = (int)semDisp["objeto"]["osRef"]["idOS"] })["erros"]);
            Assert.Equal(total, app.Post("api/mob/GerMob/GetNotificacoes", new { take = 1 }, app.Prof)["totItens"]);
            // An unknown project id is refused with an error.
            Assert.Equal("Projeto não localizado", (string)N("EnviarNotificacaoMudaObra", new { valorInt = 999 })["erros"]);
            // Turns push1 back on so the upload test still gets its push, whatever order the tests
            // run in.
            pref["push1"] = true;
            app.Post("api/mob/GerMob/UpdatePreferencias", pref, app.Prof);
        }

        [Fact]
        public void Broadcast_by_city_reaches_professionals_and_clients_there()
        {
            int antesP = Pushes(app.DevProf).Count, antesC = Pushes(app.DevCli).Count;
            // Two broadcasts to different city codes; only the one for 2800308 reaches the
            // fixture's devices.
            app.Post("api/mob/GerMob/InsertNotificacao", new { cidades = "3550308", titulo = "Longe " + app.Id, mensagem = "SP", prof = true, cli = true }, app.Prof);
            app.Post("api/mob/GerMob/InsertNotificacao", new { cidades = "2800308", titulo = "Aviso " + app.Id, mensagem = "Geral", prof = true, cli = true }, app.Prof);
            var p = App.Esperar(() => Pushes(app.DevProf).Skip(antesP).FirstOrDefault());
            var c = App.Esperar(() => Pushes(app.DevCli).Skip(antesC).FirstOrDefault());
            Assert.Equal(new[] { "key=chave-adm-local", "Aviso " + app.Id }, new[] { (string)p["authorization"], (string)p["body"]["notification"]["title"] });
            Assert.Equal(new[] { "key=chave-cli-local", "Aviso " + app.Id }, new[] { (string)c["authorization"], (string)c["body"]["notification"]["title"] });
            // The 3550308 broadcast must appear nowhere in the captured pushes.
            Assert.DoesNotContain(App.Recebidos("push"), r => (string)r["body"]["notification"]["title"] == "Longe " + app.Id);
        }

        [Fact]
        public void Failed_send_answers_erros_and_is_stored_as_not_ok()
        {
            // endPush is static and shared by every test, so it is restored in finally even when
            // the assertion fails.
            var end = ObjMem.endPush;
            // The changed path makes the push service answer 404, which the route passes back as
            // its erros text.
            ObjMem.endPush = end.Replace("/fcm/send", "/fcm/nada");
            try
            {
                Assert.StartsWith("404", (string)N("EnviarNotificacaoDownload", new { valor = "Falha" })["erros"]);
            }
            finally { ObjMem.endPush = end; }
            var lista = app.Post("api/mob/GerMob/GetNotificacoes", new { take = 10, valor = "Falha" }, app.Prof)["listaItens"];
            // The failed send is still stored, with ok false.
            Assert.False((bool)lista.Single()["ok"]);
            // App.Sql answers rows as tab-separated columns ending in a newline: one recipient
            // row, not ok, for the professional's device.
            Assert.Equal("false\t" + app.DevProf + "\n", App.Sql(app.Id + "_ger", "SELECT IF(d.ok, 'true', 'false'), d.token FROM NotificacoesDestinatarios d JOIN Notificacoes n ON n.idNotificacoes = d.idNotificacoes WHERE n.titulo = 'Cliente Falha'"));
        }
    }
}
