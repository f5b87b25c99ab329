/*
 * Exercises the person API end to end through the shared App fixture. Pessoa builds a JSON person
 * body, Cad posts one or more of them as a single CadLista batch, and Lista posts a query and
 * returns its listaItens array. The first test registers persons and then reads, updates and links
 * them. The second checks that invalid input is refused. The third covers birthdays, sync and
 * company removal, all using ids taken from the batch reply in input order.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SiServCore.Tests
{
    public class PessoaTests : IClassFixture<App>
    {
        /// <summary>
        /// One App instance is shared by every test in this class through IClassFixture.
        /// </summary>
        readonly App app;
        public PessoaTests(App app) { this.app = app; }

        /// <summary>
        /// When cpf or cnpj is null the matching sub-object is serialized as null, so a call gives
        /// a physical person, a legal person, or neither. The default cep has eight digits; the
        /// rules test passes a seven-digit one.
        /// </summary>
        static JObject Pessoa(string nome, long? cpf = null, long? cnpj = null, string cep = "49000000") => JObject.FromObject(new
        {
            nome, idSituacao = 1, logradouro = "Rua A", numero = "10", bairro = "Centro", codigoUf = "SE", codigoMunicipio = "2800308", cep,
            pessoaFisica = cpf == null ? null : new { cpf, dataNascimento = (DateTime?)new DateTime(1990, 5, 4) },
            pessoaJuridica = cnpj == null ? null : new { cnpj, nomeFantasia = nome + " Ltda" },
        });

        /// <summary>
        /// Every item in the batch gets the same tipo: these tests use 0 to insert and 1 to send
        /// back a changed record.
        /// </summary>
        JToken Cad(int tipo, params JObject[] pessoas) =>
            app.Post("api/Pessoa/CadLista", pessoas.Select(p => new { tipo, objeto = p }).ToArray());

        JArray Lista(string url, object body) => (JArray)app.Post(url, body)["listaItens"];

        [Fact]
        public void Persons_are_registered_found_changed_and_given_address_image_account_and_group()
        {
            var empresa = Pessoa("Loja Beta", cnpj: 11222333000181L);
            empresa["empresas"] = JObject.FromObject(new { buscaProdAdm = 1 });
            var pessoa = Pessoa("Ana Lima", cpf: 12345678909L);
            pessoa["apelido"] = "Aninha"; pessoa["telefone2"] = "79911112222";
            // Both persons go in one batch, so listaItens[0] is Ana and listaItens[1] is the
            // company, in the order they were passed.
            var res = Cad(0, pessoa, empresa);
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            int ana = (int)res["listaItens"][0]["idPessoa"], loja = (int)res["listaItens"][1]["idPessoa"];

            Assert.Equal("Ana Lima", (string)Lista("api/Pessoa/GetPessoaById", new { valor = ana.ToString() })[0]["nome"]);
            // The CPF is stored as the number 12345678909 but looked up in punctuated form. Single
            // also asserts that exactly one person matches.
            Assert.Equal(ana, (int)Lista("api/Pessoa/GetPessoaByCPF", new { valor = "123.456.789-09" }).Single()["idPessoa"]);
            Assert.Equal(loja, (int)Lista("api/Pessoa/GetPessoaByCNPJ", new { valor = "11.222.333/0001-81" }).Single()["idPessoa"]);
            // idParam=4 with valor Beta finds the company from part of its name, and totItens
            // reports one match.
            var achados = app.Post("api/Pessoa/GetPessoasByFiltro?idParam=4&valor=Beta", new { take = 10 });
            Assert.Equal(1, (int)achados["totItens"]);
            Assert.Equal(loja, (int)achados["listaItens"][0]["idPessoa"]);
            // Found through the apelido Aninha; the next line finds her through telefone2 with
            // tipoBusca=2.
            Assert.Equal(ana, (int)Lista("api/Pessoa/GetPessoasByFiltroCadNew?idSituacao=-1&valor=Aninha", new { take = 10 }).Single()["idPessoa"]);
            Assert.Equal(ana, (int)Lista("api/Pessoa/GetPessoasByFiltro?tipoBusca=2&valor=79911112222", new { take = 10 }).Single()["idPessoa"]);

            // The client sends back what it read, changed.
            var lida = (JObject)Lista("api/Pessoa/GetPessoaById", new { valor = ana.ToString() })[0];
            lida["nome"] = "Ana Souza";
            Assert.False((bool)Cad(1, lida)["comErros"]);
            var mudada = Lista("api/Pessoa/GetPessoaById", new { valor = ana.ToString() })[0];
            Assert.Equal("Ana Souza", (string)mudada["nome"]);
            // The update body carried the dataCadastro it was read with, and the stored value must
            // come back unchanged.
            Assert.Equal((DateTime)lida["dataCadastro"], (DateTime)mudada["dataCadastro"]);

            Assert.False((bool)app.Post("api/Enderecos/CadLista", new[] { new { tipo = 0, objeto = new { idPessoa = ana, descricao = "Casa", ativo = true } } })["comErros"]);
            // An inactive address is added, so Single on the next line asserts that only the
            // active "Casa" is listed.
            app.Post("api/Enderecos/CadLista", new[] { new { tipo = 0, objeto = new { idPessoa = ana, descricao = "Antigo", ativo = false } } });
            Assert.Equal("Casa", (string)Lista("api/Enderecos/GetEnderecosByIdPessoa", new { valor = ana.ToString() }).Single()["descricao"]);
            Assert.False((bool)app.Post("api/PessoaImagens/CadLista", new[] { new { tipo = 0, objeto = new { idPessoa = loja, padrao = true } } })["comErros"]);
            Assert.Single(Lista("api/PessoaImagens/GetPessoaImagensByIdPadrao", new { valor = loja.ToString(), take = 10 }));
            Assert.Single(app.Get("api/Empresas/GetPessoaImagensByIdPadrao?id=" + loja)["listaItens"]);

            var empresas = app.Get("api/Empresas/GetEmpresas")["listaItens"];
            // The company row's idEmpresa equals its person id, and its name is reached through
            // idEmpresaNavigation.
            Assert.Equal("Loja Beta", (string)empresas.Single(e => (int)e["idEmpresa"] == loja)["idEmpresaNavigation"]["nome"]);
            Assert.Single(app.Get("api/Empresas/GetEmpresasById?id=" + loja)["listaItens"]);

            // The open account is created once and then found again.
            var conta = Lista("api/ContaPessoa/GetContaPessoa", new { valor = ana.ToString() }).Single();
            // A first lookup yields a zero balance; the second lookup must return the same
            // idPessoaConta.
            Assert.Equal(0m, (decimal)conta["saldo"]);
            Assert.Equal((int)conta["idPessoaConta"], (int)Lista("api/ContaPessoa/GetContaPessoa", new { valor = ana.ToString() }).Single()["idPessoaConta"]);
            Assert.False((bool)app.Post("api/ContaPessoa/GetInsumosPessoaByIdCliente?idCliente=" + ana + "&tipo=1&tipoPessoa=3", new { })["comErros"]);
            // An empty valor must be reported as an error rather than answered.
            Assert.True((bool)app.Post("api/ContaPessoa/GetContaPessoa", new { valor = "" })["comErros"]);

            // The group row is inserted straight into the database named app.Id + "_movh".
            // LAST_INSERT_ID returns the new id as text, which is trimmed before int.Parse.
            var grupo = App.Sql(app.Id + "_movh", "INSERT INTO GruposPessoa VALUES (); SELECT LAST_INSERT_ID();").Trim();
            // valor lists the person ids separated by ';', so both Ana and the company join the
            // group.
            Assert.False((bool)app.Post("api/GrupoPessoas/GetAplicarGrupoPessoas", new { valorInt = int.Parse(grupo), valor = ana + ";" + loja })["comErros"]);
            // Both were added to the group, but tipoPessoa=2 leaves only the company.
            var noGrupo = app.Post("api/Pessoa/GetPessoasByFiltroCadNew?idSituacao=-1&tipoPessoa=2&idGrupo=" + grupo, new { take = 10 });
            Assert.Equal(loja, (int)noGrupo["listaItens"].Single()["idPessoa"]);

            // A request carrying a professional's token is served from that professional's base.
            var token = app.NovoProfissional();
            // A person with neither CPF nor CNPJ, registered with the professional's token.
            Assert.False((bool)app.Post("api/Pessoa/CadLista", new[] { new { tipo = 0, objeto = Pessoa("Cliente Gama") } }, token)["comErros"]);
            Assert.Single(app.Post("api/Pessoa/GetPessoasByFiltroCadNew?idSituacao=-1&valor=Gama", new { take = 10 }, token)["listaItens"]);
            // Without the token the same search finds nothing, so the record went only to the
            // professional's base.
            Assert.Empty(Lista("api/Pessoa/GetPessoasByFiltroCadNew?idSituacao=-1&valor=Gama", new { take = 10 }));
        }

        [Fact]
        public void Persons_breaking_the_rules_are_refused_and_nothing_is_stored()
        {
            // "4900000" has seven digits, so validation fails and the next query confirms that
            // nothing was stored.
            var res = Cad(0, Pessoa("Cep Curto", cpf: 70000000001L, cep: "4900000"));
            Assert.True((bool)res["errosValidacao"]);
            Assert.Contains("Informe um CEP com 8 digitos", (string)res["erros"]);
            Assert.Equal(0, (int)app.Post("api/Pessoa/GetPessoasByFiltro?valor=Cep Curto", new { take = 10 })["totItens"]);

            Assert.False((bool)Cad(0, Pessoa("Primeiro", cpf: 70000000002L))["comErros"]);
            res = Cad(0, Pessoa("Segundo", cpf: 70000000002L));
            // The second registration reuses the CPF, and the error names the person already
            // holding it.
            Assert.Equal("CPF já cadastrado para:\n\nPrimeiro", (string)res["erros"]);
            // Persons without a CPF or CNPJ are not taken for one another.
            foreach (var n in new[] { "1", "2" })
            {
                JObject fis = Pessoa("Sem CPF " + n), jur = Pessoa("Sem CNPJ " + n);
                // Empty sub-objects carry no CPF or CNPJ; over two passes none of the four may
                // clash with another.
                fis["pessoaFisica"] = new JObject(); jur["pessoaJuridica"] = new JObject();
                Assert.False((bool)Cad(0, fis, jur)["comErros"]);
            }

            res = Cad(0, Pessoa("Os Dois", cpf: 70000000003L, cnpj: 70000000000103L));
            Assert.True((bool)res["errosValidacao"]);
            // Validation refuses a body with both sub-objects, and nothing named "Os Dois" is
            // stored.
            Assert.Equal("pessoa nao pode ser fisica e juridica", (string)res["erros"]);
            Assert.Equal(0, (int)app.Post("api/Pessoa/GetPessoasByFiltro?valor=Os Dois", new { take = 10 })["totItens"]);

            res = app.Post("api/GrupoPessoas/GetAplicarGrupoPessoas", new { valorInt = 999, valor = "1" });
            Assert.Equal("Grupo não localizado ID: 999", (string)res["erros"]);
        }

        [Fact]
        public void Birthdays_company_removal_and_sync_follow_the_stored_fields()
        {
            var hoje = Pessoa("Aniversariante", cpf: 70000000010L);
            // Born exactly 30 years ago today; the next person is born one day later.
            hoje["pessoaFisica"]["dataNascimento"] = DateTime.Now.Date.AddYears(-30);
            var amanha = Pessoa("Aniversariante Amanha", cpf: 70000000029L);
            amanha["pessoaFisica"]["dataNascimento"] = DateTime.Now.Date.AddDays(1).AddYears(-30);
            var empresa = Pessoa("Empresa Sai", cnpj: 70000000000110L);
            empresa["empresas"] = new JObject();
            var res = Cad(0, hoje, empresa, amanha);
            int id = (int)res["listaItens"][0]["idPessoa"], emp = (int)res["listaItens"][1]["idPessoa"];

            // Refreshes birthday data before the queries below.
            Assert.False((bool)app.Get("api/Pessoa/GetAtualizaAniversarios")["comErros"]);
            // With valor "0" the list must include both the today and the tomorrow person, while
            // valor "1" must exclude today's.
            Assert.Contains(Lista("api/Pessoa/GetPessoaByAniversario", new { valor = "0" }), p => (int)p["idPessoa"] == id);
            Assert.Contains(Lista("api/Pessoa/GetPessoaByAniversario", new { valor = "0" }), p => (int)p["idPessoa"] == (int)res["listaItens"][2]["idPessoa"]);
            Assert.DoesNotContain(Lista("api/Pessoa/GetPessoaByAniversario", new { valor = "1" }), p => (int)p["idPessoa"] == id);

            // The sync window runs from one hour ago to now, both in sortable "s" format.
            var sinc = app.Post("api/Pessoa/GetPessoaSinc?data=" + DateTime.Now.AddHours(-1).ToString("s") + "&dataAgoraRef=" + DateTime.Now.ToString("s"), new { take = 100 });
            Assert.Contains(sinc["listaItens"], p => (int)p["idPessoa"] == id);

            // Removing the company clears its Empresas row, yet the person record itself remains.
            Assert.False((bool)app.Post("api/Pessoa/GetDelEmpresa", new { valor = emp.ToString() })["comErros"]);
            Assert.Empty(app.Get("api/Empresas/GetEmpresasById?id=" + emp)["listaItens"]);
            Assert.Single(Lista("api/Pessoa/GetPessoaById", new { valor = emp.ToString() }));
        }
    }
}
