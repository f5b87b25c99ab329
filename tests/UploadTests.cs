/*
 * Integration tests for the upload endpoints, run against two fixtures: UploadApp with default
 * local storage, and UploadBucketApp with bucket storage and a private ffmpeg folder. Each test
 * class shares one fixture instance, so every test in the class uses the same lazily created token
 * and the same work order, and tells its rows apart by their obs value. A test posts a multipart
 * form through Arquivos.Enviar and polls a listing endpoint through App.Esperar until the row
 * appears. It then checks the stored bytes, on disk under PathImg or over HTTP from the bucket,
 * and downloads through Arquivos.Baixar. Creating the work order needs the token first, because
 * Base() reads the professional's database from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

namespace SiServCore.Tests
{
    /// <summary>The program with its default local storage, and one professional with a project.</summary>
    public class UploadApp : App
    {
        /// <summary>
        /// Used by xUnit as the fixture constructor; passes null settings on to App.
        /// </summary>
        public UploadApp() : this(null) { }
        protected UploadApp(Dictionary<string, string> settings) : base(settings) { }

        /// <summary>
        /// Both backing fields are filled on first use and then reused by every test that shares
        /// this fixture instance.
        /// </summary>
        string token;
        JToken os;
        public string Token => token ??= NovoProfissional();
        /// <summary>
        /// Inserts a client row into the professional's own database and passes its generated id as
        /// valorInt; only the response's "objeto" (holding idOS and iduOS) is kept.
        /// </summary>
        public JToken OS => os ??= Post("api/mob/OSMhAdmMob/CreateOS", new
        {
            valorInt = int.Parse(Sql(Base(), "INSERT INTO Pessoa (nome) VALUES ('Cli'); SELECT LAST_INSERT_ID();").Trim())
        }, Token)["objeto"];

        /// <summary>
        /// Reads the professional's connection string from the Id + "_ger" database and keeps the
        /// Database= value: "Server=h;Database=abc;User=u" gives "abc". With no match,
        /// Groups[1].Value is an empty string.
        /// </summary>
        public string Base() => System.Text.RegularExpressions.Regex.Match(
            Sql(Id + "_ger", "SELECT stringConexaoBanco FROM Profissionais WHERE token = '" + Token + "'"), "Database=([^;]+)").Groups[1].Value;
    }

    /// <summary>
    /// Files kept in the S3 stand-in only. The code uses the folder of pathFFmpeg as its scratch folder
    /// for videos (and sweeps its own pictures and videos there), so ffmpeg is reached through a link in a folder
    /// of the test's own.
    /// </summary>
    public class UploadBucketApp : UploadApp
    {
        /// <summary>
        /// copiaLocal false means no local copy is expected, which the bucket picture test checks
        /// by the OS folder being absent.
        /// </summary>
        public UploadBucketApp() : base(new Dictionary<string, string>
        {
            ["Config:usarBucket"] = "true",
            ["Config:copiaLocal"] = "false",
            ["Config:endBucketApi"] = "local",
            ["Config:pathFFmpeg"] = Ffmpeg(),
        }) { }

        /// <summary>
        /// Each call makes a new temp subdirectory, so the folder of pathFFmpeg belongs to this
        /// fixture alone.
        /// </summary>
        static string Ffmpeg()
        {
            var link = Path.Combine(Directory.CreateTempSubdirectory("ffmpeg").FullName, "ffmpeg");
            File.CreateSymbolicLink(link, "/usr/bin/ffmpeg");
            return link;
        }
    }

    /// <summary>
    /// All tests here share one UploadApp and so one work order; photos are found by obs "" and
    /// videos by obs "v".
    /// </summary>
    public class UploadTests : IClassFixture<UploadApp>
    {
        readonly UploadApp app;
        public UploadTests(UploadApp app) { this.app = app; }

        [Fact]
        public void Picture_and_document_posted_are_stored_listed_and_downloaded()
        {
            var jpeg = Arquivos.Jpeg(320, 240);
            // A minimal PDF byte string; the test only compares it byte for byte after storage and
            // download.
            var pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj<<>>endobj\ntrailer<<>>\n%%EOF\n");
            // The first upload sends the token as a header, while the second sends it only inside
            // the obj part.
            Assert.Equal(HttpStatusCode.OK, Arquivos.Enviar(app, "api/mob/UpMh", app.Token, ("arq", "foto.jpg", jpeg), Arquivos.Obj(new { iduOS = (string)app.OS["iduOS"], fileName = "foto.jpg", tipo = "f" })).StatusCode);
            // The description's tokenInfo stands for the header.
            Assert.Equal(HttpStatusCode.OK, Arquivos.Enviar(app, "api/mob/UpMh", null, ("arq", "contrato.pdf", pdf), Arquivos.Obj(new { iduOS = (string)app.OS["iduOS"], fileName = "contrato.pdf", tipo = "a", obs = "do", tokenInfo = app.Token })).StatusCode);

            var q = new { valorInt = (int)app.OS["idOS"], take = 10 };
            // FirstOrDefault yields null until the photo row is listed, which is what App.Esperar
            // is given to wait on.
            var foto = (string)App.Esperar(() => app.Post("api/mob/OSMhAdmMob/GetOSImgById", q, app.Token)["listaItens"].FirstOrDefault(i => (string)i["obs"] == ""))["pathFisico"];
            // SingleOrDefault would throw if more than one document row came back for this query.
            var doc = (string)App.Esperar(() => app.Post("api/mob/OSMhAdmMob/GetOSDocById", new { q.valorInt, q.take, valor2 = "do" }, app.Token)["listaItens"].SingleOrDefault())["pathArq"];
            // Local layout: PathImg/token/os/iduOS/, with img/, img/min/ and doc/ beneath it.
            var pasta = app.PathImg + "/" + app.Token + "/os/" + app.OS["iduOS"] + "/";
            Assert.Equal(jpeg, File.ReadAllBytes(pasta + "img/" + foto));
            Assert.Equal(pdf, File.ReadAllBytes(pasta + "doc/" + doc));
            // Identify reads only the header to get the thumbnail size, which must fit inside
            // 200x200.
            var min = Image.Identify(pasta + "img/min/" + foto);
            Assert.True(min.Width <= 200 && min.Height <= 200, min.Width + "x" + min.Height);

            Assert.Equal(jpeg, Arquivos.Baixar(app, foto));
            Assert.Equal(pdf, Arquivos.Baixar(app, doc));
            // Baixar turns a 404 into null.
            Assert.Null(Arquivos.Baixar(app, "nenhum.jpg"));
        }

        [Fact]
        public void A_video_is_reencoded_and_gets_a_frame_thumbnail()
        {
            var mp4 = Arquivos.Mp4();
            Arquivos.Enviar(app, "api/mob/UpMh", app.Token, ("arq", "obra.mp4", mp4), Arquivos.Obj(new { iduOS = (string)app.OS["iduOS"], fileName = "obra.mp4", tipo = "v", obs = "v" }));
            var item = App.Esperar(() => app.Post("api/mob/OSMhAdmMob/GetOSImgById", new { valorInt = (int)app.OS["idOS"], take = 10 }, app.Token)["listaItens"].FirstOrDefault(i => (string)i["obs"] == "v"));
            var pasta = app.PathImg + "/" + app.Token + "/os/" + app.OS["iduOS"] + "/";
            // The thumbnail name is the video's base name with .png, so "abc.mp4" pairs with
            // "abc.png".
            Assert.Equal(Path.GetFileNameWithoutExtension((string)item["pathArq"]) + ".png", (string)item["pathFisico"]);
            var video = File.ReadAllBytes(pasta + "video/" + item["pathArq"]);
            // Different bytes show that the stored video was re-encoded rather than copied.
            Assert.NotEqual(mp4, video);
            // Bytes 4 to 7 of an MP4 hold the "ftyp" box type.
            Assert.Equal("ftyp", Encoding.ASCII.GetString(video, 4, 4));
            var min = Image.Identify(pasta + "img/min/" + item["pathFisico"]);
            Assert.True(min.Width <= 200 && min.Height <= 200, min.Width + "x" + min.Height);
            Assert.Equal(video, Arquivos.Baixar(app, (string)item["pathArq"]));
        }

        [Fact]
        public void A_post_with_one_part_is_refused()
        {
            // Only the file part is sent, with no obj part.
            var res = Arquivos.Enviar(app, "api/mob/UpMh", app.Token, ("arq", "foto.jpg", Arquivos.Jpeg(10, 10)));
            Assert.Equal(HttpStatusCode.BadRequest, res.StatusCode);
            Assert.Equal("Necessário arquivo e objeto para upload ocorrer de forma correta", res.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void A_bad_upload_answers_its_error_and_the_next_request_is_served()
        {
            // Posting JSON straight to UploadFile leaves the file bytes null, and the error comes
            // back in "erros".
            var semBytes = app.Post("api/mob/OSMhAdmMob/UploadFile", new { iduOS = (string)app.OS["iduOS"], fileName = "foto.jpg", tipo = "f" }, app.Token);
            Assert.Equal("Value cannot be null. (Parameter 'bytes')", (string)semBytes["erros"]);
            // Seed 1 makes the 3000 random bytes the same on every run; they are not a decodable
            // image.
            var lixo = new byte[3000];
            new Random(1).NextBytes(lixo);
            var res = Arquivos.Enviar(app, "api/mob/UpMh", app.Token, ("arq", "foto.jpg", lixo), Arquivos.Obj(new { iduOS = (string)app.OS["iduOS"], fileName = "foto.jpg", tipo = "f" }));
            Assert.Equal(HttpStatusCode.BadRequest, res.StatusCode);
            Assert.Contains("Image cannot be loaded", res.Content.ReadAsStringAsync().Result);
            // A listing that still answers shows the failed upload did not break later requests.
            Assert.NotNull(app.Post("api/mob/OSMhAdmMob/GetOSImgById", new { valorInt = (int)app.OS["idOS"], take = 10 }, app.Token)["listaItens"]);
        }

        [Fact]
        public void A_logo_replaces_the_professionals_logo_and_a_site_picture_makes_a_portfolio_row()
        {
            var logo = app.PathImg + "/" + app.Token + "/os/logo" + app.Token + ".png";
            // Before the upload, the professional's logo matches PathImg's default logo.png.
            Assert.Equal(File.ReadAllBytes(app.PathImg + "logo.png"), File.ReadAllBytes(logo));
            Assert.Equal(HttpStatusCode.OK, Arquivos.Enviar(app, "api/mob/UpMhLogo", app.Token, ("arq", "logo" + app.Token + ".png", Arquivos.Jpeg(320, 240))).StatusCode);
            var novo = Image.Identify(logo);
            // A 320x240 JPEG comes back as a 200x200 JPEG, even though the stored name ends in
            // .png.
            Assert.Equal((200, 200, "JPEG"), (novo.Width, novo.Height, Image.DetectFormat(logo).Name));

            var capa = Arquivos.Jpeg(300, 200);
            var pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n");
            // Here the obj part comes first and is followed by two named file parts, "capa" and
            // "pdf".
            var site = Arquivos.Enviar(app, "api/mob/UpMhSite", app.Token,
                Arquivos.Obj(new { emp = "Portfolio " + app.Id, descricao = "Casa de praia", pathFile = "capa.jpg", pathFoto = "capa.jpg", pathPdf = "a.pdf", padrao = true }), ("capa", "capa.jpg", capa), ("pdf", "a.pdf", pdf));
            Assert.Equal(HttpStatusCode.OK, site.StatusCode);
            // The emp value includes app.Id, so Single expects exactly one portfolio row for this
            // run.
            var linha = app.Post("api/mob/MsgHomeMhMob/GetMsgHome", new { valor = "Portfolio " + app.Id, take = 10 }, app.Token)["listaItens"].Single();
            Assert.Equal("Casa de praia", (string)linha["descricao"]);
            var msg = app.Post("api/mob/MsgHomeMhMob/GetMsgHomeId", new { valorInt = (int)linha["idImg"] }, app.Token)["objeto"];
            Assert.Equal(capa, File.ReadAllBytes(app.PathImg + "/" + app.Token + "/os/" + msg["iduSolu"] + "/img/" + msg["pathArq"]));
            // The PDF's row carries the PDF's size.
            Assert.Equal(pdf.Length + "\n", App.Sql(app.Base(), "SELECT tamanho FROM ImagensOS WHERE observacao = 'do' AND iduOS = '" + msg["iduSolu"] + "'"));
        }
    }

    /// <summary>
    /// Runs against bucket storage with no local copy.
    /// </summary>
    public class UploadBucketTests : IClassFixture<UploadBucketApp>
    {
        readonly UploadBucketApp app;
        public UploadBucketTests(UploadBucketApp app) { this.app = app; }

        [Fact]
        public void A_picture_lands_in_the_S3_stand_in_and_is_downloaded_from_it()
        {
            var jpeg = Arquivos.Jpeg(320, 240);
            Arquivos.Enviar(app, "api/mob/UpMh", app.Token, ("arq", "foto.jpg", jpeg), Arquivos.Obj(new { iduOS = (string)app.OS["iduOS"], fileName = "foto.jpg", tipo = "f" }));
            var foto = (string)App.Esperar(() => app.Post("api/mob/OSMhAdmMob/GetOSImgById", new { valorInt = (int)app.OS["idOS"], take = 10 }, app.Token)["listaItens"].FirstOrDefault(i => (string)i["obs"] == ""))["pathFisico"];
            // Bucket keys follow the local layout without the PathImg prefix.
            var chave = app.Token + "/os/" + app.OS["iduOS"] + "/img/";
            // S3 returns null until the object exists, so App.Esperar keeps polling.
            Assert.Equal(jpeg, App.Esperar(() => S3(chave + foto)));
            Assert.True(Image.Load(App.Esperar(() => S3(chave + "min/" + foto))).Width <= 200);
            // With copiaLocal false, no local folder is made for the work order.
            Assert.False(Directory.Exists(app.PathImg + "/" + app.Token + "/os/" + app.OS["iduOS"]));
            Assert.Equal(jpeg, Arquivos.Baixar(app, foto));
        }

        [Fact]
        public void A_video_in_the_bucket_is_reencoded_with_a_frame_thumbnail_within_the_box()
        {
            var mp4 = Arquivos.Mp4();
            // Another upload's video, still being converted in the same scratch folder, is left alone.
            var outro = Path.Combine(Path.GetDirectoryName(JalneVik.Config.ObjMem.pathFFmpeg), "outra_os.mp4");
            File.WriteAllBytes(outro, mp4);
            Arquivos.Enviar(app, "api/mob/UpMh", app.Token, ("arq", "obra.mp4", mp4), Arquivos.Obj(new { iduOS = (string)app.OS["iduOS"], fileName = "obra.mp4", tipo = "v", obs = "v" }));
            var item = App.Esperar(() => app.Post("api/mob/OSMhAdmMob/GetOSImgById", new { valorInt = (int)app.OS["idOS"], take = 10 }, app.Token)["listaItens"].FirstOrDefault(i => (string)i["obs"] == "v"));
            // The other upload's file in the scratch folder must still exist after this upload is
            // processed.
            Assert.True(File.Exists(outro));
            var chave = app.Token + "/os/" + app.OS["iduOS"] + "/";
            var video = App.Esperar(() => S3(chave + "video/" + item["pathArq"]));
            Assert.NotEqual(mp4, video);
            Assert.Equal("ftyp", Encoding.ASCII.GetString(video, 4, 4));
            var min = Image.Load(App.Esperar(() => S3(chave + "img/min/" + item["pathFisico"])));
            // The source is 160x120, a 4:3 ratio, so Width*3 must stay within 4 of Height*4; for
            // example 200x149 gives 600 against 596, a difference of exactly 4.
            Assert.True(min.Width <= 200 && min.Height <= 200 && Math.Abs(min.Width * 3 - min.Height * 4) <= 4, min.Width + "x" + min.Height);
        }

        /// <summary>
        /// Fetches a key from the local HTTP endpoint under /bucket/ and returns null on any
        /// non-success status.
        /// </summary>
        static byte[] S3(string chave)
        {
            using var http = new HttpClient();
            var res = http.GetAsync("http://127.0.0.1:5099/bucket/" + chave).Result;
            return res.IsSuccessStatusCode ? res.Content.ReadAsByteArrayAsync().Result : null;
        }
    }

    static class Arquivos
    {
        /// <summary>
        /// The description part is always named "obj" with file name "obj.json" and carries the
        /// object as UTF-8 JSON.
        /// </summary>
        public static (string, string, byte[]) Obj(object descricao) =>
            ("obj", "obj.json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(descricao)));

        /// <summary>
        /// Parts are added in the order given, and the tokenInfo header is set only when token is
        /// non-null; the call blocks on .Result.
        /// </summary>
        public static HttpResponseMessage Enviar(App app, string url, string token, params (string nome, string arquivo, byte[] dados)[] partes)
        {
            var form = new MultipartFormDataContent();
            foreach (var p in partes) form.Add(new ByteArrayContent(p.dados), p.nome, p.arquivo);
            var req = new HttpRequestMessage(HttpMethod.Post, url) { Content = form };
            if (token != null) req.Headers.Add("tokenInfo", token);
            return app.Client.SendAsync(req).Result;
        }

        /// <summary>UpMh.Download (GET api/mob/UpMh?filename=, its [HttpGet] has no template): the file, or null when not found.</summary>
        public static byte[] Baixar(UploadApp app, string nome)
        {
            // The name is escaped so that it travels as a single query value.
            var req = new HttpRequestMessage(HttpMethod.Get, "api/mob/UpMh?filename=" + Uri.EscapeDataString(nome));
            req.Headers.Add("tokenInfo", app.Token);
            var res = app.Client.SendAsync(req).Result;
            // 404 means not found; any other status besides 200 fails the test.
            if (res.StatusCode == HttpStatusCode.NotFound) return null;
            Assert.Equal(HttpStatusCode.OK, res.StatusCode);
            return res.Content.ReadAsByteArrayAsync().Result;
        }


        public static byte[] Jpeg(int w, int h)
        {
            // A solid Coral picture of the given size, encoded as JPEG.
            using var img = new Image<Rgba32>(w, h, Color.Coral);
            using var ms = new MemoryStream();
            img.SaveAsJpeg(ms);
            return ms.ToArray();
        }

        /// <summary>A one-second 160x120 MP4 made by ffmpeg.</summary>
        public static byte[] Mp4()
        {
            // A GUID in "N" form gives a unique temp file name.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mp4");
            // lavfi's testsrc at rate 10 for one second gives 10 frames, and -y overwrites any
            // existing file; the call waits for ffmpeg to exit.
            using (var p = System.Diagnostics.Process.Start("ffmpeg", "-v error -y -f lavfi -i testsrc=duration=1:size=160x120:rate=10 -pix_fmt yuv420p " + path))
                p.WaitForExit();
            // The bytes are read into memory before the temp file is deleted.
            var dados = File.ReadAllBytes(path);
            File.Delete(path);
            return dados;
        }
    }
}
