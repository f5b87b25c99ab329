/*
 * Reads home-screen messages (MensagemHome rows) and their attached files (ImagensOs rows) from a
 * database context chosen by the caller's token, and shapes them into OSMhImgMob items for mobile
 * clients. Each method takes a QueryDado and queries the one ObjectContext built in the
 * constructor. The list methods build their whole result in memory and then cut a page of take
 * items after skipping skip times take. Four methods resolve a message's file the same way: find
 * an ImagensOs row whose IduOs equals the message's Idu, then use the fixed icon movie.png when
 * its Observacao is "campv", otherwise expose its PathFisico as pathArq. GetContato stands apart
 * and pages the Suporte table as key/value pairs.
 */
using DraleRio.MobModels.OSMh;
using BrameTia.NordeVik;
using BrameTia;
using System;
using System.Collections.Generic;
using System.Linq;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using BraroRel.UtilModels;
using JalneVik.Helpers;

namespace JalneVik.Mobile.OSMh
{
    public class MsgHomeMhLibMob
    {
        string token;
        /// <summary>
        /// The context is created once per instance from the token and shared by every method, so
        /// all queries of one instance run against the same token's database.
        /// </summary>
        DadosEntities ObjectContext;
        public MsgHomeMhLibMob(string token)
        {
            this.token = token;
            this.ObjectContext = ContextoUtil.GetMHContext(token);
        }

        public ResultadoListaDado GetGruposMsgHome(QueryDado qd)
        {
            var idAnalista = qd.valorInt;

            // Collects the distinct Grupo2 values of visible messages (neither Lixo nor Invisivel)
            // whose Mensagem equals valor3. Each value yields at most one item.
            var db = ObjectContext.MensagemHome.Where(it => it.Mensagem == qd.valor3 && !it.Lixo && !it.Invisivel).Select(it => it.Grupo2).Distinct();

            var fotos = new List<OSMhImgMob>();

            foreach (var item in db.ToList())
            {
                // Within a group, a visible message with Padrao set is preferred. This lookup
                // filters only on Grupo2 and the flags, not on valor3, so the chosen row may carry
                // any Mensagem.
                var img = ObjectContext.MensagemHome.Where(it => it.Grupo2 == item).Where(it => it.Padrao && !it.Lixo && !it.Invisivel).FirstOrDefault();
                OSMhImgMob foto = null;
                if (img != null)
                {
                    foto = new OSMhImgMob()
                    {
                        idImg = img.IdMensagemHome,
                        iduOS = img.Grupo1,
                        iduSolu = img.Idu,
                        descricao = item
                    };
                    // The file is the first ImagensOs row whose IduOs matches the message's Idu.
                    // Its Lixo and Invisivel flags are not checked here.
                    var arquivo = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduOs == img.Idu);
                    if (arquivo != null)
                    {
                        // A "campv" file gets the movie.png icon in pathFisico and leaves pathArq
                        // unset. Any other file sets only pathArq.
                        if (arquivo.Observacao == "campv")
                        {
                            foto.pathFisico = "movie.png";
                        }
                        else
                        {
                            foto.pathArq = arquivo.PathFisico;
                        }
                    }

                }
                else
                {
                    // With no Padrao message in the group, the first visible message of the group
                    // is used instead.
                    img = ObjectContext.MensagemHome.Where(it => it.Grupo2 == item).Where(it => !it.Lixo && !it.Invisivel).FirstOrDefault();
                    if (img != null)
                    {
                        foto = new OSMhImgMob()
                        {
                            idImg = img.IdMensagemHome,
                            iduOS = img.Grupo1,
                            iduSolu = img.Idu,
                            descricao = item
                        };
                        var arquivo = ObjectContext.ImagensOs.FirstOrDefault(it => it.IduOs == img.Idu);
                        if (arquivo != null)
                        {
                            if (arquivo.Observacao == "campv")
                            {
                                foto.pathFisico = "movie.png";
                            }
                            else
                            {
                                foto.pathArq = arquivo.PathFisico;
                            }

                        }
                    }

                }
                if (foto != null)
                    fotos.Add(foto);
            }

