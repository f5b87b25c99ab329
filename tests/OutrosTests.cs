/*
 * Tests for the professional's settings (ConfigMob) and the OutrosMob routes: status steps, news
 * with files, error logging, mail, SMS and response caching. Each test calls Profissional with its
 * own letter, so every test gets a separate professional and tenant base even though the App
 * fixture is shared. Outcomes are checked through later API reads, raw SQL on the tenant base,
 * files under PathImg, and the mail and SMS messages App captures. Config builds the settings
 * body; its sms flag controls whether SMS sending is allowed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    /// <summary>
    /// The professional's site settings, status steps, news, error reports, mails and SMS.
    /// </summary>
    public class OutrosTests : IClassFixture<App>
    {
        readonly App app;
        public OutrosTests(App app) { this.app = app; }

        /// <summary>A new professional (token and tenant base) with a client person.</summary>
        (string token, string db, int idPessoa, string tel) Profissional(string nome)
        {
            // The e-mail joins the letter and app.Id, so a professional is not signed up twice
            // across tests or runs.
            var token = app.NovoProfissional(nome + app.Id + "@prof.com");
            // The tenant base name is read from the professional's connection string so that tests
            // can query it with App.Sql.
            var db = Regex.Match(App.Sql(app.Id + "_ger", "SELECT stringConexaoBanco FROM Profissionais WHERE token='" + token + "'"), "Database=([^;]+)").Groups[1].Value;
            // A random 8-digit phone number. It comes back with the "79" area code in front, which
            // is the form expected in numero_destino of a captured SMS.
            var tel = new Random().Next(10000000, 99999999).ToString();
            var pes = app.Post("api/mob/PessoaMhMob/InsertPessoaMh", new { nome = "Cli " + nome, ddd = "79", telefone = tel, senha = "s1", email = "cli" + nome + app.Id + "@cli.com" }, token);
            return (token, db, (int)pes["objeto"]["idPessoa"], "79" + tel);
        }

        /// <summary>
        /// sms sets both sendSms and sendSms5. SMS_so_com_a_configuracao shows that sending is
        /// refused with this false and works with it true.
        /// </summary>
        object Config(string nome, bool sms = false) =>
            new { texto1 = "Empresa " + nome, emailPadrao = "site" + nome + app.Id + "@site.com", sendSms = sms, sendSms5 = sms, info1 = "#0055aa", codigoMun = "2800308", municipio = "Aracaju" };


        [Fact]
        public void Site_configura_etapas_noticias_erros_mensagens_e_sms()
        {
            var (token, db, idPessoa, tel) = Profissional("a");
            app.Post("api/mob/ConfigMob/UpdateConfig", Config("a", sms: true), token);
            var cfg = app.Post("api/mob/ConfigMob/GetConfig", new { }, token)["objeto"];
            // The settings written just above are read back: company name, colour and the SMS
            // flag.
            Assert.Equal(("Empresa a", "#0055aa", true), ((string)cfg["texto1"], (string)cfg["info1"], (bool)cfg["sendSms5"]));

            // A contract step (the first of those a new base comes with) takes its SMS text.
            var id = (int)app.Post("api/mob/OutrosMob/GetStatusOS", new { }, token)["listaItens"].First()["idStatusOrdemServico"];
            // UpdateStatusOS takes an array of steps, and here only one step is changed.
            app.Post("api/mob/OutrosMob/UpdateStatusOS", new[] { new { idStatusOrdemServico = id, sendSms = true, textoSms = "Etapa concluída" } }, token);
            Assert.Equal("Etapa concluída", (string)app.Post("api/mob/OutrosMob/GetStatusOS", new { }, token)["listaItens"].Single(s => (int)s["idStatusOrdemServico"] == id)["textoSms"]);

            // A news item with its picture is listed, and deleting it removes it and its files.
            var foto = File.ReadAllBytes(Path.Combine(App.Root, "SiServCore", "img", "foto.png"));
            // The picture's bytes are posted as foto. The answer carries the item's id and its
            // idu, which names the folder for its files.
            var news = app.Post("api/mob/OutrosMob/UpdateNews", new { pathFile = "news", emp = "Loja", grupo1 = "1", descricao = "Novidade", foto, pathFoto = "n.png" }, token)["objeto"];
            var pasta = app.PathImg + token + "/os/" + (string)news["idu"] + "/img/";
            // The single file in the item's img folder must hold exactly the uploaded bytes.
            Assert.Equal(foto, File.ReadAllBytes(Directory.GetFiles(pasta).Single()));
            Assert.Equal("Novidade", (string)app.Post("api/mob/OutrosMob/GetNews", new { take = 10 }, token)["listaItens"].Single()["descricao"]);
            // Asking for group "1" (the value given as grupo1) lists the groups, with emp "Loja"
            // as the key.
            Assert.Equal("Loja", (string)app.Post("api/mob/OutrosMob/GetGruposNews", new { valor = "1" }, token)["listaItens"].Single()["chave"]);
            Assert.Equal("Novidade", (string)app.Post("api/mob/OutrosMob/GetPort", new { valorInt = (int)news["id"] }, token)["objeto"]["descricao"]);
            app.Post("api/mob/OutrosMob/DeleteNews", new { valorInt = (int)news["id"] }, token);
            Assert.Empty(app.Post("api/mob/OutrosMob/GetNews", new { take = 10 }, token)["listaItens"]);
            // After deleting, the img folder is empty, but the min subfolder keeps exactly these
            // three file names, compared in sorted order.
            Assert.Empty(Directory.GetFiles(pasta));
            Assert.Equal(new[] { "foto.png", "doc.png", "movie.png" }.OrderBy(n => n), Directory.GetFiles(pasta + "min").Select(Path.GetFileName).OrderBy(n => n));

            app.Post("api/mob/OutrosMob/InsertErros", new[] { new { erro = "falha " + app.Id, uri = "tela", data = DateTime.Now } }, token);
            // App.Sql returns the columns separated by a tab, so erro and uri are compared as one
            // string.
            Assert.Equal("falha " + app.Id + "\ttela", App.Sql(db, "SELECT erro, uri FROM LogErrosAlertas").Trim());

            // The suggestion and the message reach the site's address; the SMS the client's phone.
            app.Post("api/mob/OutrosMob/SendSugestao", new { valor = "sugestao " + app.Id }, token);
            app.Post("api/mob/OutrosMob/SendProj", new { valor = "mensagem " + app.Id }, token);
            // Both the suggestion and the message must reach the site's default address, which
            // Config("a") set to "sitea"+app.Id+"@site.com".
            foreach (var texto in new[] { "sugestao ", "mensagem " })
                Assert.Equal("sitea" + app.Id + "@site.com", (string)App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["text"]).Contains(texto + app.Id)))["to"]);
            // valor3 "1" sends an SMS to the person. The captured message is the company name from
            // texto1, then ": ", then the text.
            app.Post("api/mob/OutrosMob/SendSMSCli", new { valorInt = idPessoa, valor = "sms " + app.Id, valor3 = "1" }, token);
            Assert.Equal(tel, (string)App.Esperar(() => App.Recebidos("sms").FirstOrDefault(m => (string)m["body"]["mensagem"] == "Empresa a: sms " + app.Id))["body"]["numero_destino"]);
            var enviados = app.Post("api/mob/OutrosMob/GetEmailsEnviados", new { take = 20 }, token)["listaItens"];
            // Log entries whose description contains "CÓDIGO" are dropped. The rest must be
            // exactly the three sends of this test, sorted.
            Assert.Equal(new[] { "ENVIO DE MENSAGEM", "ENVIO DE SUGESTÃO", "SMS PROJETO" }, enviados.Select(e => (string)e["descricao"]).Where(d => !d.Contains("CÓDIGO")).OrderBy(d => d));
        }

        [Fact]
        public void Config_valida_nome_e_email_e_comeca_vazia()
        {
            var (token, _, _, _) = Profissional("b");
            // A new base comes with the settings row, still blank.
            var vazia = app.Post("api/mob/ConfigMob/GetConfig", new { }, token);
            // A blank settings row is not an error: texto1 is null and comErros is false.
            Assert.Equal((JTokenType.Null, false), (vazia["objeto"]["texto1"].Type, (bool)vazia["comErros"]));
            var erro = app.Post("api/mob/ConfigMob/UpdateConfig", new { texto1 = "", emailPadrao = "sem-arroba" }, token);
            // Both validation messages come back together in this order, each ending in '\n'.
            Assert.Equal("Informe o nome da empresa.\nE-mail padrão não esta em um formato válido.\n", (string)erro["erros"]);
            app.Post("api/mob/ConfigMob/UpdateConfig", Config("b"), token);
            // One settings row, overwritten whole (the app sends it all back): fields left out are emptied.
            app.Post("api/mob/ConfigMob/UpdateConfig", new { texto1 = "Outra", emailPadrao = "x@y.com", codigoMun = "2800308", municipio = "Aracaju" }, token);
            var cfg = app.Post("api/mob/ConfigMob/GetConfig", new { }, token)["objeto"];
            // info1 was set by the previous Config("b") call and is now null, because this update
            // did not send it.
            Assert.Equal(("Outra", JTokenType.Null), ((string)cfg["texto1"], cfg["info1"].Type));
        }

        [Fact]
        public void Etapas_sao_so_as_do_contrato()
        {
            var (token, db, _, _) = Profissional("c");
            var etapas = app.Post("api/mob/OutrosMob/GetStatusOS", new { }, token)["listaItens"];
            // A new base lists exactly eight steps, "Etapa 1" to "Etapa 8", in that order.
            Assert.Equal(Enumerable.Range(1, 8).Select(i => "Etapa " + i), etapas.Select(e => (string)e["descricao"]));
            // Status 1 (seeded, not a contract step) is left as it was.
            app.Post("api/mob/OutrosMob/UpdateStatusOS", new[] { new { idStatusOrdemServico = 1, sendEmail = true, textoSms = "x" } }, token);
            // The row for id 1 still has sendEmail 0 and a NULL textoSMS. "NULL" is how App.Sql
            // prints a null column.
            Assert.Equal("0\tNULL", App.Sql(db, "SELECT sendEmail, textoSMS FROM StatusOrdemServico WHERE idStatusOrdemServico = 1").Trim());
        }

        [Fact]
        public void Noticias_filtradas_paginadas_e_apagadas_em_lista()
        {
            var (token, _, _, _) = Profissional("d");
            var pdf = Encoding.ASCII.GetBytes("%PDF-1.4");
            var ids = new[] { ("0", "A", "2026-01-01"), ("1", "B", "2026-02-01"), ("1", "A", "2026-03-01") }.Select(n =>
                (int)app.Post("api/mob/OutrosMob/UpdateNews", new { pathFile = "news", grupo1 = n.Item1, emp = n.Item2, descricao = n.Item3, dataInicio = n.Item3, pdf, pathPdf = "a.pdf" }, token)["objeto"]["id"]).ToArray();
            var com = app.Post("api/mob/OutrosMob/GetNews", new { valor2 = "com", take = 1, skip = 1 }, token);
            Assert.Equal((2, "2026-02-01"), ((int)com["totItens"], (string)com["listaItens"].Single()["descricao"]));
            // valor3 filters on emp. The two "A" items come back newest first.
            Assert.Equal(new[] { "2026-03-01", "2026-01-01" }, app.Post("api/mob/OutrosMob/GetNews", new { valor3 = "A", take = 10 }, token)["listaItens"].Select(t => (string)t["descricao"]));

            // Several items are deleted at once by a ';'-separated id list.
            app.Post("api/mob/OutrosMob/DeleteNews", new { valor = ids[0] + ";" + ids[1] }, token);
            Assert.Equal(ids[2], (int)app.Post("api/mob/OutrosMob/GetNews", new { take = 10 }, token)["listaItens"].Single()["id"]);
            // Only the PDF of the remaining item is left anywhere under the professional's os
            // folder.
            Assert.Single(Directory.GetFiles(app.PathImg + token + "/os", "*.pdf", SearchOption.AllDirectories));
        }

        [Fact]
        public void Mensagens_pedem_configuracao_e_levam_anexo_e_qrcode()
        {
            var (token, db, idPessoa, _) = Profissional("e");
            // The settings row a new base comes with has no address yet.
            Assert.Equal("Sem email padrão", (string)app.Post("api/mob/OutrosMob/SendSugestao", new { valor = "x" }, token)["erros"]);
            app.Post("api/mob/ConfigMob/UpdateConfig", Config("e"), token);
            var idOS = (int)app.Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = idPessoa }, token)["objeto"]["idOS"];

            // A suggestion from a known person carries its name and e-mail.
            app.Post("api/mob/OutrosMob/SendSugestao", new { valor = "ideia " + app.Id, valor2 = idPessoa.ToString() }, token);
            // With valor2 holding a person id, the mail text includes that person's e-mail line.
            Assert.Contains("EMAIL: clie" + app.Id + "@cli.com", (string)App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["text"]).Contains("ideia " + app.Id)))["text"]);

            // A project message by mail to the project's client, with its attachment.
            app.Post("api/mob/OutrosMob/SendSMSProj", new { valorInt = idOS, valor = "proj " + app.Id, valor3 = "0", anexo = Encoding.ASCII.GetBytes("planta"), fileName = "planta.txt" }, token);
            var mail = App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["text"]).Contains("proj " + app.Id)));
            Assert.Equal(("clie" + app.Id + "@cli.com", true), ((string)mail["to"], ((string)mail["raw"]).Contains("filename=planta.txt")));
            // An unknown project id is refused with this message.
            Assert.Equal("Projeto não localizado", (string)app.Post("api/mob/OutrosMob/SendSMSProj", new { valorInt = 999999, valor3 = "0" }, token)["erros"]);
            // To everyone on it: a participant without an e-mail gets nothing, and the server stays up for the next message.
            var semEmail = (int)app.Post("api/mob/PessoaMhMob/InsertPessoaMh", new { nome = "Sem email", ddd = "79", telefone = "90000000", senha = "s1", email = "semail" + app.Id + "@cli.com" }, token)["objeto"]["idPessoa"];
            // A second participant is created through the API, then stripped of its e-mail and
            // linked to the project with SQL.
            App.Sql(db, "UPDATE Pessoa SET email = NULL WHERE idPessoa = " + semEmail + "; INSERT INTO PessoasOrdemServico (auto, idOrdemServico, idPessoa, naoParticipou, sendEMail, sendSMS) VALUES (0, " + idOS + ", " + semEmail + ", 0, 0, 0)");
            app.Post("api/mob/OutrosMob/SendSMSProj", new { valorInt = idOS, valor = "todos " + app.Id, valor3 = "0", todos = true }, token);
            Assert.Equal("clie" + app.Id + "@cli.com", (string)App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["text"]).Contains("todos " + app.Id)))["to"]);

            // To a typed address, with the QR code attached.
            app.Post("api/mob/OutrosMob/SendSMSCli", new { valor = "cli " + app.Id, valor2 = "livre" + app.Id + "@x.com", qrCode = "codigo" }, token);
            Assert.Contains("filename=qrcode.png", (string)App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["to"]).Contains("livre" + app.Id)))["raw"]);
            // totItens counts every logged send of this professional, regardless of take 1.
            Assert.Equal(7, (int)app.Post("api/mob/OutrosMob/GetEmailsEnviados", new { take = 1 }, token)["totItens"]);
        }

        [Fact]
        public void SMS_so_com_a_configuracao()
        {
            var (token, _, idPessoa, tel) = Profissional("f");
            var idOS = (int)app.Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = idPessoa }, token)["objeto"]["idOS"];
            app.Post("api/mob/ConfigMob/UpdateConfig", Config("f"), token);
            var sms = new { valorInt = idPessoa, valor = "off " + app.Id, valor3 = "1" };
            // With the SMS flags off, SendSMSCli is refused with this message.
            Assert.Equal("SMS não habilitado", (string)app.Post("api/mob/OutrosMob/SendSMSCli", sms, token)["erros"]);
            app.Post("api/mob/ConfigMob/UpdateConfig", Config("f", sms: true), token);
            app.Post("api/mob/OutrosMob/SendSMSProj", new { valorInt = idOS, valor = "proj " + app.Id, valor3 = "1" }, token);
            Assert.Equal(tel, (string)App.Esperar(() => App.Recebidos("sms").FirstOrDefault(m => (string)m["body"]["mensagem"] == "Empresa f: proj " + app.Id))["body"]["numero_destino"]);
            // The message refused earlier never reached the SMS capture, even after SMS was
            // switched on.
            Assert.DoesNotContain(App.Recebidos("sms"), m => (string)m["body"]["mensagem"] == "Empresa f: off " + app.Id);
        }

        [Fact]
        public void Leituras_em_cache_mudam_com_as_escritas()
        {
            var (token, _, _, _) = Profissional("g");
            // ObjMem.usaCache is a static switch shared by every test in the process. It is turned
            // on only for this test and turned back off in finally, even when an assertion fails.
            JalneVik.Config.ObjMem.usaCache = true;
            try
            {
                app.Post("api/mob/ConfigMob/UpdateConfig", Config("g"), token);
                Assert.Equal("Empresa g", (string)app.Post("api/mob/ConfigMob/GetConfig", new { }, token)["objeto"]["texto1"]);
                Assert.Empty(app.Post("api/mob/OutrosMob/GetNews", new { take = 10 }, token)["listaItens"]);
                // Writes made while caching is on must show up in the next reads of settings and
                // news, instead of the values that were read and held before.
                app.Post("api/mob/ConfigMob/UpdateConfig", Config("h"), token);
                var id = (int)app.Post("api/mob/OutrosMob/UpdateNews", new { pathFile = "news", descricao = "Nova" }, token)["objeto"]["id"];
                Assert.Equal("Empresa h", (string)app.Post("api/mob/ConfigMob/GetConfig", new { }, token)["objeto"]["texto1"]);
                Assert.Equal(id, (int)app.Post("api/mob/OutrosMob/GetNews", new { take = 10 }, token)["listaItens"].Single()["id"]);
            }
            finally { JalneVik.Config.ObjMem.usaCache = false; }
        }
    }
}
