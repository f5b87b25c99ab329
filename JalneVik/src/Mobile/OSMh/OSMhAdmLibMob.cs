/*
 * Manages work orders (OrdemServico) for an administrative mobile client. It covers paged lists
 * and single reads, creation and updates with optional SMS, email and push notices, visits
 * (SolucoesOrdemServico) with their analysts, the people linked to an order, and the media rows
 * (ImagensOs) attached to orders and visits. All queries and saves go through one EF Core context
 * created in the constructor from the token; write methods change tracked entities, call
 * SaveChanges once, and turn an exception into the result's erros text. Each media row's
 * Observacao code puts it in a family (empty, "v", "d"; "3d", "3dv", "3dd"; "camp", "campv";
 * "news", "newsv"; "dt"; "do"), and the same code picks the storage subfolder (img and img/min,
 * doc, or video) used when files are deleted, zipped or emailed. GetArquivos and GetEnviarEmail
 * first call GetListaArquivos, which resolves the selection and overwrites qd.valor with the last
 * Observacao it read.
 */
using Amazon.S3;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using DraleRio.MobModels.OSMh;
using JalneVik.Config;
using JalneVik.Helpers;
using JalneVik.Mobile.Ger;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BrameTia.NordeVik;
using System.Linq.Dynamic.Core;
using BraroRel.UtilModels;

namespace JalneVik.Mobile.OSMh
{
    /// <summary>
    /// An instance keeps the same context for its whole life, so entities loaded or changed by one
    /// call stay tracked for later calls on that instance. With EF Core, changes staged by a call
    /// whose SaveChanges threw are still pending and are written by the next SaveChanges any method
    /// on the same instance makes.
    /// </summary>
    public class OSMhAdmLibMob
    {
        /// <summary>
        /// The token is kept so that NotificacoesLibMob and Util.GetPathImg are built from the same
        /// token that produced the data context, keeping notices and file paths tied to one tenant
        /// context.
        /// </summary>
        private string token;
        /// <summary>
        /// Created once in the constructor. Every query, Add, Remove and SaveChanges in this class
        /// goes through this one context.
        /// </summary>
        private DadosEntities ObjectContext;

        /// <summary>
        /// Used only by ApagarArquivoFisico, when ObjMem.usarBucket is on, to delete stored
        /// objects. The BucketS3Util.DownloadFile calls in GetArquivos and GetEnviarEmail are not
        /// given this client.
        /// </summary>
        private IAmazonS3 S3Client { get; set; }

        /// <summary>
        /// The context comes from ContextoUtil.GetMHContext for the given token, and the S3 client
        /// is stored as passed. Nothing else is set up here, so any method can be called right
        /// after construction.
        /// </summary>
        public OSMhAdmLibMob(string token, IAmazonS3 s3cli)
        {
            this.S3Client = s3cli;
            this.token = token;
            ObjectContext = ContextoUtil.GetMHContext(token);
        }

        /// <summary>
        /// Lists one page of the people linked to the order whose id is qd.valorInt. Paging treats
        /// qd.skip as a page index: skip 2 with take 10 skips 20 rows and returns rows 21 to 30.
        /// The id2 field carries the link row's own id, which is the id DeletePessoasOS expects,
        /// while idPessoa is the person's id.
        /// </summary>
        public ResultadoListaDado GetPessoasOS(QueryDado qd)
        {
            List<SelPessoaMob> listaResultado = new List<SelPessoaMob>();
            var query = ObjectContext.PessoasOrdemServico
                .Include(it => it.IdPessoaNavigation)
                .Where(it => it.IdOrdemServico == qd.valorInt);
            // The count runs on the filtered query before ordering and paging, so totItens is the
            // full number of links for the order and not the size of this page.
            int total = query.Count();
            // Rows are ordered by the Nome column of the link row itself. The name that is shown
            // comes from the navigated person, loaded by the Include above.
            foreach (var item in query.OrderBy(it => it.Nome)
                .Skip(qd.skip * qd.take)
                .Take(qd.take))
            {
                SelPessoaMob obj = new SelPessoaMob()
                {
                    idPessoa = item.IdPessoa,
                    id2 = item.IdPessoasOrdemServico,
                    nome = item.IdPessoaNavigation.Nome,
                    telefone = item.IdPessoaNavigation.Telefone,
                    email = item.IdPessoaNavigation.Email
                };
                listaResultado.Add(obj);
            }
            return new ResultadoListaDado()
            {
                totItens = total,
                listaItens = listaResultado
            };
        }

        /// <summary>
        /// Lists orders that are not soft-deleted, with optional filters. qd.valorInt &gt; 0
        /// filters by status, qd.valor2 by recipient id, and qd.valor is free text. Unlike
        /// GetPessoasOS, every matching order is loaded into memory first, then sorted by client
        /// name and paged in memory, so the cost grows with the whole match count and not with the
        /// page size.
        /// </summary>
        public ResultadoListaDado GetOS(QueryDado qd)
        {
            List<OSMhAdmMob> listaResultado = new List<OSMhAdmMob>();

            var query = ObjectContext.OrdemServico
                .Include(it => it.IdDestinatarioNavigation)
                .Where(it => !it.Lixo);
            // Zero or a negative valorInt means no status filter, so status ids must be positive
            // for this filter to apply.
            if (qd.valorInt > 0)
            {
                query = query.Where(it => it.IdStatusOrdemServico == qd.valorInt);
            }
            if (!string.IsNullOrEmpty(qd.valor2))
            {
                int idPessoa = 0;
                // int.TryParse sets idPessoa to 0 when the text is not a number, so a value such
                // as "abc" still adds a filter, one that matches orders whose recipient id equals
                // 0.
                int.TryParse(qd.valor2, out idPessoa);
                query = query.Where(it => it.IdDestinatario == idPessoa);
            }
            if (!string.IsNullOrEmpty(qd.valor))
            {
                // An order matches when the text appears in any one of six columns: the two
                // descriptions, or the recipient's name, nickname, email or phone. The conditions
                // are joined with OR, so one hit is enough.
                query = query.Where(it => it.Descricao.Contains(qd.valor)
                || it.DescricaoMais.Contains(qd.valor)
                || it.IdDestinatarioNavigation.Nome.Contains(qd.valor)
                || it.IdDestinatarioNavigation.Apelido.Contains(qd.valor)
                || it.IdDestinatarioNavigation.Email.Contains(qd.valor)
                || it.IdDestinatarioNavigation.Telefone.Contains(qd.valor));
            }
            // Enumerating the query runs it and turns every matching order into an OSMhAdmMob
            // before any paging happens.
            foreach (var itemEv in query)
            {
                OSMhAdmMob item = new OSMhAdmMob()
                {
                    dataContrato = itemEv.DataAbertura ?? DateTime.Now,
                    emp = itemEv.Descricao,
                    tipoProj = itemEv.DescricaoMais,
                    idOS = itemEv.IdOrdemServico,
                    iduOS = itemEv.Idu,
                    detalhar = itemEv.DescricaoOcorrencia,
                    formaPag = itemEv.DescricaoMais2,
                    visitas = itemEv.Visitas ?? 1,
                    reunioes = itemEv.Reunioes ?? 1,
                    visitasExtras = itemEv.VisitasExtras ?? 0,
                    dataValidadeContrato = itemEv.DataValidadeContrato,
                    valor = itemEv.Valor
                };
                // finalizada is not stored as a column. It is true exactly when DataConcluido has
                // a value, which UpdateOS sets or clears from the same flag.
                if (itemEv.DataConcluido != null)
                {
                    item.finalizada = true;
                }
                if (itemEv.IdDestinatario != null)
                {
                    // Client fields are filled only when a recipient id exists. Otherwise cliente
                    // stays unset, and that matters for the sort below.
                    item.idCliente = itemEv.IdDestinatario;
                    item.cliente = itemEv.IdDestinatarioNavigation.Nome;
                }
                listaResultado.Add(item);
            }
            // A second database query gives the total. It matches the number of items built above
            // unless rows change between the two queries.
            int total = query.Count();

            // Sorting by cliente uses the default string comparer, which puts null before any
            // text, so orders without a client come first. With skip 1 and take 20, items 21 to 40
            // of this sorted list are returned.
            listaResultado = listaResultado.OrderBy(it => it.cliente)
                                            .Skip(qd.skip * qd.take)
                                            .Take(qd.take)
                                            .ToList();
            return new ResultadoListaDado()
            {
                totItens = total,
                listaItens = listaResultado
            };
        }

        /// <summary>
        /// Loads one order by qd.valorInt with its recipient and status, including the eight
        /// milestone slots. The Lixo flag is not part of the filter here, so an order marked
        /// deleted can still be read by id. When nothing matches, only an error text is returned.
        /// </summary>
        public ResultadoObjDado GetOSById(QueryDado qd)
        {
            var dados = ObjectContext.OrdemServico
                .Include(it => it.IdDestinatarioNavigation)
                .Include(it => it.IdStatusOrdemServicoNavigation)
                .Where(it => it.IdOrdemServico == qd.valorInt)
                .FirstOrDefault();
            if (dados == null)
            {
                // The error result has no objeto, so callers must check erros before reading the
                // object.
                return new ResultadoObjDado()
                {
                    erros = "O.S. não localizada",
                };
            }
            OSMhAdmMob obj = new OSMhAdmMob()
            {
                dataContrato = dados.DataAbertura ?? DateTime.Now,
                emp = dados.Descricao,
                tipoProj = dados.DescricaoMais,
                idOS = dados.IdOrdemServico,
                iduOS = dados.Idu,
                detalhar = dados.DescricaoOcorrencia,
                formaPag = dados.DescricaoMais2,
                visitas = dados.Visitas ?? 1,
                visitasExtras = dados.VisitasExtras ?? 0,
                reunioes = dados.Reunioes ?? 1,
                dataValidadeContrato = dados.DataValidadeContrato,
                valor = dados.Valor
            };
            if (dados.DataConcluido != null)
            {
                obj.finalizada = true;
            }
            if (dados.IdDestinatario != null)
            {
                obj.idCliente = dados.IdDestinatario;
                obj.cliente = dados.IdDestinatarioNavigation.Nome;
            }
            // The status id and name are copied only when the status navigation was loaded.
            // Otherwise status and statusNome keep their defaults.
            if (dados.IdStatusOrdemServicoNavigation != null)
            {
                obj.status = dados.IdStatusOrdemServico;
                obj.statusNome = dados.IdStatusOrdemServicoNavigation.Descricao;
            }

            // The eight slots are copied by position: reference date i, execution date i and
            // status i belong together. UpdateOS links slot i to the StatusOrdemServico whose
            // PosicaoData is i when it builds change notices.
            obj.datas = new OSMhDatasAdmMob()
            {
                idOS = obj.idOS,
                iduOS = obj.iduOS,
                dataRef1 = dados.DataRef1,
                dataRef2 = dados.DataRef2,
                dataRef3 = dados.DataRef3,
                dataRef4 = dados.DataRef4,
                dataRef5 = dados.DataRef5,
                dataRef6 = dados.DataRef6,
                dataRef7 = dados.DataRef7,
                dataRef8 = dados.DataRef8,

                dataExec1 = dados.DataExec1,
                dataExec2 = dados.DataExec2,
                dataExec3 = dados.DataExec3,
                dataExec4 = dados.DataExec4,
                dataExec5 = dados.DataExec5,
                dataExec6 = dados.DataExec6,
                dataExec7 = dados.DataExec7,
                dataExec8 = dados.DataExec8,

                status1 = dados.Status1,
                status2 = dados.Status2,
                status3 = dados.Status3,
                status4 = dados.Status4,
                status5 = dados.Status5,
                status6 = dados.Status6,
                status7 = dados.Status7,
                status8 = dados.Status8
            };
            return new ResultadoObjDado()
            {
                objeto = obj
            };
        }

