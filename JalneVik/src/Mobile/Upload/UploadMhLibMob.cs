/*
 * Stores uploaded files in an S3 bucket, a local folder, or both, as ObjMem.usarBucket and
 * ObjMem.copiaLocal select, and records them through a DadosEntities context built from the token.
 * UploadArq fills in missing request fields and names the file. It then routes the bytes by their
 * obs code to the img folder (with a thumbnail), the doc folder, or the video folder (after an
 * ffmpeg re-encode and frame grab) under os/<iduOS>, and upserts an ImagensOs row. DownloadArq
 * picks the folder the same way to read a file back. UploadArqSite saves a MensagemHome with its
 * cover image and PDF rows, and UploadArqLogo writes resized logos and product images chosen by
 * name pattern.
 */
using Amazon.S3;
using FFmpeg.NET;
using BrameTia.NordeVik;
using DraleRio.MobModels.OSMh;
using JalneVik.Config;
using JalneVik.Helpers;
using BraroRel.ResultModels;
using System;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace JalneVik.Mobile.Upload
{
    /// <summary>
    /// Holds one token, the S3 client and the context derived from that token; the methods below
    /// read this state, so an instance works for one token at a time until SetToken switches it.
    /// </summary>
    public class UploadMhLibMob
    {
        /// <summary>
        /// Used for every bucket upload and placeholder copy; DownloadArq reads from the bucket
        /// without passing it.
        /// </summary>
        IAmazonS3 S3Client { get; set; }
        private string token;
        /// <summary>
        /// Entities added or changed during UploadArq and UploadArqSite stay tracked here until
        /// their single SaveChanges call commits them.
        /// </summary>
        DadosEntities ObjectContext;

        /// <summary>
        /// The context is built right away, so queries can run as soon as the instance exists.
        /// </summary>
        public UploadMhLibMob(string token, IAmazonS3 s3cli)
        {
            S3Client = s3cli;
            this.token = token;
            ObjectContext = ContextoUtil.GetMHContext(token);
        }

        /// <summary>
        /// Token and context are replaced together so paths and queries keep pointing at the same
        /// data; changes still pending on the old context are not carried to the new one.
        /// </summary>
        public void SetToken(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetMHContext(token);
        }

        /// <summary>
        /// Mutates obj in place (idu, dataAdd, obs, fileName), so the caller sees the generated
        /// name and id after the await. Storage happens before the row is saved.
        /// </summary>
        public async Task UploadArq(byte[] arquivo, QueueLocalMhMob obj)
        {
            // A fresh idu means the lookup by idu further down finds no row and a new one is
            // created; a given idu updates that row instead.
            if (string.IsNullOrEmpty(obj.idu))
            {
                obj.idu = Util.GetIDU();
            }
            // DateTime.MinValue is the default of an unset DateTime, so an omitted date becomes
            // the upload time.
            if (obj.dataAdd == DateTime.MinValue)
            {
                obj.dataAdd = DateTime.Now;
            }
            // Null becomes empty so the IsNullOrEmpty checks below treat it as the image case.
            if (obj.obs == null)
            {
                obj.obs = "";
            }
            // The O.S. idu names its folder under os/ and begins the file's name: a plain name only.
            if (obj.iduOS != Path.GetFileName(obj.iduOS) || obj.iduOS == "..")
            {
                // For example "x/abc" gives GetFileName "abc" and fails the comparison, so nothing
                // is stored or queried for such a value.
                throw new ArgumentException("O.S. inválida");
            }

            OrdemServico os = null;
            // For these four codes no OrdemServico is looked up; os stays null, so a new row is
            // added straight to the ImagensOs set instead of through an order.
            if (obj.obs != "camp" && obj.obs != "campv" && obj.obs != "news" && obj.obs != "newsv")
            {
                os = ObjectContext.OrdemServico.FirstOrDefault(it => it.Idu == obj.iduOS);
            }

            // A tipo "a" request with no obs is redirected from the image path to the doc path.
            if (obj.tipo == "a" && string.IsNullOrEmpty(obj.obs))
            {
                obj.obs = "d";
            }

            long tamanho = 0;
            long minhatura = 0;
            // Image codes: captured files keep their own name, other files get a generated one.
            // Every other code is renamed in the else branch below.
            if (string.IsNullOrEmpty(obj.obs) || obj.obs == "3d" || obj.obs == "camp" || obj.obs == "news")
            {

                if (!obj.capt)
                {
                    string extensao = Path.GetExtension(obj.fileName);
                    // Only the extension of the sent name survives, e.g. "foto.JPG" becomes
                    // GetNomeArq(iduOS) + ".JPG"; a name without extension gets none.
                    obj.fileName = Util.GetNomeArq(obj.iduOS) + extensao;
                }
                else
                {
                    // Backslashes become slashes first so GetFileName strips Windows-style folders
                    // on any platform, e.g. "C:\fotos\x.jpg" gives "x.jpg".
                    obj.fileName = Path.GetFileName(obj.fileName.Replace('\\', '/'));
                }
            }
            else
            {
                string extensao = Path.GetExtension(obj.fileName);
                obj.fileName = Util.GetNomeArq(obj.iduOS) + extensao;
            }

            #region Colocar Arquivo no Bucket
            string caminhoOs;
            string pathFotoMin;
            // The bucket block and the local block run independently. When both flags are on, the
            // local block runs second and starts from arquivo as the bucket block left it. Its
            // tamanho and minhatura then replace the bucket values.
            if (ObjMem.usarBucket)
            {
                string path = Util.GetPathImg(token, true);
                caminhoOs = path + "os/" + obj.iduOS;
                string pathFoto = caminhoOs + "/img";
                pathFotoMin = caminhoOs + "/img/min";

                // Placeholder icons are copied into the min folder only when no ImagensOs row
                // matches; a failed copy is ignored so the upload continues.
                bool existe = ObjectContext.ImagensOs.Any(it => it.Idu == obj.iduOS);
                if (!existe)
                {
                    try
                    {
                        string pathPadrao = Util.GetPathImgsPadrao(true);
                        BucketS3Util.CopyFile(pathPadrao + "movie.png", pathFotoMin + "/movie.png", S3Client);
                        BucketS3Util.CopyFile(pathPadrao + "doc.png", pathFotoMin + "/doc.png", S3Client);
                        BucketS3Util.CopyFile(pathPadrao + "foto.png", pathFotoMin + "/foto.png", S3Client);
                    }
                    catch { }
                }

                if (string.IsNullOrEmpty(obj.obs) || obj.obs == "3d" || obj.obs == "camp" || obj.obs == "news")
                {
                    // Web uploads are shrunk by ConfigSiteApp.TipoCompressaoImg: 1 keeps 75%, 2
                    // keeps 50% and 3 keeps 25% of each side. For example, 4000x3000 with type 2
                    // becomes 2000x1500. Any other value, or no config row, leaves the bytes as
                    // sent.
                    if (obj.web)
                    {
                        ConfigSiteApp dados = ObjectContext.ConfigSiteApp.FirstOrDefault();
                        if (dados != null && dados.TipoCompressaoImg == 1)
                        {
                            var t = ImgUtil.ConvertByteArrayToImage(arquivo);
                            // Convert.ToInt32 rounds to nearest, ties to even, e.g. 1001 * 0.75 =
                            // 750.75 gives 751.
                            int largura = Convert.ToInt32(t.largura * 0.75);
                            int altura = Convert.ToInt32(t.altura * 0.75);
                            arquivo = ImgUtil.DiminuirTamanho(arquivo, largura, altura, 75);
                        }
                        else if (dados != null && dados.TipoCompressaoImg == 2)
                        {
                            var t = ImgUtil.ConvertByteArrayToImage(arquivo);
                            int largura = Convert.ToInt32(t.largura * 0.5);
                            int altura = Convert.ToInt32(t.altura * 0.5);
                            arquivo = ImgUtil.DiminuirTamanho(arquivo, largura, altura, 75);
                        }
                        else if (dados != null && dados.TipoCompressaoImg == 3)
                        {
                            var t = ImgUtil.ConvertByteArrayToImage(arquivo);
                            int largura = Convert.ToInt32(t.largura * 0.25);
                            int altura = Convert.ToInt32(t.altura * 0.25);
                            arquivo = ImgUtil.DiminuirTamanho(arquivo, largura, altura, 75);
                        }
                    }

                    string file = pathFoto + "/" + obj.fileName;

                    string caminho = pathFotoMin + '/' + obj.fileName;
                    // The full image goes up before its thumbnail; tamanho is the value UploadFile
                    // returns.
                    tamanho = BucketS3Util.UploadFile(file, arquivo, S3Client);

                    var tam = ImgUtil.ConvertByteArrayToImage(arquivo);
                    int larg = Convert.ToInt32(tam.largura);
                    int alt = Convert.ToInt32(tam.altura);

                    // This is integer arithmetic before the decimal conversion, so the percentage
                    // is truncated. With tamanhoMinhaturas 200 on a 1920x1080 image: 20000 / 1920
                    // = 10, giving a height of 1080 * 0.10 = 108 rather than 112.5. A width of 0
                    // would throw DivideByZeroException.
                    decimal novoTamanho = ObjMem.tamanhoMinhaturas * 100 / larg;
                    int widthCalc = ObjMem.tamanhoMinhaturas;
                    // decimal.ToInt32 truncates toward zero.
                    int heightCalc = decimal.ToInt32(alt * (novoTamanho / 100));

                    byte[] thumb = ImgUtil.DiminuirTamanho(arquivo, widthCalc, heightCalc, 75);
                    minhatura = BucketS3Util.UploadFile(caminho, thumb, S3Client);
                }
                else if (obj.obs == "do" || obj.obs == "dt" || obj.obs == "d" || obj.obs == "3dd")
                {
                    string caminho = caminhoOs + "/doc" + '/' + obj.fileName;
                    tamanho = BucketS3Util.UploadFile(caminho, arquivo, S3Client);
                }
                else if (obj.obs == "3dv" || obj.obs == "campv" || obj.obs == "newsv" || obj.obs == "v")
                {
                    // Working files live beside the ffmpeg executable. The re-encoded copy carries
                    // a "c" prefix so it never overwrites the input.
                    string pathffmepg = Path.GetDirectoryName(ObjMem.pathFFmpeg);
                    string origem = pathffmepg + '/' + obj.fileName;
                    string destino = pathffmepg + "/c" + obj.fileName;
                    File.WriteAllBytes(origem, arquivo);

                    var inputV = new MediaFile(origem);
                    var outputV = new MediaFile(destino);
                    var ffmpeg = new Engine(ObjMem.pathFFmpeg);
                    // -y lets ffmpeg overwrite a leftover destination, and -crf 24 re-encodes at
                    // that quality setting. Both paths pass through ArgumentoFFmpeg so spaces or
                    // quotes cannot split them.
                    await ffmpeg.ExecuteAsync("-y -i " + ArgumentoFFmpeg(origem) + " -crf 24 " + ArgumentoFFmpeg(destino));

                    // This stem names the frame png, its thumbnail key and the cleanup match
                    // below.
                    string nomeFile = Path.GetFileNameWithoutExtension(origem);
                    string localMinhatura = pathffmepg + '/' + nomeFile + ".png";
                    // The frame is taken from the re-encoded file and written as a png named after
                    // the stem.
                    await ffmpeg.ExecuteAsync("-i " + ArgumentoFFmpeg(destino) + " -r 1 -f image2 " + ArgumentoFFmpeg(localMinhatura));

                    byte[] thumb = File.ReadAllBytes(localMinhatura);
                    // Unlike image thumbnails, this one is sized to tamanhoMinhaturas on both
                    // sides, and its key is stem + ".png" rather than fileName.
                    thumb = Img2Util.DiminuirTamanho(thumb, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    minhatura = BucketS3Util.UploadFile(pathFotoMin + '/' + nomeFile + ".png", thumb, S3Client);
                    // From here arquivo holds the re-encoded bytes, so the stored video and
                    // tamanho are those of the compressed file.
                    arquivo = File.ReadAllBytes(destino);

                    File.Delete(origem);
                    File.Delete(destino);
                    File.Delete(localMinhatura);

                    string caminho = caminhoOs + "/video" + '/' + obj.fileName;
                    tamanho = BucketS3Util.UploadFile(caminho, arquivo, S3Client);
                    // The sweep removes png, jpg and mp4 files whose names contain the stem.
                    // Errors are ignored because the upload has already succeeded.
                    try
                    {
                        var files = Directory.GetFiles(Path.GetDirectoryName(ObjMem.pathFFmpeg));
                        foreach (string f in files)
                        {
                            string ext = Path.GetExtension(f);
                            if ((ext == ".png" || ext == ".jpg" || ext == ".mp4") && Path.GetFileName(f).Contains(nomeFile)) File.Delete(f);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            #endregion

            // Builds os/<iduOS>/img/min level by level. The placeholder icons are copied only when
            // the min folder is newly created, and copy errors are ignored.
            if (ObjMem.copiaLocal)
            {
                string path = Util.GetPathImg(token, false);
                string path1 = path + "/os";
                if (!Directory.Exists(path1))
                {
                    Directory.CreateDirectory(path1);
                }

                caminhoOs = path + "os/" + obj.iduOS;
                if (!Directory.Exists(caminhoOs))
                {
                    Directory.CreateDirectory(caminhoOs);
                }
                string pathFoto = caminhoOs + "/img";
                if (!Directory.Exists(pathFoto))
                {
                    Directory.CreateDirectory(pathFoto);
                }
                pathFotoMin = caminhoOs + "/img/min";
                if (!Directory.Exists(pathFotoMin))
                {
                    Directory.CreateDirectory(pathFotoMin);
                    try
                    {
                        string pathPadrao = Util.GetPathImgsPadrao();
                        System.IO.File.Copy(pathPadrao + "/movie.png", pathFotoMin + "/movie.png");
                        System.IO.File.Copy(pathPadrao + "/doc.png", pathFotoMin + "/doc.png");
                        System.IO.File.Copy(pathPadrao + "/foto.png", pathFotoMin + "/foto.png");
                    }
                    catch { }
                }
                if (string.IsNullOrEmpty(obj.obs) || obj.obs == "3d" || obj.obs == "camp" || obj.obs == "news")
                {
                    if (obj.web)
                    {
                        ConfigSiteApp dados = ObjectContext.ConfigSiteApp.FirstOrDefault();
                        if (dados != null && dados.TipoCompressaoImg == 1)
                        {
                            var t = ImgUtil.ConvertByteArrayToImage(arquivo);
                            int largura = Convert.ToInt32(t.largura * 0.75);
                            int altura = Convert.ToInt32(t.altura * 0.75);
                            arquivo = ImgUtil.DiminuirTamanho(arquivo, largura, altura, 75);
                        }
                        else if (dados != null && dados.TipoCompressaoImg == 2)
                        {
                            var t = ImgUtil.ConvertByteArrayToImage(arquivo);
                            int largura = Convert.ToInt32(t.largura * 0.5);
                            int altura = Convert.ToInt32(t.altura * 0.5);
                            arquivo = ImgUtil.DiminuirTamanho(arquivo, largura, altura, 75);
                        }
                        else if (dados != null && dados.TipoCompressaoImg == 3)
                        {
                            var t = ImgUtil.ConvertByteArrayToImage(arquivo);
                            int largura = Convert.ToInt32(t.largura * 0.25);
                            int altura = Convert.ToInt32(t.altura * 0.25);
                            arquivo = ImgUtil.DiminuirTamanho(arquivo, largura, altura, 75);
                        }
                    }

                    string file = pathFoto + "/" + obj.fileName;

                    string caminho = pathFotoMin + '/' + obj.fileName;
                    // The stored size is read back from the written file instead of the array
                    // length.
                    System.IO.File.WriteAllBytes(file, arquivo);
                    FileInfo info = new FileInfo(file);
                    tamanho = info.Length;

                    var tam = ImgUtil.ConvertByteArrayToImage(arquivo);
                    int larg = Convert.ToInt32(tam.largura);
                    int alt = Convert.ToInt32(tam.altura);

                    decimal novoTamanho = ObjMem.tamanhoMinhaturas * 100 / larg;
                    int widthCalc = ObjMem.tamanhoMinhaturas;
                    int heightCalc = decimal.ToInt32(alt * (novoTamanho / 100));

                    byte[] thumb = ImgUtil.DiminuirTamanho(arquivo, widthCalc, heightCalc, 75);
                    System.IO.File.WriteAllBytes(caminho, thumb);
                    FileInfo info2 = new FileInfo(caminho);
                    minhatura = info2.Length;
                }
                else if (obj.obs == "do" || obj.obs == "dt" || obj.obs == "d" || obj.obs == "3dd")
                {
                    string pathDoc = caminhoOs + "/doc";
                    if (!Directory.Exists(pathDoc))
                        Directory.CreateDirectory(pathDoc);

                    System.IO.File.WriteAllBytes(pathDoc + '/' + obj.fileName, arquivo);
                    FileInfo info = new FileInfo(pathDoc + '/' + obj.fileName);
                    tamanho = info.Length;
                }
                else if (obj.obs == "3dv" || obj.obs == "campv" || obj.obs == "newsv" || obj.obs == "v")
                {
                    // The original is written into the video folder and re-encoded beside it. The
                    // "c" copy then replaces the original and is deleted, so the final file keeps
                    // obj.fileName.
                    string pathVideo = caminhoOs + "/video";

                    if (!Directory.Exists(pathVideo))
                        Directory.CreateDirectory(pathVideo);

                    System.IO.File.WriteAllBytes(pathVideo + '/' + obj.fileName, arquivo);

                    string origem = pathVideo + '/' + obj.fileName;
                    string destino = pathVideo + "/c" + obj.fileName;

                    var inputV = new MediaFile(origem);
                    var outputV = new MediaFile(destino);
                    var ffmpeg = new Engine(ObjMem.pathFFmpeg);
                    await ffmpeg.ExecuteAsync("-y -i " + ArgumentoFFmpeg(origem) + " -crf 24 " + ArgumentoFFmpeg(destino));

                    string nomeFile = System.IO.Path.GetFileNameWithoutExtension(origem);
                    // The frame grab goes straight into the min folder and is then overwritten by
                    // its resized version, so no temporary png is left.
                    string cap = pathFotoMin + '/' + nomeFile + ".png";

                    await ffmpeg.ExecuteAsync("-i " + ArgumentoFFmpeg(destino) + " -r 1 -f image2 " + ArgumentoFFmpeg(cap));

                    byte[] thumb = System.IO.File.ReadAllBytes(cap);
                    thumb = ImgUtil.DiminuirTamanho(thumb, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(cap, thumb);
                    FileInfo info = new FileInfo(cap);
                    minhatura = info.Length;

                    System.IO.File.Copy(destino, origem, true);
                    System.IO.File.Delete(destino);
                    FileInfo info2 = new FileInfo(pathVideo + "/" + obj.fileName);
                    tamanho = info2.Length;
                }
            }

            // The row is matched by obj.idu, so a retry with the same idu updates one row instead
            // of adding another.
            ImagensOs img = null;
            if (!string.IsNullOrEmpty(obj.idu))
            {
                img = ObjectContext.ImagensOs.FirstOrDefault(it => it.Idu == obj.idu);
            }

            // A new row goes either into the ImagensOs set or into the order's ImagensOs
            // collection; an existing row is left where it is.
            if (os == null)
            {
                if (img == null)
                {
                    img = new ImagensOs();
                    ObjectContext.ImagensOs.Add(img);
                }
            }
            else
            {
                if (img == null)
                {
                    img = new ImagensOs();
                    os.ImagensOs.Add(img);
                }
            }

            // All these fields are overwritten on an existing row as well. Padrao is changed only
            // when obj.padrao is set.
            img.Tamanho = tamanho;
            img.TamanhoMinhatura = minhatura;
            img.DataFoto = obj.dataAdd;
            img.Descricao = obj.legenda;
            img.NomePasta = obj.nomePasta;
            img.IduOs = obj.iduOS;
            img.Observacao = obj.obs;
            img.PathFisico = obj.fileName;
            img.Invisivel = obj.invisivel;
            img.IdAnalista = obj.idAnalista;
            img.Idu = obj.idu;
            img.IduSolucao = obj.iduSolu;

            // Clears Padrao on the other rows with the same iduOS and obs, narrowed to iduSolu
            // when one is given, then sets it on this row. Setting it after the loop keeps this
            // row true even when the query returns it.
            if (obj.padrao)
            {
                var imgsPadrao = ObjectContext.ImagensOs.Where(it => it.IduOs == obj.iduOS && it.Observacao == obj.obs);
                if (!string.IsNullOrEmpty(obj.iduSolu))
                {
                    imgsPadrao = imgsPadrao.Where(it => it.IduSolucao == obj.iduSolu);
                }

                foreach (ImagensOs i in imgsPadrao)
                {
                    i.Padrao = false;
                }

                img.Padrao = true;
            }

            // This one call commits the row and the Padrao changes together. The files are already
            // stored by then, so a failure here leaves them without a row.
            ObjectContext.SaveChanges();
        }

        /// <summary>
        /// A path as one quoted ffmpeg argument: its quotes, and the backslashes before them or at
        /// its end, escaped as the argument string is split.
        /// </summary>
        private static string ArgumentoFFmpeg(string caminho)
        {
            // Quotes are handled first, so backslashes before a quote double and the quote gets
            // one more. Then trailing backslashes double so they cannot escape the closing quote.
            // For example, x"y becomes "x\"y" and C:\a b\ becomes "C:\a b\\".
            return "\"" + Regex.Replace(Regex.Replace(caminho, "(\\\\*)\"", "$1$1\\\""), "(\\\\+)$", "$1$1") + "\"";
        }

        /// <summary>
        /// The stored file of a project image, document or video of this name (the folder picked by
        /// its ImagensOs row, as GetArquivos does), from the bucket or pathImg; null when no row holds it.
        /// </summary>
        public byte[] DownloadArq(string nome)
        {
            // Takes the first row with this PathFisico that is not in Lixo; unlike uploads, the
            // name is not checked here.
            ImagensOs img = ObjectContext.ImagensOs.FirstOrDefault(it => it.PathFisico == nome && !it.Lixo);
            if (img == null)
            {
                return null;
            }

            string pasta = "/img/";
            // Every code not listed falls back to the img folder, matching where UploadArq puts
            // empty, "3d", "camp" and "news" files.
            if (img.Observacao == "do" || img.Observacao == "dt" || img.Observacao == "d" || img.Observacao == "3dd")
            {
                pasta = "/doc/";
            }
            else if (img.Observacao == "v" || img.Observacao == "3dv" || img.Observacao == "campv" || img.Observacao == "newsv")
            {
                pasta = "/video/";
            }

            // Uploads may write to both places, but reads use exactly one: the bucket when
            // usarBucket is on, otherwise the local copy.
            if (ObjMem.usarBucket)
            {
                return BucketS3Util.DownloadFile(Util.GetPathImg(token, true) + "os/" + img.IduOs + pasta + img.PathFisico);
            }
            return File.ReadAllBytes(Util.GetPathImg(token, false) + "os/" + img.IduOs + pasta + img.PathFisico);
        }

        /// <summary>
        /// Saves a MensagemHome with an optional cover image and PDF. An id of 0 creates one with a
        /// fresh Idu and Qrcode = qrCode + Idu; any other id loads that row. If no row matches, os
        /// stays null and the next assignment throws.
        /// </summary>
        public ResultadoObjDado UploadArqSite(NewsMob visitaCad, byte[] capa, byte[] pdf)
        {
            if (string.IsNullOrEmpty(visitaCad.idu))
            {
                visitaCad.idu = Util.GetIDU();
            }

            MensagemHome os = null;
            if (visitaCad.id == 0)
            {
                os = new MensagemHome { Idu = Util.GetIDU() };
                os.Qrcode = visitaCad.qrCode + os.Idu;
                ObjectContext.MensagemHome.Add(os);
            }
            else
            {
                os = ObjectContext.MensagemHome.FirstOrDefault(it => it.IdMensagemHome == visitaCad.id);
            }

            // Every editable field is overwritten from the request, and the colors are always
            // reset to Black on White.
            os.Mensagem = visitaCad.pathFile;
            os.CorFonte = "Black";
            os.CorFundo = "White";
            os.DataInicio = visitaCad.dataInicio;
            os.DataFim = visitaCad.dataFim;
            os.Grupo1 = visitaCad.grupo1;
            os.Grupo2 = visitaCad.grupo2;
            os.Grupo3 = visitaCad.grupo3;
            os.NomeUsuarios = visitaCad.descricao;
            os.Pessoa = visitaCad.emp;
            os.Padrao = visitaCad.padrao;
            os.Invisivel = visitaCad.invisivel;

            long tamanho = 0;
            long minhatura = 0;
            // Reuses the message's "news" row if present, else adds one. The file always gets a
            // new name from GetNomeArq and the extension of pathFoto.
            if (capa != null)
            {
                ImagensOs img = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduOs == os.Idu && it.Observacao == "news");
                if (img == null)
                {
                    img = new ImagensOs();
                    ObjectContext.ImagensOs.Add(img);
                }
                string extensao = Path.GetExtension(visitaCad.pathFoto);
                img.PathFisico = Util.GetNomeArq(os.Idu) + extensao;
                if (ObjMem.usarBucket)
                {
                    string path = Util.GetPathImg(token, true) + "os/" + os.Idu;
                    string pathFoto = path + "/img";
                    string pathFotoMin = path + "/img/min";

                    // This check uses IduOs, so the placeholders are copied only for a message
                    // that has no image rows yet.
                    bool existe = ObjectContext.ImagensOs.Any(it => it.IduOs == os.Idu);
                    if (!existe)
                    {
                        try
                        {
                            string pathPadrao = Util.GetPathImgsPadrao(true);
                            BucketS3Util.CopyFile(pathPadrao + "movie.png", pathFotoMin + "/movie.png", S3Client);
                            BucketS3Util.CopyFile(pathPadrao + "doc.png", pathFotoMin + "/doc.png", S3Client);
                            BucketS3Util.CopyFile(pathPadrao + "foto.png", pathFotoMin + "/foto.png", S3Client);
                        }
                        catch { }
                    }

                    tamanho = BucketS3Util.UploadFile(pathFoto + '/' + img.PathFisico, capa, S3Client);
                    // The cover thumbnail is forced to tamanhoMinhaturas on both sides instead of
                    // keeping the aspect ratio.
                    byte[] thumb = ImgUtil.DiminuirTamanho(capa, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    minhatura = BucketS3Util.UploadFile(pathFotoMin + '/' + img.PathFisico, thumb, S3Client);
                }

                // As in UploadArq, the local write runs after the bucket write when both are on,
                // and its sizes win.
                if (ObjMem.copiaLocal)
                {
                    string path = Util.GetPathImg(token, false);
                    string path1 = path + "/os";
                    if (!Directory.Exists(path1))
                    {
                        Directory.CreateDirectory(path1);
                    }

                    string caminhoOs = path + "os/" + os.Idu;
                    if (!Directory.Exists(caminhoOs))
                    {
                        Directory.CreateDirectory(caminhoOs);
                    }
                    string pathFoto = caminhoOs + "/img";
                    if (!Directory.Exists(pathFoto))
                    {
                        Directory.CreateDirectory(pathFoto);
                    }
                    string pathFotoMin = caminhoOs + "/img/min";
                    if (!Directory.Exists(pathFotoMin))
                    {
                        Directory.CreateDirectory(pathFotoMin);
                        try
                        {
                            string pathPadrao = Util.GetPathImgsPadrao();
                            System.IO.File.Copy(pathPadrao + "/movie.png", pathFotoMin + "/movie.png");
                            System.IO.File.Copy(pathPadrao + "/doc.png", pathFotoMin + "/doc.png");
                            System.IO.File.Copy(pathPadrao + "/foto.png", pathFotoMin + "/foto.png");
                        }
                        catch { }
                    }

                    System.IO.File.WriteAllBytes(pathFoto + '/' + img.PathFisico, capa);
                    FileInfo info = new FileInfo(pathFoto + '/' + img.PathFisico);
                    tamanho = info.Length;
                    byte[] thumb = ImgUtil.DiminuirTamanho(capa, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(pathFotoMin + '/' + img.PathFisico, thumb);
                    FileInfo info2 = new FileInfo(pathFotoMin + '/' + img.PathFisico);
                    minhatura = info2.Length;
                }
                img.Tamanho = tamanho;
                img.TamanhoMinhatura = minhatura;
                img.Padrao = true;
                img.DataFoto = DateTime.Now;
                img.Descricao = "";
                img.IduOs = os.Idu;
                img.Observacao = "news";
                img.Invisivel = false;
                img.IdAnalista = null;
                // A new Idu is issued even for a reused row, so the row's Idu changes on each
                // cover upload.
                img.Idu = Util.GetIDU();
                img.IduSolucao = "";
            }
            if (pdf != null)
            {
                // Reuses the message's "do" row if present, else adds one named like the cover.
                ImagensOs doc = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduOs == os.Idu && it.Observacao == "do");
                if (doc == null)
                {
                    doc = new ImagensOs();
                    ObjectContext.ImagensOs.Add(doc);
                }
                string extensao = Path.GetExtension(visitaCad.pathPdf);
                doc.PathFisico = Util.GetNomeArq(os.Idu) + extensao;

                if (ObjMem.usarBucket)
                {
                    string path = Util.GetPathImg(token, true) + "os/" + os.Idu;
                    tamanho = BucketS3Util.UploadFile(path + "/doc" + '/' + doc.PathFisico, pdf, S3Client);
                }

                if (ObjMem.copiaLocal)
                {
                    string path = Util.GetPathImg(token, false);
                    string path1 = path + "/os";
                    if (!Directory.Exists(path1))
                    {
                        Directory.CreateDirectory(path1);
                    }

                    string caminhoOs = path + "os/" + os.Idu;
                    if (!Directory.Exists(caminhoOs))
                    {
                        Directory.CreateDirectory(caminhoOs);
                    }

                    string pathDoc = caminhoOs + "/doc";
                    if (!Directory.Exists(pathDoc))
                        Directory.CreateDirectory(pathDoc);

                    System.IO.File.WriteAllBytes(pathDoc + '/' + doc.PathFisico, pdf);
                    FileInfo info = new FileInfo(pathDoc + '/' + doc.PathFisico);
                    tamanho = info.Length;
                }
                doc.Tamanho = tamanho;
                // tamanho and minhatura are shared with the cover step, so the document row gets
                // the cover's thumbnail size, or 0 when no cover was sent.
                doc.TamanhoMinhatura = minhatura;
                doc.Padrao = true;
                doc.DataFoto = DateTime.Now;
                doc.Descricao = "";
                doc.IduOs = os.Idu;
                doc.Observacao = "do";
                doc.Invisivel = false;
                doc.IdAnalista = null;
                doc.Idu = Util.GetIDU();
                doc.IduSolucao = "";
            }

            // Save failures are returned in erros instead of thrown; files written earlier stay in
            // place.
            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception e)
            {
                return new ResultadoObjDado { erros = e.Message };
            }

            // The ids are read only after SaveChanges, so a newly created message reports its
            // saved id back to the caller.
            visitaCad.id = os.IdMensagemHome;
            visitaCad.idu = os.Idu;

            return new ResultadoObjDado { objeto = visitaCad };
        }

        /// <summary>
        /// Chooses the target by name pattern. Order matters: "logoPerfil" is tested before "logo"
        /// because it contains it, and "a" before "imgProd". For example, "logoPerfil12.png" takes
        /// the first branch with user "12". Every stored image is first resized to
        /// tamanhoMinhaturas on both sides.
        /// </summary>
        public ResultadoObjDado UploadArqLogo(string nome, byte[] logo)
        {
            if (!NomeArquivoSimples(nome))
            {
                return new ResultadoObjDado { erros = "Nome de arquivo inválido." };
            }

            if (nome.Contains("logoPerfil"))
            {
                // For both logo kinds, the folder comes from the user part of the name rather than
                // the token, and the key is the name as given.
                string user = nome.Replace("logoPerfil", "").Replace(".png", "");
                if (ObjMem.usarBucket)
                {
                    string fullPath = Util.GetPathImg(user, true) + "os";
                    string file = "logoPerfil" + user + ".png";
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    BucketS3Util.UploadFile(fullPath + '/' + nome, thumb, S3Client);
                }
                if (ObjMem.copiaLocal)
                {
                    string fullPath = Util.GetPathImg(user, false) + "os";
                    if (!Directory.Exists(fullPath))
                    {
                        Directory.CreateDirectory(fullPath);
                    }
                    string file = "logoPerfil" + user + ".png";
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(fullPath + '/' + nome, thumb);
                }
            }
            else if (nome.Contains("logo"))
            {
                string user = nome.Replace("logo", "").Replace(".png", "");
                if (ObjMem.usarBucket)
                {
                    string fullPath = Util.GetPathImg(user, true) + "os";
                    string file = "logo" + user + ".png";
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    BucketS3Util.UploadFile(fullPath + '/' + nome, thumb, S3Client);
                }
                if (ObjMem.copiaLocal)
                {
                    string fullPath = Util.GetPathImg(user, false) + "/os";
                    if (!Directory.Exists(fullPath))
                    {
                        Directory.CreateDirectory(fullPath);
                    }
                    string file = "logo" + user + ".png";
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(fullPath + '/' + nome, thumb);
                }

            }
            else if (nome[0] == 'a')
            {
                // Advertiser logos go under GetPathImgAnunciantes as "logo" plus the value
                // Util.ExtraiNumeros returns, plus ".png".
                string user = Util.ExtraiNumeros(nome);
                if (ObjMem.usarBucket)
                {
                    string fullPath = Util.GetPathImgAnunciantes(token, true);
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    BucketS3Util.UploadFile(fullPath + "logo" + user + ".png", thumb, S3Client);
                }
                if (ObjMem.copiaLocal)
                {
                    string fullPath = Util.GetPathImgAnunciantes(token, false);
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(fullPath + "logo" + user + ".png", thumb);
                }
            }
            else if (nome.Contains("imgProd"))
            {
                string user = Util.ExtraiNumeros(nome);
                // A separate context from GetGerContext records the product image. Its row is
                // saved before any file is written, and IdProdutos is null when no product has
                // that Idu.
                var service = ContextoUtil.GetGerContext();
                string idu = Util.GetIDU();

                service.ProdutosImg.Add(new BrameTia.GerModels.ProdutosImg
                {
                    IdProdutos = service.Produtos.FirstOrDefault(it => it.Idu == user)?.IdProdutos,
                    IduProduto = user,
                    Idu = idu
                });
                service.SaveChanges();

                if (ObjMem.usarBucket)
                {
                    string fullPath = Util.GetPathImgProdutos(token, true);
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    // The key embeds the new row's Idu, so each upload adds a file instead of
                    // replacing one.
                    BucketS3Util.UploadFile(fullPath + "prod" + user + "_" + idu + ".png", thumb, S3Client);
                }
                if (ObjMem.copiaLocal)
                {
                    string fullPath = Util.GetPathImgProdutos(token, false);
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(fullPath + "prod" + user + "_" + idu + ".png", thumb);
                }
            }
            else if (nome[0] == 'p')
            {
                // Stores prod<user>.png with no database row, replacing any earlier file of that
                // name.
                string user = Util.ExtraiNumeros(nome);
                if (ObjMem.usarBucket)
                {
                    string fullPath = Util.GetPathImgProdutos(token, true);
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    BucketS3Util.UploadFile(fullPath + "prod" + user + ".png", thumb, S3Client);
                }
                if (ObjMem.copiaLocal)
                {
                    string fullPath = Util.GetPathImgProdutos(token, false);
                    byte[] thumb = ImgUtil.DiminuirTamanho(logo, ObjMem.tamanhoMinhaturas, ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(fullPath + "prod" + user + ".png", thumb);
                }
            }

            // Returns an empty result even when no branch matched and nothing was stored.
            return new ResultadoObjDado();
        }

        private static bool NomeArquivoSimples(string nome)
        {
            // Rejects any slash, backslash or "..", even inside a name, e.g. "logo..png" fails,
            // while "logo12.png" passes.
            return nome.IndexOfAny(new[] { '/', '\\' }) < 0 && !nome.Contains("..");
        }
    }
}
