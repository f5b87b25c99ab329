/*
 * Sends a CadProfissionalMob record as JSON to the Cad/CadProf route at ObjMem.endCriarBancoApi
 * and returns the reply parsed as ResultadoObjDado. A non-success status throws
 * HttpRequestException instead, and the call blocks until the service answers.
 */
using Newtonsoft.Json;
using DraleRio.Models;
using DraleRio.MobModels.OSMh;
using JalneVik.Config;
using System;
using System.Net.Http;
using System.Text;
using BraroRel.ResultModels;

namespace JalneVik.Helpers
{
    public class CriarBaseRemotaUtil
    {
        public static ResultadoObjDado CriarBaseRemota(CadProfissionalMob pessoaCad)
        {
            try
            {
                var handler = new HttpClient();
                handler.BaseAddress = new Uri(ObjMem.endCriarBancoApi);
                var data = new StringContent(JsonConvert.SerializeObject(pessoaCad),
                    Encoding.UTF8, "application/json");
                // .Result waits for the response, and a transport failure arrives wrapped in an
                // AggregateException.
                var result = handler.PostAsync("Cad/CadProf", data).Result;

                if (result.IsSuccessStatusCode)
                {
                    //OK
                    return JsonConvert.DeserializeObject<ResultadoObjDado>(result.Content.ReadAsStringAsync().Result);
                }
                else
                {
                    result.EnsureSuccessStatusCode();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }
    }
}
