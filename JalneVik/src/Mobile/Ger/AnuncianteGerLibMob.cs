/*
 * Manages advertiser records for the mobile app through an Entity Framework Core context that
 * every method gets fresh from ContextoUtil.GetGerContext, mapping Anunciantes entities to and
 * from AnuncianteGerMob DTOs. UpdateAnunciante validates the DTO, resolves or creates the
 * advertiser type, inserts or updates the row and saves it. It then writes the logo to S3 and/or
 * local disk according to the ObjMem flags, and for new records without an image it copies a
 * default logo and sends e-mails. The list methods build a filtered query, count it, page it with
 * skip*take and map each row, with one extra municipality query per row. The token and S3 client
 * given to the constructor are used only by UpdateAnunciante, to build image paths and to reach
 * the bucket.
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
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Linq.Expressions;

namespace JalneVik.Mobile.Ger
{
    public class AnuncianteGerLibMob
    {
        /// <summary>
        /// Passed to Util.GetPathImg and Util.GetPathImgAnunciantes to build the image folder
        /// paths.
        /// </summary>
        string token;
        /// <summary>
        /// Used by BucketS3Util for uploads and copies, only when ObjMem.usarBucket is set.
        /// </summary>
        IAmazonS3 S3Client { get; set; }

        public AnuncianteGerLibMob(string token, IAmazonS3 s3cli)
        {
            S3Client = s3cli;
            this.token = token;
        }

        /// <summary>
        /// An idAnunciantes of 0 means insert; any other value updates that row. A non-empty senha
        /// becomes the access password. On success the result carries the input DTO itself, with
        /// img cleared and idTipoAnunciantes possibly filled in, so its idAnunciantes is not
        /// updated with the generated key.
        /// </summary>
        public ResultadoObjDado UpdateAnunciante(AnuncianteGerMob pessoaCad, string senha)
        {
            var db = ContextoUtil.GetGerContext();
            // Messages are accumulated with newline separators so the caller gets every validation
            // problem at once, not just the first.
            string erros = "";
            if (string.IsNullOrEmpty(pessoaCad.nome))
            {
                erros += "Informe um nome\n";
            }
            // The advertiser type is only demanded when no password is sent; with a password, both
            // type fields may be empty.
            if (string.IsNullOrEmpty(senha))
            {
                if (!pessoaCad.idTipoAnunciantes.HasValue && string.IsNullOrEmpty(pessoaCad.tipoAnunciante))
                {
                    erros += "Escolha o tipo de anunciante\n";
                }
            }

            Regex chk = new Regex("^[A-Za-z0-9](([_\\.\\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\\.\\-]?[a-zA-Z0-9]+)*)\\.([A-Za-z]{2,})$");
            if (!chk.IsMatch(pessoaCad.email))
            {
                erros += "E-mail não esta em um formato válido.\n";
            }
            // Validation failures return before any database work.
            if (!string.IsNullOrEmpty(erros))
            {
                return new ResultadoObjDado
                {
                    erros = erros
                };
            }

            // A type given by description is looked up by exact Descricao. When none is found, a
            // row is created with the description upper-cased, e.g. "loja" is stored as "LOJA".
            if (!string.IsNullOrEmpty(pessoaCad.tipoAnunciante))
            {
                if (!db.TipoAnunciantes.Any(it => it.Descricao == pessoaCad.tipoAnunciante))
                {
                    TipoAnunciantes ta = new TipoAnunciantes
                    {
                        Descricao = pessoaCad.tipoAnunciante.ToUpper()
                    };
                    db.TipoAnunciantes.Add(ta);
                    // Saved immediately so the generated IdTipoAnunciantes is available for the
                    // advertiser below; this row stays saved even if the advertiser save later
                    // fails.
                    db.SaveChanges();
                    pessoaCad.idTipoAnunciantes = ta.IdTipoAnunciantes;
                }
                else if (!pessoaCad.idTipoAnunciantes.HasValue)
                {
                    // Reuses the existing type's id only when the caller sent none; an id already
                    // in the DTO is kept even if it names a different type.
                    pessoaCad.idTipoAnunciantes = db.TipoAnunciantes.First(it => it.Descricao == pessoaCad.tipoAnunciante).IdTipoAnunciantes;
                }
            }
            Anunciantes pessoa = null;
            // The duplicate e-mail check runs only on insert, so an update can change the e-mail
            // to one already in use.
            if (pessoaCad.idAnunciantes == 0)
            {
                if (db.Anunciantes.Any(it => it.Email == pessoaCad.email))
                {
                    return new ResultadoObjDado
                    {
                        erros = "Email do anunciante já foi cadastrado"
                    };
                }
                pessoa = new Anunciantes();
                // The new entity is tracked here and filled by the assignments below, then written
                // by the single SaveChanges further down.
                db.Anunciantes.Add(pessoa);
            }
            else
            {
                // An id with no matching row leaves pessoa null, and the next line then throws
                // NullReferenceException, which is not caught.
                pessoa = db.Anunciantes.FirstOrDefault(it => it.IdAnunciantes == pessoaCad.idAnunciantes);
                // DataAprovado is stamped only on the change from not approved (null or false) to
                // approved; an advertiser who is already approved keeps the original date.
                if (!(pessoa.Aprovado ?? false))
                {
                    if (pessoaCad.aprovado ?? false)
                    {
                        pessoa.DataAprovado = DateTime.Now;
                    }
                }
            }
            // Every field is copied from the DTO, nulls included, so an update replaces the whole
            // record rather than merging it.
            pessoa.Bairro = pessoaCad.bairro;
            pessoa.Cep = pessoaCad.cep;
            pessoa.Classificacao = pessoaCad.classificacao;
            pessoa.CodigoMunicipio = pessoaCad.codigoMunicipio;
            pessoa.Complemento = pessoaCad.complemento;
            // DataCad is set only on insert and is never touched on update.
            if (pessoaCad.idAnunciantes == 0)
            {
                pessoa.DataCad = DateTime.Now;
            }
            pessoa.Descricao = pessoaCad.descricao;
            pessoa.Email = pessoaCad.email;
            pessoa.Facebook = pessoaCad.facebook;
            pessoa.IdTipoAnunciantes = pessoaCad.idTipoAnunciantes;
            pessoa.Inativo = pessoaCad.inativo;
            pessoa.Instagram = pessoaCad.instagram;
            pessoa.Logradouro = pessoaCad.logradouro;
            pessoa.Nome = pessoaCad.nome;
            pessoa.Numero = pessoaCad.numero;
            pessoa.Prioridade = pessoaCad.prioridade;
            pessoa.Site = pessoaCad.site;
            pessoa.Telefone = pessoaCad.telefone;
            pessoa.Visu = pessoaCad.visu;
            pessoa.Aprovado = pessoaCad.aprovado;
            pessoa.Idu = pessoaCad.idu;
            pessoa.CliApp = pessoaCad.cliApp;
            pessoa.AdmApp = pessoaCad.admApp;
            // An empty senha keeps the stored password on update, and leaves it unset on insert.
            if (!string.IsNullOrEmpty(senha))
            {
                pessoa.SenhaAcesso = senha;
            }

            // A save failure returns the exception message as the error text, and no image or
            // e-mail work is done.
            try
            {
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado
                {
                    erros = ex.Message
                };
            }

            // log records whether an image was supplied; when set, it suppresses the default-logo
            // copy below.
            bool log = false;
            if (pessoaCad.img != null)
            {
                log = true;
                // Bucket upload and local copy are independent flags; both, one or neither may
                // run.
                if (JalneVik.Config.ObjMem.usarBucket)
                {
                    string path = Util.GetPathImgAnunciantes(token, true);
                    // The image is resized to the configured thumbnail size in both dimensions
                    // before being stored.
                    var barr = ImgUtil.DiminuirTamanho(pessoaCad.img, JalneVik.Config.ObjMem.tamanhoMinhaturas, JalneVik.Config.ObjMem.tamanhoMinhaturas, 75);
                    // The object name is the folder path + "logo" + Idu + ".png", where Idu comes
                    // from the DTO.
                    BucketS3Util.UploadFile(path + "logo" + pessoa.Idu + ".png", barr, S3Client);
                }
                if (JalneVik.Config.ObjMem.copiaLocal)
                {
                    string path = Util.GetPathImgAnunciantes(token, false);
                    var barr = ImgUtil.DiminuirTamanho(pessoaCad.img, JalneVik.Config.ObjMem.tamanhoMinhaturas, JalneVik.Config.ObjMem.tamanhoMinhaturas, 75);
                    File.WriteAllBytes(path + "logo" + pessoa.Idu + ".png", barr);
                }
                // Cleared so the DTO returned to the caller does not carry the image bytes back.
                pessoaCad.img = null;
            }

            // Everything in this block is best-effort: the empty catch discards any copy or e-mail
            // exception, so the successful result is still returned.
            try
            {
                // Runs only for a new advertiser who sent no image.
                if ((pessoaCad.idAnunciantes == 0) && !log)
                {
                    string pathImg = "";
                    if (JalneVik.Config.ObjMem.usarBucket)
                    {
                        pathImg = Util.GetPathImg(token, true);
                        string pOrigem = pathImg + "anunciante.png";
                        string pDestino = Util.GetPathImgAnunciantes(token, true) + "/logo" + pessoaCad.idu + ".png";
                        BucketS3Util.CopyFile(pOrigem, pDestino, S3Client);
                    }
                    if (JalneVik.Config.ObjMem.copiaLocal)
                    {
                        pathImg = Util.GetPathImg(token, false);
                        // The local copy happens only when the default image exists and the
                        // destination is absent, because File.Copy without overwrite throws when
                        // the target file exists.
                        if (File.Exists(pathImg + "anunciante.png"))
                        {
                            string destino = Util.GetPathImgAnunciantes(token, false) + "/logo" + pessoaCad.idu + ".png";
                            if (!File.Exists(destino))
                            {
                                File.Copy(pathImg + "anunciante.png", destino);
                            }
                        }
                    }

                    // pessoa.IdAnunciantes holds the generated key here because SaveChanges
                    // already ran. The advertiser's e-mail receives the approval flag and
                    // password, and the second message sends the new record's ID, e-mail and name
                    // to EmailGerUtil.
                    EmailUtil.EnviaCadAnunciante(pessoa.Aprovado == true, pessoa.SenhaAcesso, pessoa.Email);
                    EmailGerUtil.EnviarCadAnunciante(string.Format("Novo Cadastro de Anunciante!\n" +
                        "\nID: {0}\nEMAIL: {1}\nNOME: {2}", pessoa.IdAnunciantes, pessoa.Email, pessoa.Nome));
                }
            }
            catch { }

            return new ResultadoObjDado
            {
                objeto = pessoaCad
            };
        }

        /// <summary>
        /// Admin listing. A valor2 other than empty or "0" filters by type id, and a non-numeric
        /// valor2 parses to 0. podeBuscar limits the list to advertisers not yet approved, and
        /// valor searches Nome or Descricao. totItens is counted before paging. skip is a page
        /// index: skip 2 with take 10 returns rows 21 to 30.
        /// </summary>
        public ResultadoListaDado GetAnunciantes(QueryDado qd)
        {
            var db = ContextoUtil.GetGerContext();

            List<AnuncianteGerMob> lista = new List<AnuncianteGerMob>();

            var itens = db.Anunciantes.Include(it => it.IdTipoAnunciantesNavigation).AsQueryable();
            if (!string.IsNullOrEmpty(qd.valor2))
            {
                if (qd.valor2 != "0")
                {
                    int.TryParse(qd.valor2, out int vl);
                    itens = itens.Where(it => it.IdTipoAnunciantes == vl);
                }
            }
            if (qd.podeBuscar)
            {
                itens = itens.Where(it => it.Aprovado == null || it.Aprovado == false);
            }
            if (!string.IsNullOrEmpty(qd.valor))
            {
                itens = itens.Where(it => it.Nome.Contains(qd.valor) || it.Descricao.Contains(qd.valor));
            }
            var tot = itens.Count();
            // Ordering by id after Descricao makes the order stable, so pages do not overlap.
            itens = itens.OrderBy(it => it.Descricao).ThenBy(it => it.IdAnunciantes).Skip(qd.skip * qd.take).Take(qd.take);
            foreach (var item in itens.ToList())
            {
                AnuncianteGerMob p = new AnuncianteGerMob
                {
                    idAnunciantes = item.IdAnunciantes,
                    bairro = item.Bairro,
                    cep = item.Cep,
                    classificacao = item.Classificacao,
                    codigoMunicipio = item.CodigoMunicipio,
                    complemento = item.Complemento,
                    dataCad = item.DataCad,
                    descricao = item.Descricao,
                    email = item.Email,
                    facebook = item.Facebook,
                    idTipoAnunciantes = item.IdTipoAnunciantes,
                    inativo = item.Inativo,
                    instagram = item.Instagram,
                    logradouro = item.Logradouro,
                    nome = item.Nome,
                    numero = item.Numero,
                    prioridade = item.Prioridade,
                    site = item.Site,
                    telefone = item.Telefone,
                    visu = item.Visu,
                    click1 = item.Click1,
                    click2 = item.Click2,
                    aprovado = item.Aprovado,
                    dataAprovado = item.DataAprovado,
                    idu = item.Idu,
                    cliApp = item.CliApp ?? false,
                    admApp = item.AdmApp ?? false
                };
                // The type description comes from the navigation loaded by Include.
                if (item.IdTipoAnunciantesNavigation != null)
                {
                    p.tipoAnunciante = item.IdTipoAnunciantesNavigation.Descricao;
                }
                if (!string.IsNullOrEmpty(item.CodigoMunicipio))
                {
                    // One extra query per row resolves the city name; if no municipality matches,
                    // cidade stays unset.
                    var mun = db.Municipios.FirstOrDefault(it => it.CodigoMunicipio == item.CodigoMunicipio);
                    if (mun != null)
                    {
                        p.cidade = mun.Nome;
                    }
                }
                lista.Add(p);
            }
            return new ResultadoListaDado
            {
                totItens = tot,
                listaItens = lista
            };
        }

        /// <summary>
        /// Totals over all advertisers with no filter; qd is not read. idAnunciantes is reused to
        /// carry the advertiser count.
        /// </summary>
        public ResultadoObjDado GetAnunciantesTot(QueryDado qd)
        {
            var db = ContextoUtil.GetGerContext();

            var p = new AnuncianteGerMob
            {
                visu = db.Anunciantes.Sum(it => it.Visu),
                click1 = db.Anunciantes.Sum(it => it.Click1),
                click2 = db.Anunciantes.Sum(it => it.Click2),
                idAnunciantes = db.Anunciantes.Count()
            };

            return new ResultadoObjDado
            {
                objeto = p
            };
        }

        /// <summary>
        /// Public app listing, limited to active, approved, non-Adm advertisers. Type, text and
        /// paging work as in GetAnunciantes, and valor3 filters by exact municipality code.
        /// </summary>
        public ResultadoListaDado GetAnunciantesApp(QueryDado qd)
        {
            var db = ContextoUtil.GetGerContext();

            List<AnuncianteGerMob> lista = new List<AnuncianteGerMob>();

            var itens = db.Anunciantes.Include(it => it.IdTipoAnunciantesNavigation).Where(it => !it.Inativo && it.Aprovado == true && it.Adm == false);
            if (!string.IsNullOrEmpty(qd.valor2))
            {
                if (qd.valor2 != "0")
                {
                    int.TryParse(qd.valor2, out int vl);
                    itens = itens.Where(it => it.IdTipoAnunciantes == vl);
                }
            }
            if (!string.IsNullOrEmpty(qd.valor))
            {
                itens = itens.Where(it => it.Nome.Contains(qd.valor) || it.Descricao.Contains(qd.valor));
            }
            if (!string.IsNullOrEmpty(qd.valor3))
            { // cidade
                itens = itens.Where(it => it.CodigoMunicipio == qd.valor3);
            }
            if (!string.IsNullOrEmpty(qd.valor4))
            { // app a exibir adm/cliente
                // "adm" keeps only AdmApp advertisers and "cli" only CliApp ones; any other
                // non-empty value adds no filter.
                if (qd.valor4 == "adm")
                {
                    itens = itens.Where(it => it.AdmApp == true);
                } else
                {
                    if (qd.valor4 == "cli")
                    {
                        itens = itens.Where(it => it.CliApp == true);
                    }
                }
            }
            var tot = itens.Count();
            // Higher Prioridade comes first; ties fall back to id so paging stays stable.
            itens = itens.OrderByDescending(it => it.Prioridade).ThenBy(it => it.IdAnunciantes).Skip(qd.skip * qd.take).Take(qd.take);
            foreach (var item in itens.ToList())
            {
                AnuncianteGerMob p = new AnuncianteGerMob
                {
                    idAnunciantes = item.IdAnunciantes,
                    bairro = item.Bairro,
                    cep = item.Cep,
                    classificacao = item.Classificacao,
                    codigoMunicipio = item.CodigoMunicipio,
                    complemento = item.Complemento,
                    dataCad = item.DataCad,
                    descricao = item.Descricao,
                    email = item.Email,
                    facebook = item.Facebook,
                    idTipoAnunciantes = item.IdTipoAnunciantes,
                    inativo = item.Inativo,
                    instagram = item.Instagram,
                    logradouro = item.Logradouro,
                    nome = item.Nome,
                    numero = item.Numero,
                    prioridade = item.Prioridade,
                    site = item.Site,
                    telefone = item.Telefone,
                    visu = item.Visu,
                    click1 = item.Click1,
                    click2 = item.Click2,
                    aprovado = item.Aprovado,
                    dataAprovado = item.DataAprovado,
                    idu = item.Idu,
                    cliApp = item.CliApp ?? false,
                    admApp = item.AdmApp ?? false
                };
                if (item.IdTipoAnunciantesNavigation != null)
                {
                    p.tipoAnunciante = item.IdTipoAnunciantesNavigation.Descricao;
                }
                if (!string.IsNullOrEmpty(item.CodigoMunicipio))
                {
                    var mun = db.Municipios.FirstOrDefault(it => it.CodigoMunicipio == item.CodigoMunicipio);
                    if (mun != null)
                    {
                        p.cidade = mun.Nome;
                    }
                }
                lista.Add(p);
            }
            return new ResultadoListaDado
            {
                totItens = tot,
                listaItens = lista
            };
        }

        /// <summary>
        /// Looks up one advertiser by qd.valorInt. If none matches, item is null and the mapping
        /// below throws. tipoAnunciante is not filled here, even though the navigation is included.
        /// </summary>
        public ResultadoObjDado GetAnunciante(QueryDado qd)
        {
            var db = ContextoUtil.GetGerContext();

            var item = db.Anunciantes.Include(it => it.IdTipoAnunciantesNavigation).FirstOrDefault(it => it.IdAnunciantes == qd.valorInt);
            AnuncianteGerMob p = new AnuncianteGerMob
            {
                idAnunciantes = item.IdAnunciantes,
                bairro = item.Bairro,
                cep = item.Cep,
                classificacao = item.Classificacao,
                codigoMunicipio = item.CodigoMunicipio,
                complemento = item.Complemento,
                dataCad = item.DataCad,
                descricao = item.Descricao,
                email = item.Email,
                facebook = item.Facebook,
                idTipoAnunciantes = item.IdTipoAnunciantes,
                inativo = item.Inativo,
                instagram = item.Instagram,
                logradouro = item.Logradouro,
                nome = item.Nome,
                numero = item.Numero,
                prioridade = item.Prioridade,
                site = item.Site,
                telefone = item.Telefone,
                visu = item.Visu,
                click1 = item.Click1,
                click2 = item.Click2,
                aprovado = item.Aprovado,
                dataAprovado = item.DataAprovado,
                idu = item.Idu,
                cliApp = item.CliApp ?? false,
                admApp = item.AdmApp ?? false
            };
            if (!string.IsNullOrEmpty(item.CodigoMunicipio))
            {
                var mun = db.Municipios.FirstOrDefault(it => it.CodigoMunicipio == item.CodigoMunicipio);
                if (mun != null)
                {
                    p.cidade = mun.Nome;
                }
            }

            return new ResultadoObjDado
            {
                objeto = p
            };
        }

        /// <summary>
        /// The advertiser's Inativo must equal podeBuscar, so true lists inactive advertisers and
        /// false lists active ones. Unlike the other lists, a valor2 of "0" is applied as a filter
        /// on type id 0.
        /// </summary>
        public ResultadoListaDado GetAnunciantesProd(QueryDado qd)
        {
            var db = ContextoUtil.GetGerContext();

            List<AnuncianteGerMob> lista = new List<AnuncianteGerMob>();

            var itens = db.Anunciantes.Include(it => it.IdTipoAnunciantesNavigation).Where(it => it.Inativo == qd.podeBuscar);
            if (!string.IsNullOrEmpty(qd.valor2))
            {
                int.TryParse(qd.valor2, out int vl);
                itens = itens.Where(it => it.IdTipoAnunciantes == vl);
            }
            if (!string.IsNullOrEmpty(qd.valor))
            {
                itens = itens.Where(it => it.Nome.Contains(qd.valor) || it.Descricao.Contains(qd.valor));
            }
            var tot = itens.Count();
            itens = itens.OrderBy(it => it.Descricao).ThenBy(it => it.IdAnunciantes).Skip(qd.skip * qd.take).Take(qd.take);
            foreach (var item in itens.ToList())
            {
                AnuncianteGerMob p = new AnuncianteGerMob
                {
                    idAnunciantes = item.IdAnunciantes,
                    bairro = item.Bairro,
                    cep = item.Cep,
                    classificacao = item.Classificacao,
                    codigoMunicipio = item.CodigoMunicipio,
                    complemento = item.Complemento,
                    dataCad = item.DataCad,
                    descricao = item.Descricao,
                    email = item.Email,
                    facebook = item.Facebook,
                    idTipoAnunciantes = item.IdTipoAnunciantes,
                    inativo = item.Inativo,
                    instagram = item.Instagram,
                    logradouro = item.Logradouro,
                    nome = item.Nome,
                    numero = item.Numero,
                    prioridade = item.Prioridade,
                    site = item.Site,
                    telefone = item.Telefone,
                    visu = item.Visu,
                    click1 = item.Click1,
                    click2 = item.Click2
                };
                // Fetches at most three products per advertiser with no ordering, so which three
                // come back is up to the database.
                var prods = db.Produtos.Where(it => it.IdAnunciantes == item.IdAnunciantes).Take(3);
                // i is the slot number; the first product fills the Prod1 fields, the second Prod2
                // and the third Prod3. An advertiser with fewer products leaves the remaining
                // slots unset.
                int i = 1;
                foreach (var prod in prods)
                {
                    if (i == 1)
                    {
                        p.idProd1 = prod.IdProdutos;
                        p.nomeProd1 = prod.Descricao;
                        p.valorProd1 = prod.Valor;
                        p.valorAntigoProd1 = prod.ValorAntigo;
                        p.idAnunc1 = prod.IdAnunciantes;
                    }
                    if (i == 2)
                    {
                        p.idProd2 = prod.IdProdutos;
                        p.nomeProd2 = prod.Descricao;
                        p.valorProd2 = prod.Valor;
                        p.valorAntigoProd2 = prod.ValorAntigo;
                        p.idAnunc2 = prod.IdAnunciantes;
                    }
                    if (i == 3)
                    {
                        p.idProd3 = prod.IdProdutos;
                        p.nomeProd3 = prod.Descricao;
                        p.valorProd3 = prod.Valor;
                        p.valorAntigoProd3 = prod.ValorAntigo;
                        p.idAnunc3 = prod.IdAnunciantes;
                    }
                    i++;
                }
                lista.Add(p);
            }
            return new ResultadoListaDado
            {
                totItens = tot,
                listaItens = lista
            };
        }

        /// <summary>
        /// Lists active advertiser types paged like the other lists, as key-value pairs. chave and
        /// info1 both hold the id as text and valor holds the description.
        /// </summary>
        public ResultadoListaDado GetTipoAnunciantes(QueryDado qd)
        {
            var db = ContextoUtil.GetGerContext();

            var itens = db.TipoAnunciantes.Where(it => !it.Inativo);
            var tot = itens.Count();
            itens = itens.OrderBy(it => it.Descricao).ThenBy(it => it.IdTipoAnunciantes).Skip(qd.skip * qd.take).Take(qd.take);

            var lista = new List<BraroRel.UtilModels.ChaveValorDado>();
            // Enumerating the IQueryable runs the paged query here.
            foreach (var item in itens)
            {
                lista.Add(new BraroRel.UtilModels.ChaveValorDado
                {
                    chave = item.IdTipoAnunciantes.ToString(),
                    valor = item.Descricao,
                    info1 = item.IdTipoAnunciantes.ToString()
                });
            }

            return new ResultadoListaDado
            {
                totItens = tot,
                listaItens = lista
            };
        }
    }
}