            // Paging runs on the in-memory list after every group has been built, so each call
            // still queries every group. The page number is skip times take, e.g. skip 2 and take
            // 10 returns items 20 to 29. Items are sorted by descricao before the page is cut.
            fotos = fotos.OrderByDescending(it => it.descricao)
                            .Skip(qd.skip * qd.take)
                            .Take(qd.take).ToList();
            return new ResultadoListaDado()
            {
                listaItens = fotos
            };

        }

        /// <summary>
        /// Uses qd.valor as an Idu to find one message. Its Grupo1 then selects the sibling
        /// messages that are listed, one item per message rather than one per group.
        /// </summary>
        public ResultadoListaDado GetGruposMsgHome2(QueryDado qd)
        {

            // If no message has this Idu, msgHome is null and an empty list is returned.
            var msgHome = ObjectContext.MensagemHome.Where(it => it.Idu == qd.valor).FirstOrDefault();
            if (msgHome == null)
                return new ResultadoListaDado() { listaItens = new List<OSMhImgMob>() };
            // Siblings must share the anchor's Grupo1, match valor3 and be visible. The anchor
            // itself is included when it meets these conditions.
            var db = ObjectContext.MensagemHome.Where(it => it.Mensagem == qd.valor3
             && it.Grupo1 == msgHome.Grupo1 && !it.Lixo && !it.Invisivel);

            var fotos = new List<OSMhImgMob>();

            foreach (var item in db.ToList())
            {
                OSMhImgMob foto = null;
                if (item != null)
                {
                    foto = new OSMhImgMob()
                    {
                        idImg = item.IdMensagemHome,
                        iduOS = item.Grupo1,
                        iduSolu = item.Idu,
                        descricao = item.Pessoa,
                        obs = "2"
                    };
                    // item.Padrao belongs to the message, not the file. When the message is not
                    // flagged Padrao, this lookup returns null and the fallback below takes the
                    // first visible file for the Idu.
                    var arquivo = ObjectContext.ImagensOs.Where(it => it.IduOs == item.Idu && item.Padrao && !it.Lixo && !it.Invisivel).FirstOrDefault();
                    if (arquivo != null)
                    {
                        if (arquivo.Observacao == "campv")
                        {
                            foto.pathFisico = "movie.png";
                        }
                        else
                        {
                            foto.pathArq = arquivo.PathFisico;
                        }
                    }
                    else
                    {
                        arquivo = ObjectContext.ImagensOs.Where(it => it.IduOs == item.Idu && !it.Lixo && !it.Invisivel).FirstOrDefault();
                        if (arquivo != null)
                        {
                            if (arquivo.Observacao == "campv")
                            {
                                foto.pathFisico = "movie.png";
                            }
                            else
                            {
                                foto.pathArq = arquivo.PathFisico;
                            }
                        }
                    }
                }

                // Items without any file are still added, with both path fields left null.
                fotos.Add(foto);
            }

            fotos = fotos.OrderByDescending(it => it.descricao)
                            .Skip(qd.skip * qd.take)
                            .Take(qd.take).ToList();
            return new ResultadoListaDado()
            {
                listaItens = fotos
            };

        }

