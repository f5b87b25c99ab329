/*
 * Tests the point-of-sale back end against the "_movh" database: startup data with the daily pass
 * over client accounts, points of sale, devices, home messages and user login. Each fact seeds
 * rows with raw SQL through the Sql helper and then calls the API. Situacoes returns every
 * person's idSituacao as one string, so a whole state can be checked in one assertion.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class ParametrosTests : IClassFixture<App>
    {
        readonly App app;
        public ParametrosTests(App app) { this.app = app; }

        /// <summary>
        /// Trim drops the trailing newline that App.Sql's text output ends with.
        /// </summary>
        string Sql(string sql) => App.Sql(app.Id + "_movh", sql).Trim();

        JToken Inicializar(string modulo) => app.Post("api/Parametros/GetInicializacaoDado", new { valor = modulo })["objeto"];

        /// <summary>
        /// Ordered by idPessoa: "1,2,1,2,1" is the situation of persons 1 to 5.
        /// </summary>
        string Situacoes() => Sql("SELECT GROUP_CONCAT(idSituacao ORDER BY idPessoa) FROM Pessoa");

        [Fact]
        public void Startup_answers_the_module_block_and_runs_the_daily_pass_once()
        {
            // Only 'Loja' is the default row: BlockLiberaPessoaDia off, signalling on with
            // ValorSinalizaPessoa 100. Person 1's debt is 60 days old, person 3's is 10 days old,
            // person 2 has paid in full, person 4 owes but has a tolerance date 5 days ahead, and
            // person 5 has a sale of 150.
            Sql(@"INSERT INTO ParametrosGerais (Descricao, Padrao, UnicoEan, UsaProdPdv, PedirNcmprod, NaoPedeEnderecoPessoa, NaoPedeDocPessoa, PedeCelularPessoa, PedeEmailPessoa, BlockLiberaPessoaDia, VerificarSinalizacao, ValorSinalizaPessoa)
                VALUES ('Outro', 0, 0,0,0,0,0,0,0,1,0,0), ('Loja', 1, 0,0,0,0,0,0,0,0,1,100);
                INSERT INTO Modulo (IdModulo, Bloqueado, MensagemBloqueio, CorMensagemBloqueio) VALUES (3, 1, 'Modulo bloqueado', 'Red');
                INSERT INTO Pessoa (idPessoa, nome, idSituacao, recebeMerchan, dataTolerancia) VALUES
                  (1, 'Devedor antigo', 1, 0, NULL), (2, 'Pagou tudo', 2, 0, NULL), (3, 'Devedor recente', 1, 0, NULL),
                  (4, 'Com tolerancia', 2, 0, NOW() + INTERVAL 5 DAY), (5, 'Comprador', 1, 1, NULL);
                INSERT INTO PessoaConta (IdPessoaConta, IdPessoa, DataAbertura, TotalDebitos, TotalCreditos, Saldo) VALUES
                  (1, 1, NOW(), 100, 20, -80), (2, 2, NOW(), 50, 50, 0), (3, 3, NOW(), 100, 0, -100), (4, 4, NOW(), 100, 0, -100);
                INSERT INTO MovimentoContaPessoa (IdPessoaConta, DataMovimento, Valor, Credito) VALUES
                  (1, NOW() - INTERVAL 60 DAY, 100, 0), (1, NOW() - INTERVAL 50 DAY, 20, 1),
                  (2, NOW() - INTERVAL 60 DAY, 50, 0), (2, NOW() - INTERVAL 10 DAY, 50, 1),
                  (3, NOW() - INTERVAL 10 DAY, 100, 0), (4, NOW() - INTERVAL 60 DAY, 100, 0);
                INSERT INTO CupomFiscalVenda (DataInicioEmissao, Desconto, Acrescimo, ValorTotalLiquido, IdClientes, IdSituacoesItens) VALUES (NOW(), 0, 0, 150, 5, 1);");

            // The default is the row with Padrao = 1.
            Assert.Equal("Loja", (string)app.Post("api/Parametros/GetParametrosGeraisPadrao", new { })["objeto"]["descricao"]);

            // Never stamped and BlockLiberaPessoaDia off: no pass; the signalling runs on every call.
            var dado = Inicializar("3");
            Assert.True((bool)dado["bloqueado"]);
            Assert.Equal("Modulo bloqueado", (string)dado["mensagemBloqueio"]);
            Assert.True(Math.Abs(((DateTime)dado["dataHoraServidor"] - DateTime.Now).TotalMinutes) < 1);
            // Still as seeded: no pass has run.
            Assert.Equal("1,2,1,2,1", Situacoes());
            // Person 5, with a sale of 150 against the threshold of 100, is flagged.
            Assert.Equal("1", Sql("SELECT sinaliza FROM Pessoa WHERE idPessoa = 5"));

            // The daily pass: the debt older than 30 days blocks, the paid-up and the tolerated are reactivated.
            Sql("UPDATE ParametrosGerais SET BlockLiberaPessoaDia = 1 WHERE Padrao = 1");
            // Module "0" has no Modulo row, so the block answers id 0.
            Assert.Equal(0, (int)Inicializar("0")["id"]);
            // Person 1 becomes 2 (debt 60 days old); persons 2 and 4 go from 2 to 1; person 3
            // stays 1 because the debt is only 10 days old.
            Assert.Equal("2,1,1,1,1", Situacoes());
            Assert.Equal("Bloqueio por identificação de débito com mais de 30 dias", Sql("SELECT obsMotivo FROM Pessoa WHERE idPessoa = 1"));
            // The pass stamps today's date, which stops it running again the same day.
            Assert.Equal(DateTime.Now.Date.ToString("yyyy-MM-dd"), Sql("SELECT DATE(DataSincContaPessoa) FROM ParametrosGerais WHERE Padrao = 1"));

            // Stamped today: a second call changes nothing; a stamp of yesterday runs it again.
            Sql("UPDATE Pessoa SET idSituacao = 1 WHERE idPessoa = 1");
            Inicializar("3");
            Assert.Equal("1,1,1,1,1", Situacoes());
            // The flag is turned off: the yesterday stamp alone has to set off the pass.
            Sql("UPDATE ParametrosGerais SET BlockLiberaPessoaDia = 0, DataSincContaPessoa = CURDATE() - INTERVAL 1 DAY WHERE Padrao = 1");
            Inicializar("3");
            Assert.Equal("2,1,1,1,1", Situacoes());
        }

        [Fact]
        public void Points_of_sale_devices_and_messages_are_saved_and_read()
        {
            // An Ecf row with default values, whose id the point of sale refers to.
            var ecf = Sql("INSERT INTO Ecf VALUES (); SELECT LAST_INSERT_ID();");
            var res = app.Post("api/PontoVenda/CadLista", new[] { new { tipo = 0, objeto = new { idEcf = int.Parse(ecf) } } });
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            var id = (int)res["listaItens"][0]["idPontoVenda"];
            Assert.Contains(app.Get("api/PontoVenda/GetPontoVenda")["listaItens"], p => (int)p["idPontoVenda"] == id);
            // orderbyAD is added after the column name, so " desc" with its leading space puts the
            // newest point of sale first.
            var pagina = app.Post("api/PontoVenda/GetPontoVenda", new { take = 10, orderby = "IdPontoVenda", orderbyAD = " desc" });
            Assert.Equal(id, (int)pagina["listaItens"][0]["idPontoVenda"]);
            Assert.False((bool)app.Get("api/PontoVenda/GetInfoSoftware")["comErros"]);

            // The same CPU and disk pair is the same device, refreshed.
            var dev = (int)app.Post("api/Parametros/GetDevicesInicializar?nomeMaquina=pc1&cpu=c9&hd=h9&os=linux&usuario=u", new { take = 10 })["listaItens"][0]["idDevices"];
            var de2 = app.Post("api/Parametros/GetDevicesInicializar?nomeMaquina=pc2&cpu=c9&hd=h9&os=linux&usuario=u", new { take = 10 })["listaItens"].Single();
            // Same CPU and disk: the same idDevices, with the name updated to pc2.
            Assert.Equal(dev, (int)de2["idDevices"]);
            Assert.Equal("pc2", (string)de2["nomeMaquina"]);

            Sql("INSERT INTO MensagemHome (mensagem, pessoa, dataInicio) VALUES ('Bom dia', 'caixa1', NOW()), ('Outra', 'gerente', NOW())");
            // Only messages whose pessoa is "caixa1" come back.
            var msgs = app.Post("api/Parametros/GetMensagemHomeByUser", new { valor = "caixa1", take = 10 });
            Assert.Equal("Bom dia", (string)msgs["listaItens"].Single()["mensagem"]);
        }

        [Fact]
        public void Users_log_in_and_change_their_password()
        {
            // Comment holds newline-separated values; login reads idFuncionario 42 (sixth line)
            // and moduloSiPDV "5" (fifth line) from it.
            Sql(@"INSERT INTO aspnet_Users (UserId, UserName) VALUES ('11111111-1111-1111-1111-111111111111', 'caixa');
                INSERT INTO aspnet_Membership (UserId, Password, Email, IsApproved, Comment) VALUES ('11111111-1111-1111-1111-111111111111', 'velha', 'caixa@x.com', 1, '1\n2\n3\n4\n5\n42\n20\n\nfalse\n90\n2024-01-02');
                INSERT INTO aspnet_Roles (RoleId, RoleName) VALUES ('22222222-2222-2222-2222-222222222222', 'Admin');
                INSERT INTO aspnet_UsersInRoles VALUES ('11111111-1111-1111-1111-111111111111', '22222222-2222-2222-2222-222222222222');");

            // The stored password 'velha' is matched against senhaNormal.
            var u = app.Post("api/Usuario/GetLogin", new { nome = "caixa", senhaNormal = "velha" })["objeto"];
            Assert.Equal("caixa@x.com", (string)u["email"]);
            Assert.Equal(42, (int)u["idFuncionario"]);
            Assert.False((bool)u["obrigaMudaSenha"]);
            Assert.Equal("5", (string)u["moduloSiPDV"]);
            Assert.Equal(new[] { "Admin" }, u["roles"].Select(r => (string)r));
            // A wrong password answers a null objeto rather than an error status.
            Assert.Equal(JTokenType.Null, app.Post("api/Usuario/GetLogin", new { nome = "caixa", senhaNormal = "errada" })["objeto"].Type);
            Assert.Equal("caixa", (string)app.Post("api/Usuario/GetUsuario", new { })["listaItens"].Single()["nome"]);
            Assert.Equal(42, (int)app.Post("api/Usuario/GetUsuarioByNome", new { valor = "caixa" })["objeto"]["idFuncionario"]);

            // A wrong old password changes nothing; the right one sets the new one for the next login.
            Assert.Equal(JTokenType.Null, app.Post("api/Usuario/GetChangeSenha", new { nome = "caixa", senhaNormal = "errada", senhaHash = "nova" })["objeto"].Type);
            Assert.Equal(JTokenType.Object, app.Post("api/Usuario/GetChangeSenha", new { nome = "caixa", senhaNormal = "velha", senhaHash = "nova" })["objeto"].Type);
            // After the change, the old password no longer logs in.
            Assert.Equal(JTokenType.Null, app.Post("api/Usuario/GetLogin", new { nome = "caixa", senhaNormal = "velha" })["objeto"].Type);
            Assert.Equal("caixa", (string)app.Post("api/Usuario/GetLogin", new { nome = "caixa", senhaNormal = "nova" })["objeto"]["nome"]);
        }
    }
}