        /// <summary>
        /// Creates an order for the person whose id is qd.valorInt. Util.CriarOSMH builds it on the
        /// shared context and the save below stores it. The response fills its ids and statuses
        /// from the entity after the save, with dataContrato set to the current time.
        /// </summary>
        public ResultadoObjDado CreateOS(QueryDado qd)
        {
            int idPessoa = qd.valorInt;
            // The person is read before the order is built so that the response can carry the
            // client's id and name without a further query after the save.
            var pessoa = ObjectContext.Pessoa.Where(it => it.IdPessoa == idPessoa).FirstOrDefault();

            var obj = Util.CriarOSMH(idPessoa, ObjectContext);
            try
            {
                // The order's key fields are read only after this save succeeds. A failure returns
                // just the exception message, and the built order stays in the context as a
                // pending addition.
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado()
                {
                    erros = ex.Message
                };
            }
            OSMhAdmMob osObj = new OSMhAdmMob()
            {
                idCliente = pessoa.IdPessoa,
                cliente = pessoa.Nome,
                idOS = obj.IdOrdemServico,
                iduOS = obj.Idu,
                status = obj.IdStatusOrdemServico,
                dataContrato = DateTime.Now,
                reunioes = obj.Reunioes ?? 1,
                visitasExtras = obj.VisitasExtras ?? 0,
                visitas = obj.Visitas ?? 1,
                valor = obj.Valor
            };
            if (obj.DataConcluido != null)
            {
                osObj.finalizada = true;
            }
            // Only the eight slot statuses are returned for a new order. The ids and dates inside
            // datas keep their defaults, unlike the full block that GetOSById builds.
            osObj.datas = new OSMhDatasAdmMob()
            {
                status1 = obj.Status1,
                status2 = obj.Status2,
                status3 = obj.Status3,
                status4 = obj.Status4,
                status5 = obj.Status5,
                status6 = obj.Status6,
                status7 = obj.Status7,
                status8 = obj.Status8,
            };
            return new ResultadoObjDado()
            {
                objeto = osObj
            };
        }

        /// <summary>
        /// Creates an order when idOS is 0 and updates it otherwise. The steps run in a fixed
        /// order: copy the scalar fields, remember the old status and the old execution dates, copy
        /// the slot block, save, then decide on notices. The snapshots must be taken before
        /// overwriting and compared only after the save, so a failed save sends no SMS, email or
        /// push notice.
        /// </summary>
        public ResultadoObjDado UpdateOS(OSMhAdmMob osCad)
        {
            // These hold the status and the eight execution dates as they were before this update.
            // They are compared after the save to decide whether the client is told of a status or
            // date change.
            int statusOriginal = 0;
            DateTime? dataUpdt1 = null;
            DateTime? dataUpdt2 = null;
            DateTime? dataUpdt3 = null;
            DateTime? dataUpdt4 = null;
            DateTime? dataUpdt5 = null;
            DateTime? dataUpdt6 = null;
            DateTime? dataUpdt7 = null;
            DateTime? dataUpdt8 = null;
            OrdemServico os = null;
            // A new order starts with status 1, the current opening time and a fresh Idu from
            // Util.GetIDU. The IdDestinatario set here is replaced a few lines below by
            // osCad.idClient, so the client id always comes from the request.
            if (osCad.idOS == 0)
            {
                os = new OrdemServico()
                {
                    DataAbertura = DateTime.Now,
                    IdStatusOrdemServico = 1,
                    IdDestinatario = osCad.idOS,
                    Idu = Util.GetIDU()
                };
                ObjectContext.OrdemServico.Add(os);
            }
            else
            {
                os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == osCad.idOS).Include(it=>it.SolucoesOrdemServico).FirstOrDefault();
            }
            os.Descricao = osCad.emp;
            os.DescricaoMais = osCad.tipoProj;
            os.DescricaoMais2 = osCad.formaPag;
            os.DescricaoOcorrencia = osCad.detalhar;
            // These fields are always taken from the request, so the client must send the full
            // object: a missing value clears the stored one and does not keep it.
            os.IdDestinatario = osCad.idCliente;
            os.Visitas = osCad.visitas;
            os.VisitasExtras = osCad.visitasExtras;
            os.Reunioes = osCad.reunioes;
            os.DataValidadeContrato = osCad.dataValidadeContrato;
            os.Valor = osCad.valor;
            // Marking the order finished stamps DataConcluido with the current time on every save.
            // Re-saving a finished order therefore moves its completion time, and sending
            // finalizada false clears it.
            if (osCad.finalizada)
            {
                os.DataConcluido = DateTime.Now;
            }
            else
            {
                os.DataConcluido = null;
            }
            // For a new order this reads the starting status 1. Saving a new order with any other
            // status therefore counts as a status change in the notice logic below.
            statusOriginal = os.IdStatusOrdemServico;
            os.IdStatusOrdemServico = osCad.status;

            //atualiza datas
            if (osCad.datas != null)
            {
                // The reference dates, execution dates and statuses are written only when the
                // request carries a datas block. Without one the stored slot values stay as they
                // are.
                os.DataRef1 = osCad.datas.dataRef1;
                os.DataRef2 = osCad.datas.dataRef2;
                os.DataRef3 = osCad.datas.dataRef3;
                os.DataRef4 = osCad.datas.dataRef4;
                os.DataRef5 = osCad.datas.dataRef5;
                os.DataRef6 = osCad.datas.dataRef6;
                os.DataRef7 = osCad.datas.dataRef7;
                os.DataRef8 = osCad.datas.dataRef8;

                // adiciona com valores orginais para comparar
                // depois se mudar avisa cliente
                dataUpdt1 = os.DataExec1;
                dataUpdt2 = os.DataExec2;
                dataUpdt3 = os.DataExec3;
                dataUpdt4 = os.DataExec4;
                dataUpdt5 = os.DataExec5;
                dataUpdt6 = os.DataExec6;
                dataUpdt7 = os.DataExec7;
                dataUpdt8 = os.DataExec8;

                // The execution dates are overwritten only after the old values were copied into
                // dataUpdt1 to dataUpdt8. Swapping these two groups would make every comparison
                // equal and no date notice would be sent.
                os.DataExec1 = osCad.datas.dataExec1;
                os.DataExec2 = osCad.datas.dataExec2;
                os.DataExec3 = osCad.datas.dataExec3;
                os.DataExec4 = osCad.datas.dataExec4;
                os.DataExec5 = osCad.datas.dataExec5;
                os.DataExec6 = osCad.datas.dataExec6;
                os.DataExec7 = osCad.datas.dataExec7;
                os.DataExec8 = osCad.datas.dataExec8;

                // Slot statuses are copied as sent and are not checked against StatusOrdemServico.
                os.Status1 = osCad.datas.status1;
                os.Status2 = osCad.datas.status2;
                os.Status3 = osCad.datas.status3;
                os.Status4 = osCad.datas.status4;
                os.Status5 = osCad.datas.status5;
                os.Status6 = osCad.datas.status6;
                os.Status7 = osCad.datas.status7;
                os.Status8 = osCad.datas.status8;
            }

