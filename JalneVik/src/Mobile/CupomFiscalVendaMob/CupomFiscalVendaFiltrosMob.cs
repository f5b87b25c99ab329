/*
 * Builds the filter options offered for a set of sales receipts, one FiltroResultDado per option,
 * grouped by chaveInt. GetFiltrosVendas reads the receipt query the caller passes in. It looks up
 * people, payment methods and situations in its own DadosEntities context, which the constructor
 * opens from the token. Each option takes the next value of a running counter as its id, so ids
 * are unique and follow the order in which the groups are added. Most groups carry a count of
 * matching receipts, and each count is a separate query.
 */
using DraleRio.Models;
using JalneVik.Helpers;
using BraroRel.ResultModels;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik.Mobile.CupomFiscalVendaMob
{
    public class CupomFiscalVendaFiltrosMob
    {
        private string token;
        /// <summary>
        /// Lookup context for the Pessoa, FormaPagamento and SituacoesItens rows that
        /// GetFiltrosVendas reads.
        /// </summary>
        private DadosEntities ObjectContext;

        public CupomFiscalVendaFiltrosMob(string token)
        {
            this.token = token;
            // The context comes from the token, so each instance reads the data that this token
            // selects.
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        /// <summary>
        /// The receipt query is run many times: once for each Any check, each distinct-id list and
        /// each option count. An empty query yields only the fixed entries, meaning the optional
        /// period entry and the three chaveInt 6 entries.
        /// </summary>
        public List<FiltroResultDado> GetFiltrosVendas(IQueryable<CupomFiscalVenda> query, bool comPeriodo)
        {
            var result = new List<FiltroResultDado>();

            int cont = 1;
            // With comPeriodo, the first option is a period entry with id 1, no text, a hidden
            // count and a shown total in blue. The note options then take ids 2 to 4 and cont
            // reaches 5. Without comPeriodo they take ids 1 to 3 and cont reaches 4.
            if (comPeriodo)
            {
                result.Add(new FiltroResultDado()
                {
                    quant = 0,quantVisivel = false, id = cont, idInfo = 0, chaveInt = 0, valor = "", totVisivel = true, corFonte = "Blue"
                });
                cont++;
            }
            // These three chaveInt 6 options are fixed, with idInfo 0, 1 and 2 and no count,
            // whatever the query holds.
            result.Add(new FiltroResultDado()
            {
                quantVisivel = false, 
                id = cont, 
                idInfo = 0, 
                chaveInt = 6, 
                valor = "Todas"
            });
            cont++;
            result.Add(new FiltroResultDado()
            {
                quantVisivel = false,
                id = cont,
                idInfo = 1,
                chaveInt = 6,
                valor = "Com nota",
            });
            cont++;
            result.Add(new FiltroResultDado()
            {
                quantVisivel = false,
                id = cont,
                idInfo = 2,
                chaveInt = 6,
                valor = "Sem nota",
            });
            cont++;

            // VENDEDORES
            if (query.Any(it => it.IdVendedor == null))
            {
                var quant = query.Where(it => it.IdVendedor == null).Count();
                result.Add(new FiltroResultDado()
                {
                    quant = quant,
                    quantVisivel = true,
                    id = cont,
                    chaveInt = 1,
                    idInfo = 0,
                    valor = "Sem vendedor"
                });
                cont++;
            }
            if (query.Any(it => it.IdVendedor != null))
            {
                List<int?> ids = query.Where(it => it.IdVendedor != null).Select(it => it.IdVendedor).Distinct().ToList();
                // ids is loaded into a list first, as the receipt query belongs to another context.
                // A seller id with no matching Pessoa row gets no option,
                // so the seller counts can add up to less than the total.
                foreach (Pessoa item in this.ObjectContext.Pessoa.Where(it => ids.Contains(it.IdPessoa)).ToList())
                {
                    // One count query runs per seller, so N sellers add N round trips.
                    var quant = query.Where(it => it.IdVendedor == item.IdPessoa).Count();
                    result.Add(new FiltroResultDado()
                    {
                        quant = quant,
                        quantVisivel = true,
                        id = cont,
                        chaveInt = 1,
                        idInfo = item.IdPessoa,
                        valor = item.Nome
                    });
                    cont++;
                }
            }
            // CLIENTES
            if (query.Any(it => it.IdClientes == null))
            {
                var quant = query.Where(it => it.IdClientes == null).Count();
                result.Add(new FiltroResultDado()
                {
                    quant = quant,
                    quantVisivel = true,
                    id = cont,
                    chaveInt = 2,
                    idInfo = 0,
                    valor = "Cliente não identificado"
                });
                cont++;
            }
            if (query.Any(it => it.IdClientes != null))
            {
                List<int?> ids = query.Where(it => it.IdClientes != null).Select(it => it.IdClientes).Distinct().ToList();
                // Client ids follow the same path as seller ids, and the options appear in the
                // order the Pessoa rows come back.
                foreach (Pessoa item in this.ObjectContext.Pessoa.Where(it => ids.Contains(it.IdPessoa)).ToList())
                {
                    var quant = query.Where(it => it.IdClientes == item.IdPessoa).Count();
                    result.Add(new FiltroResultDado()
                    {
                        quant = quant,
                        quantVisivel = true,
                        id = cont,
                        chaveInt = 2,
                        idInfo = item.IdPessoa,
                        valor = item.Nome
                    });
                    cont++;
                }
            }
            // REFERENCIAS
            if (query.Any(it => it.NomeReferenciaPreVenda == null || it.NomeReferenciaPreVenda == ""))
            {
                var quant = query.Where(it => it.NomeReferenciaPreVenda == null || it.NomeReferenciaPreVenda == "").Count();
                result.Add(new FiltroResultDado()
                {
                    quant = quant,
                    quantVisivel = true,
                    id = cont,
                    chaveInt = 3,
                    idInfo = 0,
                    valor = "Sem referência"
                });
                cont++;
            }
            if (query.Any(it => it.NomeReferenciaPreVenda != null && it.NomeReferenciaPreVenda != ""))
            {
                // References have no table of their own, so each option carries the name itself in
                // valor and leaves idInfo at 0.
                IQueryable<string> ids = query.Where(it => it.NomeReferenciaPreVenda != null && it.NomeReferenciaPreVenda != "").Select(it => it.NomeReferenciaPreVenda).Distinct();
                // All distinct names are loaded, and only then are the first 50 kept in memory. No
                // ordering is applied, so which 50 appear depends on the order the query returns
                // them. The counts of the listed names can therefore add up to less than the
                // total.
                IEnumerable<string> refes = ids.ToList().Take(50);
                foreach (string item in refes)
                {
                    var quant = query.Where(it => it.NomeReferenciaPreVenda == item).Count();
                    result.Add(new FiltroResultDado()
                    {
                        quant = quant,
                        quantVisivel = true,
                        id = cont,
                        chaveInt = 3,
                        idInfo = 0,
                        valor = item
                    });
                    cont++;
                }
            }
            // FORMAS PAGAMENTOS
            if (query.Any(it => it.PagamentosCupomFiscal.Any()))
            {
                // Every payment method in the table is listed, used or not, with count 0 and the
                // count hidden. The query only decides whether the group appears at all, which
                // happens when at least one receipt has a payment.
                List<FormaPagamento> FormasPgtos = this.ObjectContext.FormaPagamento.ToList();
                foreach (FormaPagamento item in FormasPgtos)
                {
                    result.Add(new FiltroResultDado()
                    {
                        quant = 0,
                        quantVisivel = false,
                        id = cont,
                        idInfo = item.IdFormaPagamento,
                        chaveInt = 4,
                        valor = item.Descricao
                    });
                    cont++;
                }
            }
            // SITUACOES
            List<int> idsSituacoes = query.Select(it => it.IdSituacoesItens).Distinct().ToList();
            foreach (SituacoesItens item in this.ObjectContext.SituacoesItens.Where(it => idsSituacoes.Contains(it.IdSituacoesItens)).ToList())
            {
                var quant = query.Where(it => it.IdSituacoesItens == item.IdSituacoesItens).Count();
                result.Add(new FiltroResultDado()
                {
                    quant = quant,
                    quantVisivel = true,
                    id = cont,
                    chaveInt = 5,
                    idInfo = item.IdSituacoesItens,
                    valor = item.Descricao
                });
                cont++;
            }
            // The list comes back in insertion order: period, note options, sellers, clients,
            // references, payment methods, situations.
            return result;
        }
    }
}
