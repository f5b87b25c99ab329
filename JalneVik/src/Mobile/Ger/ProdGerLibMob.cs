/*
 * Manages advertisers' products for the mobile back end: create, update, delete, paged listing,
 * totals, extra-image lookup and product types, all over a GerContext. Each method gets its own
 * context from ContextoUtil.GetGerContext, so no tracked entities are shared between calls.
 * Product images go to the S3 bucket when ObjMem.usarBucket is set and to a local folder when
 * ObjMem.copiaLocal is set, and both can be active at once. The main image is named
 * "prod{Idu}.png" and extra images "prod{productIdu}_{imageIdu}.png", so every image operation
 * depends on the product's Idu. The app-facing reads (GetProdutosApp, GetProduto) also record
 * views and first-time clicks before returning data.
 */
using Amazon.S3;
using Microsoft.EntityFrameworkCore;
using BrameTia.GerModels;
using DraleRio.MobModels.OSMh.Ger;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik.Mobile.Ger
{
    public class ProdGerLibMob
    {
        /// <summary>
        /// Passed to Util.GetPathImg and Util.GetPathImgProdutos to build every image path this
        /// class reads or writes.
        /// </summary>
        private string token;
        /// <summary>
        /// Only used by BucketS3Util calls, which run only when ObjMem.usarBucket is set.
        /// </summary>
        private IAmazonS3 S3Client { get; set; }  

        #region Construtor

        public ProdGerLibMob(string token, IAmazonS3 s3cli)
        {
            this.S3Client = s3cli;
            this.token = token;
        }

        #endregion

        #region Os primeiros publicos

        /// <summary>
        /// An idProdutos of 0 inserts a new product and any other value updates that product;
        /// failures come back as text in erros, and success returns the request object with img
        /// cleared.
        /// </summary>
        public ResultadoObjDado UpdateProd(ProdutoGerMob pessoaCad)
        {
            GerContext _context = ContextoUtil.GetGerContext();

            // Messages are collected, not returned at the first problem, so the caller sees every
            // missing field at once; a request with no description and idAnunciante 0 gets two
            // newline-separated lines.
            string msgDados = "";
            if (string.IsNullOrEmpty(pessoaCad.descricao))
            {
                msgDados += "Informe uma descrição\n";
            }
            // The type may come as an id or as a free-text name, so it is an error only when both
            // are missing.
            if (!pessoaCad.idTipoProduto.HasValue && string.IsNullOrEmpty(pessoaCad.tipoProduto))
            {
                msgDados += "Escolha o tipo de produto\n";
            }
            if (pessoaCad.idAnunciante == 0)
            {
                msgDados += "Escolha o anunciante deste produto\n";
            }
           
            if (!string.IsNullOrEmpty(msgDados))
            {
                return new ResultadoObjDado { erros = msgDados };
            }

            // cadastrar tipo de produto se ainda não existir
            if (!string.IsNullOrEmpty(pessoaCad.tipoProduto))
            {
                // The name is matched by exact description. A new TipoProduto is saved at once so
                // its generated id exists and can be copied back into the request.
                if (!_context.TipoProduto.Any(it => it.Descricao == pessoaCad.tipoProduto))
                {
                    TipoProduto tp = new TipoProduto { Descricao = pessoaCad.tipoProduto };
                    _context.TipoProduto.Add(tp);
                    _context.SaveChanges();
                    pessoaCad.idTipoProduto = tp.IdTipoProduto;
                }
                else if (!pessoaCad.idTipoProduto.HasValue)
                {
                    // Reached only when the name already exists and no id was sent; if both an id
                    // and an existing name are sent, the sent id is kept as is.
                    pessoaCad.idTipoProduto = _context.TipoProduto.First(it => it.Descricao == pessoaCad.tipoProduto).IdTipoProduto;
                }
            }

            // validar se já foi cadastrado este produto com mesmo código
            bool temImg = false;
            // Holds either a new tracked entity or the loaded one, so the field copy below serves
            // both paths.
            Produtos p = null;
            if (pessoaCad.idProdutos == 0)
            {
                // cadastrar novo 
                if (_context.Produtos.Any(it => it.Codigo == pessoaCad.codigo && it.IdAnunciantes == pessoaCad.idAnunciante))
                {
                    // Duplicates are checked per advertiser: the same codigo under a different
                    // advertiser is accepted. This check runs only on insert.
                    return new ResultadoObjDado { erros = "Produto do anunciante já foi cadastrado" };
                }
                // DataCad is set only here, so updates keep the original registration date.
                p = new Produtos { DataCad = DateTime.Now };

                if (string.IsNullOrEmpty(pessoaCad.qrCode))
                {
                    // With no QR code supplied, values from Util.RandomNumero(6) are drawn until
                    // one matches no saved product's QrCode.
                    string num = "";
                    do
                    {
                        num = Util.RandomNumero(6);
                    } while (_context.Produtos.Any(it => it.QrCode == num));
                    p.QrCode = num;
                }
                // Adding before the fields are filled is enough, because the values are read when
                // SaveChanges runs.
                _context.Produtos.Add(p);
            }
            else
            {
                p = _context.Produtos.FirstOrDefault(it => it.IdProdutos == pessoaCad.idProdutos);
                // Since && binds tighter than ||, this reads (was not approved and now approved)
                // or (approved and no date yet). For example, stored Aprovado false and request
                // aprovado true sets DataAprovado to now. Withdrawing approval never clears the
                // date.
                if (!p.Aprovado && pessoaCad.aprovado.GetValueOrDefault() || (pessoaCad.aprovado.GetValueOrDefault() && !p.DataAprovado.HasValue))
                {
                    p.DataAprovado = DateTime.Now;
                }
                
            }

            // Every field is overwritten from the request, so a null in the request replaces the
            // stored value rather than leaving it unchanged.
            p.Click1 = pessoaCad.click1;
            p.Click2 = pessoaCad.click2;
            p.Codigo = pessoaCad.codigo;
            p.DataValidade = pessoaCad.dataValidade;
            p.Descricao = pessoaCad.descricao;
            p.DescricaoLonga = pessoaCad.descricaoLonga;
            p.Estoque = pessoaCad.estoque;
            p.IdAnunciantes = pessoaCad.idAnunciante;
            p.IdProdutos = pessoaCad.idProdutos;
            p.IdTipoProduto = pessoaCad.idTipoProduto;
            p.Inativo = pessoaCad.inativo;
            p.Info1 = pessoaCad.info1;
            p.Info2 = pessoaCad.info2;
            p.LinkLoja = pessoaCad.linkLoja;
            // On insert with an empty qrCode, the generated number from above is kept. On update,
            // the request's qrCode is always applied, even when empty.
            if (pessoaCad.idProdutos != 0 || !string.IsNullOrEmpty(pessoaCad.qrCode))
            {
                p.QrCode = pessoaCad.qrCode;
            }
            p.Valor = pessoaCad.valor;
            p.ValorAntigo = pessoaCad.valorAntigo;
            p.Visu = pessoaCad.visu;
            // Image file names below are built from this value, so it decides which files belong
            // to the product.
            p.Idu = pessoaCad.idu;
            // A missing aprovado counts as false, so an update that omits it sets the product back
            // to not approved.
            p.Aprovado = pessoaCad.aprovado.GetValueOrDefault();
            p.CliApp = pessoaCad.cliApp;
            p.AdmApp = pessoaCad.admApp;
            try
            {
                // On failure only the exception message is returned, and neither the image nor the
                // e-mail steps run.
                _context.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado { erros = ex.Message };
            }

            // Images are handled after the save, so a failed save never leaves orphan files. Both
            // stores may be written for the same request.
            if (pessoaCad.img != null)
            {
                temImg = true;
                if (JalneVik.Config.ObjMem.usarBucket)
                {
                    string path = Util.GetPathImgProdutos(token, true);
                    // The image is shrunk to tamanhoMinhaturas in both dimensions with 75 as the
                    // last argument. This is repeated in each branch, so with both stores on it is
                    // resized twice.
                    var imgBytes = ImgUtil.DiminuirTamanho(pessoaCad.img, JalneVik.Config.ObjMem.tamanhoMinhaturas, JalneVik.Config.ObjMem.tamanhoMinhaturas, 75);
                    BucketS3Util.UploadFile(path + "prod" + p.Idu + ".png", imgBytes, S3Client);
                }
                if (JalneVik.Config.ObjMem.copiaLocal)
                {
                    string path = Util.GetPathImgProdutos(token, false);
                    byte[] imgBytes = ImgUtil.DiminuirTamanho(pessoaCad.img, JalneVik.Config.ObjMem.tamanhoMinhaturas, JalneVik.Config.ObjMem.tamanhoMinhaturas, 75);
                    System.IO.File.WriteAllBytes(path + "prod" + p.Idu + ".png", imgBytes);
                }

                // Cleared so the bytes are not echoed back in the returned object.
                pessoaCad.img = null;
            }

            try
            {
                // inserir img que nao foi catastrada 
                if (pessoaCad.idProdutos == 0 && !temImg)
                {

                    if (JalneVik.Config.ObjMem.usarBucket)
                    {
                        string pathOri = Util.GetPathImg(token, true);
                        string pathDest = Util.GetPathImgProdutos(token, true) + "prod" + pessoaCad.idu + ".png";
                        BucketS3Util.CopyFile(pathOri + "produto.png", pathDest, S3Client);
                    }
                    if (JalneVik.Config.ObjMem.copiaLocal)
                    {
                        string pathOri = Util.GetPathImg(token, false);
                        if (System.IO.File.Exists(pathOri + "produto.png"))
                        {
                            string pathDest = Util.GetPathImgProdutos(token, false) + "prod" + pessoaCad.idu + ".png";
                            if (!System.IO.File.Exists(pathDest))
                            {
                                System.IO.File.Copy(pathOri + "produto.png", pathDest);
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            try
            {

                // The advertiser name is looked up only for the notification text and is empty
                // when not found. Any error here is ignored, so the result stays a success.
                var anunt = _context.Anunciantes.FirstOrDefault(it => it.IdAnunciantes == p.IdAnunciantes);
                string anoncia = "";
                if (anunt != null)
                {
                    anoncia = anunt.Nome;
                }
                if (pessoaCad.idProdutos == 0)
                {
                    // Sent only for new products. p.IdProdutos holds the generated id here because
                    // SaveChanges has already run.
                    string msg = $"Novo Cadastro de Produto!\n\nANUNCIANTE: {anoncia}\nID: {p.IdProdutos}\nCÓDIGO: {p.Codigo}\nDESCRIÇÃO: {p.Descricao}";
                    EmailGerUtil.EnviarCadProduto(msg, anoncia);
                }
            }
            catch
            {
            }

            // The request object's idProdutos is never updated, so after an insert it still reads
            // 0 and the new id exists only on the entity.
            return new ResultadoObjDado { objeto = pessoaCad };
        }

        public ResultadoObjDado DeleteProd(QueryDado qd)
        {
            GerContext _context = ContextoUtil.GetGerContext();

            // Clicks and ProdutosImg are loaded with the product so they can be removed in the
            // same save.
            Produtos itm = _context.Produtos.Include(it => it.Clicks).Include(it => it.ProdutosImg).FirstOrDefault(it => it.IdProdutos == qd.valorInt);

            // deleta imgs
            if (JalneVik.Config.ObjMem.usarBucket)
            {
                string path = Util.GetPathImgProdutos(token, true);
                string nomeImg = path + "prod" + itm.Idu + ".png";
                // Failure to delete the main image is ignored, so deletion goes on when the file
                // is already gone.
                try
                {
                    BucketS3Util.DeleteFile(nomeImg, S3Client);
                }
                catch
                {

                }

                // outras imagens
                if (itm.ProdutosImg.Any())
                {
                    // Iterates over a ToList snapshot because the loop removes the same images
                    // from the context it is enumerating. The extra image names use both the
                    // product's and the image's Idu.
                    foreach (var img in itm.ProdutosImg.ToList())
                    {
                        _context.ProdutosImg.Remove(img);
                        nomeImg = path + "prod" + itm.Idu + "_" + img.Idu + ".png";
                        try
                        {
                            BucketS3Util.DeleteFile(nomeImg, S3Client);
                        }
                        catch { }
                    }
                }
            }

            // Mirrors the bucket cleanup for the local folder, with the same ignored errors and
            // naming.
            if (JalneVik.Config.ObjMem.copiaLocal)
            {
                string path = Util.GetPathImgProdutos(token, false);
                string nomeImg = path + "prod" + itm.Idu + ".png";
                try
                {
                    System.IO.File.Delete(nomeImg);
                }
                catch
                {

                }

                // outras imagens
                if (itm.ProdutosImg.Any())
                {
                    foreach (var img in itm.ProdutosImg.ToList())
                    {
                        _context.ProdutosImg.Remove(img);
                        nomeImg = path + "prod" + itm.Idu + "_" + img.Idu + ".png";
                        try
                        {
                            System.IO.File.Delete(nomeImg);
                        }
                        catch { }
                    }
                }
            }

            // Clicks are detached from the product before the product itself is removed.
            if (itm.Clicks.Any())
            {
                foreach (var clk in itm.Clicks.ToList())
                {
                    itm.Clicks.Remove(clk);
                }
            }
            _context.Produtos.Remove(itm);
            // A single SaveChanges commits the image row removals, the click changes and the
            // product removal together.
            _context.SaveChanges();
            return new ResultadoObjDado { objeto = null };
        }

        /// <summary>
        /// Admin listing. valor2 filters by type id ("0" or empty means all types), valor3 by
        /// advertiser, podeBuscar limits the list to products not yet approved, and valor does a
        /// text search. A valor3 that is not a number parses to 0 and filters on advertiser 0.
        /// </summary>
        public ResultadoListaDado GetProdutos(QueryDado qd)
        {
            GerContext _context = ContextoUtil.GetGerContext();

            List<ProdutoGerMob> lst = new List<ProdutoGerMob>();

            IQueryable<Produtos> aux = _context.Produtos.Include(it => it.IdTipoProdutoNavigation).Include(it => it.IdAnunciantesNavigation);

            if (!string.IsNullOrEmpty(qd.valor2) && qd.valor2 != "0")
            {
                int idTp = 0;
                int.TryParse(qd.valor2, out idTp);
                aux = aux.Where(it => it.IdTipoProduto == idTp);
            }
            if (!string.IsNullOrEmpty(qd.valor3))
            {
                int idAn = 0;
                int.TryParse(qd.valor3, out idAn);
                aux = aux.Where(it => it.IdAnunciantes == idAn);
            }

            if (qd.podeBuscar)
            {
                aux = aux.Where(it => it.Aprovado == false);
            }

            // Matches the text in any of the five fields, so "abc" returns a product whose only
            // match is in Info2.
            if (!string.IsNullOrEmpty(qd.valor))
            {
                aux = aux.Where(it => it.Codigo.Contains(qd.valor) || it.Descricao.Contains(qd.valor) || it.DescricaoLonga.Contains(qd.valor) ||
                it.Info1.Contains(qd.valor) || it.Info2.Contains(qd.valor));
            }

            // Counted before paging, so totItens is the full number of matches, not the size of
            // the page.
            int totReg = aux.Count();
            // skip is a page index, not a row offset: skip 2 with take 10 returns rows 21 to 30 in
            // Descricao order.
            aux = aux.OrderBy(it => it.Descricao).Skip(qd.skip * qd.take).Take(qd.take);
            foreach (var itm in aux)
            {
                ProdutoGerMob pessoaCad = new ProdutoGerMob();
                pessoaCad.idProdutos = itm.IdProdutos;
                pessoaCad.click1 = itm.Click1;
                pessoaCad.click2 = itm.Click2;
                pessoaCad.codigo = itm.Codigo;
                pessoaCad.dataCad = itm.DataCad;
                pessoaCad.dataValidade = itm.DataValidade;
                pessoaCad.descricao = itm.Descricao;
                pessoaCad.descricaoLonga = itm.DescricaoLonga;
                pessoaCad.estoque = itm.Estoque;
                pessoaCad.idAnunciante = itm.IdAnunciantes;
                pessoaCad.idProdutos = itm.IdProdutos;
                pessoaCad.idTipoProduto = itm.IdTipoProduto;
                pessoaCad.inativo = itm.Inativo;
                pessoaCad.info1 = itm.Info1;
                pessoaCad.info2 = itm.Info2;
                pessoaCad.linkLoja = itm.LinkLoja;
                pessoaCad.qrCode = itm.QrCode;
                pessoaCad.valor = itm.Valor;
                pessoaCad.valorAntigo = itm.ValorAntigo;
                pessoaCad.visu = itm.Visu;
                pessoaCad.idu = itm.Idu;
                pessoaCad.aprovado = itm.Aprovado;
                pessoaCad.dataAprovado = itm.DataAprovado;
                // CliApp and AdmApp are nullable on the entity and become false when null.
                pessoaCad.cliApp = itm.CliApp.GetValueOrDefault();
                pessoaCad.admApp = itm.AdmApp.GetValueOrDefault();
                if (itm.IdTipoProdutoNavigation != null)
                {
                    pessoaCad.tipoProduto = itm.IdTipoProdutoNavigation.Descricao;
                }
                if (itm.IdAnunciantesNavigation != null)
                {
                    pessoaCad.anunciante = itm.IdAnunciantesNavigation.Nome;
                }
                lst.Add(pessoaCad);
            }
            return new ResultadoListaDado { totItens = totReg, listaItens = lst };
        }

        /// <summary>
        /// Sums views and both click counters over all products, with no filter on approval or
        /// activity. The product count is carried in idProdutos.
        /// </summary>
        public ResultadoObjDado GetProdutosTot(QueryDado qd)
        {
            GerContext _context = ContextoUtil.GetGerContext();
            var qyTot = new ProdutoGerMob() ;
            qyTot.visu = _context.Produtos.Sum(it => it.Visu);
            qyTot.click1 = _context.Produtos.Sum(it => it.Click1);
            qyTot.click2 = _context.Produtos.Sum(it => it.Click2);
            qyTot.idProdutos = _context.Produtos.Count();
            return new ResultadoObjDado { objeto = qyTot };
        }

        public ResultadoListaDado GetProdutosImg(QueryDado qd)
        {
            GerContext _context = ContextoUtil.GetGerContext();
            // This empty queryable is replaced in both branches. It only gives aux its IQueryable
            // type.
            var aux = new List<ProdutosImg>().AsQueryable();
            // A positive valorInt is a product id, resolved to that product's Idu. Otherwise valor
            // is taken directly as the product Idu.
            if (qd.valorInt > 0)
            {
                var pai = _context.Produtos.FirstOrDefault(it => it.IdProdutos == qd.valorInt);
                aux = _context.ProdutosImg.Where(it => it.IduProduto == pai.Idu);
            }
            else
            {
                aux = _context.ProdutosImg.Where(it => it.IduProduto == qd.valor);
            }

            int totReg = aux.Count();
            // The count runs the query once, and listaItens gets the query itself rather than a
            // materialized list.
            return new ResultadoListaDado { totItens = totReg, listaItens = aux };
        }

        /// <summary>
        /// Deletes one extra image, found by its Idu in valor. The file name is rebuilt from
        /// IduProduto and Idu in the same "prod{productIdu}_{imageIdu}.png" form used when deleting
        /// a whole product.
        /// </summary>
        public ResultadoObjDado GetProdutoDelImg(QueryDado qd)
        {
            GerContext _context = ContextoUtil.GetGerContext();
            var aux = _context.ProdutosImg.FirstOrDefault(it => it.Idu == qd.valor);
            if (aux == null)
            {
                return new ResultadoObjDado { erros = "Imagem do produto não localizada" };
            }

            if (JalneVik.Config.ObjMem.usarBucket)
            {
                // deleta imgs
                string path = Util.GetPathImgProdutos(token, true);
                // The file deletes here are not wrapped in try, so an exception stops the method
                // before the database row is removed.
                BucketS3Util.DeleteFile(path + "prod" + aux.IduProduto + "_" + aux.Idu + ".png", S3Client);
            }

            if (JalneVik.Config.ObjMem.copiaLocal)
            {
                string path = Util.GetPathImgProdutos(token, false);
                System.IO.File.Delete(path + "prod" + aux.IduProduto + "_" + aux.Idu + ".png");
            }

            _context.ProdutosImg.Remove(aux);
            _context.SaveChanges();

            // Returns the removed entity so the caller knows which image went away.
            return new ResultadoObjDado { objeto = aux };
        }

        public ResultadoListaDado GetProdutosApp(QueryDado qd)
        {
            //qd.valor = busca
            //qd.valor2 = idTp
            //qd.valor3 = id Anunc
            //qd.valor4 = tipo Login 
            //qd.valor5 = idlogin
            GerContext _context = ContextoUtil.GetGerContext();

            List<ProdutoGerMob> lst = new List<ProdutoGerMob>();

            // The app only ever sees products that are both active and approved.
            var aux = _context.Produtos.Include(it => it.IdTipoProdutoNavigation).Include(it => it.IdAnunciantesNavigation).Where(it=> !it.Inativo && it.Aprovado ==  true);

            if (!string.IsNullOrEmpty(qd.valor2) && qd.valor2 != "0")
            {
                int idTp = 0;
                int.TryParse(qd.valor2, out idTp);
                aux = aux.Where(it => it.IdTipoProduto == idTp);
            }
            if (!string.IsNullOrEmpty(qd.valor3))
            {
                int idAn = 0;
                int.TryParse(qd.valor3, out idAn);
                
                // Loading one advertiser's products counts as a visit: Visu grows on every call.
                // Click1 ("adm") or Click2 ("cli") grows only the first time that user opens this
                // advertiser, tracked by a Clicks row per advertiser and user. Errors are
                // swallowed, so counting never blocks the listing.
                try
                {
                    // ao carregar os produtos do anunciante  -------
                    var an = _context.Anunciantes.FirstOrDefault(it => it.IdAnunciantes == idAn);
                    if (an != null)
                    {
                        an.Visu = an.Visu.GetValueOrDefault() + 1;

                        if (!string.IsNullOrEmpty(qd.valor4) && !string.IsNullOrEmpty(qd.valor5))
                        {
                            int idCliProf = 0;
                            int.TryParse(qd.valor5, out idCliProf);
                            if (qd.valor4 == "adm")
                            {
                                if (!_context.Clicks.Any(it => it.IdAnunciantes == idAn && it.IdProfissionais == idCliProf))
                                {
                                    an.Click1 = an.Click1.GetValueOrDefault() + 1;
                                    _context.Clicks.Add(new Clicks { DataClick = DateTime.Now, IdAnunciantes = idAn, IdProfissionais = idCliProf });
                                }
                            }
                            else if (qd.valor4 == "cli")
                            {
                                if (!_context.Clicks.Any(it => it.IdAnunciantes == idAn && it.IdClientes == idCliProf))
                                {
                                    an.Click2 = an.Click2.GetValueOrDefault() + 1;
                                    _context.Clicks.Add(new Clicks { DataClick = DateTime.Now, IdAnunciantes = idAn, IdClientes = idCliProf });
                                }
                            }
                        }
                        // Runs whenever the advertiser exists, so the Visu increment is stored
                        // even when no login was sent.
                        _context.SaveChanges();
                    }
                }
                catch { }

                // The advertiser filter is applied even when counting failed or the advertiser
                // does not exist.
                aux = aux.Where(it => it.IdAnunciantes == idAn);
            }
            // The login type also decides audience: "adm" sees only AdmApp products, "cli" only
            // CliApp products, and any other value applies no audience filter.
            if (!string.IsNullOrEmpty(qd.valor4))
            {                
                if (qd.valor4 == "adm")
                {
                    aux = aux.Where(it=>it.AdmApp == true);
                }
                else if (qd.valor4 == "cli")
                {
                    aux = aux.Where(it => it.CliApp == true);
                }
            }
            if (!string.IsNullOrEmpty(qd.valor))
            {
                aux = aux.Where(it => it.Codigo.Contains(qd.valor) || it.Descricao.Contains(qd.valor) || it.DescricaoLonga.Contains(qd.valor) ||
                it.Info1.Contains(qd.valor) || it.Info2.Contains(qd.valor));
            }
            
            // Counted before paging, like GetProdutos, so totItens covers every match.
            int totReg = aux.Count();
            aux = aux.OrderBy(it => it.Descricao).Skip(qd.skip * qd.take).Take(qd.take);
            foreach (var itm in aux)
            {
                ProdutoGerMob pessoaCad = new ProdutoGerMob();
                pessoaCad.idProdutos = itm.IdProdutos;
                pessoaCad.click1 = itm.Click1;
                pessoaCad.click2 = itm.Click2;
                pessoaCad.codigo = itm.Codigo;
                pessoaCad.dataCad = itm.DataCad;
                pessoaCad.dataValidade = itm.DataValidade;
                pessoaCad.descricao = itm.Descricao;
                pessoaCad.descricaoLonga = itm.DescricaoLonga;
                pessoaCad.estoque = itm.Estoque;
                pessoaCad.idAnunciante = itm.IdAnunciantes;
                pessoaCad.idProdutos = itm.IdProdutos;
                pessoaCad.idTipoProduto = itm.IdTipoProduto;
                pessoaCad.inativo = itm.Inativo;
                pessoaCad.info1 = itm.Info1;
                pessoaCad.info2 = itm.Info2;
                pessoaCad.linkLoja = itm.LinkLoja;
                pessoaCad.qrCode = itm.QrCode;
                pessoaCad.valor = itm.Valor;
                pessoaCad.valorAntigo = itm.ValorAntigo;
                pessoaCad.visu = itm.Visu;
                pessoaCad.idu = itm.Idu;
                pessoaCad.aprovado = itm.Aprovado;
                pessoaCad.dataAprovado = itm.DataAprovado;
                pessoaCad.cliApp = itm.CliApp.GetValueOrDefault();
                pessoaCad.admApp = itm.AdmApp.GetValueOrDefault();
                if (itm.IdTipoProdutoNavigation != null)
                {
                    pessoaCad.tipoProduto = itm.IdTipoProdutoNavigation.Descricao;
                }
                if (itm.IdAnunciantesNavigation != null)
                {
                    pessoaCad.anunciante = itm.IdAnunciantesNavigation.Nome;
                }
                lst.Add(pessoaCad);
            }
            return new ResultadoListaDado { totItens = totReg, listaItens = lst };
        }

        /// <summary>
        /// Loads one product by valorInt and, for a logged-in "adm" or "cli" user, records a view
        /// and a first-time click before mapping the entity.
        /// </summary>
        public ResultadoObjDado GetProduto(QueryDado qd)
        {
            GerContext _context = ContextoUtil.GetGerContext();

            var pessoaPai = _context.Produtos.Include(it => it.IdTipoProdutoNavigation).Include(it => it.IdAnunciantesNavigation).FirstOrDefault(it => it.IdProdutos == qd.valorInt);
            
            // ao carregar  ------
            try
            {
                if (qd.valor4 == "adm" && !string.IsNullOrEmpty(qd.valor5))
                {
                    // Visu grows even when valor5 does not parse to a positive id; only the click
                    // needs idCliProf > 0.
                    pessoaPai.Visu = pessoaPai.Visu.GetValueOrDefault() + 1;
                    int idCliProf = 0;
                    int.TryParse(qd.valor5, out idCliProf);
                    if (idCliProf > 0)
                    {
                        // A Clicks row per product and user ensures each user adds at most one
                        // click: for example, a second open by the same user raises Visu but not
                        // Click1.
                        if (!_context.Clicks.Any(it => it.IdProdutos == qd.valorInt && it.IdProfissionais == idCliProf))
                        {
                            pessoaPai.Click1 = pessoaPai.Click1.GetValueOrDefault() + 1;
                            _context.Clicks.Add(new Clicks { DataClick = DateTime.Now, IdProdutos = qd.valorInt, IdProfissionais = idCliProf });
                        }
                    }
                }
                else if (qd.valor4 == "cli" && !string.IsNullOrEmpty(qd.valor5))
                {
                    pessoaPai.Visu = pessoaPai.Visu.GetValueOrDefault() + 1;
                    int idCliProf = 0;
                    int.TryParse(qd.valor5, out idCliProf);
                    if (idCliProf > 0)
                    {
                        if (!_context.Clicks.Any(it => it.IdProdutos == qd.valorInt && it.IdClientes == idCliProf))
                        {
                            pessoaPai.Click2 = pessoaPai.Click2.GetValueOrDefault() + 1;
                            _context.Clicks.Add(new Clicks { DataClick = DateTime.Now, IdProdutos = qd.valorInt, IdClientes = idCliProf });
                        }
                    }
                }
                // Saves the counters inside the try, so a failed save is ignored and the product
                // is still returned.
                _context.SaveChanges();
            }
            catch { }


            // The same tracked entity was just incremented, so the returned visu and click values
            // already include this visit.
            ProdutoGerMob pessoaCad = new ProdutoGerMob();
            pessoaCad.idProdutos = pessoaPai.IdProdutos;
            pessoaCad.click1 = pessoaPai.Click1;
            pessoaCad.click2 = pessoaPai.Click2;
            pessoaCad.codigo = pessoaPai.Codigo;
            pessoaCad.dataCad = pessoaPai.DataCad;
            pessoaCad.dataValidade = pessoaPai.DataValidade;
            pessoaCad.descricao = pessoaPai.Descricao;
            pessoaCad.descricaoLonga = pessoaPai.DescricaoLonga;
            pessoaCad.estoque = pessoaPai.Estoque;
            pessoaCad.idAnunciante = pessoaPai.IdAnunciantes;
            pessoaCad.idProdutos = pessoaPai.IdProdutos;
            pessoaCad.idTipoProduto = pessoaPai.IdTipoProduto;
            pessoaCad.inativo = pessoaPai.Inativo;
            pessoaCad.info1 = pessoaPai.Info1;
            pessoaCad.info2 = pessoaPai.Info2;
            pessoaCad.linkLoja = pessoaPai.LinkLoja;
            pessoaCad.qrCode = pessoaPai.QrCode;
            pessoaCad.valor = pessoaPai.Valor;
            pessoaCad.valorAntigo = pessoaPai.ValorAntigo;
            pessoaCad.visu = pessoaPai.Visu;
            pessoaCad.idu = pessoaPai.Idu;
            pessoaCad.aprovado = pessoaPai.Aprovado;
            pessoaCad.dataAprovado = pessoaPai.DataAprovado;
            pessoaCad.cliApp = pessoaPai.CliApp.GetValueOrDefault();
            pessoaCad.admApp = pessoaPai.AdmApp.GetValueOrDefault();
            if (pessoaPai.IdTipoProdutoNavigation != null)
            {
                pessoaCad.tipoProduto = pessoaPai.IdTipoProdutoNavigation.Descricao;
            }
            if (pessoaPai.IdAnunciantesNavigation != null)
            {
                pessoaCad.anunciante = pessoaPai.IdAnunciantesNavigation.Nome;
            }
            return new ResultadoObjDado { objeto = pessoaCad };
        }

        /// <summary>
        /// Lists active product types sorted by description and paged like the product lists. chave
        /// and info1 both carry the id as text, and valor carries the description.
        /// </summary>
        public ResultadoListaDado GetTipoProduto(QueryDado qd)
        {
            GerContext _context = ContextoUtil.GetGerContext();
            var aux = _context.TipoProduto.Where(it => !it.Inativo);
            int totReg = aux.Count();

            aux = aux.OrderBy(it => it.Descricao).Skip(qd.skip * qd.take).Take(qd.take);

            List<BraroRel.UtilModels.ChaveValorDado> lst = new List<BraroRel.UtilModels.ChaveValorDado>();
            foreach (var itm in aux)
            {
                lst.Add(new BraroRel.UtilModels.ChaveValorDado { chave = itm.IdTipoProduto.ToString(), valor = itm.Descricao, info1 = itm.IdTipoProduto.ToString() });
            }
            return new ResultadoListaDado { totItens = totReg, listaItens = lst };
        }

        #endregion
    }
}
