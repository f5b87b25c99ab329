/*
 * Builds a paged list of sale receipts for one register for the mobile client.
 * GetCupomFiscalVendaByCaixa takes the base query from CupomFiscalVendaQueryMob and narrows it
 * with the client's filter choices. It asks CupomFiscalVendaFiltrosMob for the filter options of
 * the narrowed set, computes totals over that same set, and then orders and pages it.
 * GetCupomFiscalVendasMob turns the loaded page into mobile rows and attaches the fixed sort
 * choices. OrdenacaoValida checks a requested sort string against the entity's properties before
 * it reaches the dynamic OrderBy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DraleRio.Models;
using DraleRio.MobModels.CupomFiscalVenda;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using Microsoft.EntityFrameworkCore;
using System.Linq.Dynamic.Core;

namespace JalneVik.Mobile.CupomFiscalVendaMob
{
    public class CupomFiscalVendaLibMob
    {
        private string token;
        private DadosEntities ObjectContext;
        private CupomFiscalVendaQueryMob queryMob;
        private CupomFiscalVendaFiltrosMob filtrosMob;

        public CupomFiscalVendaLibMob(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetDadosContext(token);
            queryMob = new CupomFiscalVendaQueryMob(token);
            filtrosMob = new CupomFiscalVendaFiltrosMob(token);
        }

        public ResultadoListaDado GetCupomFiscalVendaByCaixa(int tipoBusca, string valor, int idECF, QueryDado qd)
        {
            var query = queryMob.GetCupomFiscalVendaByCaixa(tipoBusca, valor, idECF);

            #region [ FILTROS ]

            // Each entry has a chave naming the field and an escolha or escolhaStr value; entries
            // sharing a chave are OR-ed through Contains, while different chaves are AND-ed by
            // chaining Where.
            if (qd.filtrar != null && qd.filtrar.Any() == true)
            {
                var filtrar = qd.filtrar;

                if (filtrar.Any(it => it.chave == 1))
                {
                    //vendedor x
                    var listaIds = filtrar.Where(it => it.chave == 1).Select(it => it.escolha).Distinct().ToList();
                    // An escolha of 0 stands for no seller, because a null IdVendedor is compared
                    // as 0. Example: choices {0, 7} keep sales by seller 7 and sales with no
                    // seller, while {7} alone drops those with no seller.
                    if (listaIds.Any(it => it == 0))
                        query = query.Where(it => listaIds.Contains(it.IdVendedor ?? 0) || it.IdVendedor == null);
                    else
                        query = query.Where(it => listaIds.Contains(it.IdVendedor ?? 0));
                }
                if (filtrar.Any(it => it.chave == 2))
                {
                    //cliente x
                    var listaIds = filtrar.Where(it => it.chave == 2).Select(it => it.escolha).Distinct().ToList();
                    if (listaIds.Any(it => it == 0))
                        query = query.Where(it => listaIds.Contains(it.IdClientes ?? 0) || it.IdClientes == null);
                    else
                        query = query.Where(it => listaIds.Contains(it.IdClientes ?? 0));
                }
                if (filtrar.Any(it => it.chave == 3))
                {
                    //NomeReferenciaPreVenda x
                    var listaIds = filtrar.Where(it => it.chave == 3).Select(it => it.escolhaStr).Distinct().ToList();
                    // The label "Sem referência" adds sales whose reference is null or empty to
                    // any named references chosen.
                    if (listaIds.Any(it => it == "Sem referência"))
                        query = query.Where(it => listaIds.Contains(it.NomeReferenciaPreVenda) || it.NomeReferenciaPreVenda == null || it.NomeReferenciaPreVenda == "");
                    else
                        query = query.Where(it => listaIds.Contains(it.NomeReferenciaPreVenda));
                }
                if (filtrar.Any(it => it.chave == 4))
                {
                    //forma de pagamento x
                    var listaIds = filtrar.Where(it => it.chave == 4).Select(it => it.escolha).Distinct().ToList();

                    //x -> listaIdsVendas
                    var listaIdsVendas = ObjectContext.PagamentosCupomFiscal.Where(it => it.IdCupomFiscalVendaNavigation.IdMaloteCuponsFiscais == null && (it.IdCupomFiscalVendaNavigation.IdSituacoesItens == 1 || it.IdCupomFiscalVendaNavigation.IdSituacoesItens == 200) && listaIds.Contains(it.IdFormaPagamento)).Select(it => it.IdCupomFiscalVenda).Distinct().ToList();

                    //vendas
                    query = query.Where(it => listaIdsVendas.Contains(it.IdCupomFiscalVenda));
                }
                if (filtrar.Any(it => it.chave == 5))
                {
                    //IdSituacoesItens x
                    var listaIds = filtrar.Where(it => it.chave == 5).Select(it => it.escolha).Distinct().ToList();
                    query = query.Where(it => listaIds.Contains(it.IdSituacoesItens));
                }
                if (filtrar.Any(it => it.chave == 6))
                {
                    //emitidas
                    var listaIds = filtrar.Where(it => it.chave == 6).Select(it => it.escolha).Distinct().ToList();
                    // Choice 1 keeps receipts whose ChaveNfe is neither empty nor "0", and choice
                    // 2 keeps the opposite; choosing both applies both Where clauses and leaves no
                    // rows.
                    if (listaIds.Any(it => it == 1))
                        query = query.Where(it => it.ChaveNfe != "" && it.ChaveNfe != "0");
                    if (listaIds.Any(it => it == 2))
                        query = query.Where(it => it.ChaveNfe == "" || it.ChaveNfe == "0");
                }

            }

            #endregion

            #region [ FILTROS ]

            // Options are built from the query after the client's filters, so the choices offered
            // follow the current selection.
            var filtros = filtrosMob.GetFiltrosVendas(query, false);

            #endregion

            #region [ TOTAL ]

            List<TotalResultDado> totais = new List<TotalResultDado>();

            // Every total counts only situation 1 rows of the filtered set, taken before ordering
            // and paging, so the totals cover all matching receipts and not just the current page.
            var totVendido = query.Where(it => it.IdSituacoesItens == 1).Sum(it => it.ValorTotalLiquido);
            totais.Add(new TotalResultDado { chave = "Total", valor = totVendido.ToString("c2"), total = totVendido, totVisivel = true, corFonte = "Green" });
            var totDescontos = query.Where(it => it.IdSituacoesItens == 1).Sum(it => it.Desconto);
            totais.Add(new TotalResultDado { chave = "Desconto", valor = totDescontos.ToString("c2"), total = totDescontos, corFonte = "Red" });
            var totAcrescimos = query.Where(it => it.IdSituacoesItens == 1).Sum(it => it.Acrescimo);
            totais.Add(new TotalResultDado { chave = "Acrescimo", valor = totAcrescimos.ToString("c2"), total = totAcrescimos, corFonte = "Blue" });
            // Notas sums situation 1 receipts that either have a positive Coo or have a ChaveNfe
            // that is neither empty nor "0".
            var totNotas = query.Where(it => it.IdSituacoesItens == 1 && (it.Coo > 0 || (it.ChaveNfe != "" && it.ChaveNfe != "0")) ).Sum(it => it.ValorTotalLiquido);
            totais.Add(new TotalResultDado { chave = "Notas", valor = totNotas.ToString("c2"), total = totNotas, corFonte = "Black" });
            var totPedidos = query.Where(it => it.IdSituacoesItens == 1).Count();
            totais.Add(new TotalResultDado { chave = "Comandas", valor = totPedidos.ToString("n0"), total = totPedidos, corFonte = "Black" });
            // With no situation 1 receipts the ticket stays 0 instead of dividing by zero.
            // Example: 1,000.00 sold over 8 receipts gives 125.00.
            decimal ticketMedio = 0;
            if(totPedidos != 0)
            {
                ticketMedio = totVendido / totPedidos;
            }
            totais.Add(new TotalResultDado { chave = "Ticket Médio", valor = ticketMedio.ToString("c2") + " (" + totPedidos.ToString("n3") + ")", total = ticketMedio, corFonte = "Purple" });

            #endregion

            #region [ ORDER ]

            // orderby and orderbyAD are joined as given, and the result must pass OrdenacaoValida
            // before Dynamic LINQ parses it; otherwise the newest DataInicioEmissao comes first.
            // Example: "valortotalliquido asc" from the organizar list passes.
            string ordenacao = qd.orderby + qd.orderbyAD;
            if (!string.IsNullOrEmpty(qd.orderby) && OrdenacaoValida(ordenacao))
            {
                query = query.OrderBy(ordenacao);
            }
            else
            {
                query = query.OrderByDescending(it => it.DataInicioEmissao);
            }

            // skip is a page index, not a row count: skip 2 with take 20 skips 40 rows and returns
            // rows 41 to 60.
            var finalQuery = query.Skip(qd.skip * qd.take).Take(qd.take);

            ResultadoListaDado resultado = GetCupomFiscalVendasMob(finalQuery.ToList());
            resultado.filtrar = filtros;
            resultado.totais = totais;

            #endregion

            return resultado;
        }

        /// <summary>
        /// Maps already loaded receipts into mobile rows. The situation description and color are
        /// read directly, which relies on the Includes in CupomFiscalVendaQueryMob. Client and
        /// seller names are filled only when those navigations are present.
        /// </summary>
        public ResultadoListaDado GetCupomFiscalVendasMob(List<CupomFiscalVenda> query)
        {
            ResultadoListaDado resultado = new ResultadoListaDado();
            resultado.organizar = new List<OrganizarResultDado>();
            resultado.filtrar = new List<FiltroResultDado>();

            var cupomFiscalVendaMob = new List<DraleRio.MobModels.CupomFiscalVenda.CupomFiscalVendaMob>();
            if (query.Any())
            {
                foreach (var cupomFiscalVenda in query)
                {
                    var objCupomFiscalVendaMob = new DraleRio.MobModels.CupomFiscalVenda.CupomFiscalVendaMob
                    {
                        id = cupomFiscalVenda.IdCupomFiscalVenda,
                        data = cupomFiscalVenda.DataInicioEmissao,
                        total = cupomFiscalVenda.ValorTotalLiquido,
                        desconto = cupomFiscalVenda.Desconto,
                        acrescimo = cupomFiscalVenda.Acrescimo,
                        referencia = cupomFiscalVenda.NomeReferenciaPreVenda,
                        obs = cupomFiscalVenda.ObsVenda,
                        chaveNota = cupomFiscalVenda.ChaveNfe
                    };
                    objCupomFiscalVendaMob.situacao = cupomFiscalVenda.IdSituacoesItensNavigation.Descricao;
                    objCupomFiscalVendaMob.corSituacao = cupomFiscalVenda.IdSituacoesItensNavigation.CorFonte;
                    if (cupomFiscalVenda.IdClientesNavigation != null)
                    {
                        objCupomFiscalVendaMob.cliente = cupomFiscalVenda.IdClientesNavigation.Nome;
                    }
                    if (cupomFiscalVenda.IdVendedorNavigation != null && cupomFiscalVenda.IdVendedorNavigation.IdFuncionariosNavigation != null)
                    {
                        objCupomFiscalVendaMob.vendedor = cupomFiscalVenda.IdVendedorNavigation.IdFuncionariosNavigation.Nome;
                    }
                    cupomFiscalVendaMob.Add(objCupomFiscalVendaMob);
                }
            }

            // These four sort options are returned on every call, even for an empty page, and each
            // valor string has the property-and-direction form that OrdenacaoValida accepts.
            resultado.organizar.Add(new OrganizarResultDado { id = 0, valor = "datainicioemissao desc", nome = "Data decrescente" });
            resultado.organizar.Add(new OrganizarResultDado { id = 1, valor = "datainicioemissao asc", nome = "Data crescente" });
            resultado.organizar.Add(new OrganizarResultDado { id = 2, nome = "Valor crescente", valor = "valortotalliquido asc" });
            resultado.organizar.Add(new OrganizarResultDado { id = 3, nome = "Valor decrescente", valor = "valortotalliquido desc" });

            resultado.listaItens = cupomFiscalVendaMob;

            return resultado;
        }

        /// <summary>
        /// Accepts a comma-separated list of terms, each a property path optionally followed by
        /// asc, desc, ascending or descending in any letter case. Each dotted segment must match,
        /// ignoring case, a public instance property of the type reached so far, starting at
        /// CupomFiscalVenda. Example: "IdClientesNavigation.Nome desc" passes, an unknown name
        /// fails, and an empty part such as a trailing comma fails.
        /// </summary>
        private static bool OrdenacaoValida(string ordenacao)
        {
            foreach (var parte in ordenacao.Split(','))
            {
                var termos = parte.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (termos.Length == 0 || termos.Length > 2)
                    return false;
                if (termos.Length == 2 && !new[] { "asc", "desc", "ascending", "descending" }.Contains(termos[1], StringComparer.OrdinalIgnoreCase))
                    return false;
                Type tipo = typeof(CupomFiscalVenda);
                foreach (var nome in termos[0].Split('.'))
                {
                    var prop = tipo.GetProperty(nome, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop == null)
                        return false;
                    tipo = prop.PropertyType;
                }
            }
            return true;
        }

    }
}
