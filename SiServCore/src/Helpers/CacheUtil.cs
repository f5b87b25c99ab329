/*
 * Wraps data-fetching delegates with a Redis read-through cache keyed per token, group, calling
 * method and query. GetLista and GetObj hash those four inputs, return the stored JSON when found,
 * and otherwise run the delegate, store its answer and record the hash in a set named by token
 * plus group; Delete walks that set to drop one group's entries for one token. When caching is
 * switched off in ObjMem or an input is missing, the delegate runs directly.
 */
using System;
using Microsoft.AspNetCore.Http;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Newtonsoft.Json;
using JalneVik.Helpers;
using ServiceStack.Redis;
using DraleRio.MyModels;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using System.Reflection;

namespace SiServCore.Helpers
{
  public class CacheUtil
  {
    // The cached answer is kept as the program answers it (camelCase names, loops left out), so a
    // cached and an uncached answer read the same.
    static readonly JsonSerializerSettings FormatoResposta = new JsonSerializerSettings
    {
      ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
      ReferenceLoopHandling = ReferenceLoopHandling.Ignore
    };

    /// <summary>
    /// NoInlining keeps this method in its own stack frame, so frame 1 is the method that called
    /// it; inlined, frame 1 would be one level higher.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static String GetNomeMetodo()
    {
      StackTrace stackTrace = new StackTrace();           // get call stack
      StackFrame stackFrame = stackTrace.GetFrame(1);          // get method calls (1 up)

      return stackFrame.GetMethod().Name;
    }

    /// <summary>
    /// The delegate runs only on a miss or when caching is bypassed; metodoChama is part of the
    /// key, so two methods sending the same query do not share entries.
    /// </summary>
    public static ResultadoListaDado GetLista(String token, String controlador, String metodoChama, QueryDado qd, System.Func<QueryDado, ResultadoListaDado> metodo)
    {
            if (!JalneVik.Config.ObjMem.usaCache || 
                  string.IsNullOrEmpty(token) ||
                  string.IsNullOrEmpty(controlador) ||
                  string.IsNullOrEmpty(metodoChama) ||
                  qd == null
               )
            {
                return metodo(qd);
            }

            try
            {
                // The key is the MD5 of the four strings joined without separators, e.g. token
                // "t", group "os", method "GetOs" and query JSON {...} hash the text
                // tosGetOs{...}; equal queries must serialize alike to hit.
                String queryDado = JsonConvert.SerializeObject(qd);
                string md5Obj = CryptoUtil.GetMD5Hash(token + controlador + metodoChama + queryDado);

                using (RedisClient redis = new RedisClient(JalneVik.Config.ObjMem.endCache))
                {
                    var typedRedis = redis.As<CacheDado>();

                    try
                    {
                        // A missing entry, or a failure to read or parse it, throws here and falls
                        // into the catch, which treats it as a miss.
                        CacheDado itemCache = typedRedis.GetById(md5Obj);
                  
                        return JsonConvert.DeserializeObject<ResultadoListaDado>(itemCache.objeto); 
                    }
                    catch (Exception ex)
                    {
                        // If the delegate throws here, the outer catch returns the generic error
                        // result instead.
                        ResultadoListaDado ret = metodo(qd);

                        // Failures while storing are ignored, so the computed answer is still
                        // returned; no expiry is given to the stored entry in this call.
                        try
                        {
                            var newObj = JsonConvert.SerializeObject(ret, FormatoResposta);
                            CacheDado itemCache = new CacheDado
                            {
                                id = md5Obj,
                                controlador = controlador,
                                metodoChama = metodoChama,
                                objeto = newObj,
                                token = token
                            };

                            //salva cache
                            typedRedis.Store(itemCache);

                            //salva id para facilar exclusao via token
                            redis.AddItemToSet(token + controlador, md5Obj);
                        }
                        catch (Exception exc)
                        {
                        }

                        return ret;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when serializing the query, building the Redis client or running the
                // delegate fails; callers get comErros set rather than an exception.
                return new ResultadoListaDado
                {
                    comErros = true,
                    erros = "Dificuldade ao obter objetos"
                };
            }
    }


    /// <summary>
    /// Same flow as GetLista, stored in the same key space, with ResultadoObjDado as the parsed and
    /// error type.
    /// </summary>
    public static ResultadoObjDado GetObj(String token, String controlador, String metodoChama, QueryDado qd, System.Func<QueryDado, ResultadoObjDado> metodo)
    {
            if (!JalneVik.Config.ObjMem.usaCache ||
                  string.IsNullOrEmpty(token) ||
                  string.IsNullOrEmpty(controlador) ||
                  string.IsNullOrEmpty(metodoChama) ||
                  qd == null
               )
            {
                return metodo(qd);
            }

            try
            {
                String queryDado = JsonConvert.SerializeObject(qd);
                string md5Obj = CryptoUtil.GetMD5Hash(token + controlador + metodoChama + queryDado);

                using (RedisClient redis = new RedisClient(JalneVik.Config.ObjMem.endCache))
                {
                    var typedRedis = redis.As<CacheDado>();

                    try
                    {
                        CacheDado itemCache = typedRedis.GetById(md5Obj);

                        return JsonConvert.DeserializeObject<ResultadoObjDado>(itemCache.objeto);
                    }
                    catch (Exception ex)
                    {
                        ResultadoObjDado ret = metodo(qd);

                        try
                        {
                            var newObj = JsonConvert.SerializeObject(ret, FormatoResposta);

                            CacheDado itemCache = new CacheDado
                            {
                                id = md5Obj,
                                controlador = controlador,
                                metodoChama = metodoChama,
                                objeto = newObj,
                                token = token
                            };

                            //salva cache
                            typedRedis.Store(itemCache);

                            //salva id para facilar exclusao via token
                            redis.AddItemToSet(token + controlador, md5Obj);
                        }
                        catch (Exception exc)
                        {
                        }

                        return ret;
                    }
                }
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado
                {
                    comErros = true,
                    erros = "Dificuldade ao obter objeto"
                };
            }
        }

        /// <summary>
        /// Deletes every cached entry whose hash was recorded under token plus controlador; entries
        /// of the same group for other tokens stay. The set itself is not removed, so its old
        /// hashes are tried again on later calls.
        /// </summary>
        public static void Delete(String token, String controlador)
        {
            if (!JalneVik.Config.ObjMem.usaCache ||
                  string.IsNullOrEmpty(token) ||
                  string.IsNullOrEmpty(controlador)
               )
            {
                return;
            }

            //obter do set os ID do REDIS, que fazem destby token+controlador
            //método GetAllItemsFromSet na verdade é smember (SMEMBERS chave_redis set)

            try
            {
                using (RedisClient redis = new RedisClient(JalneVik.Config.ObjMem.endCache))
                {
                    // An unknown set key gives an empty result, so nothing is deleted.
                    var setObjs = redis.GetAllItemsFromSet(token + controlador);

                    foreach (var itemSet in setObjs)
                    {
                        redis.DeleteById<CacheDado>(itemSet);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
  }
}
