/*
 * Serves a mobile client's reads about service orders (OrdemServico). It returns a person's
 * contracts, one order's details and status steps, its visits, its media grouped into day and
 * folder albums, paged media listings by category, and downloads or e-mails of selected files. The
 * instance methods share one EF Core context, created in the constructor from the token, and most
 * take a QueryDado whose valorInt, valor, valor2, valor3, valor4, skip, take and orderby fields
 * mean different things from method to method. Media categories are told apart only by the
 * Observacao text of each ImagensOs row, and the same codes recur in the listing, filter and
 * download paths. GetListaArquivos turns a selection into file names and types, GetFiltroForma
 * narrows it by category, and GetArquivos and GetEnviarEmail turn that list into bytes or a zip,
 * writing counts and Observacao values back into the caller's QueryDado.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using DraleRio.MobModels.OSMh;
using JalneVik.Helpers;
using JalneVik.Mobile.Ger;
using BrameTia.NordeVik;
using BraroRel.UtilModels;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace JalneVik.Mobile.OSMh
{
    public class OSMhLibMob
    {
        /// <summary>
        /// Kept so the download and e-mail paths can build a NotificacoesLibMob for the same caller
        /// after the files are packed.
        /// </summary>
        string token;
        /// <summary>
        /// Obtained once per instance from the token and shared by every query here, including the
        /// per-row lookups done inside loops.
        /// </summary>
        DadosEntities ObjectContext;
        public OSMhLibMob(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetMHContext(token);
        }

        /// <summary>
        /// Lists one page of the visits (SolucoesOrdemServico rows) of the order in qd.valorInt,
        /// newest Data first, each with a cover image path. It also reports the order's Visitas
        /// count as text in md5 and the total number of non-Lixo visits in totItens.
        /// </summary>
        public ResultadoListaDado GetOSVisitasById(QueryDado qd)
        {
            var idOS = qd.valorInt;
            // Both navigations are included because every row on the page reads the order's Idu
            // and Visitas and, when present, the analyst's name.
            var query = ObjectContext.SolucoesOrdemServico.Include(it => it.IdOrdemServicoNavigation).Include(it => it.IdAnalistaNavigation)
                .Where(it => it.IdOrdemServico == idOS && !it.Lixo);
            // Counted before Skip and Take are applied, so totItens is the size of the whole
            // selection, not of the page.
            int totItens = query.Count();
            // skip is a page index, not a row offset. For example, skip 2 with take 10 skips 20
            // rows and returns rows 21 to 30 of the descending order.
            query = query.OrderByDescending(it => it.Data).Skip(qd.skip * qd.take).Take(qd.take);
            List<VisitasMhMob> itens = new List<VisitasMhMob>();
            // Filled from the order's Visitas, with null becoming 0. Every row on the page belongs
            // to the same order, so the value left by the last row equals the one set by the
            // first.
            int md5 = 0;
            // The else branch covers an empty page, including a skip past the last row, so md5
            // still reports the order's Visitas when no visit comes back.
            if (query.Any())
            {
                // The page is materialised with ToList before the loop, which then issues further
                // image queries on the same context for each row.
                foreach (var item in query.ToList())
                {
                    md5 = item.IdOrdemServicoNavigation.Visitas ?? 0;
                    VisitasMhMob vgm = new VisitasMhMob()
                    {
                        idOS = item.IdOrdemServico,
                        iduOS = item.IdOrdemServicoNavigation.Idu,
                        idu = item.Idu,
                        id = item.IdSolucoesOrdemServico,
                        dataVisita = item.Data ?? DateTime.Now,
                        descricao = item.Analise
                    };
                    // The analyst is optional. When its navigation is loaded, the code reads
                    // IdAnalista.Value, so the key is expected to be set whenever the navigation
                    // is.
                    if (item.IdAnalistaNavigation != null)
                    {
                        vgm.analista = item.IdAnalistaNavigation.Nome;
                        vgm.idAnalista = item.IdAnalista.Value;
                    }

                    // Cover choice per visit: first the image of this visit's Idu flagged Padrao,
                    // then any image of the visit, then the fixed name foto.png. This costs up to
                    // two extra queries per row on the page.
                    ImagensOs iosImg = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduSolucao == item.Idu && it.Padrao);
                    if (iosImg == null)
                    {
                        var iosImg2 = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduSolucao == item.Idu);
                        if (iosImg2 == null)
                        {
                            vgm.img = "foto.png";
                        }
                        else
                        {
                            vgm.img = iosImg2.PathFisico;
                        }
                    }
                    else
                    {
                        vgm.img = iosImg.PathFisico;

                    }

                    itens.Add(vgm);

                }
            }
            else
            {
                // Reached only when the page is empty. It loads the order just to read Visitas,
                // and md5 stays "0" if the order does not exist.
                var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);
                if (os != null)
                {
                    md5 = os.Visitas ?? 0;
                }
            }
            ResultadoListaDado result = new ResultadoListaDado()
            {
                md5 = md5.ToString(),
                totItens = totItens,
                listaItens = itens
            };

            return result;
        }

        /// <summary>
        /// Finds a current contract for the person in qd.valorInt. There are three outcomes: objeto
        /// is set and msg is empty; objeto is null with a message, because the person has orders
        /// but none valid today; or both are empty, because the person has no non-Lixo order at
        /// all.
        /// </summary>
        public ResultadoObjDado GetProjetoRecentePessoa(QueryDado qd)
        {
            var idPessoa = qd.valorInt;
            // Only a default. It is overwritten when an order is found below.
            DateTime dataLimite = DateTime.Now.AddDays(60);
            OSMhMob objRet = null;
            // Tries the direct match first: an order addressed to the person (IdDestinatario), not
            // Lixo, whose DataValidadeContrato is today or later. No ordering is applied, so with
            // several matches the one returned is whichever the database yields first.
            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdDestinatario == idPessoa && !it.Lixo && it.DataValidadeContrato >= DateTime.Now);
            if (os == null)
            {
                // Falls back to the link table PessoasOrdemServico. The linked order ids are
                // gathered in memory, and the same validity test is run on them through Contains,
                // which EF Core sends to the database as an IN list.
                var pos = ObjectContext.PessoasOrdemServico.Where(it => it.IdPessoa == idPessoa);
                List<int> listaIds = new List<int>();
                foreach (var item in pos)
                {
                    listaIds.Add(item.IdOrdemServico);
                }
                // An empty id list skips the second query, so os stays null and the code goes on
                // to the message logic.
                if (listaIds.Any())
                {
                    os = ObjectContext.OrdemServico.FirstOrDefault(it => listaIds.Contains(it.IdOrdemServico) && !it.Lixo && it.DataValidadeContrato >= DateTime.Now);
                }
            }

            if (os != null)
            {
                // A contract valid until day D gives a dataLimite of D. The 60-day default applies
                // only when DataValidadeContrato is null.
                dataLimite = os.DataValidadeContrato ?? DateTime.Now.AddDays(60);
                objRet = new OSMhMob()
                {
                    dataContrato = os.DataAbertura ?? DateTime.Now,
                    emp = os.Descricao,
                    idOS = os.IdOrdemServico,
                    tipo = os.DescricaoMais,
                    dataLimite = dataLimite,
                    visitas = os.Visitas ?? 0,
                    visitasExtras = os.VisitasExtras ?? 0
                };
            }

            string msg = "";
            if (objRet == null)
            {
                // Repeats the direct and linked lookups without the date condition. This tells an
                // expired contract apart from a person with no orders.
                bool existe = ObjectContext.OrdemServico.Any(it => it.IdDestinatario == idPessoa && !it.Lixo);
                if (!existe)
                {
                    var pos = ObjectContext.PessoasOrdemServico.Where(it => it.IdPessoa == idPessoa);
                    List<int> listaIds = new List<int>();
                    foreach (var item in pos)
                    {
                        listaIds.Add(item.IdOrdemServico);
                    }
                    if (listaIds.Any())
                    {
                        existe = ObjectContext.OrdemServico.Any(it => listaIds.Contains(it.IdOrdemServico) && !it.Lixo);
                    }
                }
                if (existe)
                {
                    // The expired-contract message is Texto3 of the first ConfigSiteApp row. When
                    // there is no row, or its text is null or empty, the built-in Portuguese text
                    // is used instead.
                    var configSite = ObjectContext.ConfigSiteApp.FirstOrDefault();
                    if (configSite != null && !string.IsNullOrEmpty(configSite.Texto3))
                    {
                        msg = configSite.Texto3;
                    }
                    else
                    {
                        msg = "Contrato vencido. Entrar em contato.";
                    }
                }
            }
            ResultadoObjDado result = new ResultadoObjDado()
            {
                objeto = objRet,
                msg = msg
            };

            return result;
        }

        /// <summary>
        /// Returns every StatusOrdemServico flagged EtapaContrato as key/value pairs, in the order
        /// the database yields them.
        /// </summary>
        public ResultadoListaDado GetStatusEtapa(QueryDado qd)
        {
            List<BraroRel.UtilModels.ChaveValorDado> lista = new List<BraroRel.UtilModels.ChaveValorDado>();
            foreach (var item in ObjectContext.StatusOrdemServico.Where(it => it.EtapaContrato))
            {
                // chave carries the id as text and id the same number, valor copies Descricao,
                // corFonte copies CorFonte, and idInfo copies PosicaoData, with null becoming 0.
                lista.Add(new BraroRel.UtilModels.ChaveValorDado()
                {
                    chave = item.IdStatusOrdemServico.ToString(),
                    id = item.IdStatusOrdemServico,
                    valor = item.Descricao,
                    corFonte = item.CorFonte,
                    idInfo = item.PosicaoData ?? 0
                });
            }

            ResultadoListaDado result = new ResultadoListaDado()
            {
                listaItens = lista
            };

            return result;
        }

        /// <summary>
        /// Lists the orders of person qd.valorInt, both those addressed to them and those linked
        /// through PessoasOrdemServico, newest DataAbertura first, one page at a time. The list is
        /// built only when qd.valor is empty; any other valor returns an empty page, and totItens
        /// is never set.
        /// </summary>
        public ResultadoListaDado GetOS(QueryDado qd)
        {
            List<OSMhMob> listaOS = new List<OSMhMob>();

            var idPessoa = qd.valorInt;
            if (string.IsNullOrEmpty(qd.valor))
            {
                //PREPARA O PROJETO
                IQueryable<OrdemServico> query = null;
                // pos.Any() runs one query and the foreach below another. The gathered ids let a
                // single order query match either the direct addressee or any linked order.
                var pos = ObjectContext.PessoasOrdemServico.Where(it => it.IdPessoa == idPessoa);
                if (pos.Any())
                {
                    List<int> listaIdsOS = new List<int>();
                    foreach (var item in pos)
                    {
                        listaIdsOS.Add(item.IdOrdemServico);
                    }
                    query = ObjectContext.OrdemServico.Where(it => (it.IdDestinatario == idPessoa || listaIdsOS.Contains(it.IdOrdemServico)) && !it.Lixo);
                }
                else
                {
                    query = ObjectContext.OrdemServico.Where(it => it.IdDestinatario == idPessoa && !it.Lixo);
                }

                // Every matching order is loaded and mapped here. Sorting and paging happen
                // afterwards in memory, so the cost grows with the person's full order count, not
                // with take.
                foreach (var item in query)
                {
                    // A null DataAbertura becomes DateTime.Now, so undated orders sort ahead of
                    // every dated one in the descending order below.
                    OSMhMob mob = new OSMhMob()
                    {
                        dataContrato = item.DataAbertura ?? DateTime.Now,
                        emp = item.Descricao,
                        idOS = item.IdOrdemServico,
                        tipo = item.DescricaoMais,
                        visitas = item.Visitas ?? 0,
                        visitasExtras = item.VisitasExtras ?? 0,
                        valor = item.Valor
                    };
                    // finalizada is only ever set to true. A null DataConcluido leaves the model's
                    // default.
                    if (item.DataConcluido != null)
                    {
                        mob.finalizada = true;
                    }
                    listaOS.Add(mob);
                }
            }
            // Pages with skip as a page index. For example, skip 1 with take 20 returns the 21st
            // to 40th newest contracts.
            listaOS = listaOS.OrderByDescending(it => it.dataContrato).Skip(qd.skip * qd.take).Take(qd.take).ToList();

            ResultadoListaDado result = new ResultadoListaDado()
            {
                listaItens = listaOS
            };

            return result;
        }
        /// <summary>
        /// Loads one order by qd.valorInt, with its addressee and status, for a detail view. A
        /// missing order yields a result holding only the erros text.
        /// </summary>
        public ResultadoObjDado GetOSById(QueryDado qd)
        {
            var os = ObjectContext.OrdemServico.Include(it => it.IdDestinatarioNavigation).Include(it => it.IdStatusOrdemServicoNavigation).
                FirstOrDefault(it => it.IdOrdemServico == qd.valorInt);
            if (os == null)
            {
                return new ResultadoObjDado()
                {
                    erros = "O.S. não localizada"
                };
            }
            // Defaults differ from the list methods. A null Visitas or Reunioes becomes 1 here,
            // while GetOS and GetProjetoRecentePessoa turn a null Visitas into 0.
            OSMhMob objMob = new OSMhMob()
            {
                dataContrato = os.DataAbertura ?? DateTime.Now,
                emp = os.Descricao,
                tipo = os.DescricaoMais,
                idOS = os.IdOrdemServico,
                iduOS = os.Idu,
                detalhar = os.DescricaoOcorrencia,
                formaPag = os.DescricaoMais2,
                visitas = os.Visitas ?? 1,
                visitasExtras = os.VisitasExtras ?? 0,
                reunioes = os.Reunioes ?? 1,
                dataValidadeContrato = os.DataValidadeContrato,
                valor = os.Valor
            };
            if (os.DataConcluido != null)
            {
                objMob.finalizada = true;
            }

            // The addressee's name is read through the Include above. The status id and name are
            // copied only when the status navigation was loaded.
            if (os.IdDestinatario != null)
            {
                objMob.idCliente = os.IdDestinatario;
                objMob.cliente = os.IdDestinatarioNavigation.Nome;
            }
            if (os.IdStatusOrdemServicoNavigation != null)
            {
                objMob.status = os.IdStatusOrdemServico;
                objMob.statusNome = os.IdStatusOrdemServicoNavigation.Descricao;
            }
            // The order's own address fields are used as they are. When its logradouro is null or
            // empty and an addressee is loaded, all three fields are replaced by the addressee's,
            // so a numero or complemento on the order is discarded in that case.
            objMob.logradouro = os.LogradouroRef;
            objMob.numero = os.NumeroRef;
            objMob.complemento = os.ComplementoRef;
            if (string.IsNullOrEmpty(objMob.logradouro) && os.IdDestinatarioNavigation != null)
            {
                //PREENCHE ENDERECO DO CLIENTE
                objMob.logradouro = os.IdDestinatarioNavigation.Logradouro;
                objMob.numero = os.IdDestinatarioNavigation.Numero;
                objMob.complemento = os.IdDestinatarioNavigation.Complemento;
            }

            // Copies the eight DataRef, DataExec and Status columns one to one into a separate
            // object that also carries the order's id and Idu.
            objMob.datas = new OSMhDatasAdmMob()
            {
                idOS = objMob.idOS,
                iduOS = objMob.iduOS,
                dataRef1 = os.DataRef1,
                dataRef2 = os.DataRef2,
                dataRef3 = os.DataRef3,
                dataRef4 = os.DataRef4,
                dataRef5 = os.DataRef5,
                dataRef6 = os.DataRef6,
                dataRef7 = os.DataRef7,
                dataRef8 = os.DataRef8,
                dataExec1 = os.DataExec1,
                dataExec2 = os.DataExec2,
                dataExec3 = os.DataExec3,
                dataExec4 = os.DataExec4,
                dataExec5 = os.DataExec5,
                dataExec6 = os.DataExec6,
                dataExec7 = os.DataExec7,
                dataExec8 = os.DataExec8,

                status1 = os.Status1,
                status2 = os.Status2,
                status3 = os.Status3,
                status4 = os.Status4,
                status5 = os.Status5,
                status6 = os.Status6,
                status7 = os.Status7,
                status8 = os.Status8
            };

            ResultadoObjDado result = new ResultadoObjDado()
            {
                objeto = objMob
            };

            return result;
        }


        /// <summary>
        /// Builds the album list of order qd.valorInt. Images without a NomePasta form one group
        /// per calendar day of DataFoto, and the rest form one group per NomePasta; each group has
        /// a cover path. qd.valor picks the category with the same codes used elsewhere, and
        /// "visita" limits the groups to the visit whose Idu is in qd.valor2.
        /// </summary>
        public ResultadoListaDado GetGruposOSNomePastaById(QueryDado qd)
        {
            int idOS = qd.valorInt;

            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);

            IQueryable<ImagensOs> query = null;
            // Empty, "v" or "d" all select the order's general media: rows with an empty
            // IduSolucao and an Observacao that is empty, v or d. Only this branch includes the
            // analyst, whose name labels day groups.
            if (string.IsNullOrEmpty(qd.valor) || qd.valor == "v" || qd.valor == "d")
            {
                query = ObjectContext.ImagensOs.Include(it => it.IdAnalistaNavigation)
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel &&
                    (it.IduSolucao == null || it.IduSolucao == "") &&
                    (it.Observacao == "" || it.Observacao == null || it.Observacao == "v" || it.Observacao == "d"));
            }
            else if (qd.valor == "3d" || qd.valor == "3dv" || qd.valor == "3dd")
            {
                // Each family branch here and below accepts every code of its family whichever one
                // was passed, so "3dv" or "3dd" list the same groups as "3d".
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel &&
                    (it.Observacao == "3d" || it.Observacao == "3dv" || it.Observacao == "3dd"));
            }
            else if (qd.valor == "camp" || qd.valor == "campv")
            {
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "camp" || it.Observacao == "campv"));
            }
            else if (qd.valor == "news" || qd.valor == "newsv")
            {
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "news" || it.Observacao == "newsv"));
            }
            else if (qd.valor == "dt")
            {
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "dt"));
            }
            else if (qd.valor == "do")
            {
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "do"));
            }
            else if (qd.valor == "visita")
            {
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.IduSolucao == qd.valor2));
            }
            List<BraroRel.UtilModels.ChaveValorDado> listaRetorno = new List<BraroRel.UtilModels.ChaveValorDado>();
            // First pass: images without a folder, grouped by the date part of DataFoto, with a
            // null DataFoto counted as today. For example, photos at 09:00 and 18:00 on day D
            // share one group whose data1 is D at midnight, and a photo on D+1 opens a new group.
            foreach (var item in query.Where(it => it.NomePasta == null || it.NomePasta == ""))
            {
                DateTime dataRef = item.DataFoto ?? DateTime.Now.Date;
                // A linear search over the groups built so far; a group is found by its day alone.
                var objFinal = listaRetorno.FirstOrDefault(it => it.data1 == dataRef.Date);
                if (objFinal == null)
                {
                    // valor is the display label, whose day name and date separator come from the
                    // current culture. GetOSImgById and GetListaArquivos treat a key that parses
                    // as a date as a day filter and anything else as a NomePasta, which matches
                    // the two kinds of group built here.
                    var objFinal2 = new BraroRel.UtilModels.ChaveValorDado()
                    {
                        corFonte = item.IduOs,
                        chave = "",
                        data1 = dataRef.Date,
                        valor = dataRef.ToString("ddd dd - MM - yyyy"),
                        info1 = dataRef.Date.ToString("yyyy/MM/dd 00:00:00")
                    };
                    // The first image read for a group becomes its cover. A later image flagged
                    // Padrao replaces it, so with several Padrao images the last one read wins.
                    if (string.IsNullOrEmpty(objFinal2.img))
                    {
                        objFinal2.img = item.PathFisico;
                    }
                    // When the cover comes from a Padrao image, chave also takes that image's
                    // analyst name, if loaded; otherwise chave stays empty for day groups.
                    if (item.Padrao)
                    {
                        objFinal2.img = item.PathFisico;
                        if (item.IdAnalistaNavigation != null)
                        {
                            objFinal2.chave = item.IdAnalistaNavigation.Nome;
                        }
                    }
                    listaRetorno.Add(objFinal2);
                }
                else
                {
                    //SE O FLAG PADRÃO ESTIVER ATIVO ENTÃO ZERA IMAGEM DEFAULT REGREDIDA
                    if (item.Padrao)
                    {
                        objFinal.img = item.PathFisico;
                        if (item.IdAnalistaNavigation != null)
                        {
                            objFinal.chave = item.IdAnalistaNavigation.Nome;
                        }
                    }
                }
            }
            // Second pass: images with a NomePasta, one group per distinct name, with chave and
            // valor both set to the name. data1 is not set for these groups, and covers follow the
            // same first-image-then-Padrao rule as the day groups.
            foreach (var item in query.Where(it => it.NomePasta != null && it.NomePasta != ""))
            {
                var objFinal = listaRetorno.FirstOrDefault(it => it.chave == item.NomePasta);
                if (objFinal == null)
                {
                    var objFinal2 = new BraroRel.UtilModels.ChaveValorDado()
                    {
                        corFonte = item.IduOs,
                        chave = item.NomePasta,
                        valor = item.NomePasta
                    };
                    if (string.IsNullOrEmpty(objFinal2.img))
                    {
                        objFinal2.img = item.PathFisico;
                    }
                    if (item.Padrao)
                    {
                        objFinal2.img = item.PathFisico;
                    }
                    listaRetorno.Add(objFinal2);
                }
                else
                {
                    //SE O FLAG PADRÃO ESTIVER ATIVO ENTÃO ZERA IMAGEM DEFAULT REGRADIDA
                    if (item.Padrao)
                    {
                        objFinal.img = item.PathFisico;
                    }
                }
            }


            // Ordered by data1 descending, so day groups come newest first. The base query runs
            // twice in total, once for each pass.
            ResultadoListaDado result = new ResultadoListaDado()
            {
                listaItens = listaRetorno.OrderByDescending(it => it.data1)
            };

            return result;
        }
        /// <summary>
        /// For a video row with a positive TamanhoMinhatura, this replaces the movie.png
        /// placeholder with a png named after the stored file. For example, a PathFisico of
        /// clip.mp4 gives clip.png. A null or zero size leaves the placeholder in place.
        /// </summary>
        static void GetMinhaturaVideo(ImagensOs item, OSMhImgMob objImg)
        {
            if (item.TamanhoMinhatura != null)
            {
                if (item.TamanhoMinhatura.Value > 0)
                {
                    string nomeMinhatura = System.IO.Path.GetFileNameWithoutExtension(item.PathFisico);
                    objImg.pathFisico = nomeMinhatura + ".png";
                }
            }
        }
        /// <summary>
        /// Returns one page of an order's media, mapped for display. qd.valorInt finds the order,
        /// qd.valor2 picks the category (empty, 3d, camp, news or visita), and qd.valor can narrow
        /// the result to one day or one folder. qd.orderby, skip and take control order and paging,
        /// and totItens counts the filtered rows before paging.
        /// </summary>
        public ResultadoListaDado GetOSImgById(QueryDado qd)
        {
            // "<all>" is handled like an empty valor, meaning no day or folder filter. The change
            // is made on the caller's QueryDado itself.
            if (qd.valor == "<all>")
            {
                qd.valor = null;
            }

            int idOS = qd.valorInt;

            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);
            // When no order has this id, a new OrdemServico holding only qd.valor3 as its Idu is
            // used, so the queries still run by Idu. It is not added to the context.
            if (os == null)
            {
                os = new OrdemServico()
                {
                    Idu = qd.valor3
                };
            }

            IQueryable<ImagensOs> query = null;
            List<OSMhImgMob> listaRetorno = new List<OSMhImgMob>();
            int totImgs = 0;

            // An empty valor2 selects the order's general media: rows not tied to any visit, with
            // an Observacao that is empty, v or d. The analyst is included and mapped for these
            // rows only.
            if (string.IsNullOrEmpty(qd.valor2))
            {
                query = ObjectContext.ImagensOs.Include(it => it.IdAnalistaNavigation)
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel &&
                    (it.IduSolucao == null || it.IduSolucao == "") &&
                    (it.Observacao == "" || it.Observacao == null || it.Observacao == "v" || it.Observacao == "d"));

                if (!string.IsNullOrEmpty(qd.valor))
                {
                    //SE A PESQUISA FOR DATE
                    DateTime dt = DateTime.Now;
                    // A valor parsed as time T selects DataFoto from T through T plus one day
                    // minus one second. For a plain date D that is D 00:00:00 to D 23:59:59,
                    // limited to images without a NomePasta. A valor that does not parse is
                    // matched as a folder name.
                    if (DateTime.TryParse(qd.valor, out dt))
                    {
                        DateTime dtRefI = DateTime.Parse(qd.valor);
                        DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                        query = query.Where(it => it.DataFoto >= dtRefI && it.DataFoto <= dtRefF && (it.NomePasta == null || it.NomePasta == ""));
                    }
                    else
                    {
                        query = query.Where(it => it.NomePasta == qd.valor);
                    }
                }

                // Counted after the day or folder filter and before paging, so totImgs is the size
                // of the whole selection.
                totImgs = query.Count();

                // A client-supplied orderby string is applied through System.Linq.Dynamic.Core
                // only when ProdutosLib.OrdenacaoValida accepts it for ImagensOs; otherwise rows
                // are ordered by Observacao. Paging then skips skip pages of take rows.
                if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                {
                    query = query.OrderBy(it => it.Observacao).Skip(qd.skip * qd.take).Take(qd.take);
                }
                else
                {
                    query = query.OrderBy(qd.orderby).Skip(qd.skip * qd.take).Take(qd.take);
                }

                foreach (var item in query)
                {
                    // Mapping by code: v gets the movie.png placeholder (or its thumbnail) in
                    // pathFisico, with the real file in pathArq. d gets doc.png plus pathArq. An
                    // empty code is a picture whose own path goes in pathFisico, and pathArq stays
                    // unset.
                    if (item.Observacao == "v")
                    {
                        OSMhImgMob objImg1 = new OSMhImgMob()
                        {
                            iduOS = item.IduOs,
                            dataFoto = item.DataFoto,
                            pathFisico = "movie.png",
                            descricao = item.Descricao,
                            obs = item.Observacao,
                            pathArq = item.PathFisico,
                            invisivel = item.Invisivel,
                            padrao = item.Padrao,
                            idImg = item.IdImagensOs,
                            iduSolu = item.IduSolucao,
                            nomePasta = item.NomePasta
                        };
                        // Runs after the initializer, so the thumbnail name, when one exists,
                        // replaces movie.png.
                        GetMinhaturaVideo(item, objImg1);
                        if (item.IdAnalistaNavigation != null)
                        {
                            objImg1.idAnalista = item.IdAnalista.Value;
                            objImg1.analista = item.IdAnalistaNavigation.Nome;
                        }
                        listaRetorno.Add(objImg1);

                    }
                    else if (item.Observacao == "d")
                    {
                        OSMhImgMob objImg1 = new OSMhImgMob()
                        {
                            iduOS = item.IduOs,
                            dataFoto = item.DataFoto,
                            pathFisico = "doc.png",
                            descricao = item.Descricao,
                            obs = item.Observacao,
                            pathArq = item.PathFisico,
                            invisivel = item.Invisivel,
                            padrao = item.Padrao,
                            idImg = item.IdImagensOs,
                            iduSolu = item.IduSolucao,
                            nomePasta = item.NomePasta
                        };
                        if (item.IdAnalistaNavigation != null)
                        {
                            objImg1.idAnalista = item.IdAnalista.Value;
                            objImg1.analista = item.IdAnalistaNavigation.Nome;
                        }
                        listaRetorno.Add(objImg1);
                    }
                    else if (string.IsNullOrEmpty(item.Observacao))
                    {
                        OSMhImgMob objImg = new OSMhImgMob()
                        {
                            iduOS = item.IduOs,
                            dataFoto = item.DataFoto,
                            pathFisico = item.PathFisico,
                            descricao = item.Descricao,
                            obs = item.Observacao,
                            invisivel = item.Invisivel,
                            padrao = item.Padrao,
                            idImg = item.IdImagensOs,
                            iduSolu = item.IduSolucao,
                            nomePasta = item.NomePasta
                        };
                        if (item.IdAnalistaNavigation != null)
                        {
                            objImg.idAnalista = item.IdAnalista.Value;
                            objImg.analista = item.IdAnalistaNavigation.Nome;
                        }
                        listaRetorno.Add(objImg);
                    }


                }
            }
            else
            {
                // The 3d family maps 3dv like v, 3dd like d, and 3d like a plain picture. This
                // branch neither loads nor maps the analyst.
                if (qd.valor2 == "3d")
                {
                    query = ObjectContext.ImagensOs
                        .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel &&
                        (it.Observacao == "3d" || it.Observacao == "3dv" || it.Observacao == "3dd"));
                    if (!string.IsNullOrEmpty(qd.valor))
                    {
                        //SE A PESQUISA FOR DATE
                        DateTime dt = DateTime.Now;
                        if (DateTime.TryParse(qd.valor, out dt))
                        {
                            DateTime dtRefI = DateTime.Parse(qd.valor);
                            DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                            query = query.Where(it => it.DataFoto >= dtRefI && it.DataFoto <= dtRefF && (it.NomePasta == null || it.NomePasta == ""));
                        }
                        else
                        {
                            query = query.Where(it => it.NomePasta == qd.valor);
                        }
                    }
                    totImgs = query.Count();

                    if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                    {
                        query = query.OrderBy(it => it.Observacao).Skip(qd.skip * qd.take).Take(qd.take);
                    }
                    else
                    {
                        query = query.OrderBy(qd.orderby).Skip(qd.skip * qd.take).Take(qd.take);
                    }

                    foreach (var item in query)
                    {
                        if (item.Observacao == "3dv")
                        {
                            OSMhImgMob objImg1 = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = "movie.png",
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                pathArq = item.PathFisico,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            GetMinhaturaVideo(item, objImg1);
                            listaRetorno.Add(objImg1);

                        }
                        else if (item.Observacao == "3dd")
                        {
                            OSMhImgMob objImg1 = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = "doc.png",
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                pathArq = item.PathFisico,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            listaRetorno.Add(objImg1);
                        }
                        else if (item.Observacao == "3d")
                        {
                            OSMhImgMob objImg = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = item.PathFisico,
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            listaRetorno.Add(objImg);
                        }
                    }
                }
                else if (qd.valor2 == "camp")
                {
                    // The camp family maps campv like a video and camp like a plain picture. The
                    // query also admits a null Observacao.
                    query = ObjectContext.ImagensOs
                        .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "camp" || it.Observacao == null || it.Observacao == "campv"));
                    if (!string.IsNullOrEmpty(qd.valor))
                    {
                        //SE A PESQUISA FOR DATE
                        DateTime dt = DateTime.Now;
                        if (DateTime.TryParse(qd.valor, out dt))
                        {
                            DateTime dtRefI = DateTime.Parse(qd.valor);
                            DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                            query = query.Where(it => it.DataFoto >= dtRefI && it.DataFoto <= dtRefF && (it.NomePasta == null || it.NomePasta == ""));
                        }
                        else
                        {
                            query = query.Where(it => it.NomePasta == qd.valor);
                        }
                    }
                    totImgs = query.Count();

                    if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                    {
                        query = query.OrderBy(it => it.Observacao).Skip(qd.skip * qd.take).Take(qd.take);
                    }
                    else
                    {
                        query = query.OrderBy(qd.orderby).Skip(qd.skip * qd.take).Take(qd.take);
                    }

                    foreach (var item in query)
                    {
                        if (item.Observacao == "campv")
                        {
                            OSMhImgMob objImg1 = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = "movie.png",
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                pathArq = item.PathFisico,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            GetMinhaturaVideo(item, objImg1);
                            listaRetorno.Add(objImg1);

                        }
                        else if (item.Observacao == "camp")
                        {
                            OSMhImgMob objImg = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = item.PathFisico,
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            listaRetorno.Add(objImg);
                        }
                    }
                }
                else if (qd.valor2 == "news")
                {
                    // The news family follows the camp rules: newsv maps like a video and news
                    // like a plain picture.
                    query = ObjectContext.ImagensOs
                        .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "news" || it.Observacao == null || it.Observacao == "newsv"));
                    if (!string.IsNullOrEmpty(qd.valor))
                    {
                        //SE A PESQUISA FOR DATE
                        DateTime dt = DateTime.Now;
                        if (DateTime.TryParse(qd.valor, out dt))
                        {
                            DateTime dtRefI = DateTime.Parse(qd.valor);
                            DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                            query = query.Where(it => it.DataFoto >= dtRefI && it.DataFoto <= dtRefF && (it.NomePasta == null || it.NomePasta == ""));
                        }
                        else
                        {
                            query = query.Where(it => it.NomePasta == qd.valor);
                        }
                    }
                    totImgs = query.Count();

                    if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                    {
                        query = query.OrderBy(it => it.Observacao).Skip(qd.skip * qd.take).Take(qd.take);
                    }
                    else
                    {
                        query = query.OrderBy(qd.orderby).Skip(qd.skip * qd.take).Take(qd.take);
                    }

                    foreach (var item in query)
                    {
                        if (item.Observacao == "newsv")
                        {
                            OSMhImgMob objImg1 = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = "movie.png",
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                pathArq = item.PathFisico,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            GetMinhaturaVideo(item, objImg1);
                            listaRetorno.Add(objImg1);

                        }
                        else if (item.Observacao == "news")
                        {
                            OSMhImgMob objImg = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = item.PathFisico,
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            listaRetorno.Add(objImg);
                        }
                    }
                }
                else if (qd.valor2 == "visita")
                {
                    // "visita" takes the visit Idu from qd.valor3, not from valor2, then applies
                    // the same filter, order and v/d/empty mapping as the general branch, without
                    // the analyst.
                    query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.IduSolucao == qd.valor3));
                    if (!string.IsNullOrEmpty(qd.valor))
                    {
                        //SE A PESQUISA FOR DATE
                        DateTime dt = DateTime.Now;
                        if (DateTime.TryParse(qd.valor, out dt))
                        {
                            DateTime dtRefI = DateTime.Parse(qd.valor);
                            DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                            query = query.Where(it => it.DataFoto >= dtRefI && it.DataFoto <= dtRefF && (it.NomePasta == null || it.NomePasta == ""));
                        }
                        else
                        {
                            query = query.Where(it => it.NomePasta == qd.valor);
                        }
                    }
                    totImgs = query.Count();

                    if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                    {
                        query = query.OrderBy(it => it.Observacao).Skip(qd.skip * qd.take).Take(qd.take);
                    }
                    else
                    {
                        query = query.OrderBy(qd.orderby).Skip(qd.skip * qd.take).Take(qd.take);
                    }

                    foreach (var item in query)
                    {
                        if (item.Observacao == "v")
                        {
                            OSMhImgMob objImg1 = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = "movie.png",
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                pathArq = item.PathFisico,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            GetMinhaturaVideo(item, objImg1);
                            listaRetorno.Add(objImg1);
                        }
                        else if (item.Observacao == "d")
                        {
                            OSMhImgMob objImg1 = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = "doc.png",
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                pathArq = item.PathFisico,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            listaRetorno.Add(objImg1);
                        }
                        else if (string.IsNullOrEmpty(item.Observacao))
                        {
                            OSMhImgMob objImg = new OSMhImgMob()
                            {
                                iduOS = item.IduOs,
                                dataFoto = item.DataFoto,
                                pathFisico = item.PathFisico,
                                descricao = item.Descricao,
                                obs = item.Observacao,
                                invisivel = item.Invisivel,
                                padrao = item.Padrao,
                                idImg = item.IdImagensOs,
                                iduSolu = item.IduSolucao,
                                nomePasta = item.NomePasta
                            };
                            listaRetorno.Add(objImg);
                        }
                    }
                }
            }

            ResultadoListaDado result = new ResultadoListaDado()
            {
                totItens = totImgs,
                listaItens = listaRetorno
            };

            return result;
        }

        /// <summary>
        /// A documents-only variant. qd.valor2 "dt" or "do" picks the code, and every row comes
        /// back with the doc.png placeholder and its file in pathArq. The "&lt;all&gt;" handling,
        /// the fallback order, the day or folder filter, the ordering and the paging follow
        /// GetOSImgById.
        /// </summary>
        public ResultadoListaDado GetOSDocById(QueryDado qd)
        {
            if (qd.valor == "<all>")
            {
                qd.valor = null;
            }

            int idOS = qd.valorInt;

            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);
            if (os == null)
            {
                os = new OrdemServico()
                {
                    Idu = qd.valor3
                };
            }

            IQueryable<ImagensOs> query = null;
            List<OSMhImgMob> listaRetorno = new List<OSMhImgMob>();

            int totItens = 0;

            if (qd.valor2 == "dt")
            {
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "dt"));

            }
            else if (qd.valor2 == "do")
            {
                query = ObjectContext.ImagensOs
                    .Where(it => it.IduOs == os.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "do"));

            }
            if (!string.IsNullOrEmpty(qd.valor))
            {
                //SE A PESQUISA FOR DATE
                DateTime dt = DateTime.Now;
                if (DateTime.TryParse(qd.valor, out dt))
                {
                    DateTime dtRefI = DateTime.Parse(qd.valor);
                    DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                    query = query.Where(it => it.DataFoto >= dtRefI && it.DataFoto <= dtRefF && (it.NomePasta == null || it.NomePasta == ""));
                }
                else
                {
                    query = query.Where(it => it.NomePasta == qd.valor);
                }
            }
            // Counted before paging, as in GetOSImgById, so totItens is the whole selection.
            totItens = query.Count();

            if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
            {
                query = query.OrderBy(it => it.Observacao).Skip(qd.skip * qd.take).Take(qd.take);
            }
            else
            {
                query = query.OrderBy(qd.orderby).Skip(qd.skip * qd.take).Take(qd.take);
            }

            foreach (var item in query)
            {
                OSMhImgMob objImg = new OSMhImgMob()
                {
                    iduOS = item.IduOs,
                    dataFoto = item.DataFoto,
                    pathFisico = "doc.png",
                    pathArq = item.PathFisico,
                    descricao = item.Descricao,
                    obs = item.Observacao,
                    invisivel = item.Invisivel,
                    padrao = item.Padrao,
                    idImg = item.IdImagensOs,
                    iduSolu = item.IduSolucao,
                    nomePasta = item.NomePasta
                };
                listaRetorno.Add(objImg);
            }

            ResultadoListaDado result = new ResultadoListaDado()
            {
                totItens = totItens,
                listaItens = listaRetorno
            };

            return result;
        }
        /// <summary>
        /// Narrows an image query by the category in qd.valor4. Empty selects the general codes
        /// (empty, v, d); camp and news also admit a null Observacao; an unrecognised value returns
        /// the query unchanged. It only composes the query, and nothing executes here.
        /// </summary>
        public IQueryable<ImagensOs> GetFiltroForma(QueryDado qd, IQueryable<ImagensOs> query)
        {
            if (string.IsNullOrEmpty(qd.valor4))
            {
                query = query.Where(it =>
                    (it.Observacao == "" || it.Observacao == null || it.Observacao == "v" || it.Observacao == "d"));
            }
            else
            {
                if (qd.valor4 == "3d")
                {
                    query = query.Where(it => it.Observacao == "3d" || it.Observacao == "3dv" || it.Observacao == "3dd");
                }
                else if (qd.valor4 == "camp")
                {
                    query = query.Where(it => it.Observacao == "camp" || it.Observacao == null || it.Observacao == "campv");
                }
                else if (qd.valor4 == "news")
                {
                    query = query.Where(it => it.Observacao == "news" || it.Observacao == null || it.Observacao == "newsv");
                }
                else if (qd.valor4 == "do")
                {
                    query = query.Where(it => it.Observacao == "do");
                }
                else if (qd.valor4 == "dt")
                {
                    query = query.Where(it => it.Observacao == "dt");
                }
            }

            return query;
        }
        /// <summary>
        /// Turns a selection into path/type pairs for download or e-mail. qd.valor holds the
        /// selection, qd.valorInt the order, qd.valor2 a visit Idu, and qd.valor3 the mode. As a
        /// side effect, qd.valor is overwritten with the Observacao of the last row read, which
        /// GetEnviarEmail later passes to EmailUtil.
        /// </summary>
        public List<ArqInfoDado> GetListaArquivos(QueryDado qd)
        {

            // ids is captured before any loop runs, because qd.valor is overwritten inside them.
            string ids = qd.valor;
            int idOS = qd.valorInt;
            string iduSolu = qd.valor2;

            // Declared outside the loops, so a folder with no rows keeps the value left by the
            // previous folder, and a selection with no rows at all leaves it empty.
            string observacao = "";
            List<ArqInfoDado> listaRetorno = new List<ArqInfoDado>();

            // "pasta" mode: ids is a list of group keys such as those built by
            // GetGruposOSNomePastaById. Each key that parses as a date selects that day, anything
            // else selects a NomePasta, and GetFiltroForma then narrows the rows by qd.valor4.
            if (qd.valor3 == "pasta")
            {
                foreach (var pasta in Util.ExtraiValoresString(ids))
                {
                    var dataPesquisa = DateTime.Now;
                    if (!DateTime.TryParse(pasta, out dataPesquisa))
                    {
                        // An empty iduSolu and "0" both mean images not attached to any visit; any
                        // other value selects that visit's images.
                        if (!string.IsNullOrEmpty(iduSolu) && iduSolu != "0")
                        {
                            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);

                            var query = ObjectContext.ImagensOs
                                .Where(it => it.IduOs == os.Idu && it.IduSolucao == iduSolu && it.NomePasta == pasta && !it.Lixo && !it.Invisivel);
                            query = GetFiltroForma(qd, query);
                            foreach (var item in query)
                            {
                                observacao = item.Observacao;
                                listaRetorno.Add(new ArqInfoDado()
                                {
                                    path = item.PathFisico,
                                    tipo = item.Observacao
                                });
                            }
                            qd.valor = observacao;

                        }
                        else
                        {
                            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);
                            var query = ObjectContext.ImagensOs
                                .Where(it => it.IduOs == os.Idu && (it.IduSolucao == null || it.IduSolucao == "") && it.NomePasta == pasta && !it.Lixo && !it.Invisivel);
                            query = GetFiltroForma(qd, query);

                            foreach (var item in query)
                            {
                                observacao = item.Observacao;
                                listaRetorno.Add(new ArqInfoDado()
                                {
                                    path = item.PathFisico,
                                    tipo = item.Observacao
                                });
                            }
                            qd.valor = observacao;
                        }
                    }
                    else
                    {
                        // The day window runs from midnight of the parsed date to 23:59:59 the
                        // same day. Unlike GetOSImgById, images that sit in a folder are not
                        // excluded here.
                        var dI = dataPesquisa.Date;
                        var dF = dataPesquisa.Date.AddDays(1).AddSeconds(-1);
                        if (!string.IsNullOrEmpty(iduSolu) && iduSolu != "0")
                        {
                            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);

                            var query = ObjectContext.ImagensOs
                                .Where(it => it.IduOs == os.Idu && it.IduSolucao == iduSolu && it.DataFoto >= dI && it.DataFoto <= dF && !it.Lixo && !it.Invisivel);
                            query = GetFiltroForma(qd, query);

                            foreach (var item in query)
                            {
                                observacao = item.Observacao;
                                listaRetorno.Add(new ArqInfoDado()
                                {
                                    path = item.PathFisico,
                                    tipo = item.Observacao
                                });
                            }
                            qd.valor = observacao;
                        }
                        else
                        {
                            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);
                            var query = ObjectContext.ImagensOs
                                .Where(it => it.IduOs == os.Idu && (it.IduSolucao == null || it.IduSolucao == "") && it.DataFoto >= dI && it.DataFoto <= dF && !it.Lixo && !it.Invisivel);
                            query = GetFiltroForma(qd, query);

                            foreach (var item in query)
                            {
                                observacao = item.Observacao;
                                listaRetorno.Add(new ArqInfoDado()
                                {
                                    path = item.PathFisico,
                                    tipo = item.Observacao
                                });
                            }
                            qd.valor = observacao;
                        }
                    }

                }

            }
            else
            {
                // Category mode: when ids is one of these codes, it returns the order's non-Lixo
                // rows whose Observacao equals it exactly, using the same visit rule. For example,
                // "3d" matches only 3d, not 3dv or 3dd. Invisivel is not checked in this mode.
                if (ids == "do" || ids == "dt" || ids == "" || ids == "3d" || ids == "camp" || ids == "news")
                {
                    List<int> lista = Util.ExtraiValoresInt(ids);
                    var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);

                    if (!string.IsNullOrEmpty(iduSolu) && iduSolu != "0")
                    {
                        var query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu && it.Observacao == ids && it.IduSolucao == iduSolu && !it.Lixo);
                        foreach (var item in query)
                        {
                            observacao = item.Observacao;
                            listaRetorno.Add(new ArqInfoDado()
                            {
                                path = item.PathFisico,
                                tipo = item.Observacao
                            });
                        }
                    }
                    else
                    {
                        var query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu && it.Observacao == ids && (it.IduSolucao == null || it.IduSolucao == "") && !it.Lixo);
                        foreach (var item in query)
                        {
                            observacao = item.Observacao;
                            listaRetorno.Add(new ArqInfoDado()
                            {
                                path = item.PathFisico,
                                tipo = item.Observacao
                            });
                        }
                    }

                }
                else
                {

                    // Any other ids is read as a list of IdImagensOs values, and rows are matched
                    // by id and Lixo alone, whatever order they belong to.
                    List<int> lista = Util.ExtraiValoresInt(ids);
                    var query = ObjectContext.ImagensOs.Where(it => lista.Contains(it.IdImagensOs) && !it.Lixo);
                    foreach (var item in query)
                    {
                        observacao = item.Observacao;
                        listaRetorno.Add(new ArqInfoDado()
                        {
                            path = item.PathFisico,
                            tipo = item.Observacao
                        });
                    }

                }

                // In this mode qd.valor is written once, after all rows are read, while the pasta
                // mode writes it after each folder.
                qd.valor = observacao;
            }
            return listaRetorno;
        }
        /// <summary>
        /// Produces download bytes for the selection of GetListaArquivos: a single file comes back
        /// raw, and zero or several files come back as a zip. path is the storage root and must end
        /// with a separator, because file locations are built by plain concatenation as
        /// {path}os/{Idu}/doc/{file}, video/{file} or img/{file}.
        /// </summary>
        public byte[] GetArquivos(QueryDado qd, string path)
        {
            List<ArqInfoDado> listaRetorno = null;

            listaRetorno = GetListaArquivos(qd);
            string pathA = "";
            // The folder name is the order's Idu. The order is looked up by qd.valorInt first,
            // then by an Idu equal to qd.valor3, then through a MensagemHome with that Idu, whose
            // Idu is wrapped in a new OrdemServico.
            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == qd.valorInt);
            if (os == null)
            {
                os = ObjectContext.OrdemServico.FirstOrDefault(it => it.Idu == qd.valor3);
            }
            if (os == null)
            {
                var mensagem = ObjectContext.MensagemHome.FirstOrDefault(it => it.Idu == qd.valor3);
                if (mensagem != null)
                {
                    os = new OrdemServico();
                    os.Idu = mensagem.Idu;
                }
            }

            pathA = os.Idu;

            // With copiaLocal set, the order's root, doc and img folders are created if they are
            // absent before any file is read.
            if (JalneVik.Config.ObjMem.copiaLocal)
            {
                if (!Directory.Exists(path + "os/" + pathA + "/"))
                {
                    Directory.CreateDirectory(path + "os/" + pathA + "/");
                }
                if (!Directory.Exists(path + "os/" + pathA + "/doc/"))
                {
                    Directory.CreateDirectory(path + "os/" + pathA + "/doc/");
                }
                if (!Directory.Exists(path + "os/" + pathA + "/img/"))
                {
                    Directory.CreateDirectory(path + "os/" + pathA + "/img/");
                }
            }
            // The archive is opened with leaveOpen true and disposed before ToArray below.
            // Disposing writes the zip's central directory, and leaving the stream open keeps it
            // readable afterwards.
            using (var compressedFileStream = new MemoryStream())
            {
                //Create an archive and store the stream in memory.

                using (var zipArchive = new ZipArchive(compressedFileStream, ZipArchiveMode.Create, true))
                {
                    foreach (var item in listaRetorno)
                    {
                        // Folder by code: do, dt, 3dd and d go to doc/; v, 3dv, campv and newsv go
                        // to video/; any other code goes to img/.
                        string pathLocal = "";
                        //DEFINE O TIPO DO ARQUIVO
                        if (item.tipo == "do" || item.tipo == "dt" || item.tipo == "3dd" || item.tipo == "d")
                        {
                            pathLocal = path + "os/" + pathA + "/doc/";
                        }
                        else if (item.tipo == "v" || item.tipo == "3dv" || item.tipo == "campv" || item.tipo == "newsv")
                        {
                            pathLocal = path + "os/" + pathA + "/video/";
                        }
                        else
                        {
                            pathLocal = path + "os/" + pathA + "/img/";
                        }
                        // The count picks the format. With one file, the loop returns raw bytes on
                        // its first pass, sets qd.valorInt to 1 and sends no notification. With
                        // two or more, each file becomes a zip entry named by its stored file
                        // name.
                        if (listaRetorno.Count > 1)
                        {
                            //Create a zip entry for each attachment
                            var zipEntry = zipArchive.CreateEntry(item.path, CompressionLevel.Fastest);

                            //Get the stream of the attachment

                            byte[] binary = null;

                            // Files are read from the bucket through BucketS3Util when usarBucket
                            // is set, and otherwise from disk at the same composed path.
                            if (JalneVik.Config.ObjMem.usarBucket)
                            {
                                binary = BucketS3Util.DownloadFile(pathLocal + item.path);
                            }
                            else
                            {
                                binary = File.ReadAllBytes(pathLocal + item.path);

                            }

                            using (var originalFileStream = zipEntry.Open())
                            {

                                originalFileStream.Write(binary, 0, binary.Length);
                            }
                        }
                        else
                        {
                            byte[] binary = null;

                            if (JalneVik.Config.ObjMem.usarBucket)
                            {
                                binary = BucketS3Util.DownloadFile(pathLocal + listaRetorno[0].path);
                            }
                            else
                            {
                                binary = File.ReadAllBytes(pathLocal + listaRetorno[0].path);

                            }

                            qd.valorInt = listaRetorno.Count;

                            return binary;

                        }
                    }
                }

                // Reached with zero files or with several; zero files give an empty zip.
                // qd.valorInt reports the file count back to the caller.
                qd.valorInt = listaRetorno.Count;

                // When the order has an addressee, that person is notified of the download by name
                // through NotificacoesLibMob, using this instance's token.
                if (os.IdDestinatario != null)
                {
                    var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == os.IdDestinatario);
                    NotificacoesLibMob nLib = new NotificacoesLibMob(token);
                    QueryDado qdLocal = new QueryDado()
                    {
                        valor = pessoa.Nome
                    };
                    nLib.EnviarNotificacaoDownload(qdLocal);

                }
                return compressedFileStream.ToArray();
            }
        }

        /// <summary>
        /// E-mails the selected files as a zip to the order's addressee and then notifies them.
        /// Errors come back as a ResultadoObjDado with erros set, and success as one without it.
        /// Unlike GetArquivos, even a single file is zipped.
        /// </summary>
        public ResultadoObjDado GetEnviarEmail(QueryDado qd, string path)
        {
            List<ArqInfoDado> listaRetorno = null;

            // Only the selection step is guarded. Any exception there becomes one generic message,
            // while later failures propagate to the caller.
            try
            {
                listaRetorno = GetListaArquivos(qd);
            }
            catch (Exception)
            {
                return new ResultadoObjDado() { erros = "Dificuldade ao gerar email" };
            }
            string pathA = "";

            // Looks the order up by qd.valorInt, then by an Idu equal to qd.valor3; this method
            // has no MensagemHome fallback.
            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == qd.valorInt);
            if (os == null)
            {
                os = ObjectContext.OrdemServico.FirstOrDefault(it => it.Idu == qd.valor3);
            }

            pathA = os.Idu;

            // The addressee must exist and have an e-mail address. Each failure returns its own
            // message before any directory is created or file is read.
            var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == os.IdDestinatario);
            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Pessoa não localizada" };
            }
            if (string.IsNullOrEmpty(pessoa.Email))
            {
                {
                    return new ResultadoObjDado() { erros = "Email não cadastrado" };
                }
            }

            if (JalneVik.Config.ObjMem.copiaLocal)
            {
                if (!Directory.Exists(path + "os/" + pathA + "/"))
                {
                    Directory.CreateDirectory(path + "os/" + pathA + "/");
                }
                if (!Directory.Exists(path + "os/" + pathA + "/doc/"))
                {
                    Directory.CreateDirectory(path + "os/" + pathA + "/doc/");
                }
                if (!Directory.Exists(path + "os/" + pathA + "/img/"))
                {
                    Directory.CreateDirectory(path + "os/" + pathA + "/img/");
                }
            }
            using (var compressedFileStream = new MemoryStream())
            {
                byte[] binaryFinal;

                // Same leaveOpen and dispose-before-ToArray sequence as in GetArquivos, so the
                // bytes sent form a complete zip.
                using (var zipArchive = new ZipArchive(compressedFileStream, ZipArchiveMode.Create, true))
                {
                    foreach (var item in listaRetorno)
                    {
                        // Same folder-by-code rule as GetArquivos: doc/, video/ or img/ under
                        // {path}os/{Idu}/.
                        string pathLocal = "";
                        //DEFINE O TIPO DO ARQUIVO
                        if (item.tipo == "do" || item.tipo == "dt" || item.tipo == "3dd" || item.tipo == "d")
                        {
                            pathLocal = path + "os/" + pathA + "/doc/";
                        }
                        else if (item.tipo == "v" || item.tipo == "3dv" || item.tipo == "campv" || item.tipo == "newsv")
                        {
                            pathLocal = path + "os/" + pathA + "/video/";
                        }
                        else
                        {
                            pathLocal = path + "os/" + pathA + "/img/";
                        }

                        //Create a zip entry for each attachment
                        var zipEntry = zipArchive.CreateEntry(item.path, CompressionLevel.Fastest);

                        //Get the stream of the attachment

                        byte[] binary = null;

                        if (JalneVik.Config.ObjMem.usarBucket)
                        {
                            binary = BucketS3Util.DownloadFile(pathLocal + item.path);
                        }
                        else
                        {
                            binary = File.ReadAllBytes(pathLocal + item.path);

                        }

                        using (var originalFileStream = zipEntry.Open())
                        {

                            originalFileStream.Write(binary, 0, binary.Length);
                        }
                    }
                }

                // Set before sending, so the caller sees how many files went into the attachment.
                qd.valorInt = listaRetorno.Count;

                binaryFinal = compressedFileStream.ToArray();
                // qd.valor here is the Observacao written back by GetListaArquivos, not the
                // caller's original selection.
                EmailUtil.EnviaArquivos(pessoa.Email, binaryFinal, 1, qd.valor, ObjectContext);
            }

            // The notification goes out only after EmailUtil.EnviaArquivos has returned without
            // throwing.
            NotificacoesLibMob nLib = new NotificacoesLibMob(token);
            QueryDado qdLocal = new QueryDado()
            {
                valor = pessoa.Nome
            };
            nLib.EnviarNotificacaoDownload(qdLocal);

            return new ResultadoObjDado();
        }
    }
}
