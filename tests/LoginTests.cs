/*
 * Exercises the mobile login routes for tenant persons, professionals, clients of a professional
 * and advertisers, plus the web login handshake, against the shared App fixture. Each test creates
 * its own professional through NovoProfissional with an e-mail built from app.Id and a letter, so
 * tests sharing the fixture don't reach each other's rows. Activation codes and new passwords are
 * read back from the mail the program sends, through Mail, and every refusal is checked by
 * comparing the erros text that Erro pulls from the JSON answer. Steps inside a test depend on
 * their order: activation comes before a password login, and a recovered password must be read
 * before it is changed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class LoginTests : IClassFixture<App>
    {
        /// <summary>
        /// Route prefix shared by every login call; the action name is appended to it.
        /// </summary>
        const string L = "api/mob/LoginMob/";
        readonly App app;
        public LoginTests(App app) { this.app = app; }

        /// <summary>
        /// Management database for this run, e.g. Id "ab12" gives "ab12_ger"; Base and the blocking
        /// updates query it.
        /// </summary>
        string Ger => app.Id + "_ger";

        /// <summary>
        /// Reads the professional's connection string by token and keeps the Database= value, e.g.
        /// "Server=h;Database=t7;Uid=u" gives "t7"; a string with no Database= part yields an empty
        /// string, as a failed Regex group does.
        /// </summary>
        string Base(string token) =>
            Regex.Match(App.Sql(Ger, "SELECT stringConexaoBanco FROM Profissionais WHERE token='" + token + "'"), "Database=([^;]+)").Groups[1].Value;

        // The mail the SMTP stand-in got for this address whose text holds the marker; answers the value after it.
        static string Mail(string to, string marcador)
        {
            // Polls 50 times, 100 ms apart, about five seconds, since the mail arrives after the
            // request returns; the last match is taken so a resent code or a later password wins
            // over earlier mails.
            for (int i = 0; i < 50; i++)
            {
                var m = App.Recebidos("mail").LastOrDefault(it => ((string)it["to"]).Contains(to) && ((string)it["text"]).Contains(marcador));
                // The marker is escaped so it matches literally, then spaces are skipped and the
                // next run of non-space characters is captured, e.g. "Senha: Xy9k\n" with marker
                // "Senha:" gives "Xy9k".
                if (m != null) return Regex.Match((string)m["text"], Regex.Escape(marcador) + @"\s*(\S+)").Groups[1].Value;
                Thread.Sleep(100);
            }
            // Fails the test once the polling window passes with no matching mail.
            Assert.Fail("no mail to " + to + " with " + marcador);
            return null;
        }

        /// <summary>
        /// The token is optional: routes for professionals, clients and advertisers are called with
        /// null and find the account from the e-mail alone.
        /// </summary>
        JToken Login(string rota, string usuario, string senha, string token = null, string codLib = null) =>
            app.Post(L + rota, new { usuario, senha, codLib }, token);

        /// <summary>
        /// Null when the answer carries no error, which the tests use as their success check.
        /// </summary>
        static string Erro(JToken res) => (string)res["erros"];

        [Fact]
        public void Person_activates_logs_in_recovers_and_changes_password()
        {
            var email = app.Id + "p@prof.com";
            var token = app.NovoProfissional(email);
            // The activation code is mailed when the professional is created, so it can be read
            // before any login attempt.
            var codigo = Mail(email, "CÓDIGO DE ATIVAÇÃO:");

            // Without codLib the login is refused as not activated, a wrong code "000" gets its
            // own message, and only the mailed code lets the first login through.
            Assert.Equal("Usuário ainda não foi ativado", Erro(Login("LoginMhUsuario", email, "senha1", token)));
            Assert.Equal("Código de ativação inválido", Erro(Login("LoginMhUsuario", email, "senha1", token, "000")));
            var res = Login("LoginMhUsuario", email, "senha1", token, codigo);
            Assert.Null(Erro(res));
            Assert.Equal("Prof " + app.Id, (string)res["objeto"]["nome"]);
            Assert.Equal("Usuário ou senha inválidos", Erro(Login("LoginMhUsuario", email, "errada", token)));
            Assert.Equal("Informe um usuário e senha", Erro(Login("LoginMhUsuario", "", "x", token)));

            // RecuperarSenha takes the e-mail as a bare string body; the new password comes by
            // mail and replaces "senha1".
            Assert.Null(Erro(app.Post(L + "RecuperarSenha", email, token)));
            var nova = Mail(email, "Senha:");
            // idPessoa from this login is what AlterarSenha needs to find the person.
            var idPessoa = (int)Login("LoginMhUsuario", email, nova, token)["objeto"]["idPessoa"];
            Assert.Equal("Senha atual inválida", Erro(app.Post(L + "AlterarSenha", new { idPessoa, senhaAtual = "x", novaSenha = "outra" }, token)));
            Assert.Null(Erro(app.Post(L + "AlterarSenha", new { idPessoa, senhaAtual = nova, novaSenha = "outra" }, token)));
            Assert.Null(Erro(Login("LoginMhUsuario", email, "outra", token)));
            // After the change the recovered password is refused.
            Assert.NotNull(Erro(Login("LoginMhUsuario", email, nova, token)));
        }

        [Fact]
        public void Person_logs_in_by_user_or_cpf_first_password_is_kept_and_inactive_is_refused()
        {
            var token = app.NovoProfissional(app.Id + "u@prof.com");
            // The staff person is inserted straight into the professional's own tenant database,
            // found through Base.
            var db = Base(token);
            // LAST_INSERT_ID runs in the same command as the insert so it returns this row's id;
            // func 1 marks the person as staff for LoginMhFunc.
            var id = App.Sql(db, "INSERT INTO Pessoa (nome, usuarioAcesso, func) VALUES ('Func', 'u" + app.Id + "', 1); SELECT LAST_INSERT_ID();").Trim();
            // The CPF row shares the person's id, so the same person can be found by user name or
            // by CPF.
            App.Sql(db, "INSERT INTO PessoaFisica (idPessoaFisica, cpf) VALUES (" + id + ", 12345678909)");

            Assert.Equal("Usuário não cadastrado", Erro(Login("LoginMhUsuario", "ninguem", "x", token)));
            // No password stored yet: the first one given becomes the password.
            Assert.Equal("Func", (string)Login("LoginMhUsuario", "u" + app.Id, "p1", token)["objeto"]["nome"]);
            // The CPF finds the same person, but "p2" is refused because the previous login
            // already stored "p1".
            Assert.Equal("Usuário ou senha inválidos", Erro(Login("LoginMhUsuario", "12345678909", "p2", token)));
            Assert.Equal(int.Parse(id), (int)Login("LoginMhUsuario", "12345678909", "p1", token)["objeto"]["idPessoa"]);
            Assert.True((bool)Login("LoginMhFunc", "u" + app.Id, "p1", token)["objeto"]["func"]);

            // Situation 2 makes the login refuse the person as inactive.
            App.Sql(db, "UPDATE Pessoa SET idSituacao=2 WHERE idPessoa=" + id);
            Assert.Equal("Usuário inátivo", Erro(Login("LoginMhUsuario", "u" + app.Id, "p1", token)));
            // Back to situation 1 but with func cleared, LoginMhFunc gives the generic refusal
            // instead of accepting a non-staff person.
            App.Sql(db, "UPDATE Pessoa SET idSituacao=1, func=0 WHERE idPessoa=" + id);
            Assert.Equal("Usuário ou senha inválidos", Erro(Login("LoginMhFunc", "u" + app.Id, "p1", token)));
            // Found by user name, with no e-mail to send a new password to.
            Assert.Equal("E-Mail não esta em um formato correto.\n", Erro(app.Post(L + "RecuperarSenha", "u" + app.Id, token)));
        }

        [Fact]
        public void Professional_code_again_recovery_change_and_refusals()
        {
            var email = app.Id + "l@prof.com";
            var token = app.NovoProfissional(email);
            // LoginProfissional is called without a token; the e-mail alone identifies the
            // professional.
            Assert.Equal("Usuário ainda não foi ativado", Erro(Login("LoginProfissional", email, "senha1")));
            Assert.Null(Erro(app.Post(L + "ReenviarCodLibProf", email)));
            // ReenviarCodLibProf writes a new code into the messenger column of the tenant's
            // Pessoa table; the mail holding that exact code is awaited, tying the mail to the
            // resend.
            var codigo = App.Sql(Base(token), "SELECT messenger FROM Pessoa").Trim();
            Mail(email, "CÓDIGO DE ATIVAÇÃO: " + codigo);
            // A successful professional login answers the professional's own token as tokenInfo.
            Assert.Equal(token, (string)Login("LoginProfissional", email, "senha1", null, codigo)["objeto"]["tokenInfo"]);

            Assert.Null(Erro(app.Post(L + "RecuperarSenhaProf", email)));
            var nova = Mail(email, "Senha:");
            // After recovery the original password no longer works.
            Assert.Equal("Usuário ou senha inválidos", Erro(Login("LoginProfissional", email, "senha1")));
            Assert.Null(Erro(Login("LoginProfissional", email, nova)));
            // AlterarSenhaProf finds the professional by token only, so no idPessoa is sent.
            Assert.Equal("Senha atual inválida", Erro(app.Post(L + "AlterarSenhaProf", new { senhaAtual = "x", novaSenha = "s2" }, token)));
            Assert.Null(Erro(app.Post(L + "AlterarSenhaProf", new { senhaAtual = nova, novaSenha = "s2" }, token)));

            // A block with a reason gives "Usuário bloqueado." followed by a newline and that
            // reason.
            App.Sql(Ger, "UPDATE Profissionais SET bloqueado=1, motivoBloqueio='em atraso' WHERE token='" + token + "'");
            Assert.Equal("Usuário bloqueado.\nem atraso", Erro(Login("LoginProfissional", email, "s2")));
            // With the block cleared and removido set, the refusal becomes the cancel message.
            App.Sql(Ger, "UPDATE Profissionais SET bloqueado=0, removido=1 WHERE token='" + token + "'");
            Assert.Equal("Usuário cancelado.", Erro(Login("LoginProfissional", email, "s2")));
        }

        [Fact]
        public void Client_of_a_professional_activates_recovers_changes_and_is_refused_when_blocked()
        {
            var token = app.NovoProfissional(app.Id + "c@prof.com");
            var cli = "cli" + app.Id + "@cli.com";
            // The professional adds the client; its first password is the phone's last four digits.
            Assert.Null(Erro(app.Post("api/mob/PessoaMhMob/UpdatePessoaMh", new { nome = "Cliente", email = cli, ddd = "79", telefone = "988881234", dataNasc = "1990-01-02" }, token)));
            // The client's id is read from Clientes in the management database; the
            // change-password call below needs it.
            var idCli = App.Sql(Ger, "SELECT idClientes FROM Clientes WHERE email='" + cli + "'").Trim();

            Assert.Null(Erro(app.Post(L + "ReenviarCodLibClienteProf", cli)));
            // "1234" is the last four digits of "988881234"; the login is still refused until the
            // code is used.
            Assert.Equal("Usuário ainda não foi ativado", Erro(Login("LoginClienteProf", cli, "1234")));
            var codigo = Mail(cli, "CÓDIGO DE ATIVAÇÃO:");
            // Activating through codLib answers the owning professional's token and name.
            var res = Login("LoginClienteProf", cli, "1234", null, codigo)["objeto"];
            Assert.Equal(token, (string)res["tokenInfo"]);
            Assert.Equal("Prof " + app.Id, (string)res["nomeProf"]);

            Assert.Null(Erro(app.Post(L + "RecuperarSenhaClienteProf", cli)));
            var nova = Mail(cli, "Senha:");
            // AlterarSenhaClienteProf is called with no token and takes the Clientes id as
            // idPessoa.
            Assert.Null(Erro(app.Post(L + "AlterarSenhaClienteProf", new { idPessoa = int.Parse(idCli), senhaAtual = nova, novaSenha = "c2" })));
            Assert.Null(Erro(Login("LoginClienteProf", cli, "c2")));

            // Blocking on the client row refuses the client with the reason appended after a
            // newline.
            App.Sql(Ger, "UPDATE Clientes SET bloqueio=1, motivoBloqueio='sem contrato' WHERE idClientes=" + idCli);
            Assert.Equal("Usuário bloqueado.\nsem contrato", Erro(Login("LoginClienteProf", cli, "c2")));
        }

        [Fact]
        public void Advertiser_signs_up_logs_in_recovers_and_changes_password()
        {
            var email = "anun" + app.Id + "@anun.com";
            // An empty sign-up lists each missing field, every one ending in a newline.
            Assert.Equal("Informe o email\nInforme o nome\nInforme uma senha\n", Erro(app.Post(L + "CadNovoAnunciante", new { valor = "" })));
            // valor, valor2 and valor3 carry the e-mail, the name and the password.
            var cad = app.Post(L + "CadNovoAnunciante", new { valor = email, valor2 = "Anunciante", valor3 = "a1" });
            Assert.Null(Erro(cad));
            var id = (int)Login("LoginAnunciante", email, "a1")["objeto"]["idPessoa"];
            // The id from sign-up and the id from login must be the same person.
            Assert.Equal((int)cad["objeto"]["idPessoa"], id);
            Assert.Equal("Usuário ou senha inválidos", Erro(Login("LoginAnunciante", email, "x")));

            Assert.Null(Erro(app.Post(L + "RecuperarSenhaAnunciante", new { valor = email })));
            var nova = Mail(email, "Senha:");
            // "a1" is refused because recovery already replaced it with the mailed password.
            Assert.Equal("Senha atual inválida", Erro(app.Post(L + "AlterarSenhaAnunciante", new { idPessoa = id, senhaAtual = "a1", novaSenha = "a2" })));
            Assert.Null(Erro(app.Post(L + "AlterarSenhaAnunciante", new { idPessoa = id, senhaAtual = nova, novaSenha = "a2" })));
            Assert.Equal("Anunciante", (string)Login("LoginAnunciante", email, "a2")["objeto"]["nome"]);
        }

        [Fact]
        public void Web_login_answers_the_professional_once_the_app_confirmed_the_code()
        {
            var token = app.NovoProfissional(app.Id + "w@prof.com");
            // The code is made unique per run so polls from other tests can't confirm it.
            var codigo = "web" + app.Id;
            // Polled twice to show that, before confirmation, repeated polls keep answering a null
            // objeto.
            Assert.Equal(JTokenType.Null, app.Post(L + "LoginWeb", new { valor = codigo })["objeto"].Type);
            Assert.Equal(JTokenType.Null, app.Post(L + "LoginWeb", new { valor = codigo })["objeto"].Type);
            // The app side confirms: same code, podeBuscar true and the professional's token in
            // valor2, sent with that token.
            app.Post(L + "LoginWeb", new { valor = codigo, podeBuscar = true, valor2 = token }, token);
            // The next poll with the bare code now answers the professional's token.
            Assert.Equal(token, (string)app.Post(L + "LoginWeb", new { valor = codigo })["objeto"]["tokenInfo"]);
        }
    }
}
