/*
 * Tests a professional's client and staff records through the PessoaMhMob routes, with the
 * program's cache switched on. PessoaMhApp creates one professional on first use, and the P helper
 * posts every call with that professional's token. The checks cover sign-ups, edits, duplicates,
 * removal, password changes and logins, plus the activation code sent by mail or, when the
 * tenant's switches are on, by SMS, read back from the captured messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    /// <summary>The program with the cache on (enviarSMS off, as shipped), and one professional for the class.</summary>
    public class PessoaMhApp : App
    {
        /// <summary>
        /// Lazy, so the professional is created on first use and only once per fixture.
        /// </summary>
        readonly Lazy<string> prof;
        public PessoaMhApp() : base(new Dictionary<string, string> { ["Config:usaCache"] = "true" })
        {
            prof = new Lazy<string>(() => NovoProfissional());
        }
        public string Prof => prof.Value;
        /// <summary>
        /// Queries the manager database on each read and keeps the value after Database= in the
        /// connection string.
        /// </summary>
        public string Base => Regex.Match(Sql(Id + "_ger", "SELECT stringConexaoBanco FROM Profissionais WHERE token = '" + Prof + "'"), "Database=([^;]+)").Groups[1].Value;
    }

    public class PessoaMhTests : IClassFixture<PessoaMhApp>
    {
        readonly PessoaMhApp app;
        public PessoaMhTests(PessoaMhApp app) { this.app = app; }

        JToken P(string rota, object body) => app.Post("api/mob/PessoaMhMob/" + rota, body, app.Prof);


        static string[] Nomes(JToken lista) => lista["listaItens"].Select(it => (string)it["nome"]).ToArray();

        [Fact]
        public void Professional_adds_updates_and_removes_a_client()
        {
            var email = "cli" + app.Id + "@x.com";
            // With no idPessoa, this creates the person together with a project, returned in
            // osRef.
            var cad = P("UpdatePessoaMh", new
            {
                nome = "Cliente A", email, ddd = "79", telefone = "988887777", senha = "s1", dataNasc = "1990-01-02",
                endCli = new { cep = "49000000", endereco = "Rua A", bairro = "Centro", numero = "1", codigoMun = "2800308" },
                endObra = new { cep = "49000001", endereco = "Rua Obra", bairro = "B", numero = "2", codigoMun = "2800308" }
            });
            Assert.Null((string)cad["erros"]);
            int id = (int)cad["objeto"]["idPessoa"], idOS = (int)cad["objeto"]["osRef"]["idOS"];
            // The new client is mailed their password.
            var mail = App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => (string)m["to"] == email));
            Assert.NotNull(mail);
            Assert.Contains("SUA SENHA: s1", (string)mail["text"]);
            // App.Sql answers tab-separated columns with a trailing newline; the manager
            // database's Clientes row is linked to this professional through idPessoaProf.
            Assert.Equal(email + "\t" + cad["objeto"]["usuario"] + "\n", App.Sql(app.Id + "_ger",
                "SELECT c.email, c.usuario FROM Clientes c JOIN ClientesProfissionais cp ON cp.idClientes = c.idClientes JOIN Profissionais p ON p.idProfissionais = cp.idProfissionais WHERE p.token = '" + app.Prof + "' AND cp.idPessoaProf = " + id));

            // valor2 "cli" limits the list to clients.
            Assert.Contains("Cliente A", Nomes(P("GetSelPessoa", new { take = 10, valor2 = "cli" })));
            // The city name comes back from the municipality code.
            Assert.Equal("Aracaju", (string)P("GetPessoaById", new { valorInt = id })["objeto"]["endCli"]["cidade"]);
            var porOS = P("GetPessoaByIdOS", new { valorInt = idOS })["objeto"];
            Assert.Equal(new[] { "Rua A", "Rua Obra" }, new[] { (string)porOS["endCli"]["endereco"], (string)porOS["endObra"]["endereco"] });

            // The create answer is sent back with edits; idOS is set so the site address of that
            // project is updated.
            var upd = (JObject)cad["objeto"];
            upd["nome"] = "Cliente A2"; upd["idOS"] = idOS; upd["endObra"]["endereco"] = "Obra Nova";
            Assert.Null((string)P("UpdatePessoaMh", upd)["erros"]);
            Assert.Contains("Cliente A2", Nomes(P("GetSelPessoa", new { take = 10, valor2 = "cli" })));
            Assert.Equal("Obra Nova", (string)P("GetPessoaByIdOS", new { valorInt = idOS })["objeto"]["endObra"]["endereco"]);

            Assert.Null((string)P("UpdateSenhaPessoaMh", new { idPessoa = id, senha = "nova9" })["erros"]);
            // The new password logs in, and the old one is then refused.
            Assert.Null((string)app.Post("api/mob/LoginMob/LoginMhUsuario", new { usuario = email, senha = "nova9" }, app.Prof)["erros"]);
            Assert.Equal("Usuário ou senha inválidos", (string)app.Post("api/mob/LoginMob/LoginMhUsuario", new { usuario = email, senha = "s1" }, app.Prof)["erros"]);

            // The same e-mail again answers the person already there, with its project.
            var dup = P("UpdatePessoaMh", new { nome = "Outro", email, ddd = "79", telefone = "1", dataNasc = "1990-01-02" })["objeto"];
            Assert.Equal(new[] { id, idOS }, new[] { (int)dup["idPessoa"], (int)dup["osRef"]["idOS"] });
            Assert.Equal("O.S. não localizada", (string)P("GetPessoaByIdOS", new { valorInt = 999 })["erros"]);

            // The deleted person is gone from the default list but shows up with valor2 "lixo".
            Assert.Null((string)P("DeletePessoa", new { valorInt = id })["erros"]);
            Assert.DoesNotContain("Cliente A2", Nomes(P("GetSelPessoa", new { take = 10 })));
            Assert.Contains("Cliente A2", Nomes(P("GetSelPessoa", new { take = 10, valor2 = "lixo" })));
        }

        [Fact]
        public void App_signup_gets_an_activation_code_by_mail_or_sms()
        {
            var email = "app" + app.Id + "@x.com";
            var cad = P("InsertPessoaMh", new { nome = "Cliente App", email, ddd = "79", telefone = "977776666", senha = "s2" });
            // The activation code comes back in the answer and is also in the mail, so the two can
            // be compared.
            var cod = (string)cad["objeto"]["codigoLib"];
            Assert.Contains("CÓDIGO DE ATIVAÇÃO: " + cod, (string)App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => (string)m["to"] == email))?["text"]);
            // Errors end with "\n".
            Assert.Equal("Pessoa já cadastrada.\n", (string)P("InsertPessoaMh", new { nome = "Cliente App", email, ddd = "79", telefone = "977776666", senha = "s2" })["erros"]);
            Assert.Equal("Informe um nome.\n", (string)P("InsertPessoaMh", new { email = "n" + email, ddd = "79", telefone = "1", senha = "s" })["erros"]);
            // Login is refused until codLib carries the code.
            Assert.Equal("Usuário ainda não foi ativado", (string)app.Post("api/mob/LoginMob/LoginMhUsuario", new { usuario = email, senha = "s2" }, app.Prof)["erros"]);
            Assert.Null((string)app.Post("api/mob/LoginMob/LoginMhUsuario", new { usuario = email, senha = "s2", codLib = cod }, app.Prof)["erros"]);

            // With the tenant's SMS switches on, the code goes by SMS instead, recorded with the gateway's id.
            App.Sql(app.Base, "UPDATE ConfigSiteApp SET sendSMS = 1, sendSMS2 = 1");
            // "79" plus 9 characters of app.Id from index 1, the same number sent below, so the
            // captured SMS can be found; this needs an Id at least 10 characters long.
            var tel = "79" + app.Id.Substring(1, 9);
            cod = (string)P("InsertPessoaMh", new { nome = "Cliente Sms", email = "sms" + email, ddd = "79", telefone = app.Id.Substring(1, 9), senha = "s3" })["objeto"]["codigoLib"];
            var sms = App.Esperar(() => App.Recebidos("sms").FirstOrDefault(s => (string)s["body"]["numero_destino"] == tel));
            Assert.EndsWith("CÓDIGO DE ATIVAÇÃO: " + cod, (string)sms["body"]["mensagem"]);
            // The sent-mail row is keyed by the phone number, and its subject is "SMS " followed
            // by the gateway's id.
            Assert.Equal("SMS " + sms["id"], App.Sql(app.Base, "SELECT assunto FROM EmaisEnviados WHERE para = '" + tel + "'").Trim());
        }

        [Fact]
        public void Staff_are_listed_apart_from_clients()
        {
            var email = "func" + app.Id + "@x.com";
            // tipo 1 is listed under "func", not "cli".
            var cad = P("UpdatePessoaMh", new { nome = "Func " + app.Id, email, ddd = "79", telefone = "966665555", dataNasc = "1990-01-02", tipo = 1, idOS = -1 });
            Assert.Null((string)cad["erros"]);
            Assert.Contains("Func " + app.Id, Nomes(P("GetSelPessoa", new { take = 10, valor2 = "func" })));
            Assert.DoesNotContain("Func " + app.Id, Nomes(P("GetSelPessoa", new { take = 10, valor2 = "cli" })));
            Assert.Equal(1, (int)P("GetPessoaById", new { valorInt = (int)cad["objeto"]["idPessoa"] })["objeto"]["tipo"]);
            // UpdatePessoaMh requires dataNasc; InsertPessoaMh above does not.
            Assert.Equal("Informe a data nascimento.\n", (string)P("UpdatePessoaMh", new { nome = "X", email = "x" + email, ddd = "79", telefone = "1" })["erros"]);
        }
    }
}
