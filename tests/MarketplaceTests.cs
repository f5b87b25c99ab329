using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;
using ObjMem = JalneVik.Config.ObjMem;

namespace SiServCore.Tests
{
    public class MarketplaceTests : IClassFixture<App>
    {
        readonly App app;
        public MarketplaceTests(App app) { this.app = app; }

        /// <summary>
        /// The upload payload for logos and product pictures, read once for the whole class.
        /// </summary>
        static readonly byte[] Img = File.ReadAllBytes(Path.Combine(App.Root, "SiServCore", "img", "anunciante.png"));

        JToken A(string rota, object body) => app.Post("api/mob/AnuncianteGerMob/" + rota, body);
        JToken P(string rota, object body) => app.Post("api/mob/ProdGerMob/" + rota, body);
        JToken C(string rota, object body) => app.Post("api/mob/CarrinhoGerMob/" + rota, body);

        /// <summary>
        /// Adds an advertiser of a new type and answers its id (UpdateAnunciante answers the DTO as sent).
        /// </summary>
        int NovoAnunciante(string nome, bool aprovado, string mun = "2800308", byte[] img = null)
        {
            // A fresh tipoAnunciante name makes the server create a type; idu "a" + nome names the
            // logo file logoa{nome}.png, as the tests check.
            var r = A("UpdateAnunciante", new { nome, email = nome + "@x.com", tipoAnunciante = "Tipo " + nome, codigoMunicipio = mun, aprovado, cliApp = true, admApp = true, idu = "a" + nome, img });
            Assert.Null((string)r["erros"]);
            // Single requires the name filter to match exactly one advertiser.
            return (int)A("GetAnunciantes", new { take = 10, valor = nome })["listaItens"].Single()["idAnunciantes"];
        }


