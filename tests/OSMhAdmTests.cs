/*
 * Integration tests for the OSMhAdmMob project endpoints, called over HTTP through the App
 * fixture. Results are checked in several ways: with raw SQL on the professional's tenant base and
 * on the "_ger" base, with the mail and push messages App captures, and with redis-cli. OSMhAdmApp
 * starts the program with the response cache on and creates one professional lazily, and every
 * test of the class shares it. Each test instance draws its own suffix u and puts it into client
 * names, e-mails and device tokens, so rows and messages from tests on that shared base can be
 * told apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

namespace SiServCore.Tests
{
    /// <summary>The program with its response cache on, at the local Redis.</summary>
    public class OSMhAdmApp : App
    {
        public OSMhAdmApp() : base(new Dictionary<string, string>
        {
            ["Config:usaCache"] = "true",
            ["Config:endCache"] = "127.0.0.1:6379",
        }) { }

        /// <summary>
        /// Stays null until Token is first read, and then `??=` creates the professional. Because
        /// xUnit keeps one fixture for the whole class, every test here works in that one base.
        /// </summary>
        string token;
        /// <summary>One professional for the tests of the class (its signup creates a base).</summary>
        public string Token => token ??= NovoProfissional();
    }

    public class OSMhAdmTests : IClassFixture<OSMhAdmApp>
    {
        readonly OSMhAdmApp app;
        /// <summary>
        /// xUnit builds a new test class instance for each test, so every test draws a fresh value
        /// here: the first 10 of the 32 hex digits of a Guid in "N" format.
        /// </summary>
        readonly string u = Guid.NewGuid().ToString("N").Substring(0, 10);
        public OSMhAdmTests(OSMhAdmApp app) { this.app = app; }

        [Fact]
        public void Project_made_moved_a_step_with_mail_and_push_visited_and_deleted()
        {
            var token = app.Token;
            // The true argument also registers a Ger client with device token "disp"+u. The pushes
            // checked at the end of this test are filtered on that token.
            int cli = Cliente(token, true);
            Post("api/mob/ConfigMob/UpdateConfig", new { Texto1 = "Escritório", EmailPadrao = "esc" + u + "@prof.com", CodigoMun = "2800308", Municipio = "Aracaju", Take = 50, SendSms3 = true }, token);
            var etapas = app.Post("api/mob/OSMhAdmMob/GetStatusEtapa", new { }, token)["listaItens"];
            // Steps are looked up by idInfo, not by fixed id, since ids depend on the base. This
            // base is expected to hold exactly 8 steps.
            Assert.Equal(8, etapas.Count());
            int etapa1 = (int)etapas.First(e => (int)e["idInfo"] == 1)["id"], etapa2 = (int)etapas.First(e => (int)e["idInfo"] == 2)["id"];
            // Turns on e-mail and SMS for step 2 with a text that contains u. Moving the project
            // to that step below must then mail this text to the client.
            app.Post("api/mob/OutrosMob/UpdateStatusOS", new[] { new { IdStatusOrdemServico = etapa2, SendEmail = true, SendSms = true, TextoSms = "Projeto " + u + " na etapa 2" } }, token);

            // Kept as a JObject so that its fields can be edited and the whole object posted back
            // to UpdateOS.
            var os = (JObject)Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = cli }, token)["objeto"];
            int idOS = (int)os["idOS"];
            // A new project starts on the step whose idInfo is 1.
            Assert.Equal(etapa1, (int)os["status"]);
            Assert.Contains(app.Post("api/mob/OSMhAdmMob/GetOS", new { take = 10 }, token)["listaItens"], o => (int)o["idOS"] == idOS && (string)o["cliente"] == "Cli " + u);
            Assert.Equal("Etapa 1", (string)Post("api/mob/OSMhAdmMob/GetOSById", new { valorInt = idOS }, token)["objeto"]["statusNome"]);

            // Setting notificar with the step change is what the mail assertion below depends on.
            // emp checks that an ordinary field is saved in the same call.
            os["status"] = etapa2; os["notificar"] = true; os["emp"] = "Casa " + u;
            Post("api/mob/OSMhAdmMob/UpdateOS", os, token);
            var lido = Post("api/mob/OSMhAdmMob/GetOSById", new { valorInt = idOS }, token)["objeto"];
            Assert.Equal(("Etapa 2", "Casa " + u), ((string)lido["statusNome"], (string)lido["emp"]));
            // The lambda yields null until a mail to the client's address (which contains "cli"+u)
            // has been captured. Its text must carry step 2's configured message.
            Assert.Contains("Projeto " + u + " na etapa 2", (string)App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["to"]).Contains("cli" + u)))["text"]);

            var visita = Post("api/mob/OSMhAdmMob/UpdateVisitaOS", new { idOS, descricao = "Visita " + u, idAnalista = cli }, token)["objeto"];
            var visitas = app.Post("api/mob/OSMhAdmMob/GetOSVisitasById", new { valorInt = idOS, take = 10 }, token)["listaItens"];
            Assert.Equal("Visita " + u, (string)visitas.Single()["descricao"]);
            // The lambda yields null until exactly two pushes to this test's device have arrived.
            // The two "tipo" values are sorted before comparing, because the order in which they
            // arrive is not asserted.
            var tipos = App.Esperar(() => Pushes().Count() == 2 ? Pushes() : null).Select(p => (string)p["body"]["data"]["tipo"]);
            Assert.Equal(new[] { "MudaObra", "MudaProjeto" }, tipos.OrderBy(t => t));

            // DeleteVisita takes ids in valor as a ';'-terminated list, here holding one id.
            Post("api/mob/OSMhAdmMob/DeleteVisita", new { valor = (string)visita["id"] + ";" }, token);
            Assert.Empty(app.Post("api/mob/OSMhAdmMob/GetOSVisitasById", new { valorInt = idOS, take = 10 }, token)["listaItens"]);
            Post("api/mob/OSMhAdmMob/DeleteOS", new { valorInt = idOS }, token);
            Assert.DoesNotContain(app.Post("api/mob/OSMhAdmMob/GetOS", new { take = 10 }, token)["listaItens"], o => (int)o["idOS"] == idOS);
        }

        [Fact]
        public void Unknown_project_and_visit_without_analyst_are_refused()
        {
            var token = app.Token;
            // Id 999 is taken to be absent from the base, and the refusal comes back in "erros"
            // rather than as a thrown error.
            Assert.Equal("O.S. não localizada", (string)app.Post("api/mob/OSMhAdmMob/GetOSById", new { valorInt = 999 }, token)["erros"]);
            int idOS = (int)Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = Cliente(token, false) }, token)["objeto"]["idOS"];
            // A visit without idAnalista is refused, and the next line shows nothing was stored
            // for the project.
            Assert.Equal("Informe o analista", (string)app.Post("api/mob/OSMhAdmMob/UpdateVisitaOS", new { idOS, descricao = "x" }, token)["erros"]);
            Assert.Empty(app.Post("api/mob/OSMhAdmMob/GetOSVisitasById", new { valorInt = idOS, take = 10 }, token)["listaItens"]);
        }

        [Fact]
        public void A_changed_execution_date_mails_the_step_of_that_date()
        {
            var token = app.Token;
            int cli = Cliente(token, false);
            // This test switches on SendSms4, not SendSms3, and edits only the execution date. The
            // mail must then name the step of that date, step 1, whose e-mail is enabled on the
            // next lines.
            Post("api/mob/ConfigMob/UpdateConfig", new { Texto1 = "Escritório", EmailPadrao = "esc" + u + "@prof.com", CodigoMun = "2800308", Municipio = "Aracaju", Take = 50, SendSms4 = true }, token);
            var etapa1 = app.Post("api/mob/OSMhAdmMob/GetStatusEtapa", new { }, token)["listaItens"].First(e => (int)e["idInfo"] == 1);
            app.Post("api/mob/OutrosMob/UpdateStatusOS", new[] { new { IdStatusOrdemServico = (int)etapa1["id"], SendEmail = true, SendSms = true } }, token);
            var os = (JObject)Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = cli }, token)["objeto"];
            os["notificar"] = true;
            // dataExec1 inside "datas" moves to three days ahead. Together with notificar this
            // produces the "Mudança data realização" mail.
            os["datas"]["dataExec1"] = DateTime.Today.AddDays(3);
            Post("api/mob/OSMhAdmMob/UpdateOS", os, token);
            var mail = App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["to"]).Contains("cli" + u)));
            Assert.Contains("Mudança data realização: Etapa 1", (string)mail["text"]);
        }

        [Fact]
        public void Images_of_a_project_are_described_grouped_made_default_and_deleted()
        {
            var token = app.Token;
            var os = Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = Cliente(token, false) }, token)["objeto"];
            var q = new { valorInt = (int)os["idOS"], take = 10 };
            // Uploads go by iduOS, the project's string key, and not by the numeric idOS. Both
            // images get the same generated JPEG bytes.
            foreach (var nome in new[] { "a.jpg", "b.jpg" })
                Post("api/mob/OSMhAdmMob/UploadFile", new { iduOS = (string)os["iduOS"], fileName = nome, tipo = "f", arqByte = Jpeg() }, token);
            var imgs = (JArray)app.Post("api/mob/OSMhAdmMob/GetOSImgById", q, token)["listaItens"];
            Assert.Equal(2, imgs.Count);

            // The first image gets a description and is made default through UpdateImg. Then the
            // second is made default and both are put into one folder through UpdateListaImg.
            imgs[0]["descricao"] = "Fachada"; imgs[0]["padrao"] = true;
            Post("api/mob/OSMhAdmMob/UpdateImg", imgs[0], token);
            imgs[1]["padrao"] = true;
            foreach (var i in imgs) i["nomePasta"] = "Obra " + u;
            Post("api/mob/OSMhAdmMob/UpdateListaImg", imgs, token);
            var lidas = app.Post("api/mob/OSMhAdmMob/GetOSImgById", new { q.valorInt, q.take, valor = "Obra " + u }, token)["listaItens"];
            // Ordered by idImg, only the second image stays default after both updates, and the
            // first keeps its description. The second was never given one, so it reads null.
            Assert.Equal(new[] { ("Fachada", false), (null, true) },
                lidas.OrderBy(i => (int)i["idImg"]).Select(i => ((string)i["descricao"], (bool)i["padrao"])));
            Assert.Contains(app.Post("api/mob/OSMhAdmMob/GetGruposOSById", q, token)["listaItens"], g => (string)g["chave"] == "Obra " + u);

            // Files are stored as PathImg/token/os/iduOS/img/, with the thumbnail under img/min/.
            // Both files must exist before the delete and neither after it.
            var pasta = app.PathImg + "/" + token + "/os/" + os["iduOS"] + "/img/";
            var primeira = (string)imgs[0]["pathFisico"];
            Assert.True(File.Exists(pasta + primeira) && File.Exists(pasta + "min/" + primeira));
            Post("api/mob/OSMhAdmMob/DeleteImg", new { valorInt = (int)imgs[0]["idImg"] }, token);
            Assert.Single(app.Post("api/mob/OSMhAdmMob/GetOSImgById", q, token)["listaItens"]);
            Assert.False(File.Exists(pasta + primeira) || File.Exists(pasta + "min/" + primeira));
            // The files are gone, but the database row remains, with lixo set to 1. App.Sql
            // returns the column text, which is trimmed before comparing.
            Assert.Equal("1", App.Sql(Base(token), "SELECT lixo FROM ImagensOS WHERE pathFisico = '" + primeira + "'").Trim());
            // Asked for by id, the deleted image is left out: the other comes alone, as its own bytes.
            var arq = app.Post("api/mob/OSMhAdmMob/GetArquivosJson", new { q.valorInt, valor = imgs[0]["idImg"] + ";" + imgs[1]["idImg"] }, token);
            // The bytes come back as a base64 JSON string, which Newtonsoft converts to byte[] on
            // the cast. They must equal the stored file of the image that was not deleted.
            Assert.Equal(File.ReadAllBytes(pasta + (string)imgs[1]["pathFisico"]), (byte[])arq["objeto"]);
        }

        [Fact]
        public void A_cached_client_query_is_answered_from_Redis_until_UpdateOS_clears_it()
        {
            var token = app.Token;
            int cli = Cliente(token, false);
            var os = (JObject)Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = cli }, token)["objeto"];
            var q = new { valorInt = cli, take = 10 };
            // Reads the client's projects through OSMhMob/GetOS, the query under test. Each call
            // goes through the cache when one is held.
            Func<string> emp = () => (string)app.Post("api/mob/OSMhMob/GetOS", q, token)["listaItens"].Single()["emp"];

            Assert.Null(emp());
            // This write goes straight to the base, bypassing the API, and the next assertion
            // expects the answer to be unchanged.
            App.Sql(Base(token), "UPDATE OrdemServico SET descricao = 'Na base " + u + "'");
            Assert.Null(emp());
            // The cache keeps a Redis set under the key token+"os", and SCARD must show it is not
            // empty.
            Assert.NotEqual("0", Redis("SCARD " + token + "os"));

            os["emp"] = "Casa " + u;
            // After UpdateOS, the same query must return the new emp value.
            Post("api/mob/OSMhAdmMob/UpdateOS", os, token);
            Assert.Equal("Casa " + u, emp());

            // The cached persons of a project lose the one DeletePessoasOS removes.
            var qp = new { valorInt = (int)os["idOS"], take = 10 };
            // The participant row is inserted with SQL, bypassing the API. Its id comes back from
            // LAST_INSERT_ID in the same batch.
            var pos = App.Sql(Base(token), "INSERT INTO PessoasOrdemServico (auto, idOrdemServico, idPessoa, naoParticipou, sendEMail, sendSMS) VALUES (0, " + qp.valorInt + ", " + cli + ", 0, 0, 0); SELECT LAST_INSERT_ID();").Trim();
            Assert.Single(app.Post("api/mob/OSMhAdmMob/GetPessoasOS", qp, token)["listaItens"]);
            Post("api/mob/OSMhAdmMob/DeletePessoasOS", new { valorInt = int.Parse(pos) }, token);
            Assert.Empty(app.Post("api/mob/OSMhAdmMob/GetPessoasOS", qp, token)["listaItens"]);
        }

        /// <summary>
        /// Every call through this helper must come back with a null "erros". The url and the error
        /// text go into the failure message, and the whole response is returned.
        /// </summary>
        JToken Post(string url, object body, string token)
        {
            var res = app.Post(url, body, token);
            Assert.True(res["erros"].Type == JTokenType.Null, url + ": " + res["erros"]);
            return res;
        }

        /// <summary>A client person in the professional's base; with a device, also a Ger client linked to it.</summary>
        int Cliente(string token, bool dispositivo)
        {
            // Inserts the person and reads its id from LAST_INSERT_ID in the same SQL batch. The
            // name and e-mail carry u.
            int id = int.Parse(App.Sql(Base(token), "INSERT INTO Pessoa (nome, email, telefone) VALUES ('Cli " + u + "', 'cli" + u + "@cli.com', '79988887777'); SELECT LAST_INSERT_ID();").Trim());
            // The Ger rows link a client with the same e-mail to the professional, found by its
            // token, and to this person's id. They also register device "disp"+u, which Pushes
            // filters on.
            if (dispositivo)
                App.Sql(app.Id + "_ger", "INSERT INTO Clientes (email, bloqueio) VALUES ('cli" + u + "@cli.com', 0); SET @c = LAST_INSERT_ID();"
                    + "INSERT INTO ClientesProfissionais (idClientes, idProfissionais, idPessoaProf) SELECT @c, idProfissionais, " + id + " FROM Profissionais WHERE token = '" + token + "';"
                    + "INSERT INTO ClientesDispositivos (idClientes, token, inativa) VALUES (@c, 'disp" + u + "', 0);");
            return id;
        }

        /// <summary>
        /// Keeps only pushes addressed to this test's device. ToList fixes the snapshot, so Count
        /// and the later enumeration see the same messages.
        /// </summary>
        IEnumerable<JToken> Pushes() =>
            App.Recebidos("push").Where(p => p["body"]["registration_ids"].Any(t => (string)t == "disp" + u)).ToList();

        /// <summary>
        /// Takes the value after "Database=" in the professional's stored connection string. That
        /// value is the name of the tenant base passed to App.Sql.
        /// </summary>
        string Base(string token) =>
            Regex.Match(App.Sql(app.Id + "_ger", "SELECT stringConexaoBanco FROM Profissionais WHERE token = '" + token + "'"), "Database=([^;]+)").Groups[1].Value;

        /// <summary>
        /// cmd goes to redis-cli as its arguments, and the call runs at the default local address.
        /// Output is read to the end before WaitForExit, so a full pipe cannot block the child.
        /// </summary>
        static string Redis(string cmd)
        {
            using var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("redis-cli", cmd) { RedirectStandardOutput = true });
            var s = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return s;
        }


        /// <summary>
        /// A 320x240 image of one colour, encoded to JPEG in memory for the upload tests.
        /// </summary>
        static byte[] Jpeg()
        {
            using var img = new Image<Rgba32>(320, 240, Color.SteelBlue);
            using var ms = new MemoryStream();
            img.SaveAsJpeg(ms);
            return ms.ToArray();
        }
    }
}
