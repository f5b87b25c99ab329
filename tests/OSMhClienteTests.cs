/*
 * Tests what a professional's client gets from a project through the hosted program: the project
 * list, its files, QR codes, home messages, visits, steps and bucket storage. Each fact first
 * calls NovoProjeto, which builds one client, one project and three uploaded files, and keeps them
 * in a static field for the rest of the fixture. Requests go through the App fixture with the
 * professional's token in the tokenInfo header. Mail, push and SMS sent by the server are read
 * back through App.Recebidos, polled by App.Esperar until a match appears. Some facts write
 * straight into the tenant database and put back what they changed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

namespace SiServCore.Tests
{
    /// <summary>
    /// What a professional's client sees of a project: its files (listed, zipped, mailed, as
    /// images), QR codes and home messages.
    /// </summary>
    public class OSMhClienteTests : IClassFixture<App>
    {
        /// <summary>
        /// Shared by every fact in the class; its Id makes names, e-mails and database names unique
        /// to this run.
        /// </summary>
        readonly App app;
        public OSMhClienteTests(App app) { this.app = app; }

        /// <summary>A client's project with an uploaded image, document and video (made once per fixture).</summary>
        class Projeto
        {
            /// <summary>
            /// db is the tenant database name taken from the professional's connection string; ids
            /// is the semicolon-separated list of the three file ids, in the form GetArquivos and
            /// GetEnviarEmail read from valor.
            /// </summary>
            public string token, db, email, nome, iduOS, ids;
            public int idPessoa, idOS, idImg, idDoc;
            public byte[] foto, pdf;
        }
        /// <summary>
        /// Static because xUnit builds a new class instance for each fact, so an instance field
        /// would be rebuilt every time.
        /// </summary>
        static Projeto projeto;

        Projeto NovoProjeto()
        {
            // The stored project is reused only if its e-mail carries this fixture's Id; one left
            // over from another App instance is replaced.
            if (projeto != null && projeto.email.Contains(app.Id)) return projeto;
            var p = new Projeto { token = app.NovoProfissional(), email = "cli" + app.Id + "@cli.com", nome = "Cliente " + app.Id };
            // The regex keeps the value after Database= up to the next semicolon:
            // "Server=h;Database=abc;Uid=u" gives "abc".
            p.db = Regex.Match(App.Sql(app.Id + "_ger", "SELECT stringConexaoBanco FROM Profissionais WHERE token='" + p.token + "'"), "Database=([^;]+)").Groups[1].Value;
            var pes = app.Post("api/mob/PessoaMhMob/InsertPessoaMh", new { p.nome, ddd = "79", telefone = "988887777", senha = "s1", p.email }, p.token);
            p.idPessoa = (int)pes["objeto"]["idPessoa"];
            // CreateOS takes the client's idPessoa in valorInt and answers with both the numeric
            // idOS and the string iduOS that later routes and paths use.
            var os = app.Post("api/mob/OSMhAdmMob/CreateOS", new { valorInt = p.idPessoa }, p.token)["objeto"];
            p.idOS = (int)os["idOS"];
            p.iduOS = (string)os["iduOS"];
            p.foto = Png(40, 30);
            p.pdf = Encoding.ASCII.GetBytes("%PDF-1.4 orcamento " + app.Id);
            // The obs value sorts each upload: "" is a picture, "do" a document, "v" a video; the
            // video is then listed with the pictures, as the assertion below shows.
            Upload(p, "", "foto.png", p.foto);
            Upload(p, "do", "orc.pdf", p.pdf);
            Upload(p, "v", "filme.mp4", Video());
            var imgs = app.Post("api/mob/OSMhMob/GetOSImgById", new { valorInt = p.idOS, take = 10 }, p.token)["listaItens"];
            var docs = app.Post("api/mob/OSMhMob/GetOSDocById", new { valorInt = p.idOS, valor2 = "do", take = 10 }, p.token)["listaItens"];
            // The order matters: idImg is taken from element 0, so the picture has to come before
            // the video.
            Assert.Equal(new[] { "", "v" }, imgs.Select(t => (string)t["obs"]));
            // The document row's stored name is "doc.png", not the uploaded "orc.pdf".
            Assert.Equal("doc.png", (string)docs.Single()["pathFisico"]);
            p.idImg = (int)imgs[0]["idImg"];
            p.idDoc = (int)docs[0]["idImg"];
            // Pictures first and the document last, as in "11;12;13".
            p.ids = string.Join(";", imgs.Concat(docs).Select(t => (string)t["idImg"]));
            return projeto = p;
        }

        /// <summary>Uploads a file and waits for its row (UploadArq goes on after the answer).</summary>
        void Upload(Projeto p, string obs, string nome, byte[] bytes)
        {
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(bytes), "arq", nome);
            form.Add(new StringContent(JsonConvert.SerializeObject(new { p.iduOS, obs, fileName = nome })), "obj", "obj.json");
            var req = new HttpRequestMessage(HttpMethod.Post, "api/mob/UpMh") { Content = form };
            req.Headers.Add("tokenInfo", p.token);
            // Counted before the request is sent. Counted afterwards, a row inserted quickly would
            // already be in the count, and the loop would then wait the full time.
            var antes = int.Parse(App.Sql(p.db, "SELECT COUNT(*) FROM ImagensOS").Trim());
            app.Text(req);
            // Polls at most 100 times, 100 ms apart, so about 10 s. If no row appears, the loop
            // ends quietly and a later assertion fails instead.
            for (int i = 0; i < 100 && int.Parse(App.Sql(p.db, "SELECT COUNT(*) FROM ImagensOS").Trim()) == antes; i++) Thread.Sleep(100);
        }

        static byte[] Png(int largura, int altura)
        {
            // A plain solid-colour image, so the exact stored bytes can be compared with what
            // comes back.
            using var img = new Image<Rgba32>(largura, altura, new Rgba32(200, 30, 30));
            using var ms = new MemoryStream();
            img.SaveAsPng(ms);
            return ms.ToArray();
        }

        static byte[] Video()
        {
            var arq = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mp4");
            // Needs ffmpeg on the PATH. The lavfi test source makes a 64x48 clip, 1 s long at 2
            // frames per second, written to a temp file with a new GUID name on each call.
            using (var p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=64x48:rate=2 -t 1 -pix_fmt yuv420p " + arq)))
                p.WaitForExit();
            var bytes = File.ReadAllBytes(arq);
            File.Delete(arq);
            return bytes;
        }

        /// <summary>
        /// Does not check the status code, so callers can assert 404s; it blocks on the task with
        /// .Result.
        /// </summary>
        HttpResponseMessage Enviar(HttpMethod metodo, string url, object corpo, string token)
        {
            var req = new HttpRequestMessage(metodo, url);
            if (corpo != null) req.Content = new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json");
            if (token != null) req.Headers.Add("tokenInfo", token);
            return app.Client.SendAsync(req).Result;
        }

        byte[] Bytes(HttpMethod metodo, string url, object corpo, string token)
        {
            var res = Enviar(metodo, url, corpo, token);
            // The URL and numeric status go into the failure message.
            Assert.True(res.IsSuccessStatusCode, url + " " + (int)res.StatusCode);
            return res.Content.ReadAsByteArrayAsync().Result;
        }


        /// <summary>
        /// Parses the raw MIME text of a captured mail and keeps only the attachments that are
        /// MimeParts.
        /// </summary>
        static MimeKit.MimePart[] Anexos(JToken mail) =>
            MimeKit.MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes((string)mail["raw"]))).Attachments.OfType<MimeKit.MimePart>().ToArray();

        /// <summary>
        /// The PNG holds the QR code of the text: each module of QRCoder's matrix for the text (at
        /// any error-correction level) matches the colour of the PNG at that module's centre.
        /// </summary>
        static void AssertQRCode(string texto, byte[] png)
        {
            using var img = Image.Load<Rgba32>(png, out var formato);
            Assert.Equal("PNG", formato.Name);
            using var gerador = new QRCodeGenerator();
            // All four error-correction levels are tried because the test does not set the one the
            // server uses; one match is enough.
            Assert.Contains(new[] { QRCodeGenerator.ECCLevel.L, QRCodeGenerator.ECCLevel.M, QRCodeGenerator.ECCLevel.Q, QRCodeGenerator.ECCLevel.H }, nivel =>
            {
                var m = gerador.CreateQrCode(texto, nivel).ModuleMatrix;
                // Module size in pixels by integer division. The equality checks below reject any
                // image that has a border or is scaled by a non-integer factor.
                var px = img.Width / m.Count;
                return img.Width == img.Height && img.Width == px * m.Count &&
                    Enumerable.Range(0, m.Count * m.Count).All(i => m[i / m.Count][i % m.Count] == img[i % m.Count * px + px / 2, i / m.Count * px + px / 2].R < 128);
            });
        }

        [Fact]
        public void Cliente_ve_baixa_e_recebe_os_arquivos_do_projeto()
        {
            var p = NovoProjeto();
            // Listed by client: valorInt is the idPessoa here, not the idOS.
            var lista = app.Post("api/mob/OSMhMob/GetOS", new { valorInt = p.idPessoa, take = 10 }, p.token)["listaItens"];
            Assert.Equal(p.idOS, (int)lista.Single()["idOS"]);
            var os = app.Post("api/mob/OSMhMob/GetOSById", new { valorInt = p.idOS }, p.token)["objeto"];
            Assert.Equal(p.nome, (string)os["cliente"]);
            Assert.Equal(p.iduOS, (string)os["iduOS"]);

            // The zip holds exactly the three files, with the bytes sent.
            var zip = new ZipArchive(new MemoryStream(Bytes(HttpMethod.Post, "api/mob/OSMhMob/GetArquivos", new { valorInt = p.idOS, valor = p.ids }, p.token)));
            // The extensions are sorted, so the server's entry order does not matter.
            Assert.Equal(new[] { ".mp4", ".pdf", ".png" }, zip.Entries.Select(e => Path.GetExtension(e.Name)).OrderBy(e => e));
            // Keyed by extension; this works because the three extensions differ, and ToDictionary
            // throws on a duplicate key. The video is not compared byte for byte because its bytes
            // are not kept.
            var conteudo = zip.Entries.ToDictionary(e => Path.GetExtension(e.Name), e => { using var ms = new MemoryStream(); e.Open().CopyTo(ms); return ms.ToArray(); });
            Assert.Equal(p.foto, conteudo[".png"]);
            Assert.Equal(p.pdf, conteudo[".pdf"]);

            // Mailed to the client as a zip; the professional's device gets the Download push.
            var disp = "disp" + app.Id;
            // Registers a device id for the professional so the Download push can be found by
            // registration_ids.
            app.Post("api/mob/GerMob/RegistrarTokenProf", new { valor = p.token, valor2 = disp }, p.token);
            var res = app.Post("api/mob/OSMhMob/GetEnviarEmail", new { valorInt = p.idOS, valor = p.ids }, p.token);
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            var mail = App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["to"]).Contains(p.email) && ((string)m["subject"]).EndsWith("Foto(s)")));
            Assert.Equal("application/zip", Anexos(mail).Single().ContentType.MimeType);
            var push = App.Esperar(() => App.Recebidos("push").FirstOrDefault(m => m["body"]["registration_ids"].Any(t => (string)t == disp)));
            Assert.Equal("Download", (string)push["body"]["data"]["tipo"]);

            // The image by id and resolution 0 is the stored file; /Img serves it too.
            Assert.Equal(p.foto, Bytes(HttpMethod.Get, "api/mob/OutrosMob/GetImagem/0/" + p.idImg, null, p.token));
            // The stored picture name differs from "foto.png", so it is read from the listing row
            // whose obs is "".
            var nomeFoto = (string)app.Post("api/mob/OSMhMob/GetOSImgById", new { valorInt = p.idOS, take = 10 }, p.token)["listaItens"].First(t => (string)t["obs"] == "")["pathFisico"];
            // The /Img route carries the token in its path and is sent with no tokenInfo header.
            Assert.Equal(p.foto, Bytes(HttpMethod.Get, "Img/" + p.token + "/os/" + p.iduOS + "/img/" + nomeFoto, null, null));
        }

        [Fact]
        public void Imagem_por_resolucao_pelo_token_da_rota_e_id_desconhecido()
        {
            var p = NovoProjeto();
            // Resolution 1 is a JPEG at 75% of each side (40x30 gives 30x22).
            using (var img = Image.Load<Rgba32>(Bytes(HttpMethod.Get, "api/mob/OutrosMob/GetImagem/1/" + p.idImg, null, p.token), out var formato))
                Assert.Equal(("JPEG", 30, 22), (formato.Name, img.Width, img.Height));
            // The token comes from the route, so no header is sent.
            Assert.Equal(p.foto, Bytes(HttpMethod.Get, "api/mob/OutrosMob/GetImagemToken/0/" + p.idImg + "/" + p.token, null, null));
            // An unknown id gives 404.
            Assert.Equal(404, (int)Enviar(HttpMethod.Get, "api/mob/OutrosMob/GetImagem/0/999999", null, p.token).StatusCode);
            // Resolution 9 also gives 404 for an image that exists.
            Assert.Equal(404, (int)Enviar(HttpMethod.Get, "api/mob/OutrosMob/GetImagem/9/" + p.idImg, null, p.token).StatusCode);
        }

        [Fact]
        public void Um_arquivo_vem_sem_zip_e_o_adm_baixa_e_envia_o_zip()
        {
            var p = NovoProjeto();
            // With a single id, GetArquivos answers the file's own bytes and no zip.
            Assert.Equal(p.pdf, Bytes(HttpMethod.Post, "api/mob/OSMhMob/GetArquivos", new { valorInt = p.idOS, valor = p.idDoc.ToString() }, p.token));
            var json = app.Post("api/mob/OSMhAdmMob/GetArquivosJson", new { valorInt = p.idOS, valor = p.ids }, p.token);
            // The admin variant returns the zip inside JSON; Newtonsoft turns the base64 string in
            // objeto into bytes when cast to byte[].
            Assert.Equal(3, new ZipArchive(new MemoryStream((byte[])json["objeto"])).Entries.Count);
            // The subject names the kind of the last file listed: a document here.
            var res = app.Post("api/mob/OSMhAdmMob/GetEnviarEmail", new { valorInt = p.idOS, valor = p.idDoc.ToString() }, p.token);
            Assert.False((bool)res["comErros"], (string)res["erros"]);
            var mail = App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["to"]).Contains(p.email) && ((string)m["subject"]).Contains("Orçamento(s)")));
            Assert.Equal("Orçamento(s).zip", Anexos(mail).Single().FileName);
        }

        [Fact]
        public void QRCode_decodifica_e_vai_por_email()
        {
            var p = NovoProjeto();
            // The text contains ':', '?' and '=', so it is escaped to arrive whole in the codigo
            // query parameter.
            AssertQRCode("https://site/p?c=" + app.Id, Bytes(HttpMethod.Get, "api/mob/OutrosMob/GetQRCode?codigo=" + Uri.EscapeDataString("https://site/p?c=" + app.Id), null, p.token));
            // The login QR code holds codigo; rand is registered for the web login.
            AssertQRCode("login" + app.Id, Bytes(HttpMethod.Get, "api/mob/OutrosMob/GetQRCodeLogin?rand=r" + app.Id + "&codigo=login" + app.Id, null, p.token));
            // The rand value is stored in the manager database's LoginWeb table as codigo, with ok
            // "0".
            Assert.Equal("0", App.Sql(app.Id + "_ger", "SELECT ok FROM LoginWeb WHERE codigo='r" + app.Id + "'").Trim());

            // Reused for the last two sends: without valor3, and with valor3 "padrao".
            var qr = new { valorInt = p.idOS, valor = "Acesse", qrCode = "qr" + app.Id };
            // The settings row a new base comes with has no address to send a copy to yet.
            Assert.Equal("Email padrão não configurado", (string)app.Post("api/mob/OSMhAdmMob/GetEnviarQRCode", new { qr.valorInt, valor3 = "padrao" }, p.token)["erros"]);
            // The app sends the whole row back, the seeded row's NOT NULL city included.
            app.Post("api/mob/ConfigMob/UpdateConfig", new { texto1 = "Empresa", emailPadrao = "site" + app.Id + "@site.com", codigoMun = "2800308", municipio = "Aracaju" }, p.token);
            // An unknown idOS answers an error message and sends nothing.
            Assert.Equal("Projeto não localizado", (string)app.Post("api/mob/OSMhAdmMob/GetEnviarQRCode", new { valorInt = 999999 }, p.token)["erros"]);
            Assert.False((bool)app.Post("api/mob/OSMhAdmMob/GetEnviarQRCode", qr, p.token)["comErros"]);
            Assert.False((bool)app.Post("api/mob/OSMhAdmMob/GetEnviarQRCode", new { qr.valorInt, qr.valor, qr.qrCode, valor3 = "padrao" }, p.token)["comErros"]);
            foreach (var para in new[] { p.email, "site" + app.Id + "@site.com" })
            {
                // FirstOrDefault takes any mail to that address that has a qrcode.png part, so
                // this passes whichever of the two sends delivered it.
                var anexo = Anexos(App.Esperar(() => App.Recebidos("mail").FirstOrDefault(m => ((string)m["to"]).Contains(para) && ((string)m["raw"]).Contains("qrcode.png")))).Single();
                using var png = new MemoryStream();
                // DecodeTo undoes the transfer encoding, so the bytes are the raw PNG.
                anexo.Content.DecodeTo(png);
                AssertQRCode("qr" + app.Id, png.ToArray());
            }
        }

        [Fact]
        public void Mensagem_da_home_do_cliente_e_seu_grupo()
        {
            var p = NovoProjeto();
            // emp is the client's name and pathFile the campaign key; the answer gives the
            // message's id and idu, which the group lookups below use.
            var news = app.Post("api/mob/OutrosMob/UpdateNews", new { pathFile = "campanha" + app.Id, emp = p.nome, grupo1 = "1", grupo2 = "Grupo " + app.Id, descricao = "Bem-vindo", padrao = true, foto = p.foto, pathFoto = "capa.png" }, p.token)["objeto"];
            // Home messages are looked up by the client's name in valor.
            var msgs = app.Post("api/mob/MsgHomeMhMob/GetMsgHome", new { valor = p.nome, take = 10 }, p.token)["listaItens"];
            Assert.Equal(("Bem-vindo", "campanha" + app.Id), ((string)msgs.Single()["descricao"], (string)msgs.Single()["pathArq"]));
            Assert.Empty(app.Post("api/mob/MsgHomeMhMob/GetMsgHome", new { valor = "outro", take = 10 }, p.token)["listaItens"]);
            var grupo = app.Post("api/mob/MsgHomeMhMob/GetGruposMsgHome", new { valor3 = "campanha" + app.Id, take = 10 }, p.token)["listaItens"].Single();
            Assert.Equal("Grupo " + app.Id, (string)grupo["descricao"]);
            Assert.EndsWith(".png", (string)grupo["pathArq"]);
            // Looked up by both idu and campaign, this variant maps the message id to idImg, as
            // GetGruposMsgHome3 does by campaign alone.
            Assert.Equal((int)news["id"], (int)app.Post("api/mob/MsgHomeMhMob/GetGruposMsgHome2", new { valor = (string)news["idu"], valor3 = "campanha" + app.Id, take = 10 }, p.token)["listaItens"].Single()["idImg"]);
            Assert.Equal((int)news["id"], (int)app.Post("api/mob/MsgHomeMhMob/GetGruposMsgHome3", new { valor3 = "campanha" + app.Id, take = 10 }, p.token)["listaItens"].Single()["idImg"]);
            // For this message, descricao comes back as the emp value, the client's name.
            Assert.Equal(p.nome, (string)app.Post("api/mob/MsgHomeMhMob/GetMsgHomeId", new { valorInt = (int)news["id"] }, p.token)["objeto"]["descricao"]);
            // No PDF was stored with the message, so an error is answered.
            Assert.Equal("Arquivo não localizado", (string)app.Post("api/mob/MsgHomeMhMob/GetMsgHomePdfId", new { valorInt = (int)news["id"] }, p.token)["erros"]);
        }

        [Fact]
        public void Projeto_recente_visitas_grupos_e_etapas()
        {
            var p = NovoProjeto();
            Assert.Equal(p.idOS, (int)app.Post("api/mob/OSMhMob/GetProjetoRecentePessoa", new { valorInt = p.idPessoa }, p.token)["objeto"]["idOS"]);
            // Moves every contract in the tenant's OrdemServico to yesterday to reach the expired
            // branch.
            App.Sql(p.db, "UPDATE OrdemServico SET dataValidadeContrato = NOW() - INTERVAL 1 DAY");
            var vencido = app.Post("api/mob/OSMhMob/GetProjetoRecentePessoa", new { valorInt = p.idPessoa }, p.token);
            // Put back before the assertion: a failed assertion would otherwise leave the shared
            // project expired for the other facts.
            App.Sql(p.db, "UPDATE OrdemServico SET dataValidadeContrato = NOW() + INTERVAL 90 DAY");
            Assert.Equal((JTokenType.Null, "Contrato vencido. Entrar em contato."), (vencido["objeto"].Type, (string)vencido["msg"]));

            // The client is used as analyst, so the visit reports the client's name as analista.
            app.Post("api/mob/OSMhAdmMob/UpdateVisitaOS", new { idOS = p.idOS, idAnalista = p.idPessoa, descricao = "visita " + app.Id }, p.token);
            var visita = app.Post("api/mob/OSMhMob/GetOSVisitasById", new { valorInt = p.idOS, take = 10 }, p.token)["listaItens"].Single();
            Assert.Equal(("visita " + app.Id, p.nome), ((string)visita["descricao"], (string)visita["analista"]));

            var grupo = app.Post("api/mob/OSMhMob/GetGruposOSById", new { valorInt = p.idOS }, p.token)["listaItens"].Single();
            Assert.Equal(DateTime.Today, (DateTime)grupo["data1"]);

            // Only the contract steps are the project's steps, each in its milestone slot.
            var etapas = app.Post("api/mob/OSMhMob/GetStatusEtapa", new { }, p.token)["listaItens"];
            // Eight steps, named "Etapa 1" to "Etapa 8", with idInfo equal to the step number.
            Assert.Equal(Enumerable.Range(1, 8).Select(i => ("Etapa " + i, i)), etapas.Select(e => ((string)e["valor"], (int)e["idInfo"])));
        }

        [Fact]
        public void Arquivos_do_bucket()
        {
            var p = NovoProjeto();
            // A picture and a document placed in the bucket, with their rows.
            var ids = new[] { ("img", "", "s3" + app.Id + ".png", p.foto), ("doc", "do", "s3" + app.Id + ".pdf", p.pdf) }.Select(a =>
            {
                using (var http = new HttpClient())
                    Assert.True(http.PutAsync("http://127.0.0.1:5099/bucket/" + p.token + "/os/" + p.iduOS + "/" + a.Item1 + "/" + a.Item3, new ByteArrayContent(a.Item4)).Result.IsSuccessStatusCode);
                // The rows are written straight into the database, with no upload; the new ids
                // come back as trimmed strings.
                return App.Sql(p.db, "INSERT INTO ImagensOS (iduOS, observacao, pathFisico, padrao, invisivel, lixo) VALUES ('" + p.iduOS + "', '" + a.Item2 + "', '" + a.Item3 + "', 0, 0, 0); SELECT LAST_INSERT_ID();").Trim();
            }).ToArray();
            // These switches are static and shared by the whole process, so the finally block
            // below puts back the values the other facts expect.
            JalneVik.Config.ObjMem.usarBucket = true;
            JalneVik.Config.ObjMem.copiaLocal = false;
            try
            {
                Assert.Equal(p.foto, Bytes(HttpMethod.Get, "api/mob/OutrosMob/GetImagem/0/" + ids[0], null, p.token));
                var zip = new ZipArchive(new MemoryStream(Bytes(HttpMethod.Post, "api/mob/OSMhMob/GetArquivos", new { valorInt = p.idOS, valor = string.Join(";", ids) }, p.token)));
                // Names sorted and reversed: "s3…png" comes after "s3…pdf" because 'n' > 'd', so
                // the reversed order gives the picture's length first, then the PDF's.
                Assert.Equal(new[] { p.foto.Length, p.pdf.Length }, zip.Entries.OrderBy(e => e.Name).Reverse().Select(e => (int)e.Length));
            }
            finally
            {
                JalneVik.Config.ObjMem.usarBucket = false;
                JalneVik.Config.ObjMem.copiaLocal = true;
            }
        }
    }
}
