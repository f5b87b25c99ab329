/*
 * Turns project events, client downloads and back-office announcements into push notices. Each
 * public method picks the devices to reach and builds an unsaved Notificacoes row, then hands both
 * to EnviarPush. EnviarPush turns the devices into recipient rows, calls EnviarFirebase once with
 * the professionals' key and once with the clients' key, stamps the outcome on the notice, and
 * saves the notice with its recipients in one SaveChanges. The public methods return errors in
 * ResultadoObjDado.erros instead of throwing. A switched-off notice or an event with no matching
 * device returns an empty result with no error.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrameTia.GerModels;
using DraleRio.MobModels.OSMh.Ger;
using JalneVik.Config;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace JalneVik.Mobile.Ger
{
    /// <summary>
    /// Push notices (FCM legacy HTTP send at endPush). A change the professional made to a project
    /// (upload, project, visit) goes to the devices of the project's clients with chaveFirebaseCli;
    /// a client's download goes to the professional's devices with chaveFirebaseAdm. Each one runs
    /// only when the professional's switch is on (Push1 upload, Push2 project, Push3 visit, Push4
    /// download) and carries his MsgPush text. What is sent is stored in Notificacoes with one
    /// NotificacoesDestinatarios row per device. No device: nothing is sent or stored.
    /// </summary>
    public class NotificacoesLibMob
    {
        /// <summary>
        /// The professional's access token, given to the constructor. It selects the Profissionais
        /// row in the Ger context and the tenant context used by EnviarNotificacaoCliente;
        /// EnviarPushAnunciante does not use it.
        /// </summary>
        string token;

        public NotificacoesLibMob(string token)
        {
            this.token = token;
        }

        // qd.valorInt: the project (OrdemServico) id.
        public async Task<ResultadoObjDado> EnviarNotificacaoUpload(QueryDado qd)
        {
            // The three client notices differ only in the type label, the switch and custom text
            // read from the professional, and the default title and text taken from ObjMem.
            return await EnviarNotificacaoCliente(qd.valorInt, "Upload", prof => prof.Push1, prof => prof.MsgPush1, ObjMem.msgTituloUpload, ObjMem.msgUpload);
        }

        public async Task<ResultadoObjDado> EnviarNotificacaoMudaProjeto(QueryDado qd)
        {
            return await EnviarNotificacaoCliente(qd.valorInt, "MudaProjeto", prof => prof.Push2, prof => prof.MsgPush2, ObjMem.msgTituloAlterarProj, ObjMem.msgAlterarProj);
        }

        public async Task<ResultadoObjDado> EnviarNotificacaoMudaObra(QueryDado qd)
        {
            return await EnviarNotificacaoCliente(qd.valorInt, "MudaObra", prof => prof.Push3, prof => prof.MsgPush3, ObjMem.msgTituloAlterarObra, ObjMem.msgAlterarObra);
        }

        // qd.valor: the name of the client who downloaded.
        public async Task<ResultadoObjDado> EnviarNotificacaoDownload(QueryDado qd)
        {
            try
            {
                var ctxG = ContextoUtil.GetGerContext();
                // A token with no professional is reported as an error, while a switched-off Push4
                // below returns an empty result with no error.
                var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == token);
                if (prof == null)
                {
                    return new ResultadoObjDado { erros = "Profissional não localizado" };
                }
                if (!prof.Push4)
                {
                    return new ResultadoObjDado();
                }

                // Only active devices of this professional are contacted and recorded.
                var dispositivos = ctxG.ProfissionaisDispositivos.Where(it => it.IdProfissionais == prof.IdProfissionais && !it.Inativa).ToList();

                var titulo = ObjMem.msgTituloDownload;
                // The client's name is appended after a space, so title T with valor N becomes "T
                // N"; an empty valor leaves the title as it is.
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    titulo = titulo + " " + qd.valor;
                }
                var notificacao = new Notificacoes
                {
                    DataNotificacao = DateTime.Now,
                    Tipo = "Download",
                    Titulo = titulo,
                    Mensagem = string.IsNullOrEmpty(prof.MsgPush4) ? ObjMem.msgDownload : prof.MsgPush4,
                    IdProfissionais = prof.IdProfissionais,
                    Destino = "prof"
                };
                // The data payload carries only the type; client notices also carry the project id
                // and the professional's token.
                var dados = new { tipo = notificacao.Tipo };

                // The client list is empty, so the clients' key sends no request for this notice.
                return await EnviarPush(ctxG, notificacao, dispositivos, new List<ClientesDispositivos>(), dados);
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado { erros = ex.Message };
            }
        }

        /// <summary>
        /// Notice from the back office to the professionals (prof) and/or the clients (cli) of the
        /// cities in cidades (CodigoMunicipio codes separated by ';'; empty means every city). The
        /// clients of a city are the clients linked to its professionals.
        /// </summary>
        public async Task<ResultadoObjDado> EnviarPushAnunciante(NotificaMob notifica)
        {
            try
            {
                var ctxG = ContextoUtil.GetGerContext();
                // Entries are trimmed and blanks dropped, so a string holding only separators or
                // spaces also means every city.
                var cidades = notifica.cidades.ExtraiValoresString().Select(it => it.Trim()).Where(it => it != "").ToList();

                var profs = ctxG.Profissionais.Where(it => !it.Removido);
                if (cidades.Any())
                {
                    profs = profs.Where(it => cidades.Contains(it.CodigoMunicipio));
                }
                // The ids are read once and reused by both device queries. If the city filter
                // matches nobody, the list is empty, no device is found, and EnviarPush sends and
                // stores nothing.
                var idsProfs = profs.Select(it => it.IdProfissionais).ToList();

                var dispProfs = new List<ProfissionaisDispositivos>();
                if (notifica.prof)
                {
                    dispProfs = ctxG.ProfissionaisDispositivos.Where(it => it.IdProfissionais.HasValue && idsProfs.Contains(it.IdProfissionais.Value) && !it.Inativa).ToList();
                }

                var dispClientes = new List<ClientesDispositivos>();
                if (notifica.cli)
                {
                    // A client linked to several of these professionals appears only once in the
                    // id list.
                    var idsClientes = ctxG.ClientesProfissionais.Where(it => idsProfs.Contains(it.IdProfissionais)).Select(it => it.IdClientes).Distinct().ToList();
                    dispClientes = ctxG.ClientesDispositivos.Where(it => it.IdClientes.HasValue && idsClientes.Contains(it.IdClientes.Value) && !it.Inativa).ToList();
                }

                // Destino records which audiences were asked for, whether or not they have
                // devices; both flags give "prof;cli". With neither flag both device lists stay
                // empty and nothing is sent.
                var destino = new List<string>();
                if (notifica.prof)
                {
                    destino.Add("prof");
                }
                if (notifica.cli)
                {
                    destino.Add("cli");
                }
                // IdProfissionais is left unset because the notice belongs to no single
                // professional.
                var notificacao = new Notificacoes
                {
                    DataNotificacao = DateTime.Now,
                    Tipo = "Anunciante",
                    Titulo = notifica.titulo,
                    Mensagem = notifica.mensagem,
                    Destino = string.Join(";", destino)
                };
                var dados = new { tipo = notificacao.Tipo };

                return await EnviarPush(ctxG, notificacao, dispProfs, dispClientes, dados);
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado { erros = ex.Message };
            }
        }

        /// <summary>
        /// The project's clients are its IdDestinatario and the persons in PessoasOrdemServico; a
        /// tenant person is a Ger client through ClientesProfissionais (this professional,
        /// IdPessoaProf), as GetMultiOS reads it.
        /// </summary>
        private async Task<ResultadoObjDado> EnviarNotificacaoCliente(int idOS, string tipo, Func<Profissionais, bool> ligado, Func<Profissionais, string> msgProf, string titulo, string msgPadrao)
        {
            try
            {
                var ctxG = ContextoUtil.GetGerContext();
                var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == token);
                if (prof == null)
                {
                    return new ResultadoObjDado { erros = "Profissional não localizado" };
                }
                if (!ligado(prof))
                {
                    return new ResultadoObjDado();
                }

                var ctx = ContextoUtil.GetMHContext(token);
                // The project is read in the professional's tenant context, with its persons
                // loaded so their ids can be matched against Ger links.
                var os = ctx.OrdemServico.Include(it => it.PessoasOrdemServico).FirstOrDefault(it => it.IdOrdemServico == idOS);
                if (os == null)
                {
                    return new ResultadoObjDado { erros = "Projeto não localizado" };
                }

                // Persons 5 and 7 plus destinatario 9 give [5, 7, 9]. A destinatario that is also
                // in the list appears twice, which Contains below ignores.
                var idsPessoas = os.PessoasOrdemServico.Select(it => it.IdPessoa).ToList();
                if (os.IdDestinatario.HasValue)
                {
                    idsPessoas.Add(os.IdDestinatario.Value);
                }
                // Tenant person ids become Ger client ids only through links of this professional.
                // A person with no link yields no client and is skipped without an error.
                var idsClientes = ctxG.ClientesProfissionais.Where(it => it.IdProfissionais == prof.IdProfissionais && it.IdPessoaProf.HasValue && idsPessoas.Contains(it.IdPessoaProf.Value)).Select(it => it.IdClientes).Distinct().ToList();
                var dispositivos = ctxG.ClientesDispositivos.Where(it => it.IdClientes.HasValue && idsClientes.Contains(it.IdClientes.Value) && !it.Inativa).ToList();

                // The switch's custom text wins; a null or empty one falls back to msgPadrao.
                var mensagem = msgProf(prof);
                var notificacao = new Notificacoes
                {
                    DataNotificacao = DateTime.Now,
                    Tipo = tipo,
                    Titulo = titulo,
                    Mensagem = string.IsNullOrEmpty(mensagem) ? msgPadrao : mensagem,
                    IdProfissionais = prof.IdProfissionais,
                    Destino = "cli"
                };
                // The data payload sends the type, the project id and the professional's token
                // alongside the title and body.
                var dados = new { tipo = tipo, idOS = os.IdOrdemServico, token = prof.Token };

                return await EnviarPush(ctxG, notificacao, new List<ProfissionaisDispositivos>(), dispositivos, dados);
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado { erros = ex.Message };
            }
        }

        private async Task<ResultadoObjDado> EnviarPush(GerContext ctxG, Notificacoes notificacao, List<ProfissionaisDispositivos> dispProfs, List<ClientesDispositivos> dispClientes, object dados)
        {
            // With no device the method returns before any request and before saving, so no
            // Notificacoes row exists for this event.
            if (!dispProfs.Any() && !dispClientes.Any())
            {
                return new ResultadoObjDado();
            }

            // Each device becomes one recipient row holding its token. EnviarFirebase writes Ok
            // and Erro onto these same objects, so sending has to happen before they are attached
            // and saved.
            var destProfs = dispProfs.Select(it => new NotificacoesDestinatarios { IdProfissionaisDispositivos = it.IdProfissionaisDispositivos, Token = it.Token }).ToList();
            var destClientes = dispClientes.Select(it => new NotificacoesDestinatarios { IdClientesDispositivos = it.IdClientesDispositivos, Token = it.Token }).ToList();

            // An empty list makes EnviarFirebase's loop run zero times and return "", so only a
            // side with devices sends a request. Errors from both keys are joined into one text.
            var erros = "";
            erros += await EnviarFirebase(ObjMem.chaveFirebaseAdm, destProfs, notificacao, dados);
            erros += await EnviarFirebase(ObjMem.chaveFirebaseCli, destClientes, notificacao, dados);

            // Ok reflects only failed requests. A device the service refuses sets ClienteErro and
            // that device's Erro, but leaves Ok true.
            notificacao.Ok = string.IsNullOrEmpty(erros);
            notificacao.Erro = string.IsNullOrEmpty(erros) ? null : erros;
            foreach (var dest in destProfs.Concat(destClientes))
            {
                notificacao.NotificacoesDestinatarios.Add(dest);
            }
            // A save failure is added to the errors, but the pushes have already gone out, so
            // devices may hold a notice that is not stored.
            try
            {
                ctxG.Notificacoes.Add(notificacao);
                ctxG.SaveChanges();
            }
            catch (Exception ex)
            {
                erros += ex.Message;
            }

            if (!string.IsNullOrEmpty(erros))
            {
                return new ResultadoObjDado { erros = erros };
            }
            return new ResultadoObjDado();
        }

        /// <summary>
        /// One request per 1000 devices (the registration_ids limit). The answer's results follow
        /// the order of registration_ids: each device row gets its Ok/Erro, and a device the
        /// service refuses marks ClienteErro. A failed request marks all its devices and returns
        /// its error text.
        /// </summary>
        private async Task<string> EnviarFirebase(string chave, List<NotificacoesDestinatarios> destinatarios, Notificacoes notificacao, object dados)
        {
            var erros = "";
            // With 2500 devices the batches start at 0, 1000 and 2000, with sizes 1000, 1000 and
            // 500.
            for (int i = 0; i < destinatarios.Count; i += 1000)
            {
                var lote = destinatarios.Skip(i).Take(1000).ToList();
                string erro = null;
                try
                {
                    using (var client = new HttpClient())
                    {
                        // The server key goes in the Authorization header as "key=" followed by
                        // chave; TryAddWithoutValidation skips header format checks.
                        client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", "key=" + chave);
                        // Every token in the batch receives the same notification and data.
                        string jsonCriado = JsonConvert.SerializeObject(new
                        {
                            registration_ids = lote.Select(it => it.Token).ToList(),
                            notification = new { title = notificacao.Titulo, body = notificacao.Mensagem },
                            data = dados
                        });
                        HttpContent c = new StringContent(jsonCriado, Encoding.UTF8, "application/json");

                        var result = await client.PostAsync(ObjMem.endPush, c);
                        var readTask = await result.Content.ReadAsStringAsync();
                        if (result.IsSuccessStatusCode)
                        {
                            var resposta = JObject.Parse(readTask);
                            var resultados = resposta["results"] as JArray;
                            for (int j = 0; j < lote.Count; j++)
                            {
                                // Result j belongs to lote[j]. An entry with no error field, or no
                                // entry at that index, marks the device Ok.
                                var erroDisp = resultados != null && j < resultados.Count ? (string)resultados[j]["error"] : null;
                                lote[j].Ok = erroDisp == null;
                                lote[j].Erro = erroDisp;
                                if (erroDisp != null)
                                {
                                    notificacao.ClienteErro = true;
                                }
                            }
                        }
                        else
                        {
                            // For a non-success status the message holds the status code and
                            // reason phrase; the response body is not included.
                            erro = (int)result.StatusCode + " " + result.ReasonPhrase;
                        }
                    }
                }
                catch (Exception ex)
                {
                    erro = ex.GetBaseException().Message;
                }

                if (erro != null)
                {
                    foreach (var dest in lote)
                    {
                        dest.Ok = false;
                        // Each device's Erro is cut to its first 200 characters. The returned text
                        // keeps the full message, one line per failed batch.
                        dest.Erro = erro.Length > 200 ? erro.Substring(0, 200) : erro;
                    }
                    erros += erro + "\n";
                }
            }
            return erros;
        }
    }
}