        [Fact]
        public void Advertiser_with_products_and_a_cart()
        {
            var nome = "loja" + app.Id;
            int idA = NovoAnunciante(nome, true, img: Img);
            Assert.True(File.Exists(app.PathImg + "Anunciantes/logoa" + nome + ".png"));
            // Municipality code 2800308 resolves to the city Aracaju.
            Assert.Equal("Aracaju", (string)A("GetAnunciante", new { valorInt = idA })["objeto"]["cidade"]);
            // valor3 restricts the app list to advertisers of that municipality code.
            Assert.Contains(A("GetAnunciantesApp", new { take = 10, valor3 = "2800308" })["listaItens"], a => (int)a["idAnunciantes"] == idA);
            // valor3 "anunciantes" limits the municipalities to those with advertisers, so São
            // Paulo, with none, is absent.
            var comAnunciantes = app.Post("api/mob/MunicipioMob/GetMunicipios", new { take = 10, valor3 = "anunciantes" })["listaItens"].Select(m => (string)m["nome"]).ToList();
            Assert.Contains("Aracaju", comAnunciantes);
            Assert.DoesNotContain("São Paulo", comAnunciantes);

            // The product total is answered in the idProdutos field of objeto.
            int tot = (int)P("GetProdutosTot", new { })["objeto"]["idProdutos"];
            // Naming a new tipoProduto creates the type, which the next call finds by its valor to
            // use its chave as an id.
            Assert.Null((string)P("UpdateProd", new { descricao = "Mesa", codigo = "M1", tipoProduto = "Mesas", idAnunciante = idA, valor = 10.5, aprovado = true, cliApp = true, admApp = true, idu = "m" + app.Id, img = Img })["erros"]);
            var tipo = P("GetTipoProduto", new { take = 10 })["listaItens"].Single(t => (string)t["valor"] == "Mesas")["chave"];
            Assert.Null((string)P("UpdateProd", new { descricao = "Cadeira", codigo = "C1", idTipoProduto = (int)tipo, idAnunciante = idA, valor = 5, aprovado = true, cliApp = true, admApp = true, idu = "c" + app.Id, img = Img })["erros"]);
            var prods = P("GetProdutos", new { take = 10, valor3 = idA.ToString() })["listaItens"];
            Assert.Equal(new[] { "Cadeira", "Mesa" }, prods.Select(p => (string)p["descricao"]));
            Assert.Equal(new[] { "Cadeira", "Mesa" }, P("GetProdutosApp", new { take = 10, valor3 = idA.ToString(), valor4 = "cli" })["listaItens"].Select(p => (string)p["descricao"]));
            Assert.Equal(tot + 2, (int)P("GetProdutosTot", new { })["objeto"]["idProdutos"]);
            // Product pictures are saved as prod + idu + .png, here prodc… and prodm….
            Assert.Equal(new[] { "prodc" + app.Id + ".png", "prodm" + app.Id + ".png" },
                Directory.GetFiles(app.PathImg + "Produtos", "prod*" + app.Id + ".png").Select(Path.GetFileName).OrderBy(f => f));
            // Indices follow the order asserted above: Cadeira first, Mesa second.
            int idMesa = (int)prods[1]["idProdutos"], idCadeira = (int)prods[0]["idProdutos"];
            // The saved picture differs from the default produto.png, so the sent bytes were
            // stored.
            Assert.NotEqual(File.ReadAllBytes(app.PathImg + "produto.png"), File.ReadAllBytes(app.PathImg + "Produtos/prodm" + app.Id + ".png"));

            // Without idCarrinhos a new cart is created; the answer carries its idCarrinhos and
            // the new item's idItensCarrinho.
            var item = C("UpdateCarrinhoApp", new { idProdutos = idMesa, codigo = "M1", descricao = "Mesa", valor = 10.5, quantidade = 2 })["objeto"];
            int idC = (int)item["idCarrinhos"];
            C("UpdateCarrinhoApp", new { idCarrinhos = idC, idProdutos = idCadeira, codigo = "C1", descricao = "Cadeira", valor = 5, quantidade = 1 });
            var carr = C("GetCarrinhoApp", new { valorInt = idA })["objeto"];
            // totItens adds the quantities, 2 + 1 = 3, and total adds the valor fields sent, 10.5
            // + 5 = 15.5.
            Assert.Equal(new[] { idC, 3, 15.5m }, new[] { (int)carr["idCarrinhos"], (decimal)carr["totItens"], (decimal)carr["total"] });
            // A valor that matches no cart leaves objeto null.
            Assert.Equal(JTokenType.Null, C("GetCarrinhoApp", new { valorInt = idA, valor = "sem" + app.Id })["objeto"].Type);
            // Every item of the cart is listed with its id, and an item changed by that id is changed, not added.
            var itens = C("GetItensCarrinhoApp", new { valorInt = idC })["listaItens"];
            Assert.Equal(new[] { "Cadeira", "Mesa" }, itens.Select(i => (string)i["descricao"]).OrderBy(d => d));
            Assert.Equal((int)item["idItensCarrinho"], (int)itens.Single(i => (string)i["descricao"] == "Mesa")["idItensCarrinho"]);
            // Sending the item's idItensCarrinho with quantity 1 replaces Mesa's quantity:
            // totItens becomes 1 + 1 = 2.
            C("UpdateCarrinhoApp", new { idCarrinhos = idC, idItensCarrinho = (int)item["idItensCarrinho"], idProdutos = idMesa, codigo = "M1", descricao = "Mesa", valor = 10.5, quantidade = 1 });
            Assert.Equal(2m, (decimal)C("GetCarrinhoApp", new { valorInt = idA })["objeto"]["totItens"]);
            // Cart id 0 lists no items.
            Assert.Empty(C("GetItensCarrinhoApp", new { valorInt = 0 })["listaItens"]);
            Assert.Equal(idC, (int)C("GetCarrinhos", new { take = 10, valorInt = idA })["listaItens"].Single()["idCarrinhos"]);

            Assert.Null((string)P("DeleteProduto", new { valorInt = idCadeira })["erros"]);
            Assert.Equal("Mesa", (string)P("GetProdutos", new { take = 10, valor3 = idA.ToString() })["listaItens"].Single()["descricao"]);
            Assert.Equal(tot + 1, (int)P("GetProdutosTot", new { })["objeto"]["idProdutos"]);
            // The picture file is gone under both the idu name and an id-based name.
            Assert.False(File.Exists(app.PathImg + "Produtos/prodc" + app.Id + ".png") || File.Exists(app.PathImg + "Produtos/prod" + idCadeira + ".png"));
        }