        public ResultadoListaDado GetGruposMsgHome3(QueryDado qd)
        {
            // Lists every visible message matching valor3, one item each, limited to those whose
            // date window covers the whole of today.
            var db = ObjectContext.MensagemHome.Where(it => it.Mensagem == qd.valor3 && !it.Lixo && !it.Invisivel);

            var dataI = DateTime.Now.Date;
            // Example: on the 10th, dataI is the 10th at 00:00:00 and dataF is the 10th at
            // 23:59:59.
            var dataF = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // A message is kept in three cases. Its window starts by midnight and ends no earlier
            // than 23:59:59 today, it has neither date, or it starts by midnight with no end date.
            // A message starting at 08:00 today is excluded until tomorrow, and so is one with an
            // end date but no start date.
            var lista = db.Where(it => it.DataInicio <= dataI && it.DataFim >= dataF
                       || it.DataFim == null && it.DataInicio == null
                       || it.DataInicio <= dataI && it.DataFim == null).OrderByDescending(it => it.DataInicio);

            var fotos = new List<OSMhImgMob>();

            foreach (var item in lista.ToList())
            {
                OSMhImgMob foto = null;
                if (item != null)
                {
                    // obs is "3" here, against "2" in GetGruposMsgHome2 and the single-item
                    // lookups. idAnalista is the constant 1, and info carries Grupo3.
                    foto = new OSMhImgMob()
                    {
                        idImg = item.IdMensagemHome,
                        iduOS = item.Grupo1,
                        iduSolu = item.Idu,
                        descricao = item.Pessoa,
                        analista = item.NomeUsuarios,
                        obs = "3",
                        idAnalista = 1,
                        info = item.Grupo3
                    };
                    var arquivo = ObjectContext.ImagensOs.Where(it => it.IduOs == item.Idu && item.Padrao && !it.Lixo && !it.Invisivel).FirstOrDefault();
                    if (arquivo != null)
                    {
                        if (arquivo.Observacao == "campv")
                        {
                            foto.pathFisico = "movie.png";
                        }
                        else
                        {
                            foto.pathArq = arquivo.PathFisico;
                        }
                    }
                    else
                    {
                        arquivo = ObjectContext.ImagensOs.Where(it => it.IduOs == item.Idu && !it.Lixo && !it.Invisivel).FirstOrDefault();
                        if (arquivo != null)
                        {
                            if (arquivo.Observacao == "campv")
                            {
                                foto.pathFisico = "movie.png";
                            }
                            else
                            {
                                foto.pathArq = arquivo.PathFisico;
                            }
                        }
                    }
                }
                fotos.Add(foto);
            }

            // The final order is by descricao descending. Because LINQ ordering is stable,
            // messages with equal descricao keep the DataInicio-descending order from the query.
            fotos = fotos.OrderByDescending(it => it.descricao)
                            .Skip(qd.skip * qd.take)
                            .Take(qd.take).ToList();
            return new ResultadoListaDado()
            {
                listaItens = fotos
            };
        }

        /// <summary>
        /// Looks up one message by IdMensagemHome from valorInt, without checking Lixo or
        /// Invisivel. If none exists, objeto is null and no error is set.
        /// </summary>
        public ResultadoObjDado GetMsgHomeId(QueryDado qd)
        {
            var dadoMsgHome = ObjectContext.MensagemHome.FirstOrDefault(it => it.IdMensagemHome == qd.valorInt);
            OSMhImgMob foto = null;
            if (dadoMsgHome != null)
            {
                foto = new OSMhImgMob()
                {
                    idImg = dadoMsgHome.IdMensagemHome,
                    iduOS = dadoMsgHome.Grupo1,
                    iduSolu = dadoMsgHome.Idu,
                    descricao = dadoMsgHome.Pessoa,
                    analista = dadoMsgHome.NomeUsuarios,
                    obs = "2",
                    idAnalista = 1,
                    info = dadoMsgHome.Grupo3
                };
                // As in the list methods, the first lookup can only match when the message itself
                // has Padrao set. Otherwise the first visible file is used.
                var arquivo = ObjectContext.ImagensOs.Where(it => it.IduOs == dadoMsgHome.Idu && dadoMsgHome.Padrao && !it.Lixo && !it.Invisivel).FirstOrDefault();
                if (arquivo != null)
                {
                    if (arquivo.Observacao == "campv")
                    {
                        foto.pathFisico = "movie.png";
                    }
                    else
                    {
                        foto.pathArq = arquivo.PathFisico;
                    }
                }
                else
                {
                    arquivo = ObjectContext.ImagensOs.Where(it => it.IduOs == dadoMsgHome.Idu && !it.Lixo && !it.Invisivel).FirstOrDefault();
                    if (arquivo != null)
                    {
                        if (arquivo.Observacao == "campv")
                        {
                            foto.pathFisico = "movie.png";
                        }
                        else
                        {
                            foto.pathArq = arquivo.PathFisico;
                        }
                    }
                }
            }

            return new ResultadoObjDado()
            {
                objeto = foto
            };
        }

