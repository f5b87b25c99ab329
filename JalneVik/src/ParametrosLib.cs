/*
 * Serves parameter, device and home-message lists plus a startup check, all against one data
 * context obtained from a token. The list methods share one pattern: filter, count the matches
 * before paging, apply either a validated dynamic ordering or a default one, then page, and return
 * the page with the pre-paging total. GetInicializacaoDado also runs account upkeep at most once
 * per day. BloquearDevedores and AtivarPessoasSaldoZero change people's situation based on their
 * oldest unpaid debit, and a single SaveChanges then stores those changes with the new sync date.
 * VerificarSinalizacao flags customers whose net sales pass the next multiple of a configured
 * amount.
 */
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using JalneVik.Helpers;
using BravaRen.PostModels; 
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using DraleRio.MyModels;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using static JalneVik.Helpers.ContextoUtil;

namespace JalneVik
{
    /// <summary>
    /// All methods share this instance's context and its change tracking, so entity changes made by
    /// one method are written only when some later SaveChanges on the same context runs.
    /// </summary>
    public class ParametrosLib
    {
        private string token;
        private DadosEntities ObjectContext;

        public ParametrosLib(string token)
        {
            // Every query in this class runs against the context that ContextoUtil returns for
            // this token.
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }                      

        public ResultadoListaDado GetParametrosGerais(QueryDado queryDado)
        {
            IQueryable<DraleRio.Models.ParametrosGerais> oQuery = ObjectContext.ParametrosGerais.AsQueryable();
            if (queryDado != null && !String.IsNullOrEmpty(queryDado.valor))
            {
                // The text filter is applied only when valor is non-empty; otherwise every
                // parameters row is listed.
                oQuery = oQuery.Where(it => it.Descricao.Contains(queryDado.valor));                
            }
            // The count is taken before ordering and paging, so totItens reports all matches
            // rather than the size of the returned page.
            int totItens = oQuery.Count();

            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby))
                {
                    // The direction is appended with no separator, so it must carry its own
                    // leading space: "Descricao" plus " desc" gives "Descricao desc", while "desc"
                    // alone would produce an unknown property name and fail validation.
                    string orderBy = queryDado.orderby + queryDado.orderbyAD;
                    // The string is handed to Dynamic LINQ, so it is first checked against the
                    // entity's public properties; a rejected string throws instead of being parsed
                    // as an expression.
                    if (!OrdenacaoValida(typeof(DraleRio.Models.ParametrosGerais), orderBy))
                    {
                        throw new ArgumentException("orderby");
                    }
                    oQuery = oQuery.OrderBy(orderBy);
                }
                else
                {
                    oQuery = oQuery.OrderBy(it => it.Descricao);
                }
                // skip is a page index, not a row count: skip 2 with take 10 passes over 20 rows
                // and returns rows 21 to 30.
                oQuery = oQuery.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();                
            }
            ResultadoListaDado listaDado = JsonUtil.GetResultado(oQuery, 0);
            listaDado.totItens = totItens;
            return listaDado;
        }

        /// <summary>
        /// Accepts comma-separated clauses, each a property path with an optional direction. "A
        /// desc" passes, "A up" and "A desc x" fail, and a trailing comma fails because it leaves
        /// an empty clause.
        /// </summary>
        private static bool OrdenacaoValida(Type tipo, string orderBy)
        {
            foreach (string parte in orderBy.Split(','))
            {
                string[] tokens = parte.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0 || tokens.Length > 2) return false;
                if (tokens.Length == 2 && !new[] { "asc", "ascending", "desc", "descending" }.Contains(tokens[1].ToLowerInvariant())) return false;
                string[] nomes = tokens[0].Split('.');
                // A leading "it." segment is skipped as the lambda parameter prefix, but only when
                // more segments follow it; a lone "it" is looked up as a property.
                int inicio = nomes.Length > 1 && String.Equals(nomes[0], "it", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
                Type atual = tipo;
                for (int i = inicio; i < nomes.Length; i++)
                {
                    // The lookup ignores case, and each segment is resolved on the previous
                    // property's type, so "A.B" needs a property B on the type of A.
                    PropertyInfo prop = atual.GetProperty(nomes[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop == null) return false;
                    atual = prop.PropertyType;
                }
            }
            return true;
        }

        public ResultadoObjDado GetParametrosGeraisPadrao(QueryDado queryDado)
        {
            // queryDado is not read; the first row marked Padrao is returned, and no other row is
            // considered.
            DraleRio.Models.ParametrosGerais oParam = ObjectContext.ParametrosGerais.FirstOrDefault(it => it.Padrao == true);
            return JsonUtil.GetResultadoObj(oParam);
        }        

        public ResultadoListaDado GetDevicesInicializar(string nomeMaquina, string cpu, string hd, string os, string usuario, QueryDado queryDado)
        {
            // A device is identified only by its CPU and disk pair. Machine name, OS and logged-in
            // user are overwritten on every call.
            DraleRio.Models.Devices oDevice = ObjectContext.Devices.FirstOrDefault(it => it.CpuInfo == cpu && it.HdInfo == hd);
            if (oDevice == null)
            {
                oDevice = new DraleRio.Models.Devices
                { CpuInfo = cpu, HdInfo = hd, DataCriacao = DateTime.Now };
                ObjectContext.Devices.Add(oDevice);
            }
            oDevice.Os = os;
            oDevice.DataUltimoAcesso = DateTime.Now;
            oDevice.NomeMaquina = nomeMaquina;
            oDevice.UsuarioLogadoSo = usuario;
            // Saving first gives a newly added device its stored key before the query below
            // filters on IdDevices.
            ObjectContext.SaveChanges();

            // The saved device is read back through the same count, order and paging steps as the
            // other lists.
            IQueryable<DraleRio.Models.Devices> oQuery = ObjectContext.Devices.Where(it => it.IdDevices == oDevice.IdDevices);
            int totItens = oQuery.Count();

            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby))
                {
                    string orderBy = queryDado.orderby + queryDado.orderbyAD;
                    if (!OrdenacaoValida(typeof(DraleRio.Models.Devices), orderBy))
                    {
                        throw new ArgumentException("orderby");
                    }
                    oQuery = oQuery.OrderBy(orderBy);
                }
                else
                {
                    oQuery = oQuery.OrderBy(it => it.IdDevices);
                }
                oQuery = oQuery.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();                
            }
            ResultadoListaDado listaDado = JsonUtil.GetResultado(oQuery, 0);
            listaDado.totItens = totItens;
            return listaDado;
        }

        public ResultadoListaDado GetMensagemHomeByUser(QueryDado queryDado)
        {
            // valor is matched against either the person or the message text, and results are
            // ordered newest DataInicio first.
            IQueryable<MensagemHome> oQuery = ObjectContext.MensagemHome.Where(it => it.Pessoa.Contains(queryDado.valor) || it.Mensagem.Contains(queryDado.valor)).OrderByDescending(it => it.DataInicio);

            int totItens = oQuery.Count();

            if (queryDado != null)
            {
                // Only paging is applied here. The fixed order by DataInicio is kept, and
                // queryDado.orderby is not read.
                oQuery = oQuery.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();                
            }
            ResultadoListaDado listaDado = JsonUtil.GetResultado(oQuery, 0);
            listaDado.totItens = totItens;
            return listaDado;
        }

        public ResultadoObjDado GetInicializacaoDado(QueryDado queryDado)
        {
            int modulo = 0;
            // If parsing fails, modulo stays 0. If no module matches, dado keeps its defaults
            // apart from the server time.
            Int32.TryParse(queryDado.valor, out modulo);

            InicializacaoDado dado = new InicializacaoDado();
            dado.dataHoraServidor = DateTime.Now;
            DraleRio.Models.Modulo oMod = ObjectContext.Modulo.FirstOrDefault(it => it.IdModulo == modulo);
            if(oMod != null)
            {
                dado.id = modulo;
                dado.atualizacaoCritica = oMod.AtualizacaoCritica;
                dado.bloqueado = oMod.Bloqueado;
                dado.mensagemBloqueio = oMod.MensagemBloqueio;
                dado.corMensagemBloqueio = oMod.CorMensagemBloqueio;
            }
            List<InicializacaoDado> listaDado = new List<InicializacaoDado>();
            listaDado.Add(dado);
            DraleRio.Models.ParametrosGerais oParam = ObjectContext.ParametrosGerais.FirstOrDefault(it => it.Padrao == true);
            if(oParam != null)
            {
                // Upkeep runs when BlockLiberaPessoaDia is set and the upkeep has never run, or
                // when the last sync date is before today. Storing today's date then skips it for
                // the rest of the day.
                if ((oParam.BlockLiberaPessoaDia && oParam.DataSincContaPessoa == null) ||
                (oParam.DataSincContaPessoa != null && oParam.DataSincContaPessoa.Value.Date < DateTime.Now.Date))
                {
                    // Both methods only change tracked Pessoa entities. The SaveChanges below
                    // stores their changes together with the new sync date.
                    BloquearDevedores();
                    AtivarPessoasSaldoZero();
                    oParam.DataSincContaPessoa = DateTime.Now.Date;
                    ObjectContext.SaveChanges();
                }

                // Requiring ValorSinalizaPessoa above zero also keeps the division in
                // VerificarSinalizacao from dividing by zero.
                if(oParam.VerificarSinalizacao == true && oParam.ValorSinalizaPessoa > 0)
                {
                    VerificarSinalizacao(oParam);
                }
            }
            return JsonUtil.GetResultadoObj(listaDado.FirstOrDefault());
        }

        /// <summary>
        /// Covers accounts with a non-zero balance whose person is not in situation 500. A future
        /// DataTolerancia makes the person active (situation 1) and skips the debt check for that
        /// account.
        /// </summary>
        public void BloquearDevedores()
        {
            // MovimentoContaPessoa is included because the credit and debit sums below run in
            // memory over the loaded movements.
            var qryPessoaContaSemEmprestimo = ObjectContext.PessoaConta.Include(it => it.IdPessoaNavigation).ThenInclude(it => it.Funcionarios)
                .Include(it => it.IdPessoaNavigation).ThenInclude(it => it.Fornecedores).Include(it => it.IdPessoaNavigation).ThenInclude(it => it.Clientes)
                .Include(it => it.MovimentoContaPessoa).Where(it => it.Saldo != 0 && it.IdPessoaNavigation.IdSituacao != 500);
            foreach (var item in qryPessoaContaSemEmprestimo.ToList())
            {
                if (item.IdPessoaNavigation != null)
                {
                    if (item.IdPessoaNavigation.DataTolerancia != null && DateTime.Now < item.IdPessoaNavigation.DataTolerancia)
                    {
                        if (item.IdPessoaNavigation.IdSituacao != 1)
                        {
                            Pessoa pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == item.IdPessoa);
                            pessoa.IdSituacao = 1;
                            pessoa.ObsMotivo = "";
                            pessoa.DataUltUpdate = DateTime.Now;
                        }
                        continue;
                    }
                }
                // The debits are run through oldest first against the sum of all credits: the first
                // debit that takes the running total past that sum is the oldest one left unpaid.
                // For example, credits of 80 against debits of 50, 30 and 40 find the debit of 40.
                decimal saldoMaximoPermitido = item.MovimentoContaPessoa.Where(it => it.Credito == true).Sum(it => it.Valor);
                decimal saldo = 0;
                MovimentoContaPessoa movContaPessoaCurrent = null;
                foreach (var itemEmpregoFiltro in item.MovimentoContaPessoa.Where(it => it.Credito == false).OrderBy(it => it.DataMovimento))
                {
                    saldo += itemEmpregoFiltro.Valor;
                    if (saldo > saldoMaximoPermitido)
                    {
                        movContaPessoaCurrent = itemEmpregoFiltro;
                        break;
                    }
                }
                // null means the debits never exceed the credits, so the person's situation is
                // left as it is.
                if(movContaPessoaCurrent != null)
                {
                    // The 30 days are measured from the oldest unpaid debit. One dated 45 days ago
                    // blocks the person; one dated 10 days ago leaves them unchanged.
                    if (movContaPessoaCurrent.DataMovimento < DateTime.Now.AddDays(-30))
                    {
                        Pessoa pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == movContaPessoaCurrent.IdPessoaContaNavigation.IdPessoa);
                        pessoa.IdSituacao = 2;   //status bloqueado                    
                        pessoa.ObsMotivo = "Bloqueio por identificação de débito com mais de 30 dias";
                        pessoa.DataUltUpdate = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Reactivates people who are in neither situation 1 nor 500 when no debit is left unpaid,
        /// or when the oldest unpaid debit is at most 30 days old. For example, credits of 100
        /// against debits of 60 and 40 never exceed 100, so the person is activated.
        /// </summary>
        public void AtivarPessoasSaldoZero()
        {
            var qryPessoaContaSemMenoscabo = ObjectContext.PessoaConta.Include(it => it.IdPessoaNavigation).ThenInclude(it => it.Funcionarios)
                .Include(it => it.IdPessoaNavigation).ThenInclude(it => it.Fornecedores).Include(it => it.IdPessoaNavigation).ThenInclude(it => it.Clientes)
                .Include(it => it.MovimentoContaPessoa).Where(it => it.IdPessoaNavigation.IdSituacao != 1 && it.IdPessoaNavigation.IdSituacao != 500);
            foreach (var item in qryPessoaContaSemMenoscabo.ToList())
            {
                decimal saldoMaximoPermitido = item.MovimentoContaPessoa.Where(it => it.Credito == true).Sum(it => it.Valor);
                decimal saldo = 0;
                MovimentoContaPessoa movContaPessoaCurrent = null;
                foreach (var itemEmpregoFiltro in item.MovimentoContaPessoa.Where(it => it.Credito == false).OrderBy(it => it.DataMovimento))
                {
                    saldo += itemEmpregoFiltro.Valor;
                    if (saldo > saldoMaximoPermitido)
                    {
                        movContaPessoaCurrent = itemEmpregoFiltro;
                        break;
                    }
                }
                if (movContaPessoaCurrent != null)
                {
                    // This uses >= where BloquearDevedores uses <, so an unpaid debit close to 30
                    // days old falls on only one side of the rule.
                    if (movContaPessoaCurrent.DataMovimento >= DateTime.Now.AddDays(-30))
                    {
                        Pessoa pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == movContaPessoaCurrent.IdPessoaContaNavigation.IdPessoa);
                        pessoa.IdSituacao = 1;   //status ativo                    
                        pessoa.ObsMotivo = "";
                        pessoa.DataUltUpdate = DateTime.Now;
                    }
                }
                else
                {
                    var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == item.IdPessoa);
                    pessoa.IdSituacao = 1;   //status ativo                    
                    pessoa.ObsMotivo = "";
                    pessoa.DataUltUpdate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Only people with RecebeMerchan set who are not yet flagged are checked. Their net value
        /// is sales minus returns, counting only rows with situation item 1.
        /// </summary>
        public void VerificarSinalizacao(DraleRio.Models.ParametrosGerais paramCurrent)
        {
            var qryPessoa = ObjectContext.Pessoa.Where(it => it.RecebeMerchan == true && it.Sinaliza == false);
            decimal valorSinal = paramCurrent.ValorSinalizaPessoa;
            foreach (var itemPessoa in qryPessoa.ToList())
            {
                decimal valorVenda = 0;
                // The Any check keeps valorVenda at 0 when the person has no matching sale, and
                // the same is done below for returns.
                if (ObjectContext.CupomFiscalVenda.Any(it => it.IdSituacoesItens == 1 && it.IdClientes == itemPessoa.IdPessoa))
                {
                    valorVenda = ObjectContext.CupomFiscalVenda.Where(it => it.IdSituacoesItens == 1 && it.IdClientes == itemPessoa.IdPessoa).Sum(it => it.ValorTotalLiquido);
                }
                decimal valorDevolucao = 0;
                if (ObjectContext.Devolucoes.Any(it => it.IdSituacoesItens == 1 && it.IdCliente == itemPessoa.IdPessoa))
                {
                    valorDevolucao = ObjectContext.Devolucoes.Where(it => it.IdSituacoesItens == 1 && it.IdCliente == itemPessoa.IdPessoa).Sum(it => it.TotalLiquido);
                }
                decimal valorLiquido = valorVenda - valorDevolucao;

                // The next threshold is the stored last value rounded to a multiple of the amount,
                // plus one step. With an amount of 100 and a stored 250, 2.5 rounds to 2, giving
                // 300; a net of 320 then sets Sinaliza.
                int numSinal = Convert.ToInt32(itemPessoa.ValorUltSinaliza / valorSinal);
                numSinal++;
                decimal valorMinimoSinaliza = valorSinal * numSinal;

                // The stored value is replaced for every person checked, flagged or not, so the
                // next check starts from the latest net.
                itemPessoa.ValorUltSinaliza = valorLiquido;
                if (valorLiquido > valorMinimoSinaliza)
                {
                    itemPessoa.Sinaliza = true;
                }
            }
            // A single save writes the flags and stored values for all checked people.
            ObjectContext.SaveChanges();
        }
    }
}
