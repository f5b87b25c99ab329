/*
 * Serves mobile requests through an Entity Framework context chosen by a token: image bytes at
 * scaled sizes, QR codes, status settings, error logs, home messages ("news") with an attached
 * photo and document, the sent-email list, and email or SMS sends to people. Stored files go to an
 * S3 bucket, a local directory tree, or both, depending on the usarBucket and copiaLocal flags in
 * Config.ObjMem, and each branch uses the same "os/{IduOs}/img", "img/min" and "doc" layout.
 * UpdateNews writes the files and ImagensOs rows that DeleteNews later finds by IduOs and hands to
 * ApagarArquivoFisico, which picks the folder from Observacao. SetToken swaps both the token and
 * the context, so entities loaded before it stay with the old context.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using BrameTia.NordeVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using JalneVik.Helpers;
using DraleRio.MyModels;
using DraleRio.MobModels.OSMh;
using Amazon.S3;
using Microsoft.EntityFrameworkCore;
using QRCoder;
using JalneVik.Mobile.Login;
using System.IO;
using Newtonsoft.Json;
using static QRCoder.QRCodeGenerator;
using BraroRel.UtilModels;

namespace JalneVik.Mobile.Outros
{
    public class OutrosLibMob
    {

        /// <summary>
        /// Passed to Util.GetPathImg to build every storage root and to LoginLibMob; the
        /// constructor and SetToken keep it in step with ObjectContext.
        /// </summary>
        string token;
        /// <summary>
        /// Built by ContextoUtil.GetMHContext from the token; every query and SaveChanges in this
        /// class goes through it.
        /// </summary>
        private DadosEntities ObjectContext;

        /// <summary>
        /// Used for bucket copy, upload and delete; the download in GetImagem is called without it.
        /// </summary>
        private IAmazonS3 S3Client { get; set; }

        public OutrosLibMob(string token, IAmazonS3 s3cli)
        {
            S3Client = s3cli;
            this.token = token;
            ObjectContext = ContextoUtil.GetMHContext(token);

        }
        /// <summary>
        /// Replaces the context as well as the token, so changes tracked by the previous context
        /// and not yet saved are not carried into the new one.
        /// </summary>
        public void SetToken(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetMHContext(token);
        }
        public byte[] GetImagem(int resolucao, int id)
        {
            // An unknown id has no bytes, as an unknown resolution below.
            var img = ObjectContext.ImagensOs.FirstOrDefault(it => it.IdImagensOs == id);
            if (img == null)
                return null;
            byte[] bytesImg = null;
            // When both flags are set, the bucket is read first and the local read then overwrites
            // bytesImg, so the local copy is what is returned.
            if (JalneVik.Config.ObjMem.usarBucket)
            {
                bytesImg = BucketS3Util.DownloadFile(Util.GetPathImg(token, true) + "os/" + img.IduOs + "/img" + "/" + img.PathFisico);
            }
            if (JalneVik.Config.ObjMem.copiaLocal)
            {
                // The os, os/{IduOs} and img folders are created if absent, giving the read the
                // same layout that UpdateNews writes.
                var dataBasePath = Util.GetPathImg(token, false);
                var pathOs = dataBasePath + "/os";
                if (!Directory.Exists(pathOs))
                {
                    Directory.CreateDirectory(pathOs);
                }

                var pathBase = dataBasePath + "os/" + img.IduOs;
                if (!Directory.Exists(pathBase))
                {
                    Directory.CreateDirectory(pathBase);
                }
                var pathIph = pathBase + "/img";
                if (!Directory.Exists(pathIph))
                {
                    Directory.CreateDirectory(pathIph);
                }

                bytesImg = File.ReadAllBytes(pathIph + "/" + img.PathFisico);
            }

            // Resolution 0 returns the stored bytes unscaled; with neither storage flag set these
            // bytes are null.
            if (resolucao == 0)
                return bytesImg;
            if (resolucao == 1)
            {
                var t = ImgUtil.ConvertByteArrayToImage(bytesImg);
                // Resolution 1 scales to 75%: a 1000x800 image gives l=750 and a=600, passed as
                // width and height.
                var l = Convert.ToInt32(t.largura * 0.75);
                var a = Convert.ToInt32(t.altura * 0.75);
                return ImgUtil.DiminuirTamanho(bytesImg, l, a, 75);

            }
            if (resolucao == 2)
            {
                // Resolution 2 scales to 50%: a 1000x800 image gives l=500 and a=400, passed as
                // width and height.
                var t = ImgUtil.ConvertByteArrayToImage(bytesImg);
                var l = Convert.ToInt32(t.largura * 0.5);
                var a = Convert.ToInt32(t.altura * 0.5);
                return ImgUtil.DiminuirTamanho(bytesImg, l, a, 75);
            }
            if (resolucao == 3)
            {
                // Resolution 3 scales to 25%: a 1000x800 image gives l=250 and a=200, passed as
                // width and height.
                var t = ImgUtil.ConvertByteArrayToImage(bytesImg);
                var l = Convert.ToInt32(t.largura * 0.25);
                var a = Convert.ToInt32(t.altura * 0.25);
                return ImgUtil.DiminuirTamanho(bytesImg, l, a, 75);
            }

            return null;
        }

        /// <summary>
        /// Encoding of codigo is left wholly to QRCodeUtil.
        /// </summary>
        public byte[] GetQRCode(string codigo)
        {

            return QRCodeUtil.GetQRCode(codigo);
        }

        public byte[] GetQRCodeLogin(string rand, string codigo)
        {

            // A LoginLibMob is built with this instance's token and S3 client, and LoginWeb
            // receives rand in valor before the QR image is made; the image depends only on
            // codigo.
            LoginLibMob ll = new LoginLibMob(token, S3Client);
            QueryDado qd = new QueryDado() { valor = rand };
            ll.LoginWeb(qd);



            return QRCodeUtil.GetQRCode(codigo);
        }

        public ResultadoListaDado UpdateStatusOS(List<StatusOrdemServico> qd)
        {
            // Only statuses flagged EtapaContrato are touched, each matched to an entry of qd by
            // IdStatusOrdemServico. Entries in qd with no matching status are ignored, and
            // statuses absent from qd keep their values; only SendEmail, SendSms and TextoSms are
            // copied.
            foreach (var ses in ObjectContext.StatusOrdemServico.Where(it => it.EtapaContrato))
            {
                var pss = qd.FirstOrDefault(it => it.IdStatusOrdemServico == ses.IdStatusOrdemServico);
                if (pss != null)
                {
                    ses.SendEmail = pss.SendEmail;
                    ses.SendSms = pss.SendSms;
                    ses.TextoSms = pss.TextoSms;
                }

            }
            // One SaveChanges commits all the status edits together.
            ObjectContext.SaveChanges();

            return new ResultadoListaDado();
        }
        public ResultadoListaDado GetStatusOS(QueryDado qd)
        {
            // Returns the same EtapaContrato set that UpdateStatusOS edits, unpaged.
            var listaDados = ObjectContext.StatusOrdemServico.Where(it => it.EtapaContrato);

            return new ResultadoListaDado() { listaItens = listaDados.ToList() };
        }

        public ResultadoListaDado InsertErros(List<LogErrosAlertas> qd)
        {

            // All entries are added first and saved in one SaveChanges, so they are committed
            // together.
            foreach (var ses in qd)
            {
                this.ObjectContext.LogErrosAlertas.Add(ses);
            }
            this.ObjectContext.SaveChanges();
            // The result carries an empty list, not the rows just saved.
            return new ResultadoListaDado() { listaItens = new List<LogErrosAlertas>() };
        }



        public ResultadoListaDado GetNews(QueryDado qd)
        {
            List<NewsMob> lista = new List<NewsMob>();


            // Rows with Lixo set, which is how DeleteNews removes a message, are left out.
            var dados = ObjectContext.MensagemHome.Where(it => !it.Lixo);
            // valor must equal Mensagem exactly; an empty valor applies no filter.
            if (!string.IsNullOrEmpty(qd.valor))
                dados = dados.Where(it => it.Mensagem == qd.valor);
            if (!string.IsNullOrEmpty(qd.valor2))
            {
                // The three accepted codes map to Grupo1 "0", "1" and "2"; any other non-empty
                // valor2 leaves the group unfiltered.
                if (qd.valor2 == "res")
                    dados = dados.Where(it => it.Grupo1 == "0");
                else if (qd.valor2 == "com")
                    dados = dados.Where(it => it.Grupo1 == "1");
                else if (qd.valor2 == "mos")
                    dados = dados.Where(it => it.Grupo1 == "2");
            }
            // valor3 must equal Pessoa exactly.
            if (!string.IsNullOrEmpty(qd.valor3))
                dados = dados.Where(it => it.Pessoa == qd.valor3);



            int totalItens = 0;
            // The total is counted before paging, so totItens is the size of the whole filtered
            // set, not of the page.
            if (dados.Any())
                totalItens = dados.Count();

            // skip is a page index, not a row count: skip=2 and take=10 skip 20 rows and return
            // rows 21 to 30, newest DataInicio first.
            dados = dados.OrderByDescending(it => it.DataInicio).Skip(qd.skip * qd.take).Take(qd.take);



            foreach (var dados1 in dados)
            {
                // NomeUsuarios becomes descricao, Pessoa becomes emp and Mensagem becomes
                // pathFile; UpdateNews applies the reverse mapping.
                NewsMob news = new NewsMob()
                {
                    dataFim = dados1.DataFim,
                    dataInicio = dados1.DataInicio,
                    descricao = dados1.NomeUsuarios,
                    emp = dados1.Pessoa,
                    grupo1 = dados1.Grupo1,
                    grupo2 = dados1.Grupo2,
                    grupo3 = dados1.Grupo3,
                    id = dados1.IdMensagemHome,
                    idu = dados1.Idu,
                    pathFile = dados1.Mensagem,
                    qrCode = dados1.Qrcode,
                    invisivel = dados1.Invisivel,
                    padrao = dados1.Padrao
                };
                lista.Add(news);
            }

            return new ResultadoListaDado() { totItens = totalItens, listaItens = lista };
        }
        public ResultadoObjDado GetPort(QueryDado qd)
        {
            // The lookup is by valorInt alone and does not check Lixo, so a message marked deleted
            // is still returned here.
            var dados1 = ObjectContext.MensagemHome.FirstOrDefault(it => it.IdMensagemHome == qd.valorInt);

            NewsMob news = new NewsMob()
            {
                dataFim = dados1.DataFim,
                dataInicio = dados1.DataInicio,
                descricao = dados1.NomeUsuarios,
                emp = dados1.Pessoa,
                grupo1 = dados1.Grupo1,
                grupo2 = dados1.Grupo2,
                grupo3 = dados1.Grupo3,
                id = dados1.IdMensagemHome,
                idu = dados1.Idu,
                pathFile = dados1.Mensagem,
                qrCode = dados1.Qrcode,
                invisivel = dados1.Invisivel,
                padrao = dados1.Padrao
            };


            return new ResultadoObjDado() { objeto = news };
        }
        public ResultadoObjDado UpdateNews(NewsMob visitaCad)
        {
            if (string.IsNullOrEmpty(visitaCad.idu))
                visitaCad.idu = Util.GetIDU();
            MensagemHome os = null;
            // An id of 0 creates a message. Its Idu is generated here, and Qrcode is the incoming
            // qrCode with that Idu appended: a qrCode of "abc" gives "abc" followed by the new
            // Idu.
            if (visitaCad.id == 0)
            {
                os = new MensagemHome() { Idu = Util.GetIDU() };
                os.Qrcode = visitaCad.qrCode + os.Idu;

                ObjectContext.MensagemHome.Add(os);
            }
            else
                os = ObjectContext.MensagemHome.FirstOrDefault(it => it.IdMensagemHome == visitaCad.id);


            os.Mensagem = visitaCad.pathFile;
            // Font and background colours are reset to Black and White on every save.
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

            // An existing ImagensOs row with this Idu and Observacao "news" is reused, so a new
            // photo overwrites that row rather than adding another.
            if (visitaCad.foto != null)
            {
                var img = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduOs == os.Idu && it.Observacao == "news");
                if (img == null)
                {
                    img = new ImagensOs();
                    ObjectContext.ImagensOs.Add(img);
                }
                var extension = Path.GetExtension(visitaCad.pathFoto);
                // The stored name is Util.GetNomeArq(Idu) plus the extension taken from pathFoto;
                // the same name is used for the full image and for its thumbnail.
                img.PathFisico = Util.GetNomeArq(os.Idu) + extension;


                if (JalneVik.Config.ObjMem.usarBucket)
                {
                    var cmid = Util.GetPathImg(token, true) + "os/" + os.Idu;
                    var pathIph = cmid + "/img";


                    var pathMin = cmid + "/img" + "/min";
                    // Any() queries the database, where the row just added is not yet saved, so
                    // the default icons are copied when no saved image exists for this Idu. A
                    // failure in any copy is swallowed and skips the copies after it.
                    if (!ObjectContext.ImagensOs.Any(it => it.IduOs == os.Idu))
                        try
                        {
                            //Criando miniatura padrão, uma vez ao menos deve ser criado
                            var path = Util.GetPathImgsPadrao(false);
                            BucketS3Util.CopyFile(path + "movie.png", pathMin + "/movie.png", S3Client);
                            BucketS3Util.CopyFile(path + "doc.png", pathMin + "/doc.png", S3Client);
                            BucketS3Util.CopyFile(path + "foto.png", pathMin + "/foto.png", S3Client);
                        }
                        catch { }

                    // Tamanho takes the value UploadFile returns for the full image.
                    img.Tamanho = BucketS3Util.UploadFile(pathIph + "/" + img.PathFisico, visitaCad.foto, S3Client);

                    // The thumbnail is resized to a square of tamanhoMinhaturas on each side and
                    // stored under min with the same file name.
                    var bytesThumb = ImgUtil.DiminuirTamanho(visitaCad.foto, JalneVik.Config.ObjMem.tamanhoMinhaturas, JalneVik.Config.ObjMem.tamanhoMinhaturas, 75);
                    BucketS3Util.UploadFile(pathMin + "/" + img.PathFisico, bytesThumb, S3Client);
                }
                // With both flags set, the local branch runs after the upload and replaces Tamanho
                // with the local file length.
                if (JalneVik.Config.ObjMem.copiaLocal)
                {
                    var dataBasePath = Util.GetPathImg(token, false);
                    var pathOs = dataBasePath + "/os";
                    if (!Directory.Exists(pathOs))
                    {
                        Directory.CreateDirectory(pathOs);
                    }

                    var pathBase = dataBasePath + "os/" + os.Idu;
                    if (!Directory.Exists(pathBase))
                    {
                        Directory.CreateDirectory(pathBase);
                    }
                    var pathIph = pathBase + "/img";
                    if (!Directory.Exists(pathIph))
                    {
                        Directory.CreateDirectory(pathIph);
                    }

                    var pathMin = pathBase + "/img" + "/min";
                    // The default icons are copied only when the min folder is newly created; a
                    // copy failure is swallowed and skips the remaining copies.
                    if (!Directory.Exists(pathMin))
                    {
                        Directory.CreateDirectory(pathMin);
                        try
                        {
                            //Criando miniatura padrão, uma vez ao menos deve ser criado
                            var path = Util.GetPathImgsPadrao(false);
                            File.Copy(path + "/movie.png", pathMin + "/movie.png");
                            File.Copy(path + "/doc.png", pathMin + "/doc.png");
                            File.Copy(path + "/foto.png", pathMin + "/foto.png");
                        }
                        catch { }
                    }

                    File.WriteAllBytes(pathIph + "/" + img.PathFisico, visitaCad.foto);
                    // The size is read back from the file just written, not from the array length.
                    var fi = new FileInfo(pathIph + "/" + img.PathFisico);
                    img.Tamanho = fi.Length;
                    var bytesThumb = ImgUtil.DiminuirTamanho(visitaCad.foto, JalneVik.Config.ObjMem.tamanhoMinhaturas, JalneVik.Config.ObjMem.tamanhoMinhaturas, 75);
                    File.WriteAllBytes(pathMin + "/" + img.PathFisico, bytesThumb);


                }
                // Metadata is set after the storage branches; Idu gets a fresh value on every
                // save, even when an existing row is reused.
                img.Padrao = true;
                img.DataFoto = DateTime.Now;
                img.Descricao = "";
                img.IduOs = os.Idu;
                img.Observacao = "news";
                img.Invisivel = false;
                img.IdAnalista = null;
                img.Idu = Util.GetIDU();
                img.IduSolucao = "";
            }
            // The document follows the photo's pattern with Observacao "do", stored under doc,
            // with its size recorded in TamanhoMinhatura instead of Tamanho.
            if (visitaCad.pdf != null)
            {
                var img = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduOs == os.Idu && it.Observacao == "do");
                if (img == null)
                {
                    img = new ImagensOs();
                    ObjectContext.ImagensOs.Add(img);
                }
                var extensionPdf = Path.GetExtension(visitaCad.pathPdf);
                img.PathFisico = Util.GetNomeArq(os.Idu) + extensionPdf;

                if (JalneVik.Config.ObjMem.usarBucket)
                {
                    var cmidPdf = Util.GetPathImg(token, true) + "os/" + os.Idu + "/doc";
                    // Only the document itself is uploaded; no thumbnail is made for it.
                    img.TamanhoMinhatura = BucketS3Util.UploadFile(cmidPdf + "/" + img.PathFisico, visitaCad.pdf, S3Client);
                }
                if (JalneVik.Config.ObjMem.copiaLocal)
                {
                    var dataBasePath = Util.GetPathImg(token, false);
                    var pathOs = dataBasePath + "/os";
                    if (!Directory.Exists(pathOs))
                    {
                        Directory.CreateDirectory(pathOs);
                    }

                    var pathBase = dataBasePath + "os/" + os.Idu;
                    if (!Directory.Exists(pathBase))
                    {
                        Directory.CreateDirectory(pathBase);
                    }
                    var pathDoc = pathBase + "/doc";
                    if (!Directory.Exists(pathDoc))
                    {
                        Directory.CreateDirectory(pathDoc);
                    }

                    File.WriteAllBytes(pathDoc + "/" + img.PathFisico, visitaCad.pdf);
                    var fi = new FileInfo(pathDoc + "/" + img.PathFisico);
                    img.TamanhoMinhatura = fi.Length;
                }
                img.Padrao = true;
                img.DataFoto = DateTime.Now;
                img.Descricao = "";
                img.IduOs = os.Idu;
                img.Observacao = "do";
                img.Invisivel = false;
                img.IdAnalista = null;
                img.Idu = Util.GetIDU();
                img.IduSolucao = "";

            }
            // One SaveChanges commits the message and both image rows. The files are written
            // before this point, so a failed save returns the exception message with the uploads
            // already in place.
            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception e2)
            {
                return new ResultadoObjDado() { erros = e2.Message };
            }



            // The generated IdMensagemHome is available only after the save and is copied back
            // along with Idu, so a new message's caller learns its keys.
            visitaCad.id = os.IdMensagemHome;
            visitaCad.idu = os.Idu;

            return new ResultadoObjDado() { objeto = visitaCad };
        }

        public ResultadoObjDado DeleteNews(QueryDado qd)
        {
            // A positive valorInt deletes one message; otherwise valor is parsed by
            // Util.ExtraiValoresInt into a list of ids.
            if (qd.valorInt > 0)
            {
                var idImg = qd.valorInt;
                var img = ObjectContext.MensagemHome.FirstOrDefault(it => it.IdMensagemHome == idImg);
                // Deletion is soft: Lixo hides the message from GetNews and GetGruposNews. Its
                // ImagensOs rows are kept, and only their stored files are removed.
                img.Lixo = true;

                var imagens = ObjectContext.ImagensOs.Where(it => it.IduOs == img.Idu);
                if (imagens.Any())
                {
                    foreach (var imagem in imagens)
                    {
                        ApagarArquivoFisico(imagem);
                    }

                }


                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    // The files are removed before the save, so on failure the message stays
                    // visible while its files are already gone.
                    return new ResultadoObjDado() { erros = "Dificuldade ao excluir dados" };
                }
            }
            else if (!string.IsNullOrEmpty(qd.valor))
            {
                var lista = Util.ExtraiValoresInt(qd.valor);
                // The messages are loaded into a list first, so the inner ImagensOs query does not
                // run while this result is still being read.
                foreach (var img in ObjectContext.MensagemHome.Where(it => lista.Contains(it.IdMensagemHome)).ToList())
                {
                    img.Lixo = true;

                    var imagens = ObjectContext.ImagensOs.Where(it => it.IduOs == img.Idu);
                    if (imagens.Any())
                    {
                        foreach (var imagem in imagens)
                        {
                            ApagarArquivoFisico(imagem);
                        }

                    }
                }

                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado() { erros = "Dificuldade ao excluir dados" };
                }

            }


            // The same empty result comes back when neither valorInt nor valor was given and
            // nothing changed.
            return new ResultadoObjDado() { objeto = null };

        }

        /// <summary>
        /// Observacao selects the folder. Empty, "3d", "camp" and "news" delete from img and min.
        /// "do", "dt", "d" and "3dd" delete from doc. "3dv", "campv", "newsv" and "v" delete from
        /// video. Any other value deletes nothing. With both flags set, the file is removed from
        /// both stores.
        /// </summary>
        public void ApagarArquivoFisico(ImagensOs obj)
        {
            if (JalneVik.Config.ObjMem.usarBucket)
            {
                var basePath = Util.GetPathImg(token, true) + "os/" + obj.IduOs;
                var pathIph = basePath + "/img";
                var pathMin = basePath + "/img/min";
                if (String.IsNullOrEmpty(obj.Observacao) || obj.Observacao == "3d" || obj.Observacao == "camp" || obj.Observacao == "news")
                {
                    BucketS3Util.DeleteFile(pathIph + "/" + obj.PathFisico, S3Client);
                    BucketS3Util.DeleteFile(pathMin + "/" + obj.PathFisico, S3Client);
                }
                else if (obj.Observacao == "do" || obj.Observacao == "dt" || obj.Observacao == "d" || obj.Observacao == "3dd")
                {

                    var pathPdfU = basePath + "/doc";

                    BucketS3Util.DeleteFile(pathPdfU + "/" + obj.PathFisico, S3Client);
                }
                else if (obj.Observacao == "3dv" || obj.Observacao == "campv" || obj.Observacao == "newsv" || obj.Observacao == "v")
                {
                    var pathPdfU = basePath + "/video";
                    BucketS3Util.DeleteFile(pathPdfU + "/" + obj.PathFisico, S3Client);

                }
            }
            if (JalneVik.Config.ObjMem.copiaLocal)
            {
                // The local folders are created before deleting because File.Delete throws when
                // the directory is missing but not when only the file is missing.
                var dataBasePath = Util.GetPathImg(token, false);
                var pathOs = dataBasePath + "/os";
                if (!Directory.Exists(pathOs))
                {
                    Directory.CreateDirectory(pathOs);
                }

                var pathBase = dataBasePath + "os/" + obj.IduOs;
                if (!Directory.Exists(pathBase))
                {
                    Directory.CreateDirectory(pathBase);
                }
                var pathIph = pathBase + "/img";
                if (!Directory.Exists(pathIph))
                {
                    Directory.CreateDirectory(pathIph);
                }

                var pathMin = pathBase + "/img" + "/min";
                // As in UpdateNews, a newly created min folder is seeded with the default icons
                // before the delete.
                if (!Directory.Exists(pathMin))
                {
                    Directory.CreateDirectory(pathMin);
                    try
                    {
                        //Criando miniatura padrão, uma vez ao menos deve ser criado
                        var path = Util.GetPathImgsPadrao(false);
                        File.Copy(path + "/movie.png", pathMin + "/movie.png");
                        File.Copy(path + "/doc.png", pathMin + "/doc.png");
                        File.Copy(path + "/foto.png", pathMin + "/foto.png");
                    }
                    catch { }
                }
                if (String.IsNullOrEmpty(obj.Observacao) || obj.Observacao == "3d" || obj.Observacao == "camp" || obj.Observacao == "news")
                {
                    File.Delete(pathIph + "/" + obj.PathFisico);
                    File.Delete(pathMin + "/" + obj.PathFisico);
                }
                else if (obj.Observacao == "do" || obj.Observacao == "dt" || obj.Observacao == "d" || obj.Observacao == "3dd")
                {

                    var pathPdfU = pathBase + "/doc";
                    if (!Directory.Exists(pathPdfU))
                    {
                        Directory.CreateDirectory(pathPdfU);
                    }
                    File.Delete(pathPdfU + "/" + obj.PathFisico);
                }
                else if (obj.Observacao == "3dv" || obj.Observacao == "campv" || obj.Observacao == "newsv" || obj.Observacao == "v")
                {
                    var pathPdfU = pathBase + "/video";
                    if (!Directory.Exists(pathPdfU))
                    {
                        Directory.CreateDirectory(pathPdfU);
                    }
                    File.Delete(pathPdfU + "/" + obj.PathFisico);

                }
            }
        }

        public ResultadoListaDado GetGruposNews(QueryDado qd)
        {
            // Builds one entry per Pessoa from the messages not marked deleted, optionally
            // restricted to Grupo1 equal to valor.
            IQueryable<MensagemHome> dados = null;
            dados = ObjectContext.MensagemHome.Where(it => !it.Lixo);
            if (!string.IsNullOrEmpty(qd.valor))
                dados = dados.Where(it => it.Grupo1 == qd.valor);


            var listaDados = new List<ChaveValorDado>();
            foreach (var dado in dados)
            {
                // The first row seen for a Pessoa creates the entry, with that row's Idu in
                // corFonte and its Mensagem as img.
                if (listaDados.FirstOrDefault(it => it.chave == dado.Pessoa) == null)
                {
                    var tmp = new ChaveValorDado() { corFonte = dado.Idu, chave = dado.Pessoa, valor = dado.Pessoa };
                    if (string.IsNullOrEmpty(tmp.img))
                        tmp.img = dado.Mensagem;

                    if (dado.Padrao)
                        tmp.img = dado.Mensagem;
                    listaDados.Add(tmp);
                }
                else
                {
                    // A later row with Padrao set replaces img; when several rows have it, the
                    // last one enumerated wins.
                    if (dado.Padrao)
                        listaDados.FirstOrDefault(it => it.chave == dado.Pessoa).img = dado.Mensagem;
                }
            }

            return new ResultadoListaDado() { listaItens = listaDados.OrderByDescending(it => it.data1) };
        }

        public ResultadoListaDado GetEmailsEnviados(QueryDado qd)
        {

            IQueryable<EmaisEnviados> dados = ObjectContext.EmaisEnviados;

            // The count covers every row, and paging then follows GetNews: skip is a page index
            // multiplied by take.
            int totLinhas = dados.Count();

            dados = dados.OrderByDescending(it => it.DataEnvio).Skip(qd.skip * qd.take).Take(qd.take);

            return new ResultadoListaDado() { totItens = totLinhas, listaItens = dados.ToList() };
        }

        public ResultadoObjDado SendSugestao(QueryDado qd)
        {
            // Only the first ConfigSiteApp row is read; without it or its EmailPadrao nothing is
            // sent.
            var configSite = ObjectContext.ConfigSiteApp.FirstOrDefault();
            if (configSite == null)
                return new ResultadoObjDado() { erros = "Sem configuração" };

            if (string.IsNullOrEmpty(configSite.EmailPadrao))
                return new ResultadoObjDado() { erros = "Sem email padrão" };

            Pessoa p = null;

            if (!string.IsNullOrEmpty(qd.valor2))
            {
                // valor2 is a person id; int.Parse throws on a non-numeric value.
                var idPessoa = int.Parse(qd.valor2);
                p = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == idPessoa);
            }
            // With no valor2 or an unknown id, the suggestion goes out as anonymous with
            // placeholder phone and email and IdPessoa 0.
            if (p == null)
            {
                EmailUtil.EnviaSugestao("ANÔNIMO", "SEM TELEFONE", "SEM EMAIL", qd.valor, 0, configSite.EmailPadrao, ObjectContext);
            }
            else
            {
                EmailUtil.EnviaSugestao(p.Nome, p.Telefone, p.Email, qd.valor, p.IdPessoa, configSite.EmailPadrao, ObjectContext);
            }
            return new ResultadoObjDado() { objeto = null };

        }
        /// <summary>
        /// Same flow as SendSugestao, but sends through EmailUtil.EnviaMensagem.
        /// </summary>
        public ResultadoObjDado SendProj(QueryDado qd)
        {
            var configSite = ObjectContext.ConfigSiteApp.FirstOrDefault();
            if (configSite == null)
                return new ResultadoObjDado() { erros = "Sem configuração" };

            if (string.IsNullOrEmpty(configSite.EmailPadrao))
                return new ResultadoObjDado() { erros = "Sem email padrão" };

            Pessoa p = null;

            if (!string.IsNullOrEmpty(qd.valor2))
            {
                var idPessoa = int.Parse(qd.valor2);
                p = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == idPessoa);
            }
            if (p == null)
            {
                EmailUtil.EnviaMensagem("ANÔNIMO", "SEM TELEFONE", "SEM EMAIL", qd.valor, 0, configSite.EmailPadrao, ObjectContext);
            }
            else
            {
                EmailUtil.EnviaMensagem(p.Nome, p.Telefone, p.Email, qd.valor, p.IdPessoa, configSite.EmailPadrao, ObjectContext);
            }
            return new ResultadoObjDado() { objeto = null };

        }
        public ResultadoObjDado SendSMSProj(EMailSMSMob qd)
        {
            var configSite = ObjectContext.ConfigSiteApp.FirstOrDefault();
            if (configSite == null)
                return new ResultadoObjDado() { erros = "Sem configuração" };

            var os = this.ObjectContext.OrdemServico.Include(it => it.PessoasOrdemServico).FirstOrDefault(it => it.IdOrdemServico == qd.valorInt);
            if (os == null)
                return new ResultadoObjDado() { erros = "Projeto não localizado" };

            // The main recipient is the person in IdDestinatario.
            var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == os.IdDestinatario);

            // valor3 "0" sends email; any other value sends SMS.
            if (qd.valor3 == "0")
            {
                if (string.IsNullOrEmpty(pessoa.Email))
                    return new ResultadoObjDado() { erros = "Pessoa sem email" };

                EmailUtil.EnviaMsgProj(os.Descricao, os.DescricaoMais, qd.valor, qd.anexo, qd.fileName, pessoa.Email, qd.qrCode, ObjectContext);
                if (qd.todos)
                {
                    foreach (var ses in os.PessoasOrdemServico)
                    {
                        var ses1 = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == ses.IdPessoa);
                        if (ses1 != null)
                        {
                            if (ses1.QuerReceberSms && ses1.EnviarSms)
                            {
                                EmailUtil.EnviaMsgProj(os.Descricao, os.DescricaoMais, qd.valor, qd.anexo, qd.fileName, ses1.Email, qd.qrCode, ObjectContext);
                            }
                        }
                    }
                }
            }
            else
            {
                // SMS needs both SendSms and SendSms5 enabled; the main recipient also needs a
                // phone number.
                if (!configSite.SendSms || !configSite.SendSms5)
                    return new ResultadoObjDado() { erros = "SMS não habilitado" };

                if (string.IsNullOrEmpty(pessoa.Telefone))
                    return new ResultadoObjDado() { erros = "Pessoa sem telefone" };

                // The text is Texto1, a colon and valor: Texto1 "Aviso" and valor "Pronto" give
                // "Aviso: Pronto".
                JalneVik.Helpers.SMSUtil.EnviarSMS("SMS PROJETO", pessoa.Telefone, configSite.Texto1 + ": " + qd.valor, ObjectContext);
                if (qd.todos)
                {
                    foreach (var ses in os.PessoasOrdemServico)
                    {
                        var ses1 = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == ses.IdPessoa);
                        if (ses1 != null)
                        {
                            if (ses1.QuerReceberSms && ses1.EnviarSms)
                            {
                                if (!string.IsNullOrEmpty(ses1.Telefone))
                                    JalneVik.Helpers.SMSUtil.EnviarSMS("SMS PROJETO", ses1.Telefone, configSite.Texto1 + ": " + qd.valor, ObjectContext);
                            }
                        }
                    }
                }
            }

            return new ResultadoObjDado() { objeto = null };

        }
        public ResultadoObjDado SendSMSCli(EMailSMSMob qd)
        {
            var configSite = ObjectContext.ConfigSiteApp.FirstOrDefault();
            if (configSite == null)
                return new ResultadoObjDado() { erros = "Sem configuração" };

            // A non-empty valor2 is taken as an email address and receives a single email,
            // regardless of valor3 and valorInt.
            if (!string.IsNullOrEmpty(qd.valor2))
            {

                EmailUtil.EnviaMsgCli(qd.valor, qd.anexo, qd.fileName, qd.valor2, qd.qrCode, ObjectContext);
            }
            else
            {
                List<Pessoa> lista1 = new List<Pessoa>();

                // A positive valorInt selects one person; otherwise everyone with QuerReceberSms
                // and EnviarSms is selected.
                if (qd.valorInt > 0)
                {


                    var p = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == qd.valorInt);
                    lista1.Add(p);



                }
                else
                {
                    lista1 = ObjectContext.Pessoa.Where(it => it.QuerReceberSms && it.EnviarSms).ToList();

                }

                // An empty selection returns an error before anything is sent.
                if (!lista1.Any())
                    return new ResultadoObjDado() { erros = "Nenhuma pessoa selecionada" };

                foreach (var pessoa in lista1)
                {
                    // In the email branch, people without an email address are skipped.
                    if (qd.valor3 == "0")
                    {
                        if (!string.IsNullOrEmpty(pessoa.Email))
                        {
                            EmailUtil.EnviaMsgCli(qd.valor, qd.anexo, qd.fileName, pessoa.Email, qd.qrCode, ObjectContext);
                        }
                    }
                    else
                    {
                        // The flags are checked for each person but never change within the loop,
                        // so a disabled configuration returns before the first SMS.
                        if (!configSite.SendSms || !configSite.SendSms5)
                            return new ResultadoObjDado() { erros = "SMS não habilitado" };
                        if (!string.IsNullOrEmpty(pessoa.Telefone))
                            JalneVik.Helpers.SMSUtil.EnviarSMS("SMS PROJETO", pessoa.Telefone, configSite.Texto1 + ": " + qd.valor, ObjectContext);
                    }
                }
            }



            return new ResultadoObjDado() { objeto = null };

        }


    }

}