        /// <summary>
        /// Same lookup as GetMsgHomeId, but only files whose Observacao is "do" or "dt" qualify,
        /// and the icon is always doc.png.
        /// </summary>
        public ResultadoObjDado GetMsgHomePdfId(QueryDado qd)
        {
            var dadoMsgHome = ObjectContext.MensagemHome.FirstOrDefault(it => it.IdMensagemHome == qd.valorInt);
            OSMhImgMob foto = null;
            if (dadoMsgHome != null)
            {
                foto = new OSMhImgMob()
                {
                    idImg = dadoMsgHome.IdMensagemHome,
                    iduOS = dadoMsgHome.Grupo1,
                    iduSolu = dadoMsgHome.Idu,
                    descricao = dadoMsgHome.Pessoa,
                    analista = dadoMsgHome.NomeUsuarios,
                    obs = "2",
                    idAnalista = 1,
                    info = dadoMsgHome.Grupo3
                };
                var arquivo = ObjectContext.ImagensOs.Where(it => it.IduOs == dadoMsgHome.Idu && !it.Lixo && !it.Invisivel && (it.Observacao == "do" || it.Observacao == "dt")).FirstOrDefault();
                if (arquivo != null)
                {
                    foto.pathFisico = "doc.png";
                    foto.pathArq = arquivo.PathFisico;
                }
                else
                {
                    // A message without such a file yields erros and no object. A missing message
                    // still returns a null objeto with no error.
                    return new ResultadoObjDado()
                    {
                        erros = "Arquivo não localizado"
                    };
                }
            }

            return new ResultadoObjDado()
            {
                objeto = foto
            };
        }

        /// <summary>
        /// Reads raw messages rather than groups. The rows are filtered by Pessoa only when valor
        /// is non-empty, and there is no Lixo, Invisivel or date check.
        /// </summary>
        public ResultadoListaDado GetMsgHome(QueryDado qd)
        {
            var lista = ObjectContext.MensagemHome.AsQueryable();
            if (!string.IsNullOrEmpty(qd.valor))
            {
                lista = lista.Where(it => it.Pessoa == qd.valor);
            }
            var listaRetorno = new List<OSMhImgMob>();
            // Every matching row is loaded and mapped before paging, so the cost grows with the
            // table, not with the page size.
            foreach (var item in lista)
            {
                // When CorFundo is "v", pathFisico gets the movie.png icon. Otherwise Mensagem is
                // copied into both path fields. In both cases obs carries CorFundo and dataFoto
                // carries DataInicio.
                if (item.CorFundo == "v")
                {
                    listaRetorno.Add(new OSMhImgMob()
                    {
                        dataFoto = item.DataInicio,
                        descricao = item.NomeUsuarios,
                        idImg = item.IdMensagemHome,
                        pathArq = item.Mensagem,
                        pathFisico = "movie.png",
                        obs = item.CorFundo
                    });
                }
                else
                {
                    listaRetorno.Add(new OSMhImgMob()
                    {
                        dataFoto = item.DataInicio,
                        descricao = item.NomeUsuarios,
                        idImg = item.IdMensagemHome,
                        pathArq = item.Mensagem,
                        pathFisico = item.Mensagem,
                        obs = item.CorFundo
                    });
                }
            }

            // No sort is applied, so pages follow whatever order the rows were enumerated in. For
            // example, skip 1 and take 5 return the sixth to tenth rows of that order.
            listaRetorno = listaRetorno.Skip(qd.skip * qd.take)
                           .Take(qd.take).ToList();
            return new ResultadoListaDado()
            {
                listaItens = listaRetorno
            };
        }

        /// <summary>
        /// Lists every Suporte row as a key/value pair, with no filter taken from the query.
        /// </summary>
        public ResultadoListaDado GetContato(QueryDado qd)
        {
            var lista = ObjectContext.Suporte;
            var listaRetorno = new List<ChaveValorDado>();
            foreach (var item in lista)
            {
                // Forma becomes chave, Descricao becomes valor and Pessoa becomes img.
                listaRetorno.Add(new ChaveValorDado()
                {
                    chave = item.Forma,
                    valor = item.Descricao,
                    img = item.Pessoa
                });
            }

            // The support list is loaded in full, sorted by chave and then paged.
            listaRetorno = listaRetorno.OrderBy(it => it.chave)
                           .Skip(qd.skip * qd.take)
                           .Take(qd.take).ToList();
            return new ResultadoListaDado()
            {
                listaItens = listaRetorno
            };
        }

    }
}
