/*
 * Builds the result envelopes that wrap query results or exceptions, turning them into JSON
 * strings with Json.NET where a string is needed. Whole-graph serialization goes through
 * Serializar, which skips reference loops, and depth-limited output goes through SerializeObject.
 * The error helpers set comErros and copy the exception message and its serialized form.
 * ValidarMD5 clears the list when its hash matches a given one.
 */
using Newtonsoft.Json;
using BraroRel.ResultModels;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Collections;
using BravaRen.DicModels;

namespace JalneVik.Helpers
{
    public static class JsonUtil
    {
        public static string Serializar(object obj)
        {
            // Ignore skips a property whose value is an object already being written higher up,
            // instead of throwing on a self-referencing graph.
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };

            return JsonConvert.SerializeObject(obj, settings);
        }

        public static ResultadoObjDado GetResultadoObj(this object obj)
        {
            var result = new ResultadoObjDado();

            result.objeto = obj;

            return result;
        }


        public static ResultadoListaDado GetResultado2(IQueryable<object> query, int profundidade = 0)
        {
            ResultadoListaDado re = new ResultadoListaDado();

            // Any() runs the query once and serialization enumerates it again; in the empty branch
            // ToList gives an empty list, which serializes as [].
            if (query.Any())
            {
                // A positive depth switches to the depth-limited serializer; 0 or a negative value
                // serializes the whole graph.
                if (profundidade > 0)
                    re.listaItens = SerializeObject(query, profundidade);
                else
                    re.listaItens = Serializar(query);

            }
            else
            {

                if (profundidade > 0)
                    re.listaItens = SerializeObject(query.ToList(), profundidade);
                else
                    re.listaItens = Serializar(query.ToList());

            }

            return re;

        }

        public static ResultadoListaDado GetResultado(this IQueryable<object> query, int profundidade = 0)
        {
            ResultadoListaDado re = new ResultadoListaDado();
            // Stores the query object itself rather than a JSON string, unlike GetResultado2.
            re.listaItens = query;

            return re;


        }

        public static ResultadoListaDado GetResultado(this IEnumerable<object> query, int profundidade = 0)
        {
            ResultadoListaDado re = new ResultadoListaDado();
            re.listaItens = query;

            return re;
        }

        public static ResultadoListaDado GetResultado()
        {
            return new ResultadoListaDado();
        }

        public static ResultadoListaDado GetErrosValidacao(this Exception ex)
        {
            ResultadoListaDado re = new ResultadoListaDado();

            // Validation errors set both comErros and errosValidacao, while GetErros sets only
            // comErros.
            re.comErros = true;
            re.errosValidacao = true;
            re.erros = ex.Message;
            // The whole exception goes through Serializar, so loops in its object graph are
            // skipped rather than thrown.
            re.errosObj = Serializar(ex);

            return re;

        }

        public static ResultadoListaDado GetErros(this Exception ex)
        {
            ResultadoListaDado re = new ResultadoListaDado();

            re.comErros = true;
            re.erros = ex.Message;
            re.errosObj = Serializar(ex);

            return re;
        }


        public static ResultadoObjDado GetErrosObj(this Exception ex)
        {
            ResultadoObjDado re = new ResultadoObjDado();

            re.comErros = true;
            re.erros = ex.Message;
            re.errosObj = Serializar(ex);

            return re;
        }


        public static ResultadoMultiDicDado GetErrosMultiDic(Exception ex)
        {
            ResultadoMultiDicDado re = new ResultadoMultiDicDado();

            re.comErros = true;
            re.erros = ex.Message;
            re.errosObj = JsonUtil.Serializar(ex);

            return re;
        }


        public static ResultadoListaDado ValidarMD5(ResultadoListaDado resultado, string md5)
        {
            // When md5 equals this hash, listaItens becomes null and md5 is left unchanged;
            // otherwise the list is kept and md5 receives the new hash. The passed object itself
            // is changed and returned.
            var jsonServ = CryptoUtil.GetMD5Hash(Serializar(resultado.listaItens));
            if (jsonServ == md5)
            {
                resultado.listaItens = null;
            }
            else
            {
                resultado.md5 = jsonServ;
            }

            return resultado;
        }



        public static string SerializeObject(object obj, int maxDepth)
        {
            using (var stringWriter = new StringWriter())
            using (var jsonWriter = new CustomJsonTextWriter(stringWriter))
            {
                // The lambda captures jsonWriter, so each time the resolver calls it, it reports
                // whether the writer's CurrentDepth is at most maxDepth; with maxDepth 2 it
                // returns false once CurrentDepth reaches 3.
                var contractResolver = new CustomContractResolver(() => jsonWriter.CurrentDepth <= maxDepth);
                var serializer = new JsonSerializer
                {
                    ContractResolver = contractResolver,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                };
                serializer.Serialize(jsonWriter, obj);
                return stringWriter.ToString();
            }
        }


    }
}
