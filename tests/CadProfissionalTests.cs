/*
 * Tests professional signup on AppComSms, a fixture with enviarSMS on, so the activation code goes
 * by SMS as well as by mail. The first test follows one signup through everything it leaves
 * behind: the row in Id_ger, a new tenant base with every table of movh.sql, the logo copies, the
 * recorded mail and SMS, a login with the code and a call on a tenant route. The second test
 * checks the validation messages and that a known email adds no second row.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    /// <summary>Signup with enviarSMS on, so that the activation code also goes by SMS.</summary>
    public class AppComSms : App
    {
        /// <summary>
        /// Only enviarSMS is added; the base, folder and server setup are App's.
        /// </summary>
        public AppComSms() : base(new Dictionary<string, string> { ["Config:enviarSMS"] = "true" }) { }
    }

    /// <summary>
    /// One AppComSms is shared by both tests and disposed after them.
    /// </summary>
    public class CadProfissionalTests : IClassFixture<AppComSms>
    {
        const string Cad = "api/mob/LoginMob/CadProfissional";
        readonly App app;
        public CadProfissionalTests(AppComSms app) { this.app = app; }

        /// <summary>
        /// Only email and telefone vary between calls; every other field is filled in.
        /// </summary>
        object Form(string email, string telefone = "999990000") =>
            new { nome = "Prof " + app.Id, ddd = "79", telefone, senhaAcesso = "senha1", codMun = "2800308", email };


        [Fact]
        public void Signup_creates_the_professional_its_base_logos_code_and_notices()
        {
            var email = app.Id + "@cad.com";
            // Nine characters of the Id after its leading "t", so the SMS for this signup can be
            // found by its number "79" + tel.
            var tel = app.Id.Substring(1, 9);
            var res = app.Post(Cad, Form(email, tel));
            Assert.Null((string)res["erros"]);
            var token = (string)res["objeto"]["tokenInfo"];
            Assert.Equal(email, (string)res["objeto"]["usuario"]);

            // One row of five tab-separated columns. The comparisons idPlanos IS NULL and
            // espacoAtual = 1 read as 1 when true.
            var ger = App.Sql(app.Id + "_ger", "SELECT idPlanos IS NULL, tempoDemo, espacoAtual = 1, uf, stringConexaoBanco FROM Profissionais WHERE email='" + email + "' AND token='" + token + "'").Trim().Split('\t');
            Assert.Equal(new[] { "1", "15", "1", "SE" }, ger.Take(4));
            var db = Regex.Match(ger[4], "Database=([^;]+)").Groups[1].Value;
            // Counts "CREATE TABLE" at the start of lines in movh.sql; the new base must hold
            // exactly that many tables.
            var tabelas = Regex.Matches(File.ReadAllText(Path.Combine(App.Root, "db", "movh.sql")), "^CREATE TABLE", RegexOptions.Multiline).Count;
            Assert.Equal(tabelas.ToString(), App.Sql(null, "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema='" + db + "'").Trim());
            // The messenger column of the single Pessoa row carries the activation code that is
            // checked in the mail, the SMS and the login.
            var pessoa = App.Sql(db, "SELECT email, adm, func, messenger FROM Pessoa").Trim().Split('\t');
            Assert.Equal(new[] { email, "1", "1" }, pessoa.Take(3));
            var codigo = pessoa[3];

            // Signup copies each stock logo into token/os under a name that carries the token.
            foreach (var logo in new[] { "logo", "logoPerfil" })
                Assert.Equal(File.ReadAllBytes(app.PathImg + logo + ".png"), File.ReadAllBytes(app.PathImg + token + "/os/" + logo + token + ".png"));
            Assert.Contains(codigo, (string)App.Esperar(() => App.Recebidos("mail").LastOrDefault(m => ((string)m["to"]).Contains(email)))["text"]);
            // A second mail, with "Novo Cadastro de Profissional" and the address, is sent as a
            // notice of the new signup.
            App.Esperar(() => App.Recebidos("mail").LastOrDefault(m => ((string)m["text"]).Contains("Novo Cadastro de Profissional") && ((string)m["text"]).Contains(email)));
            Assert.Contains(codigo, (string)App.Esperar(() => App.Recebidos("sms").LastOrDefault(s => (string)s["body"]["numero_destino"] == "79" + tel))["body"]["mensagem"]);

            // Logging in with the code answers the same token, and a tenant route then works with
            // it.
            var login = app.Post("api/mob/LoginMob/LoginProfissional", new { usuario = email, senha = "senha1", codLib = codigo });
            Assert.Equal(token, (string)login["objeto"]["tokenInfo"]);
            var os = app.Post("api/mob/OSMhMob/GetOS", new { take = 10 }, token);
            Assert.False((bool)os["comErros"], (string)os["erros"]);
        }

        [Fact]
        public void Signup_refuses_an_incomplete_form_a_bad_email_and_a_known_email()
        {
            // The form has only an email, so all four missing fields are reported, each on its own
            // line in this order.
            Assert.Equal("Informe um nome.\nInforme um telefone.\nInforme uma senha.\nInforme sua cidade.\n",
                (string)app.Post(Cad, new { email = app.Id + "v@cad.com" })["erros"]);
            Assert.Equal("E-mail não esta em um formato válido.\n", (string)app.Post(Cad, Form("sem-arroba.com"))["erros"]);
            var email = app.Id + "r@cad.com";
            app.NovoProfissional(email);
            // The second signup with the same email is refused, and the count below shows that it
            // left no second row.
            Assert.Equal("Profissional já cadastrado.\n", (string)app.Post(Cad, Form(email))["erros"]);
            Assert.Equal("1", App.Sql(app.Id + "_ger", "SELECT COUNT(*) FROM Profissionais WHERE email='" + email + "'").Trim());
        }
    }
}
