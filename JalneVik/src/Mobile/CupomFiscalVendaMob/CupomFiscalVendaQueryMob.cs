/*
 * Builds the base receipt query for one register, including the situation, client, seller with its
 * employee, and payment navigations so callers can read them after loading. The query is returned
 * without being executed, so callers keep adding filters, totals and paging to it. tipoBusca
 * chooses which field valorBusca restricts.
 */
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using DraleRio.Models;
using DraleRio.MobModels.CupomFiscalVenda;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using Microsoft.EntityFrameworkCore;

namespace JalneVik.Mobile.CupomFiscalVendaMob
{
    public class CupomFiscalVendaQueryMob
    {
        private string token;
        private DadosEntities ObjectContext;

        public CupomFiscalVendaQueryMob(string token)
        {
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        public IQueryable<CupomFiscalVenda> GetCupomFiscalVendaByCaixa(int tipoBusca, string valorBusca, int idECF)
        {
            IQueryable<CupomFiscalVenda> query = null;
            query = ObjectContext.CupomFiscalVenda
                .Include(it => it.IdSituacoesItensNavigation)
                .Include(it => it.IdClientesNavigation)
                .Include(it => it.IdVendedorNavigation)
                .Include(it => it.IdVendedorNavigation.IdFuncionariosNavigation)
                .Include(it => it.PagamentosCupomFiscal);

            // With an idECF of 0 the method returns null instead of a query, so a register id is
            // required.
            if (idECF == 0)
                return null;

            query = query.Where(it => it.IdEcf == idECF);
            
            // TryParse leaves valorInt at 0 for empty or non-numeric text, and cases 0 and 1 treat
            // 0 as no seller or client restriction.
            int valorInt = 0;
            int.TryParse(valorBusca, out valorInt);

            // Case 0 narrows by seller, case 1 by client and case 4 by reference text; each of
            // them also keeps only receipts with no malote and with situation 1 or 200. Any other
            // tipoBusca leaves only the ECF filter.
            switch (tipoBusca)
            {
                case 0:
                    {
                        if (valorInt == 0)
                            query = query.Where(it => it.IdMaloteCuponsFiscais == null && (it.IdSituacoesItens == 1 || it.IdSituacoesItens == 200));
                        else
                            query = query.Where(it => it.IdMaloteCuponsFiscais == null && it.IdVendedor == valorInt && (it.IdSituacoesItens == 1 || it.IdSituacoesItens == 200));
                    }
                    break;
                case 1:
                    {
                        if (valorInt == 0)
                            query = query.Where(it => it.IdMaloteCuponsFiscais == null && (it.IdSituacoesItens == 1 || it.IdSituacoesItens == 200));
                        else
                            query = query.Where(it => it.IdMaloteCuponsFiscais == null && it.IdClientes == valorInt && (it.IdSituacoesItens == 1 || it.IdSituacoesItens == 200));
                    }
                    break;
                case 4:
                    {
                        // An empty valorBusca selects receipts with no reference, while any other
                        // text becomes a substring match on NomeReferenciaPreVenda.
                        if (string.IsNullOrEmpty(valorBusca))
                            query = query.Where(it => it.IdMaloteCuponsFiscais == null && (it.NomeReferenciaPreVenda == null || it.NomeReferenciaPreVenda == "") && (it.IdSituacoesItens == 1 || it.IdSituacoesItens == 200));
                        else
                            query = query.Where(it => it.IdMaloteCuponsFiscais == null && it.NomeReferenciaPreVenda.Contains(valorBusca) && (it.IdSituacoesItens == 1 || it.IdSituacoesItens == 200));
                    }
                    break;
            }

            return query;
        }


    }
}