        [Fact]
        public void Leads_pre_registration_states_and_cities()
        {
            var lead = "lead" + app.Id + "@x.com";
            // A post stores the name with the email.
            app.Post("api/HotCli/Post", new { email = lead, nome = "Lead" });
            var pre = "pre" + app.Id + "@x.com";
            // A bare GET with an email records it without a name.
            app.Get("api/HotCli?email=" + pre);
            // App.Sql answers tab-separated rows each ending in a newline, with NULL for the
            // missing name.
            Assert.Equal("Lead\t" + lead + "\nNULL\t" + pre + "\n", App.Sql(app.Id + "_ger", "SELECT nome, email FROM HotClientes WHERE email LIKE '%" + app.Id + "%' ORDER BY idHotClientes"));
            // Esperar is handed a lookup that stays null until the mail to the pre-registered
            // address arrives, then another for the notice to ObjMem.emailNovosCad naming it.
            App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => (string)m["to"] == pre));
            App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => (string)m["to"] == ObjMem.emailNovosCad && ((string)m["text"]).Contains(pre)));

            Assert.Equal(new[] { "São Paulo", "Sergipe" }, app.Post("api/mob/MunicipioMob/GetEstados", new { take = 10 })["listaItens"].Select(e => (string)e["valor"]));
            // valor2 filters municipalities by state code, and totItens gives the count of that
            // state's matches.
            var muns = app.Post("api/mob/MunicipioMob/GetMunicipios", new { take = 10, valor2 = "SE" });
            Assert.Equal(new[] { "Aracaju", "Nossa Senhora do Socorro" }, muns["listaItens"].Select(m => (string)m["nome"]));
            Assert.Equal(2, (int)muns["totItens"]);
        }

        [Fact]
        public void Advertiser_and_product_rules()
        {
            // Each missing required field adds its own line, each ending in a newline.
            Assert.Equal("Informe um nome\nEscolha o tipo de anunciante\n", (string)A("UpdateAnunciante", new { email = "x" + app.Id + "@x.com" })["erros"]);
            var nome = "pend" + app.Id;
            // Registered unapproved, in municipality 2804805.
            int idA = NovoAnunciante(nome, false, "2804805");
            // A second advertiser with the same email is refused.
            Assert.Equal("Email do anunciante já foi cadastrado", (string)A("UpdateAnunciante", new { nome, email = nome + "@x.com", tipoAnunciante = "Moveis" })["erros"]);
            // Without a picture the new advertiser gets the default one and the notices go out.
            Assert.True(File.Exists(app.PathImg + "Anunciantes/logoa" + nome + ".png"));
            // The new advertiser is mailed, and the notice address gets a mail naming its email.
            App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => (string)m["to"] == nome + "@x.com"));
            App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => (string)m["to"] == ObjMem.emailNovosCad && ((string)m["text"]).Contains(nome + "@x.com")));

            // Not approved: only in the pending list, not in the app, until approved.
            Assert.Contains(A("GetAnunciantes", new { take = 10, podeBuscar = true })["listaItens"], a => (int)a["idAnunciantes"] == idA);
            Assert.DoesNotContain(A("GetAnunciantesApp", new { take = 10 })["listaItens"], a => (int)a["idAnunciantes"] == idA);
            // dataCad is backdated so the update below can be shown to keep it.
            App.Sql(app.Id + "_ger", "UPDATE Anunciantes SET dataCad = '2020-01-02' WHERE idAnunciantes = " + idA);
            // The advertiser read back is sent unchanged except for aprovado.
            var an = (JObject)A("GetAnunciante", new { valorInt = idA })["objeto"];
            an["aprovado"] = true;
            Assert.Null((string)A("UpdateAnunciante", an)["erros"]);
            // Approval sets dataAprovado while leaving dataCad as stored.
            Assert.NotNull((string)A("GetAnunciante", new { valorInt = idA })["objeto"]["dataAprovado"]);
            Assert.Equal(new DateTime(2020, 1, 2), (DateTime)A("GetAnunciante", new { valorInt = idA })["objeto"]["dataCad"]);
            // Another advertiser naming an existing type gets that type.
            Assert.Null((string)A("UpdateAnunciante", new { nome = nome + "b", email = nome + "b@x.com", tipoAnunciante = "Tipo " + nome, codigoMunicipio = "2804805" })["erros"]);
            // The second advertiser's type id equals the first one's, read from the object above.
            Assert.Equal((int)an["idTipoAnunciantes"], (int)A("GetAnunciantes", new { take = 10, valor = nome + "b" })["listaItens"].Single()["idTipoAnunciantes"]);
            // The approved advertiser now appears in the app list for its own municipality code
            // only.
            Assert.Contains(A("GetAnunciantesApp", new { take = 10, valor3 = "2804805" })["listaItens"], a => (int)a["idAnunciantes"] == idA);
            Assert.DoesNotContain(A("GetAnunciantesApp", new { take = 10, valor3 = "2800308" })["listaItens"], a => (int)a["idAnunciantes"] == idA);

            // An empty body reports the missing description, product type and advertiser.
            Assert.Equal("Informe uma descrição\nEscolha o tipo de produto\nEscolha o anunciante deste produto\n", (string)P("UpdateProd", new { })["erros"]);
            Assert.Null((string)P("UpdateProd", new { descricao = "Sofa", codigo = "S1", tipoProduto = "Sofas", idAnunciante = idA, aprovado = true, cliApp = true, idu = "s" + app.Id })["erros"]);
            // Repeating the same product for the same advertiser is refused.
            Assert.Equal("Produto do anunciante já foi cadastrado", (string)P("UpdateProd", new { descricao = "Sofa", codigo = "S1", tipoProduto = "Sofas", idAnunciante = idA })["erros"]);
            // Sent without a picture, the product still gets a file named from its idu.
            Assert.True(File.Exists(app.PathImg + "Produtos/prods" + app.Id + ".png"));

            // The app counts each view, and one click per client.
            int idP = (int)P("GetProdutos", new { take = 10, valor3 = idA.ToString() })["listaItens"].Single()["idProdutos"];
            // Client "7" lists the products twice and opens the product twice; each listing counts
            // a view and the two opens count one click.
            for (int i = 0; i < 2; i++) P("GetProdutosApp", new { take = 10, valor3 = idA.ToString(), valor4 = "cli", valor5 = "7" });
            for (int i = 0; i < 2; i++) P("GetProduto", new { valorInt = idP, valor4 = "cli", valor5 = "7" });
            an = (JObject)A("GetAnunciante", new { valorInt = idA })["objeto"];
            // A read without the client fields adds no click, so prod still shows click2 1.
            var prod = P("GetProduto", new { valorInt = idP })["objeto"];
            // Both the advertiser and the product count 2 views and 1 click.
            Assert.Equal(new[] { 2, 1, 2, 1 }, new[] { (int)an["visu"], (int)an["click2"], (int)prod["visu"], (int)prod["click2"] });

            // A new product naming an existing type gets that type, and keeps the QR code it is given.
            Assert.Null((string)P("UpdateProd", new { descricao = "Poltrona", codigo = "S2", tipoProduto = "Sofas", qrCode = "QR" + app.Id, idAnunciante = idA, aprovado = true, cliApp = true, idu = "p" + app.Id })["erros"]);
            var poltrona = P("GetProdutos", new { take = 10, valor3 = idA.ToString() })["listaItens"].Single(p => (string)p["descricao"] == "Poltrona");
            Assert.Equal(((int)prod["idTipoProduto"], "QR" + app.Id), ((int)poltrona["idTipoProduto"], (string)poltrona["qrCode"]));
        }

        [Fact]
        public void Product_pictures_in_the_bucket_and_extra_pictures()
        {
            int idA = NovoAnunciante("img" + app.Id, true);
            // Ticks make an idu unique to this run, and it names every picture below.
            var idu = DateTime.Now.Ticks.ToString();
            ObjMem.usarBucket = true;
            try
            {
                Assert.Null((string)P("UpdateProd", new { descricao = "Lampada", codigo = "L1", tipoProduto = "Luz", idAnunciante = idA, idu, img = Img })["erros"]);
                int idP = (int)P("GetProdutos", new { take = 10, valor3 = idA.ToString() })["listaItens"].Single()["idProdutos"];
                // The main picture goes to the bucket under Produtos/prod{idu}.png.
                var url = "http://127.0.0.1:5099/" + ObjMem.bucketS3 + "/Produtos/prod" + idu + ".png";
                using var http = new HttpClient();
                Assert.Equal(HttpStatusCode.OK, http.GetAsync(url).Result.StatusCode);

                // Two extra pictures through the upload route: one removed alone, the other with the product.
                for (int i = 0; i < 2; i++)
                    Assert.Equal(HttpStatusCode.OK, Arquivos.Enviar(app, "api/mob/UpMhLogo", null, ("arq", "imgProd" + idu + ".png", Img)).StatusCode);
                // The product's extra pictures are listed with an idu of their own.
                var ids = P("GetProdutosImg", new { valorInt = idP })["listaItens"].Select(e => (string)e["idu"]).ToArray();
                // Extra pictures are named prod{productIdu}_{extraIdu}.png.
                string Extra(int i) => "Produtos/prod" + idu + "_" + ids[i] + ".png";
                Assert.Equal(2, ids.Length);
                // The second extra exists both on disk and in the bucket.
                Assert.True(File.Exists(app.PathImg + Extra(1)));
                Assert.Equal(HttpStatusCode.OK, http.GetAsync("http://127.0.0.1:5099/" + ObjMem.bucketS3 + "/" + Extra(1)).Result.StatusCode);
                // With the bucket off, deleting the first extra is checked on the local file only.
                ObjMem.usarBucket = false;
                Assert.Null((string)P("GetProdutoDelImg", new { valor = ids[0] })["erros"]);
                Assert.False(File.Exists(app.PathImg + Extra(0)));
                // The extra-picture list is read here by the product's idu rather than by its id.
                Assert.Equal(1, (int)P("GetProdutosImg", new { valor = idu })["totItens"]);
                // Deleting the same extra again reports it as not found.
                Assert.Equal("Imagem do produto não localizada", (string)P("GetProdutoDelImg", new { valor = ids[0] })["erros"]);

                ObjMem.usarBucket = true;
                // With the bucket on, deleting the product removes its main picture and its
                // remaining extra, on disk and in the bucket.
                P("DeleteProduto", new { valorInt = idP });
                Assert.Equal(HttpStatusCode.NotFound, http.GetAsync(url).Result.StatusCode);
                Assert.Equal(0, (int)P("GetProdutosImg", new { valor = idu })["totItens"]);
                Assert.False(File.Exists(app.PathImg + Extra(1)));
                Assert.Equal(HttpStatusCode.NotFound, http.GetAsync("http://127.0.0.1:5099/" + ObjMem.bucketS3 + "/" + Extra(1)).Result.StatusCode);
            }
            finally { ObjMem.usarBucket = false; }
        }
    }
}
