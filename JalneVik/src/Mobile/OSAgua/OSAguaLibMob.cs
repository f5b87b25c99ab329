/*
 * Serves the mobile app against one tenant's AguaContext chosen by the token. It handles sign-in,
 * paged person and order searches, opening an order with its entry message, the release message,
 * and replacing an order's item list. One context is created in the constructor and shared by
 * every method, so entities tracked in one call stay tracked for later calls on the same instance.
 * Orders are flattened by GetOSAguaMob and items by GetItensOSAguaMob. Exceptions are returned
 * through GetErros or GetErrosObj instead of being thrown.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.AguaModels;
using DraleRio.MobModels.Login;
using DraleRio.MobModels.OSAgua;
using DraleRio.MobModels.OSMh;
using JalneVik.Config;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik.Mobile.OSAgua
{
    public class OSAguaLibMob
    {
        private string token;
        private AguaContext ObjectContext;

        public OSAguaLibMob(string token)
        {
            this.token = token;
            // The context is built once from the token and kept for the instance's lifetime.
            ObjectContext = ContextoUtil.GetAguaContext(token);
        }

        public ResultadoObjDado Login(UsuarioLoginMob2 usuario)
        {
            try
            {
                if (string.IsNullOrEmpty(usuario.usuario) || string.IsNullOrEmpty(usuario.senha))
                {
                    return new ResultadoObjDado() { erros = "Informe um usuário e senha" };
                }
                // The login field is tried first as UsuarioAcesso, then as Email, so either one
                // signs in; if several rows match, the first one wins.
                var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.UsuarioAcesso == usuario.usuario);
                if (pessoa == null)
                {
                    pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.Email == usuario.usuario);
                }

                if (pessoa == null)
                {
                    return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
                }

                // An empty stored password takes the typed one and saves it, so the first login
                // sets the password. Otherwise the check is an exact, case-sensitive string
                // comparison.
                if (String.IsNullOrEmpty(pessoa.SenhaAcesso))
                {
                    pessoa.SenhaAcesso = usuario.senha;
                    ObjectContext.SaveChanges();
                }
                else if (pessoa.SenhaAcesso != usuario.senha)
                {
                    return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
                }

                // Only situations 1 and 100 may sign in. This runs after the password step, so an
                // inactive person can still have a first password saved before being refused.
                if (pessoa.IdSituacao != 1 && pessoa.IdSituacao != 100)
                {
                    return new ResultadoObjDado() { erros = "Usuário inátivo" };
                }

                // The reply also carries ObjMem.tokenPath in usarTokenPath.
                UsuarioLoginMob2 usuarioLogado = new UsuarioLoginMob2()
                {
                    idPessoa = pessoa.IdPessoa,
                    nome = pessoa.Nome,
                    usuario = pessoa.UsuarioAcesso,
                    senha = pessoa.SenhaAcesso,
                    func = pessoa.Func,
                    adm = pessoa.Adm,
                    usarTokenPath = ObjMem.tokenPath
                };
                return new ResultadoObjDado() { objeto = usuarioLogado };
            }
            catch (Exception ex)
            {
                return ex.GetErrosObj();
            }
        }

        public ResultadoListaDado GetSelPessoa(QueryDado qd)
        {
            try
            {
                // Persons in situation 500 never appear in the selection.
                IQueryable<Pessoa> listaPes = ObjectContext.Pessoa.Where(it => it.IdSituacao != 500);
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    listaPes = listaPes.Where(it => it.Nome.Contains(qd.valor));
                }

                // The total is counted before paging, so it covers every match and not just the
                // page.
                var totItens = listaPes.Count();

                // skip is a page number: skip 2 with take 20 passes over 40 rows. A take of 0
                // returns an empty page with the full total.
                listaPes = listaPes.OrderBy(it => it.Nome).Skip(qd.skip * qd.take).Take(qd.take);
                List<SelPessoaMob> listaPessoas = new List<SelPessoaMob>();
                foreach (Pessoa item in listaPes)
                {
                    listaPessoas.Add(new SelPessoaMob()
                    {
                        idPessoa = item.IdPessoa,
                        nome = item.Nome,
                        email = item.Email
                    });
                }

                return new ResultadoListaDado() { listaItens = listaPessoas, totItens = totItens };
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        public ResultadoListaDado GetOrdemServicoByBuscaAddOS(QueryDado qd)
        {
            try
            {
                IQueryable<OrdemServico> query = ObjectContext.OrdemServico
                    .Include(it => it.IdDestinatarioNavigation)
                    .Include(it => it.IdStatusOrdemServicoNavigation);
                if (!string.IsNullOrEmpty(qd.valor))
                {
                    int idOS = 0;
                    // A non-numeric valor leaves idOS at 0, so matching then rests on IdentManual
                    // and the client's name.
                    int.TryParse(qd.valor, out idOS);
                    query = query.Where(it => it.IdOrdemServico == idOS || it.IdentManual.Contains(qd.valor) || it.IdDestinatarioNavigation.Nome.Contains(qd.valor));
                }

                var totItens = query.Count();

                // Newest orders come first; a take of 0 or less returns every match unpaged.
                query = query.OrderByDescending(it => it.DataAbertura);
                if (qd.take > 0)
                {
                    query = query.Skip(qd.skip * qd.take).Take(qd.take);
                }
                List<OSAguaMob> itens = new List<OSAguaMob>();
                foreach (var item in query)
                {
                    itens.Add(GetOSAguaMob(item));
                }

                return new ResultadoListaDado() { listaItens = itens, totItens = totItens };
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        public ResultadoListaDado GetItensOS(QueryDado qd)
        {
            try
            {
                IQueryable<ItensOrdemServicoAgua> query = ObjectContext.ItensOrdemServicoAgua;
                // A positive valorInt selects by order id; otherwise valor is matched against the
                // items' IduOs.
                if (qd.valorInt > 0)
                {
                    query = query.Where(it => it.IdOrdemServico == qd.valorInt);
                }
                else
                {
                    query = query.Where(it => it.IduOs == qd.valor);
                }

                List<ItensOSAguaMob> itens = new List<ItensOSAguaMob>();
                foreach (var item in query.OrderBy(it => it.IdItens))
                {
                    itens.Add(GetItensOSAguaMob(item));
                }

                // No paging here, so totItens is just the number of items returned.
                return new ResultadoListaDado() { listaItens = itens, totItens = itens.Count };
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        /// <summary>
        /// Opens an order for the client valorInt, with the identification valor and the entry count
        /// valor2, in the first status that does not close the order, and sends the entry message.
        /// </summary>
        public ResultadoObjDado GetAbrirOS(QueryDado qd)
        {
            try
            {
                var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == qd.valorInt);
                if (pessoa == null)
                {
                    return new ResultadoObjDado() { erros = "Cliente não localizado" };
                }

                int quantEntrada = 0;
                // A missing or non-numeric valor2 gives an entry count of 0.
                int.TryParse(qd.valor2, out quantEntrada);

                // Status 1 is kept only when no status with FechaOs false exists.
                OrdemServico os = new OrdemServico()
                {
                    Idu = Util.GetIDU(),
                    IdStatusOrdemServico = 1,
                    IdDestinatario = pessoa.IdPessoa,
                    IdentManual = qd.valor,
                    QuantEntrada = quantEntrada,
                    DataAbertura = DateTime.Now
                };
                // The lowest-id status that does not close orders is chosen.
                var status = ObjectContext.StatusOrdemServico.OrderBy(it => it.IdStatusOrdemServico).FirstOrDefault(it => !it.FechaOs);
                if (status != null)
                {
                    os.IdStatusOrdemServico = status.IdStatusOrdemServico;
                }
                ObjectContext.OrdemServico.Add(os);
                // The order is saved before the message so its generated id is set. If the message
                // call throws, an error is returned even though the order already exists.
                ObjectContext.SaveChanges();

                WhatsAppLib.EnviaWhatsAbreOS(os, pessoa);

                // The order is reloaded with its client and status so the reply has the client
                // name and the status description and color.
                os = ObjectContext.OrdemServico
                    .Include(it => it.IdDestinatarioNavigation)
                    .Include(it => it.IdStatusOrdemServicoNavigation)
                    .FirstOrDefault(it => it.IdOrdemServico == os.IdOrdemServico);
                return new ResultadoObjDado() { objeto = GetOSAguaMob(os) };
            }
            catch (Exception ex)
            {
                return ex.GetErrosObj();
            }
        }

        /// <summary>
        /// Sends the release message of the order valorInt (or of the idu valor) to its client.
        /// </summary>
        public ResultadoObjDado GetLiberarOS(QueryDado qd)
        {
            try
            {
                IQueryable<OrdemServico> query = ObjectContext.OrdemServico
                    .Include(it => it.IdDestinatarioNavigation)
                    .Include(it => it.IdStatusOrdemServicoNavigation);
                OrdemServico os = null;
                // Uses the same lookup rule as GetItensOS: a positive valorInt means the order id,
                // otherwise valor is the Idu.
                if (qd.valorInt > 0)
                {
                    os = query.FirstOrDefault(it => it.IdOrdemServico == qd.valorInt);
                }
                else
                {
                    os = query.FirstOrDefault(it => it.Idu == qd.valor);
                }
                if (os == null)
                {
                    return new ResultadoObjDado() { erros = "Ordem de serviço não localizada" };
                }
                // The message needs the client, so an order with no destinatario stops here.
                if (os.IdDestinatarioNavigation == null)
                {
                    return new ResultadoObjDado() { erros = "Cliente não localizado" };
                }

                WhatsAppLib.EnviaWhatsLiberaOS(os, os.IdDestinatarioNavigation);

                // The order's status is not changed; only the message is sent.
                return new ResultadoObjDado() { objeto = GetOSAguaMob(os) };
            }
            catch (Exception ex)
            {
                return ex.GetErrosObj();
            }
        }

        /// <summary>
        /// The list is the whole set of items of the order: items of the order missing from it are
        /// removed, those with an id are updated and those without one are added. With concluir the
        /// order is closed now, in the first status that closes orders if there is one.
        /// </summary>
        public ResultadoListaDado UpdateOrdemServico(int idOS, List<ItensOSAguaMob> itens, bool concluir, string obs, string fonte, string user)
        {
            try
            {
                var os = ObjectContext.OrdemServico.Include(it => it.ItensOrdemServicoAgua).FirstOrDefault(it => it.IdOrdemServico == idOS);
                if (os == null)
                {
                    return new ResultadoListaDado() { comErros = true, erros = "Ordem de serviço não localizada" };
                }
                if (itens == null)
                {
                    itens = new List<ItensOSAguaMob>();
                }

                // Removal runs first: every existing item whose id is not in the list is deleted,
                // so an empty or null list deletes all the order's items.
                List<int> listaIds = itens.Where(it => it.id > 0).Select(it => it.id).ToList();
                foreach (var item in os.ItensOrdemServicoAgua.Where(it => !listaIds.Contains(it.IdItens)).ToList())
                {
                    ObjectContext.ItensOrdemServicoAgua.Remove(item);
                }

                foreach (var itemCad in itens)
                {
                    ItensOrdemServicoAgua item = null;
                    // An id that is not among this order's items is not used to update anything;
                    // it is added as a new item instead.
                    if (itemCad.id > 0)
                    {
                        item = os.ItensOrdemServicoAgua.FirstOrDefault(it => it.IdItens == itemCad.id);
                    }
                    if (item == null)
                    {
                        item = new ItensOrdemServicoAgua();
                        os.ItensOrdemServicoAgua.Add(item);
                    }
                    // IduOs is copied from the order so the items can also be found by idu, as
                    // GetItensOS does when valorInt is 0.
                    item.IduOs = os.Idu;
                    item.IdProdutos = itemCad.idProdutos;
                    item.Codigo = itemCad.codigo;
                    item.Descricao = itemCad.descricao;
                    item.Quantidade = itemCad.quantidade;
                }

                // The note is overwritten every time, even with null.
                os.Observacao = obs;

                if (concluir)
                {
                    // DataConcluido is set even when no closing status exists, and GetOSAguaMob
                    // then reports the order as closed from this date alone.
                    os.DataConcluido = DateTime.Now;
                    var status = ObjectContext.StatusOrdemServico.OrderBy(it => it.IdStatusOrdemServico).FirstOrDefault(it => it.FechaOs);
                    if (status != null)
                    {
                        os.IdStatusOrdemServico = status.IdStatusOrdemServico;
                    }
                }

                // One SaveChanges commits the removals, updates, additions, note and closing
                // together.
                ObjectContext.SaveChanges();

                // The reply is the item list read back, so new items come back with their
                // generated ids.
                return GetItensOS(new QueryDado() { valorInt = os.IdOrdemServico });
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        /// <summary>
        /// Missing client or entry count becomes 0. Name and status fields are filled only when
        /// those navigations were loaded.
        /// </summary>
        private OSAguaMob GetOSAguaMob(OrdemServico os)
        {
            OSAguaMob osCad = new OSAguaMob()
            {
                idOS = os.IdOrdemServico,
                iduOS = os.Idu,
                idStatusOS = os.IdStatusOrdemServico,
                identManual = os.IdentManual,
                idCliente = os.IdDestinatario ?? 0,
                quantEntrada = os.QuantEntrada ?? 0,
                dataAbertura = os.DataAbertura,
                dataConcluida = os.DataConcluido,
                obs = os.Observacao,
                fechada = os.DataConcluido != null,
                codigoUf = os.CodigoUf
            };
            if (os.IdDestinatarioNavigation != null)
            {
                osCad.nomeCliente = os.IdDestinatarioNavigation.Nome;
            }
            if (os.IdStatusOrdemServicoNavigation != null)
            {
                osCad.descricaoStatus = os.IdStatusOrdemServicoNavigation.Descricao;
                osCad.corStatus = os.IdStatusOrdemServicoNavigation.CorFundo;
                // An order counts as closed if it has a conclusion date or its status closes
                // orders.
                osCad.fechada = osCad.fechada || os.IdStatusOrdemServicoNavigation.FechaOs;
            }

            return osCad;
        }

        private ItensOSAguaMob GetItensOSAguaMob(ItensOrdemServicoAgua item)
        {
            return new ItensOSAguaMob()
            {
                id = item.IdItens,
                idOS = item.IdOrdemServico,
                iduOS = item.IduOs,
                idProdutos = item.IdProdutos,
                codigo = item.Codigo,
                descricao = item.Descricao,
                quantidade = item.Quantidade
            };
        }
    }
}
