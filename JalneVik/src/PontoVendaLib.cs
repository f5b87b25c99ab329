using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using JalneVik.Helpers;
using BravaRen.PostModels;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace JalneVik
{
    public class PontoVendaLib
    {
        string token;
        DadosEntities ObjectContext;
        public PontoVendaLib(string token)
        {
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        /// <summary>
        /// Método para obter os pontos de venda
        /// </summary>
        /// <returns>Resultado do consulta</returns>
        public ResultadoListaDado GetPontoVenda()
        {
            // The sort key is a property name given as a string, resolved at run time, so renaming
            // IdEcf breaks this call without a compile error.
            var lista = ObjectContext.PontoVenda
                .Include(it => it.IdEcfNavigation)
                .Include(it => it.ArquivosPontoVenda)
                .OrderBy("IdEcf");

            return lista.GetResultado();
        }

        /// <summary>
        /// Método para consultar um item da tabela de ponto de venda
        /// </summary>
        /// <param name="queryDado">Modelo de consulta</param>
        /// <returns>Resultado da consulta</returns>
        public ResultadoListaDado GetPontoVenda(QueryDado queryDado)
        {
            var lista = ObjectContext.PontoVenda.Include(it => it.IdEcfNavigation).Include(it => it.ArquivosPontoVenda).AsQueryable();
            // The count is taken before ordering and paging, so totItens is the size of the whole
            // table, not of the page returned.
            var listaCount = lista.Count();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(lista.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    // The two strings are joined with nothing between them, so orderbyAD must
                    // bring its own leading space, as in " desc".
                    var orderby = queryDado.orderby + queryDado.orderbyAD;
                    lista = lista.OrderBy(orderby);
                }

                // skip is a page index rather than a row offset, so skip 2 with take 10 returns
                // rows 21 to 30; a take of zero returns no rows.
                lista = lista.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }

            var retorno = lista.GetResultado();
            retorno.totItens = listaCount;
            return retorno;
        }

        /// <summary>
        /// Método para atulizar a tabela de ponto de venda
        /// </summary>
        /// <param name="lista">Lista de ponto de venda</param>
        /// <returns>Resultado da ação</returns>
        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            try
            {
                var listaResposta = ContextoUtil.AtualizarLista(lista, typeof(PontoVenda), ObjectContext);
                return listaResposta.GetResultado();
            }
            catch (Exception ex)
            {
                // Any failure in the batch comes back as an error result instead of being thrown
                // to the caller.
                return ex.GetErros();
            }
        }

        /// <summary>
        /// Método para obter informações do software
        /// </summary>
        /// <returns>Informações do software</returns>
        public ResultadoListaDado GetInfoSoftware()
        {
            return ObjectContext.InfoSoftware.OrderBy(it => it.DenominacaoEmpresa).GetResultado();
        }

    }
}
