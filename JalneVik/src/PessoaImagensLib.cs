/*
 * Lists a person's default images, with optional validated dynamic ordering and paging, and
 * applies posted batches of changes to PessoaImagens through a shared context helper. Both
 * operations use the context obtained from the constructor's token.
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
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using static JalneVik.Helpers.ContextoUtil;

namespace JalneVik
{
    public class PessoaImagensLib
    {
        private string token;
        private DadosEntities ObjectContext;

        public PessoaImagensLib(string token)
        {
            // Queries and updates in this class run against the context returned for this token.
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        public ResultadoListaDado GetPessoaImagensByIdPadrao(QueryDado queryDado)
        {
            int id = 0;
            // queryDado is read here only when present. A missing or invalid value leaves id at 0.
            if (queryDado != null) Int32.TryParse(queryDado.valor, out id);

            // Only rows of the parsed person id that are marked Padrao are matched.
            IQueryable<PessoaImagens> oQuery = ObjectContext.PessoaImagens.Where(it => it.IdPessoa == id && it.Padrao == true);
            if (queryDado != null)
            {
                // Unlike the ParametrosLib lists, no default order is applied when orderby is
                // empty, and no total count is set on the result.
                if (!String.IsNullOrEmpty(queryDado.orderby))
                {
                    string orderby = queryDado.orderby + queryDado.orderbyAD;
                    if (!OrdenacaoValida(typeof(PessoaImagens), orderby))
                    {
                        throw new ArgumentException("orderby");
                    }
                    oQuery = oQuery.OrderBy(orderby);
                }
                // skip is a page index: skip 1 with take 5 passes over 5 rows and returns the next
                // 5.
                oQuery = oQuery.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();                
            }
            return JsonUtil.GetResultado(oQuery, 0);
        }

        /// <summary>
        /// Uses the same rules as ParametrosLib's check: comma-separated property paths on the
        /// entity, an optional "it." prefix, and an optional asc or desc word per clause.
        /// </summary>
        private static bool OrdenacaoValida(Type tipo, string orderBy)
        {
            foreach (string parte in orderBy.Split(','))
            {
                string[] tokens = parte.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0 || tokens.Length > 2) return false;
                if (tokens.Length == 2 && !new[] { "asc", "ascending", "desc", "descending" }.Contains(tokens[1].ToLowerInvariant())) return false;
                string[] nomes = tokens[0].Split('.');
                int inicio = nomes.Length > 1 && String.Equals(nomes[0], "it", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
                Type atual = tipo;
                for (int i = inicio; i < nomes.Length; i++)
                {
                    PropertyInfo prop = atual.GetProperty(nomes[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop == null) return false;
                    atual = prop.PropertyType;
                }
            }
            return true;
        }

        /// <summary>
        /// Atualiza a lista de dados informada
        /// </summary>
        /// <param name="lista">Lista com as informações post</param>
        /// <returns>ResultadoListaDado</returns>
        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            // Any exception thrown by the update is turned into an error result through JsonUtil
            // instead of reaching the caller.
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(PessoaImagens), ObjectContext), 0);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }
    }
}
