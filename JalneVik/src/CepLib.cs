/*
 * Looks up a code value through an HTTP service whose base address comes from configuration, then
 * adds a municipality code from the database and wraps the single result with JsonUtil. The input
 * is reduced to its digits before the request. The state and response fields are copied over from
 * the service's own fields. Every failure inside the lookup, and an empty input, gives the same
 * one-item list with Resposta 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrameTia.NordeVik;
using BrameTia.PessoaModels;
using BrameTia.ProdModels;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System.Net.Http;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Municipios = BrameTia.NordeVik.Municipios;

namespace JalneVik
{
    public class CepLib
    {
        string token;
        /// <summary>
        /// Database context used for the municipality lookup; the constructor is the only place it
        /// is set.
        /// </summary>
        DadosEntities ObjectContext;
        PessoaContext PessoaContext;
        ProdContext ProdContext;

        public CepLib(string token)
        {
            ObjectContext = ContextoUtil.GetMHContext(token);
        }
        public ResultadoListaDado GetCep(QueryDado queryDado)
        {
            try
            {
                var valor = queryDado.valor;
                DraleRio.MyModels.Cep cepInfo = null;
                try
                {                    
                    string onlyNumbers = "";
                    // A null or empty input returns a one-item list with Resposta 0, the same
                    // shape every lookup failure below returns.
                    if (valor == null || valor == "")
                        return JsonUtil.GetResultado(new List<DraleRio.MyModels.Cep>() { new DraleRio.MyModels.Cep() { Resposta = 0 } });
                    // Keeps only characters that int.Parse accepts one at a time and drops the
                    // rest through the empty catch, so "01310-100" becomes "01310100".
                    foreach (var c in valor)
                    {
                        try
                        {
                            onlyNumbers += int.Parse(c.ToString()).ToString();
                        }
                        catch { }
                    }
                    valor = onlyNumbers;
                    using (var client = new HttpClient())
                    {
                        //Passing service base url

                        client.BaseAddress = new Uri(JalneVik.Config.ObjMem.endCep);
                        //HTTP GET

                        var responseTask = client.GetAsync("api/cep/getcep?cep=" + valor.Replace("-", "").Trim());
                        // Blocks on the asynchronous call through Result so the method stays
                        // synchronous; a transport failure throws here and ends in the inner
                        // catch.
                        var result = responseTask.Result;
                        if (result.IsSuccessStatusCode)
                        {
                            var readTask = result.Content.ReadAsStringAsync().Result;
                            // If the body deserializes to null, the next line throws and the inner
                            // catch turns that into the Resposta 0 result.
                            cepInfo = JsonConvert.DeserializeObject<DraleRio.MyModels.Cep>(readTask);
                            // Copies Uf into Estado and Resultado into Resposta, so each pair
                            // carries the same value.
                            cepInfo.Estado = cepInfo.Uf;
                            cepInfo.Resposta = cepInfo.Resultado;

                            if (!string.IsNullOrEmpty(cepInfo.Cidade))
                            {
                                // Matches on the exact city name plus the state code; with no
                                // match, CodigoMunicipio keeps whatever the deserialized response
                                // held.
                                Municipios municipios_db = ObjectContext.Municipios.Where(it => it.Nome == cepInfo.Cidade && it.CodigoUf == cepInfo.Uf).FirstOrDefault();                                
                                if (municipios_db != null)
                                {
                                    cepInfo.CodigoMunicipio = municipios_db.CodigoMunicipio;
                                }
                            }
                        }
                        else
                        {
                            return JsonUtil.GetResultado(new List<DraleRio.MyModels.Cep>() { new DraleRio.MyModels.Cep() { Resposta = 0 } });
                        }
                    }                    
                }
                catch 
                {
                    // Every exception in the lookup, validation ones included, lands here, so the
                    // outer handlers only see errors from reading queryDado.valor or from building
                    // the final result.
                    return JsonUtil.GetResultado(new List<DraleRio.MyModels.Cep>() { new DraleRio.MyModels.Cep() { Resposta = 0 } });
                }
                return JsonUtil.GetResultado(new List<DraleRio.MyModels.Cep>() { cepInfo }); ;
            }
            catch (ValidationException ex)
            {
                return JsonUtil.GetErrosValidacao(ex);
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErros(ex);
            }
        }
    }
}
