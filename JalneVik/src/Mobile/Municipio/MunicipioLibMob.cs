/*
 * Reads municipalities and states from the data context opened for a token and returns them as
 * paged lists of mobile items. GetMunicipios narrows the municipality query by optional name,
 * state code and an advertiser filter whose codes come from a second context, counts the matches,
 * then pages and maps them. GetEstados pages states the same way but without a count. Both methods
 * share the one context created in the constructor.
 */
using BrameTia.NordeVik;
using DraleRio.MobModels.OSMh;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BraroRel.UtilModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik.Mobile.Municipio
{
    public class MunicipioLibMob
    {
        private string token;
        /// <summary>
        /// Opened once per instance from the token and reused by every query in this class.
        /// </summary>
        private DadosEntities ObjectContext;

        public MunicipioLibMob(string token) {
            this.token = token;

            ObjectContext = ContextoUtil.GetMHContext(token);
        }

        /// <summary>
        /// The filters combine with AND, and skip is a page index, not a row count.
        /// </summary>
        public ResultadoListaDado GetMunicipios(QueryDado qd) {


            List<MunicipioMob> lMunicipio = new List<MunicipioMob>();

            var query = ObjectContext.Municipios.AsQueryable();

            if (!string.IsNullOrEmpty(qd.valor)) {
                query = query.Where(it => it.Nome.Contains(qd.valor));
            }

            if (!string.IsNullOrEmpty(qd.valor2)) {
                query = query.Where(it => it.CodigoUf == qd.valor2);
            }

            // The advertiser codes are loaded into a list first and then used as a filter on the
            // municipality query. When no advertiser has a non-empty code, the Any check skips the
            // filter, so every municipality that passes the other filters is kept.
            if (!string.IsNullOrEmpty(qd.valor3) && qd.valor3 == "anunciantes")
            {
                //BUSCAR OS CODIGOS DE MUNICIPIO QUE TEM ANUNCIANTES
                //usar o contexto "GerContext" e retornar lista de CODIGOMUNICIPIO "string"
                BrameTia.GerModels.GerContext gerContext = ContextoUtil.GetGerContext();

                if (gerContext.Anunciantes.Any(it => it.CodigoMunicipio != null && it.CodigoMunicipio != ""))
                {
                    List<string> listaCodigos = gerContext.Anunciantes
                                                                    .Where(it => it.CodigoMunicipio != null 
                                                                                    && it.CodigoMunicipio != "")
                                                                    .Select(it => it.CodigoMunicipio)
                                                                    .Distinct().ToList();

                    query = query.Where(it => listaCodigos.Contains(it.CodigoMunicipio));
                }
            }


            // Counted before paging, so totItens is the full number of matches, not the page size,
            // and it stays 0 when nothing matches.
            int totalItens = 0;

            if (query.Any())
            {
                totalItens = query.Count();
            }

            // Example: skip 2 with take 10 sorts by name, skips 20 rows and returns rows 21 to 30.
            query = query
                        .OrderBy(it => it.Nome)
                        .Skip(qd.skip * qd.take)
                        .Take(qd.take);

            foreach (var it in query) {

                MunicipioMob item = new MunicipioMob()
                {
                    codigoMunicipio = it.CodigoMunicipio,
                    codigoUF = it.CodigoUf,
                    nome = it.Nome
                };

                lMunicipio.Add(item);
            }

            return new ResultadoListaDado()
            {
                totItens = totalItens,
                listaItens = lMunicipio
            };
        }

        /// <summary>
        /// Unlike GetMunicipios, valor must match the state name exactly, and no total is set in
        /// the result.
        /// </summary>
        public ResultadoListaDado GetEstados(QueryDado qd) {

            List<ChaveValorDado> lEstados = new List<ChaveValorDado>();

            var query = ObjectContext.Uf.AsQueryable();

            if (!string.IsNullOrEmpty(qd.valor)) {
                query = query.Where(it => it.Nome == qd.valor);
            }

            query = query
                        .OrderBy(it => it.Nome)
                        .Skip(qd.skip * qd.take)
                        .Take(qd.take);

            foreach (var it in query) {
                ChaveValorDado item = new ChaveValorDado()
                {
                    chave = it.CodigoUf,
                    valor = it.Nome
                };

                lEstados.Add(item);
            }

            return new ResultadoListaDado()
            {
                listaItens = lEstados
            };

        }
    }
}