            try
            {
                // Notices are sent only after this save succeeds. If it throws, the method returns
                // the message, and no SMS, email or push notice goes out.
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado()
                {
                    erros = ex.Message
                };
            }
            // The ids are written back to the request object so that a newly created order reaches
            // the client with its database id and Idu.
            osCad.idOS = os.IdOrdemServico;
            osCad.iduOS = os.Idu;
            // rotina de aviso de mudança de status
            ConfigSiteApp cfg = ObjectContext.ConfigSiteApp.FirstOrDefault();
            // Email and SMS notices need both the notificar flag from the client and at least one
            // ConfigSiteApp row. When there are several rows, only the first returned is used.
            if (osCad.notificar && cfg != null)
            {
                // Either global flag opens this block, but only SendSms4 allows the date-change
                // branch. With only SendSms3 on, a status change is the only event that can
                // produce a message.
                if (cfg.SendSms3 || cfg.SendSms4)
                {
                    // The recipient is the order's stored destinatario. Without a matching person
                    // no message is built at all.
                    Pessoa pessoa = ObjectContext.Pessoa.Where(it => it.IdPessoa == os.IdDestinatario).FirstOrDefault();
                    if (pessoa != null)
                    {
                        string nomeApp = Util.GetNomeApp(ObjectContext);
                        string textSend = "";
                        bool sendEmail = false;
                        bool sendSms = false;
                        // mudou de status
                        if (statusOriginal != os.IdStatusOrdemServico)
                        {
                            var status = ObjectContext.StatusOrdemServico.Where(it => it.IdStatusOrdemServico == os.IdStatusOrdemServico).FirstOrDefault();
                            if (status != null)
                            {
                                // The status's own SendSms flag gates both channels. A status with
                                // SendEmail on but SendSms off leaves textSend empty, so nothing
                                // is sent for it.
                                if (status.SendSms)
                                {
                                    sendEmail = status.SendEmail;
                                    sendSms = status.SendSms;
                                    // This default text names the app and the new status's
                                    // description. A non-empty TextoSms on the status replaces it
                                    // completely and is not appended to it.
                                    textSend = nomeApp + " => Mudança de status em seu projeto para: " + status.Descricao;
                                    if (!string.IsNullOrEmpty(status.TextoSms))
                                    {
                                        textSend = status.TextoSms;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // se mudou str datas e flag está habilitado
                            if ((dataUpdt1 != os.DataExec1
                                || dataUpdt2 != os.DataExec2
                                || dataUpdt3 != os.DataExec3
                                || dataUpdt4 != os.DataExec4
                                || dataUpdt5 != os.DataExec5
                                || dataUpdt6 != os.DataExec6
                                || dataUpdt7 != os.DataExec7
                                || dataUpdt8 != os.DataExec8)
                                && cfg.SendSms4)
                            {
                                // The text starts with a fixed prefix, and each changed slot that
                                // has a matching status adds its description on a new line. If no
                                // changed slot has a status, the text holds only the prefix and
                                // both send flags stay false.
                                textSend = nomeApp + " => Mudança data realização: ";
                                // Slot i is matched to the status whose PosicaoData is i. Each
                                // match overwrites sendEmail and sendSms, so the last changed slot
                                // with a status decides the channels. Example: slots 2 and 5
                                // change, slot 2's status allows SMS and slot 5's does not; the
                                // text lists both, but no SMS is sent.
                                if (dataUpdt1 != os.DataExec1)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 1).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                                if (dataUpdt2 != os.DataExec2)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 2).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                                if (dataUpdt3 != os.DataExec3)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 3).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                                if (dataUpdt4 != os.DataExec4)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 4).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                                if (dataUpdt5 != os.DataExec5)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 5).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                                if (dataUpdt6 != os.DataExec6)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 6).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                                if (dataUpdt7 != os.DataExec7)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 7).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                                // Slot 8 is checked last, so when it changed and has a status, its
                                // flags decide the channels for the whole message.
                                if (dataUpdt8 != os.DataExec8)
                                {
                                    var status = ObjectContext.StatusOrdemServico.Where(it => it.PosicaoData == 8).FirstOrDefault();
                                    if (status != null)
                                    {
                                        sendEmail = status.SendEmail;
                                        sendSms = status.SendSms;
                                        textSend = textSend + status.Descricao + "\n";
                                    }
                                }
                            }
                        }
                        // envia avisos
                        if (!string.IsNullOrEmpty(textSend))
                        {
                            // An SMS needs both the global cfg.SendSms flag and the flag chosen
                            // above. Email depends only on the chosen sendEmail and has no global
                            // switch here.
                            if (cfg.SendSms && sendSms)
                            {
                                // The message goes to the person's stored phone, with a fixed
                                // title and the text built above, through the shared context.
                                SMSUtil.EnviarSMS("AVISO PROJETO", pessoa.Telefone, textSend, ObjectContext);
                            }
                            if (sendEmail)
                            {
                                EmailUtil.EnviaMsgProjeto(textSend, pessoa.Email, ObjectContext);
                            }
                        }
                    }
                }
            }
            // The push notice about the changed project runs after every successful save. It does
            // not depend on notificar or on any config row, so it fires even when the email and
            // SMS steps were skipped.
            NotificacoesLibMob cs1 = new NotificacoesLibMob(token);
            var qd2 = new QueryDado { valorInt = osCad.idOS };
            cs1.EnviarNotificacaoMudaProjeto(qd2);
            return new ResultadoObjDado()
            {
                objeto = osCad
            };
        }

        /// <summary>
        /// Writes only the eight milestone slots of an order, creating the order first when idOS is
        /// 0, then saves. No notices are sent and no other order field changes. The saved ids are
        /// returned on the same object.
        /// </summary>
        public ResultadoObjDado UpdateDatasOS(OSMhDatasAdmMob datasOsCad)
        {
            OrdemServico os = null;
            if (datasOsCad.idOS == 0)
            {
                os = new OrdemServico()
                {
                    DataAbertura = DateTime.Now,
                    IdStatusOrdemServico = 1,
                    IdDestinatario = datasOsCad.idOS,
                    Idu = Util.GetIDU()
                };
                // The new order is only added to the context. Its id exists only after the
                // SaveChanges below, which is why idOS is copied back afterwards.
                ObjectContext.OrdemServico.Add(os);
            }
            else
            {
                os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == datasOsCad.idOS).Include(it=>it.SolucoesOrdemServico).FirstOrDefault();
            }
            if (datasOsCad != null)
            {
                os.DataRef1 = datasOsCad.dataRef1;
                os.DataRef2 = datasOsCad.dataRef2;
                os.DataRef3 = datasOsCad.dataRef3;
                os.DataRef4 = datasOsCad.dataRef4;
                os.DataRef5 = datasOsCad.dataRef5;
                os.DataRef6 = datasOsCad.dataRef6;
                os.DataRef7 = datasOsCad.dataRef7;
                os.DataRef8 = datasOsCad.dataRef8;

                os.DataExec1 = datasOsCad.dataExec1;
                os.DataExec2 = datasOsCad.dataExec2;
                os.DataExec3 = datasOsCad.dataExec3;
                os.DataExec4 = datasOsCad.dataExec4;
                os.DataExec5 = datasOsCad.dataExec5;
                os.DataExec6 = datasOsCad.dataExec6;
                os.DataExec7 = datasOsCad.dataExec7;
                os.DataExec8 = datasOsCad.dataExec8;

                os.Status1 = datasOsCad.status1;
                os.Status2 = datasOsCad.status2;
                os.Status3 = datasOsCad.status3;
                os.Status4 = datasOsCad.status4;
                os.Status5 = datasOsCad.status5;
                os.Status6 = datasOsCad.status6;
                os.Status7 = datasOsCad.status7;
                os.Status8 = datasOsCad.status8;
            }
            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado()
                {
                    erros = ex.Message
                };
            }
            // After the save, both the numeric id and the Idu of the order, whether created or
            // existing, are returned to the caller.
            datasOsCad.idOS = os.IdOrdemServico;
            datasOsCad.iduOS = os.Idu;
            return new ResultadoObjDado()
            {
                objeto = datasOsCad
            };
        }

        /// <summary>
        /// Creates a visit when id is 0 and updates it otherwise. Date, description and analyst
        /// come from the request, and an analyst id is required. After the save, the order is read
        /// again to fill its Idu, and a push notice about the order is sent.
        /// </summary>
        public ResultadoObjDado UpdateVisitaOS(VisitasMhMob visitaCad)
        {
            if (string.IsNullOrEmpty(visitaCad.idu))
            {
                visitaCad.idu = Util.GetIDU();
            }
            // DateTime.MinValue is the default of a DateTime field, which is what an unset date
            // from the client looks like. In that case the visit is dated now.
            if (visitaCad.dataVisita == DateTime.MinValue)
            {
                visitaCad.dataVisita = DateTime.Now;
            }
            // This check runs before any database work, so a missing or non-positive analyst id
            // leaves the context untouched.
            if (visitaCad.idAnalista <= 0)
            {
                return new ResultadoObjDado()
                {
                    erros = "Informe o analista"
                };
            }
            SolucoesOrdemServico visita = null;
            // A new visit is bound to visitaCad.idOS and given its own Idu. Images are linked to a
            // visit through that Idu (IduSolucao), not through the numeric id.
            if (visitaCad.id == 0)
            {
                visita = new SolucoesOrdemServico()
                {
                    IdOrdemServico = visitaCad.idOS,
                    Idu = Util.GetIDU()
                };
                ObjectContext.SolucoesOrdemServico.Add(visita);
            }
            else
            {
                visita = ObjectContext.SolucoesOrdemServico
                                            .Include(it => it.IdAnalistaNavigation)
                                            .Where(it => it.IdSolucoesOrdemServico == visitaCad.id)
                                            .FirstOrDefault();
            }
            // These three fields are the only visit data this method writes. The order link of an
            // existing visit is not changed.
            visita.Data = visitaCad.dataVisita;
            visita.Analise = visitaCad.descricao;
            visita.IdAnalista = visitaCad.idAnalista;
            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado()
                {
                    erros = ex.Message
                };
            }
            // The order is read by the request's idOS, after the save, only to return its Idu.
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == visitaCad.idOS).FirstOrDefault();

            visitaCad.idOS = visita.IdOrdemServico;
            visitaCad.iduOS = os.Idu;
            visitaCad.id = visita.IdSolucoesOrdemServico;
            // The Idu returned is always the stored visit's Idu, so for a new visit the value made
            // at the start of this method is replaced.
            visitaCad.idu = visita.Idu;
            
            // The notice carries the visit's order id, read from the saved entity.
            NotificacoesLibMob cs1 = new NotificacoesLibMob(token);
            var qd2 = new QueryDado { valorInt = visita.IdOrdemServico };
            cs1.EnviarNotificacaoMudaObra(qd2);
            return new ResultadoObjDado()
            {
                objeto = visitaCad
            };
        }

        /// <summary>
        /// Lists the statuses flagged as contract stages as key/value items. idInfo carries
        /// PosicaoData, 0 when unset, which is the slot number UpdateOS uses to link milestone
        /// dates to a status. No total is set, and the query argument is not read.
        /// </summary>
        public ResultadoListaDado GetStatusEtapa(QueryDado qd)
        {
            List<ChaveValorDado> listaItens = new List<ChaveValorDado>();
            var query = ObjectContext.StatusOrdemServico
                                    .Where(it => it.EtapaContrato);
            foreach (var item in query)
            {
                listaItens.Add(new ChaveValorDado()
                {
                    chave = item.IdStatusOrdemServico.ToString(),
                    id = item.IdStatusOrdemServico,
                    valor = item.Descricao,
                    corFonte = item.CorFonte,
                    idInfo = item.PosicaoData ?? 0
                });
            }
            return new ResultadoListaDado()
            {
                listaItens = listaItens
            };
        }


        /// <summary>
        /// Lists one page of the visits of order qd.valorInt that are not marked deleted, newest
        /// first. Each visit gets a cover image. The result's md5 field carries the order's planned
        /// visit count as text rather than a hash.
        /// </summary>
        public ResultadoListaDado GetOSVisitasById(QueryDado qd)
        {
            int idOS = qd.valorInt;
            var query = ObjectContext.SolucoesOrdemServico
                .Include(it => it.IdAnalistaNavigation)
                .Include(it=>it.IdOrdemServicoNavigation)
                .Where(it => it.IdOrdemServico == idOS && !it.Lixo);
            int total = query.Count();

            // Ordering by Data descending puts undated visits after dated ones, since null sorts
            // lowest. Paging is skip*take: skip 1 with take 10 returns the 11th to 20th newest
            // visits.
            query = query.OrderByDescending(it => it.Data)
                                    .Skip(qd.skip * qd.take)
                                    .Take(qd.take);

            List<VisitasMhMob> listaResultado = new List<VisitasMhMob>();
            int qtdVisita = 0;
            // When the page is empty, for example skip 1 with only 3 visits, the order is read on
            // its own so md5 still reports the planned count. Otherwise the count comes from the
            // navigated order of the visits on the page.
            if (query.Any())
            {
                foreach (var item in query.ToList())
                {
                    // Every visit in the list belongs to the same order, so each pass writes the
                    // same count. A null Visitas gives 0 here, unlike the default of 1 used in
                    // GetOS.
                    qtdVisita = item.IdOrdemServicoNavigation.Visitas ?? 0;
                    VisitasMhMob visita = new VisitasMhMob()
                    {
                        idOS = item.IdOrdemServico,
                        iduOS = item.IdOrdemServicoNavigation.Idu,
                        idu = item.Idu,
                        id = item.IdSolucoesOrdemServico,
                        dataVisita = item.Data ?? DateTime.Now,
                        descricao = item.Analise
                    };
                    if (item.IdAnalistaNavigation != null)
                    {
                        visita.analista = item.IdAnalistaNavigation.Nome;
                        visita.idAnalista = item.IdAnalista.Value;
                    }

                    // Cover choice for a visit: the image of this visit marked Padrao, otherwise
                    // the first image linked to the visit, otherwise the placeholder "foto.png".
                    // Each visit costs up to two extra queries.
                    var obj = ObjectContext.ImagensOs
                                                    .Where(it => it.IduSolucao == item.Idu && it.Padrao)
                                                    .FirstOrDefault();
                    if (obj == null)
                    {
                        var obj2 = ObjectContext.ImagensOs
                                                    .Where(it => it.IduSolucao == item.Idu)
                                                    .FirstOrDefault();
                        if (obj2 == null)
                        {
                            visita.img = "foto.png";
                        }
                        else
                        {
                            visita.img = obj2.PathFisico;
                        }
                    }
                    else
                    {
                        visita.img = obj.PathFisico;
                    }
                    listaResultado.Add(visita);
                }
            }
            else
            {
                var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
                if (os != null)
                {
                    qtdVisita = os.Visitas ?? 0;
                }
            }
            // md5 is a general result field and is used here to carry the planned visit count as a
            // string.
            return new ResultadoListaDado()
            {
                md5 = qtdVisita.ToString(),
                totItens = total,
                listaItens = listaResultado
            };
        }

        /// <summary>
        /// Loads one visit by qd.valorInt and builds the same item as GetOSVisitasById, using the
        /// same analyst fields and the same cover rule (Padrao image, then any image of the visit,
        /// then "foto.png").
        /// </summary>
        public ResultadoObjDado GetOSVisitaById(QueryDado qd)
        {
            var item = ObjectContext.SolucoesOrdemServico
                .Include(it => it.IdAnalistaNavigation)
                .Include(it=>it.IdOrdemServicoNavigation)
                .Where(it => it.IdSolucoesOrdemServico == qd.valorInt)
                .FirstOrDefault();
            VisitasMhMob visita = new VisitasMhMob()
            {
                idOS = item.IdOrdemServico,
                iduOS = item.IdOrdemServicoNavigation.Idu,
                idu = item.Idu,
                id = item.IdSolucoesOrdemServico,
                dataVisita = item.Data ?? DateTime.Now,
                descricao = item.Analise
            };
            if (item.IdAnalistaNavigation != null)
            {
                visita.analista = item.IdAnalistaNavigation.Nome;
                // IdAnalista.Value is read only when the analyst navigation was loaded, which
                // requires the visit to have an analyst id.
                visita.idAnalista = item.IdAnalista.Value;
            }

            var obj = ObjectContext.ImagensOs
                                            .Where(it => it.IduSolucao == item.Idu && it.Padrao)
                                            .FirstOrDefault();
            if (obj == null)
            {
                var obj2 = ObjectContext.ImagensOs
                                            .Where(it => it.IduSolucao == item.Idu)
                                            .FirstOrDefault();
                if (obj2 == null)
                {
                    visita.img = "foto.png";
                }
                else
                {
                    visita.img = obj2.PathFisico;
                }
            }
            else
            {
                visita.img = obj.PathFisico;
            }
            return new ResultadoObjDado()
            {
                objeto = visita
            };
        }

        /// <summary>
        /// Groups the media of order qd.valorInt by calendar day, for one family chosen by
        /// qd.valor. Empty, "v" or "d" selects order-level media (no IduSolucao) with an empty, "v"
        /// or "d" code. The 3d, camp and news names select their families, "dt" and "do" select
        /// single codes, and "visita" selects media whose IduSolucao equals qd.valor2. The groups
        /// are returned newest day first.
        /// </summary>
        public ResultadoListaDado GetGruposOSById(QueryDado qd)
        {
            int idOS = qd.valorInt;
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
            IQueryable<ImagensOs> query = null;
            // Each family can be asked for by any of its own codes, so "3dv" gives the same result
            // as "3d". A value matching no branch leaves query null.
            if (string.IsNullOrEmpty(qd.valor) || qd.valor == "v" || qd.valor == "d")
            {
                // Only this family loads the analyst navigation, so only its groups can get an
                // analyst name in chave.
                query = ObjectContext.ImagensOs
                            .Include(it => it.IdAnalistaNavigation)
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.IduSolucao == null || it.IduSolucao == "")
                                    && (it.Observacao == ""
                                        || it.Observacao == null
                                        || it.Observacao == "v"
                                        || it.Observacao == "d"));
            }
            else if (qd.valor == "3d" || qd.valor == "3dv" || qd.valor == "3dd")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "3d"
                                        || it.Observacao == "3dv"
                                        || it.Observacao == "3dd"));

            }
            else if (qd.valor == "camp" || qd.valor == "campv")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "camp"
                                        || it.Observacao == "campv"));

            }
            else if (qd.valor == "news" || qd.valor == "newsv")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "news"
                                        || it.Observacao == "newsv"));

            }
            else if (qd.valor == "dt")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && it.Observacao == "dt");

            }
            else if (qd.valor == "do")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && it.Observacao == "do");

            }
            else if (qd.valor == "visita")
            {
                query = ObjectContext.ImagensOs
                                .Where(it => it.IduOs == os.Idu
                                        && !it.Lixo
                                        && it.IduSolucao == qd.valor2);

            }

            // Each image is placed in the group for the date part of its DataFoto. The first image
            // of a day creates the group and supplies its picture, and a later image marked Padrao
            // replaces the picture and sets chave to its analyst's name. Example: two images on
            // the same day, the second marked Padrao, give one group showing the second image.
            List<ChaveValorDado> listaResultado = new List<ChaveValorDado>();
            foreach (var item in query)
            {
                // An image without DataFoto is placed in today's group, so undated media move to a
                // new day as time passes.
                DateTime dataRef = item.DataFoto ?? DateTime.Now.Date;
                // The search runs over the groups built so far, comparing date parts only, so
                // images taken at different times on one day share a group.
                var objExist = listaResultado.Where(it => it.data1 == dataRef.Date).FirstOrDefault();
                if (objExist == null)
                {
                    // valor is the display label with the day name, so it follows the current
                    // culture. info1 is the same day as a midnight time stamp. corFonte carries
                    // the order's Idu, not a colour.
                    ChaveValorDado obj = new ChaveValorDado()
                    {
                        corFonte = item.IduOs,
                        chave = "",
                        data1 = dataRef.Date,
                        valor = dataRef.ToString("ddd dd - MM - yyyy"),
                        info1 = dataRef.Date.ToString("yyyy/MM/dd 00:00:00")
                    };
                    if (string.IsNullOrEmpty(obj.img))
                    {
                        obj.img = item.PathFisico;
                    }
                    // A Padrao image that opens a group also sets its picture and analyst straight
                    // away. Without one, the group keeps the first image's picture and an empty
                    // chave.
                    if (item.Padrao)
                    {
                        obj.img = item.PathFisico;
                        if (item.IdAnalistaNavigation != null)
                        {
                            obj.chave = item.IdAnalistaNavigation.Nome;
                        }
                    }
                    listaResultado.Add(obj);
                }
                else
                {
                    if (item.Padrao)
                    {
                        objExist.img = item.PathFisico;
                        if (item.IdAnalistaNavigation != null)
                        {
                            objExist.chave = item.IdAnalistaNavigation.Nome;
                        }
                    }
                }
            }
            // Sorting by the day key puts the newest day first, whatever order the database
            // returned the images in.
            listaResultado = listaResultado.OrderByDescending(it => it.data1).ToList();

            return new ResultadoListaDado()
            {
                listaItens = listaResultado
            };
        }

        /// <summary>
        /// Takes the same family choice as GetGruposOSById but builds two kinds of groups. Images
        /// without a folder name are grouped by day, and images with a NomePasta are grouped by
        /// that name. Day groups come first, newest day first, followed by the folder groups.
        /// </summary>
        public ResultadoListaDado GetGruposOSNomePastaById(QueryDado qd)
        {
            int idOS = qd.valorInt;
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
            IQueryable<ImagensOs> query = null;
            if (string.IsNullOrEmpty(qd.valor) || qd.valor == "v" || qd.valor == "d")
            {
                query = ObjectContext.ImagensOs
                            .Include(it => it.IdAnalistaNavigation)
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.IduSolucao == null || it.IduSolucao == "")
                                    && (it.Observacao == ""
                                        || it.Observacao == null
                                        || it.Observacao == "v"
                                        || it.Observacao == "d"
                                        ));
            }
            else if (qd.valor == "3d" || qd.valor == "3dv" || qd.valor == "3dd")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "3d"
                                        || it.Observacao == "3dv"
                                        || it.Observacao == "3dd"));

            }
            else if (qd.valor == "camp" || qd.valor == "campv")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "camp"
                                        || it.Observacao == "campv"));

            }
            else if (qd.valor == "news" || qd.valor == "newsv")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "news"
                                        || it.Observacao == "newsv"));

            }
            else if (qd.valor == "dt")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && it.Observacao == "dt");

            }
            else if (qd.valor == "do")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && it.Observacao == "do");

            }
            else if (qd.valor == "visita")
            {
                query = ObjectContext.ImagensOs
                                .Where(it => it.IduOs == os.Idu
                                        && !it.Lixo
                                        && it.IduSolucao == qd.valor2);

            }

            List<ChaveValorDado> listaResultado = new List<ChaveValorDado>();
            // Only media without a folder name take part in day grouping. Images in a named folder
            // are handled in the folder loop below.
            var querySemPasta = query.Where(it=>it.NomePasta == null || it.NomePasta == "");

            foreach (var item in querySemPasta)
            {
                DateTime dataRef = item.DataFoto ?? DateTime.Now.Date;
                var objExist = listaResultado.Where(it => it.data1 == dataRef.Date).FirstOrDefault();
                if (objExist == null)
                {
                    // info2 is what identifies a group in both kinds: a midnight time stamp for
                    // day groups and the folder name for folder groups. info1 is set only for day
                    // groups.
                    ChaveValorDado obj = new ChaveValorDado()
                    {
                        corFonte = item.IduOs,
                        chave = "",
                        data1 = dataRef.Date,
                        valor = dataRef.ToString("ddd dd - MM - yyyy"),
                        info1 = dataRef.Date.ToString("yyyy/MM/dd 00:00:00"),
                        info2 = dataRef.Date.ToString("yyyy/MM/dd 00:00:00")
                    };
                    if (string.IsNullOrEmpty(obj.img))
                    {
                        obj.img = item.PathFisico;
                    }
                    if (item.Padrao)
                    {
                        obj.img = item.PathFisico;
                        if (item.IdAnalistaNavigation != null)
                        {
                            obj.chave = item.IdAnalistaNavigation.Nome;
                        }
                    }
                    listaResultado.Add(obj);
                }
                else
                {
                    if (item.Padrao)
                    {
                        objExist.img = item.PathFisico;
                        if (item.IdAnalistaNavigation != null)
                        {
                            objExist.chave = item.IdAnalistaNavigation.Nome;
                        }
                    }
                }
            }

            //lista por pasta
            var queryp = query.Where(it => it.NomePasta != null && it.NomePasta != "");
            // Folder groups never set data1, so the final sort by data1 descending places them
            // after every day group. Within a folder, a Padrao image replaces the picture taken
            // from the first image seen.
            foreach (var item in queryp)
            {
                // A folder group is found by chave, which holds the folder name. The first image
                // of a new name creates the group.
                var itemp = listaResultado.Where(it => it.chave == item.NomePasta).FirstOrDefault();
                if (itemp == null)
                {
                    ChaveValorDado obj = new ChaveValorDado()
                    {
                        corFonte = item.IduOs,
                        chave = item.NomePasta,
                        valor = item.NomePasta,
                        info2 = item.NomePasta
                    };
                    if (string.IsNullOrEmpty(obj.img))
                    {
                        obj.img = item.PathFisico;
                    }
                    if (item.Padrao)
                    {
                        obj.img = item.PathFisico;
                    }
                    listaResultado.Add(obj);
                }
                else
                {
                    if (item.Padrao)
                    {
                        itemp.img = item.PathFisico;
                    }
                }
                
            }
            listaResultado = listaResultado.OrderByDescending(it => it.data1).ToList();

            return new ResultadoListaDado()
            {
                listaItens = listaResultado
            };
        }

        /// <summary>
        /// Lists one page of media for an order. qd.valor2 picks the family (empty, "3d", "camp",
        /// "news" or "visita"), and qd.valor optionally narrows it to one day or one folder;
        /// "&lt;all&gt;" means no narrowing. Each row becomes an item whose pathFisico is the
        /// picture to show and whose pathArq, for videos and documents, is the stored file. Only
        /// the default family returns analyst fields.
        /// </summary>
        public ResultadoListaDado GetOSImgById(QueryDado qd)
        {
            if (qd.valor == "<all>")
            {
                qd.valor = null;
            }
            int idOS = qd.valorInt;
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
            // When no order has id valorInt, a temporary order that is never added to the context
            // supplies qd.valor3 as the Idu, so media can still be listed by Idu alone.
            if(os == null)
            {
                os = new OrdemServico()
                {
                    Idu = qd.valor3
                };
            }

            IQueryable<ImagensOs> query = null;
            List<OSMhImgMob> listaResultado = new List<OSMhImgMob>();
            int total = 0;
            // The default family holds order-level media only: rows with a visit Idu are excluded,
            // and the code must be empty, null, "v" or "d".
            if (string.IsNullOrEmpty(qd.valor2))
            {
                query = ObjectContext.ImagensOs
                            .Include(it => it.IdAnalistaNavigation)
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.IduSolucao == null || it.IduSolucao == "")
                                    && (it.Observacao == ""
                                        || it.Observacao == null
                                        || it.Observacao == "v"
                                        || it.Observacao == "d"));
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    DateTime dt = DateTime.Now;
                    // Text that parses as a date selects one day's window for media outside any
                    // folder. Otherwise the text is taken as a folder name. The window runs from
                    // the parsed time to one second before the same time next day, so midnight
                    // gives 00:00:00 to 23:59:59, and 10:00 gives 10:00:00 to 09:59:59 of the next
                    // day.
                    if (DateTime.TryParse(qd.valor, out dt))
                    {
                        DateTime dtRefI = DateTime.Parse(qd.valor);
                        DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                        query = query.Where(it => it.DataFoto >= dtRefI &&
                                                it.DataFoto <= dtRefF
                                                && (it.NomePasta == null || it.NomePasta == ""));
                    }
                    else
                    {
                        query = query.Where(it => it.NomePasta == qd.valor);
                    }
                }
                // The total is counted after every filter but before paging, so it is the size of
                // the whole selection.
                total = query.Count();
                // A client sort string is used only when ProdutosLib.OrdenacaoValida accepts it
                // for ImagensOs. It is then applied through the string-based OrderBy of
                // System.Linq.Dynamic.Core. An empty or rejected string falls back to ordering by
                // Observacao. Paging is skip*take in both cases.
                if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                {
                    query = query.OrderBy(it => it.Observacao)
                                                .Skip(qd.skip * qd.take)
                                                .Take(qd.take);
                }
                else
                {
                    query = query.OrderBy(qd.orderby)
                                                .Skip(qd.skip * qd.take)
                                                .Take(qd.take);
                }
                
                // The item depends on the code. "v" is a video shown as movie.png, or as its own
                // thumbnail when one exists, with the real file in pathArq. "d" is a document
                // shown as doc.png. An empty code is an image whose own file is the picture.
                foreach (var item in query)
                {
                    if (item.Observacao == "v")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        // Must run after pathFisico is set to the placeholder, because it only
                        // replaces that value when the video has a thumbnail.
                        GetMinhaturaVideo(item, obj);
                        if (item.IdAnalistaNavigation != null)
                        {
                            obj.idAnalista = item.IdAnalista.Value;
                            obj.analista = item.IdAnalistaNavigation.Nome;
                        }
                        listaResultado.Add(obj);
                    }
                    else if (item.Observacao == "d")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                            obj.idAnalista = item.IdAnalista.Value;
                            obj.analista = item.IdAnalistaNavigation.Nome;
                        }
                        listaResultado.Add(obj);
                    }
                    else if (string.IsNullOrEmpty(item.Observacao))
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                            obj.idAnalista = item.IdAnalista.Value;
                            obj.analista = item.IdAnalistaNavigation.Nome;
                        }
                        listaResultado.Add(obj);
                    }
                }
            }
            else if (qd.valor2 == "3d")
            {
                // There is no IduSolucao condition here, so 3d media linked to visits are included
                // as well. Analyst fields are not loaded or filled for this family.
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "3d"
                                        || it.Observacao == "3dv"
                                        || it.Observacao == "3dd"));
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    DateTime dt = DateTime.Now;
                    if (DateTime.TryParse(qd.valor, out dt))
                    {
                        DateTime dtRefI = DateTime.Parse(qd.valor);
                        DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                        query = query.Where(it => it.DataFoto >= dtRefI &&
                                                it.DataFoto <= dtRefF
                                                && (it.NomePasta == null || it.NomePasta == ""));
                    }
                    else
                    {
                        query = query.Where(it => it.NomePasta == qd.valor);
                    }
                }
                total = query.Count();
                if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                {
                    query = query.OrderBy(it => it.Observacao)
                                    .Skip(qd.skip * qd.take)
                                    .Take(qd.take);
                }
                else
                {
                    query = query.OrderBy(qd.orderby)
                                    .Skip(qd.skip * qd.take)
                                    .Take(qd.take);
                }
                foreach (var item in query)
                {
                    // "3dv" and "3dd" follow the same video and document rules as "v" and "d", and
                    // "3d" is a plain image.
                    if (item.Observacao == "3dv")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        GetMinhaturaVideo(item, obj);
                        listaResultado.Add(obj);
                    }
                    else if (item.Observacao == "3dd")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        listaResultado.Add(obj);
                    }
                    else if (item.Observacao == "3d")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        listaResultado.Add(obj);
                    }
                }

            }
            else if (qd.valor2 == "camp")
            {
                // Camp media follow the same day-or-folder narrowing, sorting and paging as the
                // other families. "campv" is handled as a video and "camp" as an image.
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "camp"
                                        || it.Observacao == null
                                        || it.Observacao == "campv"));
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    DateTime dt = DateTime.Now;
                    if (DateTime.TryParse(qd.valor, out dt))
                    {
                        DateTime dtRefI = DateTime.Parse(qd.valor);
                        DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                        query = query.Where(it => it.DataFoto >= dtRefI &&
                                                it.DataFoto <= dtRefF
                                                && (it.NomePasta == null || it.NomePasta == ""));
                    }
                    else
                    {
                        query = query.Where(it => it.NomePasta == qd.valor);
                    }
                }
                total = query.Count();
                if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                {
                    query = query.OrderBy(it => it.Observacao)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
                }
                else
                {
                    query = query.OrderBy(qd.orderby)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
                }
                foreach (var item in query)
                {
                    if (item.Observacao == "campv")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        GetMinhaturaVideo(item, obj);
                        listaResultado.Add(obj);
                    }
                    else if (item.Observacao == "camp")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        listaResultado.Add(obj);
                    }
                }

            }
            else if (qd.valor2 == "news")
            {
                // News media use the same steps, with "newsv" as video and "news" as image.
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && (it.Observacao == "news"
                                        || it.Observacao == null
                                        || it.Observacao == "newsv"));
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    DateTime dt = DateTime.Now;
                    if (DateTime.TryParse(qd.valor, out dt))
                    {
                        DateTime dtRefI = DateTime.Parse(qd.valor);
                        DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                        query = query.Where(it => it.DataFoto >= dtRefI &&
                                                it.DataFoto <= dtRefF
                                                && (it.NomePasta == null || it.NomePasta == ""));
                    }
                    else
                    {
                        query = query.Where(it => it.NomePasta == qd.valor);
                    }
                }
                total = query.Count();
                if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                {
                    query = query.OrderBy(it => it.Observacao)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
                }
                else
                {
                    query = query.OrderBy(qd.orderby)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
                }
                foreach (var item in query)
                {
                    if (item.Observacao == "newsv")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        GetMinhaturaVideo(item, obj);
                        listaResultado.Add(obj);
                    }
                    else if (item.Observacao == "news")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        listaResultado.Add(obj);
                    }
                }

            }
            else if (qd.valor2 == "visita")
            {
                // Here qd.valor3 is read as the visit Idu that the media must belong to. The same
                // field was already used above as the fallback order Idu.
                query = ObjectContext.ImagensOs
                                .Where(it => it.IduOs == os.Idu
                                        && !it.Lixo
                                        && it.IduSolucao == qd.valor3);
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    DateTime dt = DateTime.Now;
                    if (DateTime.TryParse(qd.valor, out dt))
                    {
                        DateTime dtRefI = DateTime.Parse(qd.valor);
                        DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                        query = query.Where(it => it.DataFoto >= dtRefI &&
                                                it.DataFoto <= dtRefF
                                                && (it.NomePasta == null || it.NomePasta == ""));
                    }
                    else
                    {
                        query = query.Where(it => it.NomePasta == qd.valor);
                    }
                }
                total = query.Count();
                if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
                {
                    query = query.OrderBy(it => it.Observacao)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
                }
                else
                {
                    query = query.OrderBy(qd.orderby)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
                }
                foreach (var item in query)
                {
                    // Visit media use the same codes as the default family: "v" video, "d"
                    // document, and an empty code for images.
                    if (item.Observacao == "v")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        GetMinhaturaVideo(item, obj);
                        listaResultado.Add(obj);
                    }
                    else if (item.Observacao == "d")
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        listaResultado.Add(obj);
                    }
                    else if (string.IsNullOrEmpty(item.Observacao))
                    {
                        OSMhImgMob obj = new OSMhImgMob()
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
                        listaResultado.Add(obj);
                    }
                }

            }
            return new ResultadoListaDado()
            {
                totItens = total,
                listaItens = listaResultado
            };
        }

        /// <summary>
        /// When the video row records a thumbnail size above zero, the picture becomes the video's
        /// file name with ".png" instead of its own extension, for example "clip.mp4" becomes
        /// "clip.png". A null or zero size keeps the movie.png placeholder. ApagarArquivoFisico
        /// deletes that same name from img/min.
        /// </summary>
        private static void GetMinhaturaVideo(ImagensOs item, OSMhImgMob obj)
        {
            if (item.TamanhoMinhatura != null)
            {
                if (item.TamanhoMinhatura.Value > 0)
                {
                    string nomearq = Path.GetFileNameWithoutExtension(item.PathFisico);
                    obj.pathFisico = nomearq + ".png";
                }
            }
        }

        /// <summary>
        /// Lists one page of documents of the "dt" or "do" code for an order, chosen by qd.valor2.
        /// It uses the same order fallback through qd.valor3, the same day-or-folder narrowing,
        /// sorting and paging as GetOSImgById, and shows every item with the doc.png picture.
        /// </summary>
        public ResultadoListaDado GetOSDocById(QueryDado qd)
        {
            if (qd.valor == "<all>")
            {
                qd.valor = null;
            }
            int idOS = qd.valorInt;
             
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
            if (os == null)
            {
                os = new OrdemServico()
                {
                    Idu = qd.valor3
                };
            }
            IQueryable<ImagensOs> query = null;
            int total = 0;
            // Only the two document codes are handled. Any other qd.valor2 leaves query null for
            // the filter steps below.
            if (qd.valor2 == "dt")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && it.Observacao == "dt");

            }
            else if (qd.valor2 == "do")
            {
                query = ObjectContext.ImagensOs
                            .Where(it => it.IduOs == os.Idu
                                    && !it.Lixo
                                    && it.Observacao == "do");
            }
            // This narrowing works like GetOSImgById: a date selects a window from the parsed time
            // to one second before the same time next day, counting only media outside folders,
            // and any other text is a folder name.
            if (!string.IsNullOrEmpty(qd.valor))
            {
                DateTime dt = DateTime.Now;
                if (DateTime.TryParse(qd.valor, out dt))
                {
                    DateTime dtRefI = DateTime.Parse(qd.valor);
                    DateTime dtRefF = dtRefI.AddDays(1).AddSeconds(-1);
                    query = query.Where(it => it.DataFoto >= dtRefI &&
                                            it.DataFoto <= dtRefF
                                            && (it.NomePasta == null || it.NomePasta == ""));
                }
                else
                {
                    query = query.Where(it => it.NomePasta == qd.valor);
                }
            }
            total = query.Count();
            if (string.IsNullOrEmpty(qd.orderby) || !ProdutosLib.OrdenacaoValida(query.ElementType, qd.orderby))
            {
                query = query.OrderBy(it => it.Observacao)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
            }
            else
            {
                query = query.OrderBy(qd.orderby)
                                .Skip(qd.skip * qd.take)
                                .Take(qd.take);
            }
            List<OSMhImgMob> listaResultado = new List<OSMhImgMob>();
            foreach (var item in query)
            {
                OSMhImgMob obj = new OSMhImgMob()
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
                listaResultado.Add(obj);
            }
            return new ResultadoListaDado()
            {
                totItens = total,
                listaItens = listaResultado
            };
        }

        /// <summary>
        /// Applies edits to many media rows and saves them with one SaveChanges. Each row takes
        /// visibility, code, photo date, description, folder and analyst as sent. When padrao is
        /// true, every row of the same order and code (and the same visit when iduSolu is given)
        /// loses the Padrao flag, then this row gets it. When padrao is false the stored flag is
        /// left alone.
        /// </summary>
        public ResultadoObjDado UpdateListaImg(List<OSMhImgMob> lista)
        {
            foreach (var item in lista)
            {
                int idImg = item.idImg;
                string obs = item.obs;
                string iduSolu = item.iduSolu;
                var imgObj = ObjectContext.ImagensOs.Where(it => it.IdImagensOs == idImg).FirstOrDefault();
                imgObj.Invisivel = item.invisivel;
                imgObj.Observacao = item.obs;
                imgObj.DataFoto = item.dataFoto;
                imgObj.Descricao = item.descricao;
                imgObj.NomePasta = item.nomePasta;
                imgObj.IdAnalista = item.idAnalista;
                if (item.padrao)
                {
                    // This query runs in the database, so it matches stored Observacao values and
                    // not codes changed earlier in this call that are still unsaved. Rows it
                    // returns that are already tracked come back as the same instances, carrying
                    // their pending edits.
                    var qs = ObjectContext.ImagensOs.Where(it => it.IduOs == imgObj.IduOs && it.Observacao == obs);
                    if (!string.IsNullOrEmpty(iduSolu))
                    {
                        qs = qs.Where(it => it.IduSolucao == iduSolu);
                    }
                    foreach (var item1 in qs)
                    {
                        item1.Padrao = false;
                    }
                    // Setting the flag after the loop matters: the loop may have cleared this same
                    // row, and this line makes it the only Padrao row in its group.
                    imgObj.Padrao = true;
                }
            }
            try
            {
                // A single save covers every row in the list. On failure, the exception message is
                // returned in place of the list.
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado()
                {
                    erros = ex.Message
                };
            }
            return new ResultadoObjDado()
            {
                objeto = lista
            };
        }

        /// <summary>
        /// Applies the same edit rules as UpdateListaImg to a single media row: the fields are
        /// overwritten as sent, and padrao true moves the Padrao flag to this row within its order,
        /// code and optional visit.
        /// </summary>
        public ResultadoObjDado UpdateImg(OSMhImgMob qd)
        {
            int idImg = qd.idImg;
            string obs = qd.obs;
            string iduSolu = qd.iduSolu;
            var imgObj = ObjectContext.ImagensOs.Where(it => it.IdImagensOs == idImg).FirstOrDefault();
            imgObj.Invisivel = qd.invisivel;
            imgObj.Observacao = qd.obs;
            imgObj.DataFoto = qd.dataFoto;
            imgObj.Descricao = qd.descricao;
            imgObj.NomePasta = qd.nomePasta;
            imgObj.IdAnalista = qd.idAnalista;
            if (qd.padrao)
            {
                // The flag group is the order plus the code being saved and, when a visit Idu is
                // sent, that visit too. Without iduSolu, order-level and visit media sharing the
                // code lose the flag together.
                var qs = ObjectContext.ImagensOs.Where(it => it.IduOs == imgObj.IduOs && it.Observacao == obs);
                if (!string.IsNullOrEmpty(iduSolu))
                {
                    qs = qs.Where(it => it.IduSolucao == iduSolu);
                }
                foreach (var item1 in qs)
                {
                    item1.Padrao = false;
                }
                imgObj.Padrao = true;
            }
            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado()
                {
                    erros = ex.Message
                };
            }
            return new ResultadoObjDado()
            {
                objeto = qd
            };
        }

        /// <summary>
        /// Marks media rows as deleted and removes their stored files. A positive qd.valorInt
        /// targets one row, otherwise qd.valor holds a list of ids parsed by Util.ExtraiValoresInt.
        /// With neither, nothing is changed and an empty success is returned. The rows are not
        /// removed from the table.
        /// </summary>
        public ResultadoObjDado DeleteImg(QueryDado qd)
        {
            if (qd.valorInt > 0)
            {
                int idImg = qd.valorInt;
                var img = ObjectContext.ImagensOs.Where(it => it.IdImagensOs == idImg).FirstOrDefault();
                img.Lixo = true;
                // The stored files are removed before SaveChanges runs. A failed save returns the
                // fixed error text, but the file removal has already taken place.
                ApagarArquivoFisico(img);
                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            else if (!string.IsNullOrEmpty(qd.valor))
            {
                var lista = Util.ExtraiValoresInt(qd.valor);
                // Ids in the list that match no row are ignored, so unknown ids produce no error.
                var query = ObjectContext.ImagensOs.Where(it => lista.Contains(it.IdImagensOs));
                foreach (var item in query)
                {
                    item.Lixo = true;
                    ApagarArquivoFisico(item);
                }
                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            return new ResultadoObjDado()
            {
                objeto = null
            };
        }

        /// <summary>
        /// Deletes the stored files of one media row, from the bucket when ObjMem.usarBucket is on
        /// and from the local copy when ObjMem.copiaLocal is on, or from both. The layout under the
        /// base path is os/&lt;IduOs&gt;/ with img and img/min for pictures, doc for documents and
        /// video for videos. The code family decides which of these files are removed.
        /// </summary>
        public void ApagarArquivoFisico(ImagensOs obj)
        {
            if (ObjMem.usarBucket)
            {
                var path = JalneVik.Helpers.Util.GetPathImg(token, true) + "os";
                string pathFisicoOS = path + "";
                string pasta = pathFisicoOS + "/" + obj.IduOs;
                string pasta2 = pasta + "/img";
                string pasta3 = pasta + "/img/min";
                // Picture codes (empty, "3d", "camp", "news") remove the full image in img and the
                // same file name in img/min.
                if (string.IsNullOrEmpty(obj.Observacao) || obj.Observacao == "3d" || obj.Observacao == "camp" || obj.Observacao == "news")
                {
                    BucketS3Util.DeleteFile(pasta2 + "/" + obj.PathFisico, S3Client);
                    BucketS3Util.DeleteFile(pasta3 + "/" + obj.PathFisico, S3Client);
                }
                else if (obj.Observacao == "do" || obj.Observacao == "dt" || obj.Observacao == "d" || obj.Observacao == "3dd")
                {
                    BucketS3Util.DeleteFile(pasta + "/doc" + "/" + obj.PathFisico, S3Client);
                }
                else if (obj.Observacao == "3dv" || obj.Observacao == "campv" || obj.Observacao == "newsv" || obj.Observacao == "v")
                {
                    // Video codes remove the file in video and its thumbnail in img/min, named
                    // after the video with ".png". GetMinhaturaVideo uses the same naming rule.
                    BucketS3Util.DeleteFile(pasta + "/video" + "/" + obj.PathFisico, S3Client);
                    string nomearq = Path.GetFileNameWithoutExtension(obj.PathFisico);
                    BucketS3Util.DeleteFile(pasta3 + "/" + nomearq + ".png", S3Client);
                }

            }


            if (ObjMem.copiaLocal)
            {
                var path = JalneVik.Helpers.Util.GetPathImg(token, false);
                string pathFisicoOS = path + "os";
                // Missing folders are created before deleting. File.Delete does nothing when a
                // file is missing but throws when its folder is missing, so this keeps the deletes
                // from failing on an incomplete tree.
                if (!Directory.Exists(pathFisicoOS)) Directory.CreateDirectory(pathFisicoOS);
                string pasta = pathFisicoOS + "/" + obj.IduOs;
                if (!Directory.Exists(pasta)) { Directory.CreateDirectory(pasta); }
                string pasta2 = pasta + "/img";
                if (!Directory.Exists(pasta2)) { Directory.CreateDirectory(pasta2); }
                string pasta3 = pasta + "/img/min";
                // When img/min has to be created, the placeholder pictures movie.png, doc.png and
                // foto.png are copied into it from Util.GetPathImgsPadrao. Any copy error, such as
                // a file that already exists, is ignored so the delete still goes ahead.
                if (!Directory.Exists(pasta3))
                {
                    Directory.CreateDirectory(pasta3);
                    try
                    {
                        string path3 = JalneVik.Helpers.Util.GetPathImgsPadrao(false);
                        System.IO.File.Copy(path3 + "/movie.png", pasta3 + "/movie.png");
                        System.IO.File.Copy(path3 + "/doc.png", pasta3 + "/doc.png");
                        System.IO.File.Copy(path3 + "/foto.png", pasta3 + "/foto.png");
                    }catch(Exception) { }
                    
                }
                if (string.IsNullOrEmpty(obj.Observacao) || obj.Observacao == "3d" || obj.Observacao == "camp" || obj.Observacao == "news")
                {
                    System.IO.File.Delete(pasta2 + "/" + obj.PathFisico);
                    System.IO.File.Delete(pasta3 + "/" + obj.PathFisico);
                }
                else if (obj.Observacao == "do" || obj.Observacao == "dt" || obj.Observacao == "d" || obj.Observacao == "3dd")
                {
                    string pasta4 = pasta + "/doc";
                    if (!Directory.Exists(pasta4)) { Directory.CreateDirectory(pasta4); }
                    System.IO.File.Delete(pasta4 + "/" + obj.PathFisico);
                }
                else if (obj.Observacao == "3dv" || obj.Observacao == "campv" || obj.Observacao == "newsv" || obj.Observacao == "v")
                {
                    string pasta4 = pasta + "/video";
                    if (!Directory.Exists(pasta4)) { Directory.CreateDirectory(pasta4); }
                    System.IO.File.Delete(pasta4 + "/" + obj.PathFisico);
                    string nomearq = Path.GetFileNameWithoutExtension(obj.PathFisico);
                    System.IO.File.Delete(pasta3 + "/" + nomearq + ".png");
                }
            }
        }

        /// <summary>
        /// Marks orders as deleted. For a single id (qd.valorInt &gt; 0), the stored files of every
        /// media row of the order are removed as well, while the media rows themselves keep their
        /// Lixo value. For an id list in qd.valor, only the orders are marked.
        /// </summary>
        public ResultadoObjDado DeleteOS(QueryDado qd)
        {
            if (qd.valorInt > 0)
            {
                int idImg = qd.valorInt;
                var img = ObjectContext.OrdemServico
                                    .Include(it => it.ImagensOs)
                                    .Where(it => it.IdOrdemServico == idImg).FirstOrDefault();
                img.Lixo = true;
                // The Include above loads the order's media collection. Without it this loop would
                // see no rows and no files would be removed.
                foreach (var item in img.ImagensOs)
                {
                    ApagarArquivoFisico(item);
                }
                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            else if (!string.IsNullOrEmpty(qd.valor))
            {
                var lista = Util.ExtraiValoresInt(qd.valor);
                var query = ObjectContext.OrdemServico.Where(it => lista.Contains(it.IdOrdemServico));
                foreach (var item in query)
                {
                    item.Lixo = true;
                }
                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            return new ResultadoObjDado()
            {
                objeto = null
            };
        }

        /// <summary>
        /// Marks visits as deleted and removes the stored files of every media row whose IduSolucao
        /// equals the visit's Idu. A positive qd.valorInt targets one visit, otherwise qd.valor
        /// holds an id list. The media rows are not marked.
        /// </summary>
        public ResultadoObjDado DeleteVisita(QueryDado qd)
        {
            if (qd.valorInt > 0)
            {
                int idImg = qd.valorInt;
                var visita = ObjectContext.SolucoesOrdemServico.Where(it => it.IdSolucoesOrdemServico == idImg).FirstOrDefault();
                visita.Lixo = true;
                var qimgs = ObjectContext.ImagensOs.Where(it => it.IduSolucao == visita.Idu);
                if (qimgs.Any())
                {
                    foreach (var objImg in qimgs)
                    {
                        this.ApagarArquivoFisico(objImg);
                    }
                }

                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            else if (!string.IsNullOrEmpty(qd.valor))
            {
                var lista = Util.ExtraiValoresInt(qd.valor);
                var query = ObjectContext.SolucoesOrdemServico.Where(it => lista.Contains(it.IdSolucoesOrdemServico));
                // ToList reads all visits first, so the nested image queries in the loop do not
                // run while the outer result is still being read.
                foreach (var item in query.ToList())
                {
                    item.Lixo = true;
                    var qimgs = ObjectContext.ImagensOs.Where(it => it.IduSolucao == item.Idu);
                    if (qimgs.Any())
                    {
                        foreach (var objImg in qimgs)
                        {
                            this.ApagarArquivoFisico(objImg);
                        }
                    }
                }
                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            return new ResultadoObjDado()
            {
                objeto = null
            };
        }


        /// <summary>
        /// Removes person-to-order link rows, one by qd.valorInt or several from the id list in
        /// qd.valor. Only the link rows are deleted; the people themselves are untouched. Unlike
        /// the other delete methods, this is a real delete and not a Lixo flag.
        /// </summary>
        public ResultadoObjDado DeletePessoasOS(QueryDado qd)
        {
            if (qd.valorInt > 0)
            {
                int idImg = qd.valorInt;
                var visita = ObjectContext.PessoasOrdemServico.Where(it => it.IdPessoasOrdemServico == idImg).FirstOrDefault();
                ObjectContext.PessoasOrdemServico.Remove(visita);

                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            else if (!string.IsNullOrEmpty(qd.valor))
            {
                var lista = Util.ExtraiValoresInt(qd.valor);
                var query = ObjectContext.PessoasOrdemServico.Where(it => lista.Contains(it.IdPessoasOrdemServico));
                foreach (var item in query)
                {
                    // Remove only marks each row for deletion. The rows leave the table when
                    // SaveChanges runs below.
                    ObjectContext.PessoasOrdemServico.Remove(item);
                }
                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Dificuldade ao excluir dados"
                    };
                }
            }
            return new ResultadoObjDado()
            {
                objeto = null
            };
        }

        /// <summary>
        /// Narrows a media query to the family named in qd.valor4. Empty selects empty, null, "v"
        /// and "d". "3d", "camp" and "news" select their families, where camp and news also admit
        /// null codes, and "do" and "dt" select single codes. Any other value returns the query
        /// unchanged.
        /// </summary>
        public IQueryable<ImagensOs> GetFiltroForma(QueryDado qd, IQueryable<ImagensOs> query)
        {
            if (string.IsNullOrEmpty(qd.valor4))
            {
                query = query.Where(it => it.Observacao == ""
                                        || it.Observacao == null
                                        || it.Observacao == "v"
                                        || it.Observacao == "d");
            }
            else if (qd.valor4 == "3d")
            {
                query = query.Where(it => it.Observacao == "3d"
                                        || it.Observacao == "3dv"
                                        || it.Observacao == "3dd");
            }
            else if (qd.valor4 == "camp")
            {
                query = query.Where(it => it.Observacao == "camp"
                                        || it.Observacao == null
                                        || it.Observacao == "campv");
            }
            else if (qd.valor4 == "news")
            {
                query = query.Where(it => it.Observacao == "news"
                                        || it.Observacao == null
                                        || it.Observacao == "newsv");
            }
            else if (qd.valor4 == "do")
            {
                query = query.Where(it => it.Observacao == "do");
            }
            else if (qd.valor4 == "dt")
            {
                query = query.Where(it => it.Observacao == "dt");
            }
            return query;
        }

        /// <summary>
        /// Resolves which stored files a download or email covers and returns each file's name and
        /// code. When qd.valor3 is "pasta", qd.valor lists group keys (day, folder name or
        /// "&lt;all&gt;"), filtered by visit (qd.valor2) and family (qd.valor4). Otherwise qd.valor
        /// is one family code or a list of media ids. In every mode, qd.valor is overwritten with
        /// the last Observacao read.
        /// </summary>
        public List<ArqInfoDado> GetListaArquivos(QueryDado qd)
        {
            string ids = qd.valor;
            int idOS = qd.valorInt;
            string iduSolu = qd.valor2;
            // obs is declared outside every loop and is never reset, so it ends as the code of the
            // last row read across all keys. When no row is read it stays empty.
            string obs = "";
            List<ArqInfoDado> arquivos = new List<ArqInfoDado>();
            if (qd.valor3 == "pasta")
            {
                // Keys are read from qd.valor before any branch overwrites it, so the writes to
                // qd.valor inside the loop do not affect which keys are processed.
                var listaNomePasta = Util.ExtraiValoresString(ids);
                foreach (var itemNomePasta in listaNomePasta)
                {
                    DateTime dtVal = DateTime.Now;
                    // Any key that DateTime.TryParse accepts is treated as a day and every other
                    // key as a folder name, so a folder whose name parses as a date is read as a
                    // day.
                    if (!DateTime.TryParse(itemNomePasta, out dtVal))
                    {
                        // A visit Idu other than empty or "0" selects that visit's media.
                        // Otherwise only order-level media without a visit Idu are used.
                        if (!string.IsNullOrEmpty(iduSolu) && iduSolu != "0")
                        {
                            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
                            IQueryable<ImagensOs> query = null;
                            // Here the key is lower-cased before the "<all>" check, so "<ALL>"
                            // also matches, while the order-level branch below compares the key
                            // exactly. "<all>" drops the folder condition but keeps the exclusion
                            // of deleted and invisible media.
                            if (itemNomePasta.ToLower() == "<all>")
                            {
                                query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                                    it.IduSolucao == iduSolu &&
                                                                    !it.Lixo
                                                                    && !it.Invisivel
                                                                    );
                            }
                            else
                            {
                                query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                                    it.IduSolucao == iduSolu &&
                                                                    it.NomePasta == itemNomePasta &&
                                                                    !it.Lixo
                                                                    && !it.Invisivel);
                            }
                            // The family filter from qd.valor4 is added on top of the visit and
                            // folder conditions through GetFiltroForma.
                            query = this.GetFiltroForma(qd, query);
                            foreach (var item in query)
                            {
                                obs = item.Observacao;
                                arquivos.Add(
                                    new ArqInfoDado()
                                    {
                                        path = item.PathFisico,
                                        tipo = item.Observacao
                                    }
                                    );
                            }
                            qd.valor = obs;
                        }
                        else
                        {
                            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
                            IQueryable<ImagensOs> query = null;
                            if (itemNomePasta == "<all>")
                            {
                                query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                                    (it.IduSolucao == null || it.IduSolucao == "") &&
                                                                    !it.Lixo
                                                                    && !it.Invisivel);
                            }
                            else
                            {
                                query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                                    (it.IduSolucao == null || it.IduSolucao == "") &&
                                                                    it.NomePasta == itemNomePasta &&
                                                                    !it.Lixo
                                                                    && !it.Invisivel);

                            }
                            query = this.GetFiltroForma(qd, query);
                            foreach (var item in query)
                            {
                                obs = item.Observacao;
                                arquivos.Add(
                                    new ArqInfoDado()
                                    {
                                        path = item.PathFisico,
                                        tipo = item.Observacao
                                    }
                                    );
                            }
                            qd.valor = obs;
                        }

                    }
                    else
                    {
                        // The window is built from the parsed date's date part, so a key with a
                        // time still covers the whole day from 00:00:00 to 23:59:59. This differs
                        // from GetOSImgById, which starts at the parsed time. Folder names are not
                        // checked in this day filter.
                        DateTime dI = dtVal.Date;
                        DateTime dF = dtVal.Date.AddDays(1).AddSeconds(-1);
                        if (!string.IsNullOrEmpty(iduSolu) && iduSolu != "0")
                        {
                            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
                            var query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                                it.IduSolucao == iduSolu &&
                                                                it.DataFoto >= dI &&
                                                                it.DataFoto <= dF &&
                                                                !it.Lixo
                                                                && !it.Invisivel);
                            query = this.GetFiltroForma(qd, query);
                            foreach (var item in query)
                            {
                                obs = item.Observacao;
                                arquivos.Add(
                                    new ArqInfoDado()
                                    {
                                        path = item.PathFisico,
                                        tipo = item.Observacao
                                    }
                                    );
                            }
                            qd.valor = obs;
                        }
                        else
                        {
                            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
                            var query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                                (it.IduSolucao == null || it.IduSolucao == "") &&
                                                                it.DataFoto >= dI &&
                                                                it.DataFoto <= dF &&
                                                                !it.Lixo
                                                                && !it.Invisivel);

                            query = this.GetFiltroForma(qd, query);
                            foreach (var item in query)
                            {
                                obs = item.Observacao;
                                arquivos.Add(
                                    new ArqInfoDado()
                                    {
                                        path = item.PathFisico,
                                        tipo = item.Observacao
                                    }
                                    );
                            }
                            qd.valor = obs;
                        }
                    }
                }

            }
            else
            {
                // In this mode qd.valor is one exact code. The empty code matches only rows whose
                // Observacao equals the empty string. Deleted rows are excluded but invisible ones
                // are kept, and GetFiltroForma is not applied.
                if (ids == "do" || ids == "dt"
                        || ids == ""
                        || ids == "3d"
                        || ids == "camp"
                        || ids == "news")
                {
                    var lista = Util.ExtraiValoresInt(ids);
                    var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == idOS).FirstOrDefault();
                    if (!string.IsNullOrEmpty(iduSolu) && iduSolu != "0")
                    {
                        var query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                        it.Observacao == ids &&
                                                        it.IduSolucao == iduSolu &&
                                                        !it.Lixo);
                        foreach (var item in query)
                        {
                            obs = item.Observacao;
                            arquivos.Add(
                                new ArqInfoDado()
                                {
                                    path = item.PathFisico,
                                    tipo = item.Observacao
                                }
                                );
                        }
                    }
                    else
                    {
                        var query = ObjectContext.ImagensOs.Where(it => it.IduOs == os.Idu &&
                                                            it.Observacao == ids &&
                                                            (it.IduSolucao == null || it.IduSolucao == "") &&
                                                            !it.Lixo);
                        foreach (var item in query)
                        {
                            obs = item.Observacao;
                            arquivos.Add(
                                new ArqInfoDado()
                                {
                                    path = item.PathFisico,
                                    tipo = item.Observacao
                                }
                                );
                        }
                    }

                }
                else
                {
                    // Any other value is parsed as a list of media ids. Those rows are returned if
                    // not deleted, whatever order or visit they belong to.
                    var lista = Util.ExtraiValoresInt(ids);
                    var query = ObjectContext.ImagensOs.Where(it => lista.Contains(it.IdImagensOs) && !it.Lixo);
                    foreach (var item in query)
                    {
                        obs = item.Observacao;
                        arquivos.Add(
                            new ArqInfoDado()
                            {
                                path = item.PathFisico,
                                tipo = item.Observacao
                            }
                            );
                    }
                }
                qd.valor = obs;
            }

            return arquivos;
        }
        /// <summary>
        /// Returns the selected files as bytes and sets qd.valorInt to the number of files. Exactly
        /// one file is returned as raw content, two or more are packed into a zip, and none gives
        /// an empty zip. The files are read from path plus os/&lt;Idu&gt;/ and a doc, video or img
        /// subfolder chosen by code, from the bucket or from disk.
        /// </summary>
        public byte[] GetArquivos(QueryDado qd, string path)
        {
            List<ArqInfoDado> arquivos = null;
            // The list must be built first. It reads qd.valorInt and qd.valor3 before this method
            // reuses them, and it overwrites qd.valor.
            arquivos = this.GetListaArquivos(qd);

            string iduos = "";
            //guarda referencia do iduOs
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == qd.valorInt).FirstOrDefault();
            // The order's Idu names the storage folder. The order is looked up by id, then by
            // qd.valor3 as an Idu, then through a MensagemHome row with that Idu, in which case a
            // temporary order that is never saved supplies the Idu.
            if (os == null)
            {
                os = ObjectContext.OrdemServico.Where(it => it.Idu == qd.valor3).FirstOrDefault();
            }
            if(os == null)
            {
                var objMessage = ObjectContext.MensagemHome.Where(it => it.Idu == qd.valor3).FirstOrDefault();
                if(objMessage != null)
                {
                    os = new OrdemServico();
                    os.Idu = objMessage.Idu;
                }
            }
            iduos = os.Idu;
            // With a local copy, the order folder and its doc and img subfolders are created up
            // front.
            if (ObjMem.copiaLocal)
            {
                if (!Directory.Exists(path + "os/" + iduos + "/")) Directory.CreateDirectory(path + "os/" + iduos + "/");
                if (!Directory.Exists(path + "os/" + iduos + "/doc/")) Directory.CreateDirectory(path + "os/" + iduos + "/doc/");
                if (!Directory.Exists(path + "os/" + iduos + "/img/")) Directory.CreateDirectory(path + "os/" + iduos + "/img/");
            }

            using (var memoryStream = new MemoryStream())
            {
                // leaveOpen is true so that disposing the archive, which writes the zip's central
                // directory, leaves memoryStream open for ToArray below.
                using (var ziparchieve = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                {
                    foreach (var item in arquivos)
                    {
                        string pathD = "";
                        // The code picks the folder: document codes read from doc, video codes
                        // from video, and every other code, including empty ones, from img.
                        if (item.tipo == "do" || item.tipo == "dt" ||
                            item.tipo == "3dd" || item.tipo == "d")
                        {
                            pathD = path + "os/" + iduos + "/doc/";
                        }
                        else if (item.tipo == "v" || item.tipo == "3dv" ||
                                item.tipo == "campv" || item.tipo == "newsv")
                        {
                            pathD = path + "os/" + iduos + "/video/";
                        }
                        else
                        {
                            pathD = path + "os/" + iduos + "/img/";
                        }

                        // With two or more files, each becomes a zip entry named after its stored
                        // file name and written with the fastest compression.
                        if (arquivos.Count > 1)
                        {
                            var zipentry = ziparchieve.CreateEntry(item.path, CompressionLevel.Fastest);
                            byte[] fileData = null;
                            if(JalneVik.Config.ObjMem.usarBucket)
                            {
                                fileData = BucketS3Util.DownloadFile(pathD + item.path);
                            }
                            else
                            {
                                fileData = System.IO.File.ReadAllBytes(pathD + item.path);
                            }
                            using (var entryStream = zipentry.Open())
                            {
                                entryStream.Write(fileData, 0, fileData.Length);
                            }
                        }
                        else
                        {
                            // With one file, its content is returned at once and no zip is built,
                            // so the caller gets the file itself and qd.valorInt is 1.
                            if (arquivos.Count > 0)
                            {
                                byte[] data = null;
                                if (JalneVik.Config.ObjMem.usarBucket)
                                {
                                    data = BucketS3Util.DownloadFile(pathD + arquivos[0].path);
                                }
                                else
                                {
                                    data = System.IO.File.ReadAllBytes(pathD + arquivos[0].path);
                                }
                                qd.valorInt = arquivos.Count;
                                return data;
                            }
                        }
                    }
                }
                // This point is reached only with zero or at least two files. ToArray runs after
                // the archive is disposed, so the bytes hold a complete zip, which is empty when
                // there were no files.
                qd.valorInt = arquivos.Count;
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Zips the files chosen by GetListaArquivos and emails them to the order's destinatario.
        /// Unlike GetArquivos, even a single file is zipped, and there is no MensagemHome fallback.
        /// It fails early when no person or no email is found. On success the result is empty, with
        /// qd.valorInt set to the number of files.
        /// </summary>
        public ResultadoObjDado GetEnviarEmail(QueryDado qd, string path)
        {
            List<ArqInfoDado> arquivos = null;
            // Only errors from building the file list are caught here and turned into a fixed
            // message. Failures while reading files or sending the email are not caught by this
            // method.
            try
            {
                arquivos = this.GetListaArquivos(qd);
            }catch(Exception)
            {
                return new ResultadoObjDado()
                {
                    erros = "Dificuldade ao gerar email"
                };
            }
            string iduos = "";
            //guarda referencia do iduOs
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == qd.valorInt).FirstOrDefault();
            if (os == null)
            {
                os = ObjectContext.OrdemServico.Where(it => it.Idu == qd.valor3).FirstOrDefault();
            }
            iduos = os.Idu;
            // The recipient is the person stored as the order's destinatario, read by that id.
            var pessoaDestino = ObjectContext.Pessoa.Where(it => it.IdPessoa == os.IdDestinatario).FirstOrDefault();

            if (pessoaDestino == null)
            {
                return new ResultadoObjDado()
                {
                    erros = "Pessoa não localizada"
                };
            }
            if (string.IsNullOrEmpty(pessoaDestino.Email))
            {
                return new ResultadoObjDado()
                {
                    erros = "Email não cadastrado"
                };
            }

            if (ObjMem.copiaLocal)
            {
                if (!Directory.Exists(path + "os/" + iduos + "/")) Directory.CreateDirectory(path + "os/" + iduos + "/");
                if (!Directory.Exists(path + "os/" + iduos + "/doc/")) Directory.CreateDirectory(path + "os/" + iduos + "/doc/");
                if (!Directory.Exists(path + "os/" + iduos + "/img/")) Directory.CreateDirectory(path + "os/" + iduos + "/img/");
            }

            using (var memoryStream = new MemoryStream())
            {
                using (var ziparchieve = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                {
                    foreach (var item in arquivos)
                    {
                        string pathD = "";
                        if (item.tipo == "do" || item.tipo == "dt" ||
                            item.tipo == "3dd" || item.tipo == "d")
                        {
                            pathD = path + "os/" + iduos + "/doc/";
                        }
                        else if (item.tipo == "v" || item.tipo == "3dv" ||
                                item.tipo == "campv" || item.tipo == "newsv")
                        {
                            pathD = path + "os/" + iduos + "/video/";
                        }
                        else
                        {
                            pathD = path + "os/" + iduos + "/img/";
                        }
                        // Every selected file becomes an entry, named after its stored file name,
                        // and its bytes come from the bucket or from disk according to
                        // ObjMem.usarBucket.
                        var zipentry = ziparchieve.CreateEntry(item.path, CompressionLevel.Fastest);
                        byte[] fileData = null;
                        if (JalneVik.Config.ObjMem.usarBucket)
                        {
                            fileData = BucketS3Util.DownloadFile(pathD + item.path);
                        }
                        else
                        {
                            fileData = System.IO.File.ReadAllBytes(pathD + item.path);
                        }
                        using (var entryStream = zipentry.Open())
                        {
                            entryStream.Write(fileData, 0, fileData.Length);
                        }
                    }
                }
                qd.valorInt = arquivos.Count;
                // ToArray runs after the archive's using block has ended, so the buffer holds the
                // finished zip.
                var buffer = memoryStream.ToArray();
                // qd.valor now holds the last Observacao that GetListaArquivos read, and it is
                // passed along with the zip to EmailUtil.EnviaArquivos.
                EmailUtil.EnviaArquivos(pessoaDestino.Email, buffer, 1, qd.valor, ObjectContext);
            }

            return new ResultadoObjDado();
        }




        /// <summary>
        /// Emails a QR code picture made from qd.qrCode, attached as "qrcode.png", along with the
        /// order's two descriptions and qd.valor. A qd.valor3 of "padrao" sends it to the
        /// configured default address; any other value sends it to the order's destinatario. A
        /// missing config row, order, default address or recipient email each returns its own error
        /// text.
        /// </summary>
        public ResultadoObjDado GetEnviarQRCode(EMailSMSMob qd, string path)
        {
            ConfigSiteApp cfg = ObjectContext.ConfigSiteApp.FirstOrDefault();
            if (cfg == null)
            {
                return new ResultadoObjDado()
                {
                    erros = "Sem configuração"
                };
            }
            var os = ObjectContext.OrdemServico.Where(it => it.IdOrdemServico == qd.valorInt).FirstOrDefault();
            if (os == null)
            {
                return new ResultadoObjDado()
                {
                    erros = "Projeto não localizado"
                };
            }
            if (qd.valor3 == "padrao")
            {
                if (string.IsNullOrEmpty(cfg.EmailPadrao))
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Email padrão não configurado"
                    };
                }
                // QRCodeUtil.GetQRCode produces the picture bytes from the text, and the same call
                // is made in both branches.
                var buffer = QRCodeUtil.GetQRCode(qd.qrCode);
                EmailUtil.EnviaMsgProj(os.Descricao, os.DescricaoMais, qd.valor, buffer, "qrcode.png", cfg.EmailPadrao, "", ObjectContext);
            }
            else
            {
                // The recipient is found through the order's destinatario id, and the check below
                // needs that person's email to be non-empty.
                var pessoa = ObjectContext.Pessoa.Where(it => it.IdPessoa == os.IdDestinatario).FirstOrDefault();
                if (string.IsNullOrEmpty(pessoa.Email))
                {
                    return new ResultadoObjDado()
                    {
                        erros = "Pessoa sem email"
                    };
                }
                var buffer = QRCodeUtil.GetQRCode(qd.qrCode);
                EmailUtil.EnviaMsgProj(os.Descricao, os.DescricaoMais, qd.valor, buffer, "qrcode.png", pessoa.Email, "", ObjectContext);
            }
            return new ResultadoObjDado();
        }

    }
}
