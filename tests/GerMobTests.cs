/*
 * Tests the api/mob/GerMob routes, each test with a professional signed up just for it. Ok posts
 * and asserts comErros is false, IdProf reads the professional's id from Id_ger, and ConfigAtu
 * reads the messages the app shows. The tests cover the profile, demo time and used space, and
 * removal; a demo past its days and space near or over its limit; an iOS plan that expires until
 * its receipt is marked paid; and FAQ entries, feedback, device tokens and a notification. Rows
 * are changed straight in Id_ger where a route can't set the state needed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class GerMobTests : IClassFixture<App>
    {
        const string G = "api/mob/GerMob/";
        readonly App app;
        public GerMobTests(App app) { this.app = app; }

        /// <summary>
        /// Name of the shared management base.
        /// </summary>
        string Ger => app.Id + "_ger";

        /// <summary>
        /// int.Parse accepts the trailing newline of the client's output.
        /// </summary>
        int IdProf(string token) => int.Parse(App.Sql(Ger, "SELECT idProfissionais FROM Profissionais WHERE token='" + token + "'"));

        JToken Ok(string rota, object body, string token)
        {
            var res = app.Post(G + rota, body, token);
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            return res;
        }

        /// <summary>
        /// objeto carries msg1 (space) and msg2 (plan or demo); each is null when there is nothing
        /// to warn about.
        /// </summary>
        JToken ConfigAtu(string token) => Ok("GetConfigAtu", new { valor = token, valor4 = "2020-01-01", valor5 = "ios" }, token)["objeto"];


        [Fact]
        public void Professional_demo_space_profile_and_removal()
        {
            var email = app.Id + "a@ger.com";
            var token = app.NovoProfissional(email);
            var id = IdProf(token);

            var prof = Ok("GetProf", new { valorInt = id }, token)["objeto"];
            // A fresh signup has tempoDemo 15, so 15 days remain.
            Assert.Equal("15 dia(s) restante(s)", (string)prof["diasFalta"]);
            Assert.Equal("Sem plano", (string)prof["plano"]);
            Assert.Equal("Aracaju", (string)prof["cidade"]);
            // Every file under the professional's folder, the two signup logos included, summed in
            // bytes must equal espacoOcupado.
            var pasta = new DirectoryInfo(app.PathImg + token).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
            Assert.Equal(pasta, (long)Ok("GetEspacoOcupado", new { }, token)["objeto"]["espacoOcupado"]);

            var logo = Encoding.ASCII.GetBytes("logo " + app.Id);
            // img is written over the signup logo, and codigoMun moves the professional to another
            // city.
            Ok("UpdateProf", new { idProfissionais = id, nome = "Outro nome", email, codigoMun = "2804805", img = logo }, token);
            var byId = Ok("GetProfById", new { valor = token }, token)["objeto"];
            Assert.Equal("Outro nome", (string)byId["nome"]);
            Assert.Equal("Nossa Senhora do Socorro", (string)byId["cidade"]);
            Assert.Equal("Nossa Senhora do Socorro", (string)Ok("GetProfs", new { valor = "Outro nome", take = 10 }, token)["listaItens"].Single()["cidade"]);
            Assert.Equal(logo, File.ReadAllBytes(app.PathImg + token + "/os/logo" + token + ".png"));
            Assert.Null((string)Ok("GetProfConfigById", new { valor = token }, token)["objeto"]["texto2"]);

            // After removal, login is refused with "Usuário cancelado." and a cancellation mail is
            // sent.
            Assert.True((bool)Ok("DeleteProfissionalMob", new { valor = "motivo" }, token)["objeto"]);
            Assert.Equal("Usuário cancelado.", (string)app.Post("api/mob/LoginMob/LoginProfissional", new { usuario = email, senha = "senha1" })["erros"]);
            App.Esperar(() => App.Recebidos("mail").LastOrDefault(m => ((string)m["text"]).Contains("Conta Profissional Cancelada") && ((string)m["text"]).Contains(email)));
        }

        [Fact]
        public void Demo_past_tempoDemo_and_space_near_the_limit_are_reported()
        {
            var token = app.NovoProfissional(app.Id + "d@ger.com");
            var id = IdProf(token);
            Assert.Null((string)ConfigAtu(token)["msg2"]);
            // Sixteen days back is one past the 15-day demo.
            App.Sql(Ger, "UPDATE Profissionais SET dataCad = NOW() - INTERVAL 16 DAY WHERE idProfissionais=" + id);
            Assert.Equal("Sua licença venceu.", (string)Ok("GetProf", new { valorInt = id }, token)["objeto"]["diasFalta"]);
            Assert.Equal("Sua licença venceu.", (string)Ok("GetEspacoOcupado", new { }, token)["objeto"]["diasStr"]);
            Assert.Equal("Seu período de demonstração acabou.", (string)ConfigAtu(token)["msg2"]);

            // A space only 5% larger than what the folder holds: under the 10% alert.
            var ocupado = (decimal)Ok("GetEspacoOcupado", new { }, token)["objeto"]["espacoOcupado"];
            // espacoAtual is in GiB (the bytes divided by 1073741824). For 1,000,000 bytes used,
            // 1,050,000 / 1073741824 ≈ 0.0009778887, so less than 10% stays free. The invariant
            // culture keeps "." as the decimal point in the SQL.
            App.Sql(Ger, "UPDATE Profissionais SET espacoAtual = " + Math.Round(ocupado * 1.05m / 1073741824m, 10).ToString(System.Globalization.CultureInfo.InvariantCulture) + " WHERE idProfissionais=" + id);
            Assert.Equal("Você esta ficando sem espaço.\nSeu espaco esta menor que 10%", (string)ConfigAtu(token)["msg1"]);
            // A limit far below what the folder already holds.
            App.Sql(Ger, "UPDATE Profissionais SET espacoAtual = 0.0000000001 WHERE idProfissionais=" + id);
            Assert.Equal("Espaço excedido.", (string)ConfigAtu(token)["msg1"]);
            Assert.StartsWith("Espaço excedido", (string)Ok("GetEspacoOcupado", new { }, token)["objeto"]["espacoStr"]);
        }

        [Fact]
        public void Ios_plan_stays_expired_until_its_receipt_is_paid_at_apple()
        {
            var token = app.NovoProfissional(app.Id + "i@ger.com");
            var id = IdProf(token);
            // An empty form gets both errors at once.
            Assert.Equal("Informe uma descrição\nInforme o espaço do plano\n", (string)app.Post(G + "UpdatePlanoMob", new { }, token)["erros"]);
            // A plan sold in the iOS store also needs a price above zero and the store's product
            // id.
            Assert.Equal("Informe o preço para iOS/Apple maior que zero\nInforme o ID desta forma de pagamento cadastrado junto ao iOS/Apple\n",
                (string)app.Post(G + "UpdatePlanoMob", new { Descricao = "P", Espaco = 1, LojaIos = true }, token)["erros"]);
            var descricao = "Plano " + app.Id;
            Ok("UpdatePlanoMob", new { Descricao = descricao, Espaco = 5, LojaIos = true, PrecoIos = 9.9, IdProdIos = "ios." + app.Id }, token);
            var plano = Ok("GetPlanosMob", new { valor = descricao, take = 10 }, token)["listaItens"].Single();
            var recibo = "recibo" + app.Id;
            // SerializeObj holds "name:value" lines split by CRLF. The receipt text is unique to
            // this fixture, so it can be marked paid below.
            Ok("InsertHistPlanos", new { IdPlanos = (int)plano["idPlanos"], Ok = true, Info2 = "iOS", SerializeObj = "productId:ios." + app.Id + "\r\ntransactionReceipt:" + recibo + "\r\n" }, token);

            // Apple's stand-in answers an unmarked receipt as expired yesterday: the plan stays expired.
            var prof = Ok("GetProf", new { valorInt = id }, token)["objeto"];
            Assert.Equal(descricao, (string)prof["plano"]);
            Assert.True((DateTime)prof["dataExpiraPlano"] < DateTime.Now);
            Assert.StartsWith("Sua licença venceu. ", (string)ConfigAtu(token)["msg2"]);

            // Marks this receipt as paid at the local Apple endpoint, with an expiry given in GMT.
            using (var http = new HttpClient())
                Assert.True(http.PostAsync("http://127.0.0.1:5099/test/apple/paid", new StringContent(
                    new JObject { ["receipt-data"] = recibo, ["expires_date"] = "2031-05-06 07:08:09 Etc/GMT" }.ToString(), Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);
            // The expiry is taken 3 hours back from Apple's GMT date.
            Assert.Equal(new DateTime(2031, 5, 6, 4, 8, 9), (DateTime)Ok("GetProf", new { valorInt = id }, token)["objeto"]["dataExpiraPlano"]);
            // With the plan paid, msg2 is null and codPlano is the iOS product id.
            var atu = ConfigAtu(token);
            Assert.Null((string)atu["msg2"]);
            Assert.Equal("ios." + app.Id, (string)atu["codPlano"]);
        }

        [Fact]
        public void Faq_feedback_devices_and_notification_are_stored_and_listed()
        {
            var token = app.NovoProfissional(app.Id + "f@ger.com");
            var id = IdProf(token);

            var titulo = "Duvida " + app.Id;
            Ok("UpdateDuvidasFrequentes", new { Titulo = titulo, Descricao = "Resposta", Adm = true }, token);
            // valor2 picks the audience: an entry saved with Adm true is listed for "adm" and not
            // for "cli".
            var duvida = Ok("GetDuvidasFrequentes", new { valor = titulo, valor2 = "adm", take = 10 }, token)["listaItens"].Single();
            Assert.Empty(Ok("GetDuvidasFrequentes", new { valor = titulo, valor2 = "cli", take = 10 }, token)["listaItens"]);
            Assert.Equal("Resposta", (string)Ok("GetDuvida", new { valorInt = (int)duvida["idDuvidasFrequentes"] }, token)["objeto"]["descricao"]);

            var texto = "Feedback " + app.Id;
            Ok("InsertFeedBack", new { IdProfissionais = id, Assunto = "Assunto", Mensagem = texto }, token);
            var feed = Ok("GetFeedBack", new { valor = texto, take = 10 }, token)["listaItens"].Single();
            Assert.Equal("Prof " + app.Id, (string)feed["profissional"]);
            // Feedback is also mailed, with its text in the body.
            App.Esperar(() => App.Recebidos("mail").LastOrDefault(m => ((string)m["text"]).Contains(texto)));

            var cli = "cli" + app.Id + "@ger.com";
            // The client row goes straight into Id_ger. LAST_INSERT_ID, in the same client run,
            // answers its new id.
            var idCli = App.Sql(Ger, "INSERT INTO Clientes (email, bloqueio) VALUES ('" + cli + "', 0); SELECT LAST_INSERT_ID();").Trim();
            App.Sql(Ger, "INSERT INTO ClientesProfissionais (idClientes, idProfissionais) VALUES (" + idCli + ", " + id + ")");
            Ok("RegistrarTokenProf", new { valor = token, valor2 = "disp-prof-" + app.Id, valorInt = 1 }, token);
            // The client device is found by its email (valor3), which the link row above ties to
            // this professional.
            Ok("RegistrarTokenCli", new { valor2 = "disp-cli-" + app.Id, valor3 = cli, valorInt = 1 }, token);
            // Both registrations store valorInt 1 as info1 "ios". The expected text is the two
            // tab-separated rows.
            Assert.Equal(id + "\tios\n" + idCli + "\tios\n", App.Sql(Ger, "SELECT idProfissionais, info1 FROM ProfissionaisDispositivos WHERE token='disp-prof-" + app.Id
                + "' UNION ALL SELECT idClientes, info1 FROM ClientesDispositivos WHERE token='disp-cli-" + app.Id + "'"));

            var aviso = "Aviso " + app.Id;
            // Sent to professionals and to clients of the city code. Each device token must appear
            // in the registration_ids of a recorded push.
            Ok("InsertNotificacao", new { titulo = "Titulo", mensagem = aviso, prof = true, cli = true, cidades = "2800308" }, token);
            App.Esperar(() => App.Recebidos("push").LastOrDefault(p => (string)p["body"]["notification"]["body"] == aviso && p["body"]["registration_ids"].Any(t => (string)t == "disp-prof-" + app.Id)));
            App.Esperar(() => App.Recebidos("push").LastOrDefault(p => (string)p["body"]["notification"]["body"] == aviso && p["body"]["registration_ids"].Any(t => (string)t == "disp-cli-" + app.Id)));
            JToken lista = null;
            // Polled up to 30 times, 100 ms apart (about 3 s), since the listing may not show the
            // notification as soon as the insert returns.
            for (int i = 0; i < 30 && (lista == null || !lista.Any()); i++, Thread.Sleep(100))
                lista = Ok("GetNotificacoes", new { valor = aviso, take = 10 }, token)["listaItens"];
            // destino joins the two audiences, professional first.
            Assert.Equal("prof;cli", (string)lista.Single()["destino"]);
        }
    }
}
