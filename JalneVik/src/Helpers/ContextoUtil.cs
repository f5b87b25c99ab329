/*
 * Builds Entity Framework Core contexts for the program's databases and applies batches of posted
 * edits to one of them. Most factories take a caller token and turn it into a connection string
 * through GetStringConexao, which checks an in-memory list in ObjMem, then the management
 * database, then a default. Each factory then returns a new context for that string, while the
 * management database itself is reached through ObjMem.baseToken. AtualizarLista turns posted
 * items into updates, inserts and deletes, optionally passing each edited item through static
 * methods given as MethodInfo, and saves everything with one SaveChanges call.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.AguaModels;
using BrameTia.GerModels;
using BrameTia.MShipModels;
using BrameTia.PessoaModels;
using BrameTia.ProdModels;
using DraleRio.Models;
using JalneVik.Config;
using BravaRen;
using BravaRen.PostModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace JalneVik.Helpers
{
    public static class ContextoUtil
    {
        /// <summary>
        /// Resolves a token in three steps. A hit in ObjMem.listaToken is returned at once. On a
        /// miss, the Profissionais table of the management database is queried, and a match is
        /// added to the list so later calls with that token skip the query. With no match,
        /// ObjMem.stringConexaoPadrao is returned; that default is not cached, so an unknown token
        /// costs a query on every call.
        /// </summary>
        public static string GetStringConexao(string token)
        {
            var stringConexao = string.Empty;

            //tentar obter da lista em memoria
            var Token = ObjMem.listaToken.FirstOrDefault(it => it.token == token);

            if (Token != null)
            {
                stringConexao = Token.stringConexaoBanco;
            }
            else
            {
                //tentar obter na base GERMH
                var options = new DbContextOptionsBuilder<GerContext>();

                string strOptions = ObjMem.baseToken;
                strOptions = Util.GetStrConexaoOk(strOptions);

                if (ObjMem.usaMySqlGer)
                {
                    // ServerVersion.AutoDetect opens a connection to read the server version, so
                    // with MySQL, building these options already needs the server to be reachable.
                    options.UseMySql(strOptions, ServerVersion.AutoDetect(strOptions));
                }
                else
                {
                    options.UseSqlServer(strOptions);
                }

                // FirstOrDefault takes the first profile whose Token matches. If several rows
                // share a token, which one wins depends on the order the database returns.
                var ProfUsuario = new GerContext(options.Options).Profissionais.FirstOrDefault(it => it.Token == token);

                //se obteve da base
                if (ProfUsuario != null)
                {
                    //incluir na lista em memoria
                    ObjMem.listaToken.Add(
                        new TokenDado
                        {
                            stringConexaoBanco = ProfUsuario.StringConexaoBanco,
                            token = ProfUsuario.Token
                        });

                    stringConexao = ProfUsuario.StringConexaoBanco;

                }
                else
                {
                    //se nao obter da base, pegar a conexao padrao
                    stringConexao = ObjMem.stringConexaoPadrao;
                }
            }

            return stringConexao;

        }

        /// <summary>
        /// Returns a new context on the management database, which the caller owns and should
        /// dispose. The provider is MySQL when ObjMem.usaMySqlGer is set and SQL Server otherwise.
        /// </summary>
        public static GerContext GetGerContext()
        {

            var options = new DbContextOptionsBuilder<GerContext>();
            string strOptions = ObjMem.baseToken;
            strOptions = Util.GetStrConexaoOk(strOptions);

            if (ObjMem.usaMySqlGer)
            {
                options.UseMySql(strOptions, ServerVersion.AutoDetect(strOptions));
            }
            else
            {
                options.UseSqlServer(strOptions);
            }

            return new GerContext(options.Options);
        }

        /// <summary>
        /// Follows GetStringConexao like the other token factories, but the resolved string also
        /// goes through Util.GetStrConexaoOk, and the provider follows ObjMem.usaMySqlMH.
        /// </summary>
        public static BrameTia.NordeVik.DadosEntities GetMHContext(string token)
        {
            var strOptions = GetStringConexao(token);
            strOptions = Util.GetStrConexaoOk(strOptions);

            var options = new DbContextOptionsBuilder<BrameTia.NordeVik.DadosEntities>();

            if (ObjMem.usaMySqlMH)
            {
                options.UseMySql(strOptions, ServerVersion.AutoDetect(strOptions));
            }
            else
            {
                options.UseSqlServer(strOptions);
            }

            return new BrameTia.NordeVik.DadosEntities(options.Options);
        }

        /// <summary>
        /// Unlike GetMHContext, this and the next three factories hand the resolved string to SQL
        /// Server as it stands, without Util.GetStrConexaoOk and without a MySQL option.
        /// </summary>
        public static DraleRio.Models.DadosEntities GetDadosContext(string token)
        {

            var options = new DbContextOptionsBuilder<DraleRio.Models.DadosEntities>();

            var strOptions = GetStringConexao(token);
            options.UseSqlServer(strOptions);

            return new DraleRio.Models.DadosEntities(options.Options);
        }

        public static ProdContext GetProdContext(string token)
        {

            var options = new DbContextOptionsBuilder<ProdContext>();

            var strOptions = GetStringConexao(token);
            options.UseSqlServer(strOptions);

            return new ProdContext(options.Options);
        }

        public static MShipContext GetMShipContext(string token)
        {

            var options = new DbContextOptionsBuilder<MShipContext>();

            var strOptions = GetStringConexao(token);
            options.UseSqlServer(strOptions);

            return new MShipContext(options.Options);
        }

        public static PessoaContext GetPessoaContext(string token)
        {

            var options = new DbContextOptionsBuilder<PessoaContext>();

            var strOptions = GetStringConexao(token);
            options.UseSqlServer(strOptions);

            return new PessoaContext(options.Options);
        }

        /// <summary>
        /// Always connects to ObjMem.stringConexaoPadrao on SQL Server; the token does not select
        /// the database here.
        /// </summary>
        public static AguaContext GetAguaContext(string token)
        {

            var options = new DbContextOptionsBuilder<AguaContext>();

            var strOptions = ObjMem.stringConexaoPadrao;

            options.UseSqlServer(strOptions);

            return new AguaContext(options.Options);
        }

        /// <summary>
        /// Applies posted edits in a fixed order: all updates, then all inserts, then all deletes,
        /// each item's objeto text parsed as JSON into tipo. The result lists updated and inserted
        /// objects in that order, without deletes, so [Incluir A, Alterar B, Excluir C] gives [B,
        /// A]. If parsing fails partway, SaveChanges is never reached and nothing is written,
        /// though the context still tracks the earlier items.
        /// </summary>
        public static List<object> AtualizarLista(List<PostDado> lista, Type tipo, DadosEntities ObjectContext)
        {
            var resultado = new List<object>();

            if (lista.Any(it => it.tipo == PostDado.TipoPost.Alterar))
            {
                foreach (var Kit in lista.Where(it => it.tipo == PostDado.TipoPost.Alterar).Select(it => it.objeto).ToArray())
                {
                    var campos = Newtonsoft.Json.JsonConvert.DeserializeObject(Kit.ToString(), tipo);
                    resultado.Add(campos);
                    // Update marks every property as modified, so the row receives all values of
                    // the parsed object, including defaults for fields the JSON left out.
                    ObjectContext.Update(campos);
                }
            }

            if (lista.Any(it => it.tipo == PostDado.TipoPost.Incluir))
            {
                foreach (var Kit in lista.Where(it => it.tipo == PostDado.TipoPost.Incluir).Select(it => it.objeto).ToArray())
                {
                    var campos = Newtonsoft.Json.JsonConvert.DeserializeObject(Kit.ToString(), tipo);
                    resultado.Add(campos);
                    ObjectContext.Add(campos);
                }
            }

            if (lista.Any(it => it.tipo == PostDado.TipoPost.Excluir))
            {
                foreach (var Kit in lista.Where(it => it.tipo == PostDado.TipoPost.Excluir).Select(it => it.objeto).ToArray())
                {
                    var campos = Newtonsoft.Json.JsonConvert.DeserializeObject(Kit.ToString(), tipo);
                    // A delete needs only the key values: Remove attaches the parsed object as
                    // Deleted, and SaveChanges deletes its row by key.
                    ObjectContext.Remove(campos);
                }
            }
            // On relational providers, SaveChanges runs all the queued changes in one transaction,
            // so either every edit is written or none is.
            ObjectContext.SaveChanges();

            return resultado;
        }

        /// <summary>
        /// Extension form of the same batch that also runs hooks on each updated or inserted item:
        /// first ValidarMetodo, then UpdateMetodo for updates or InsertMetodo for inserts. The
        /// hooks run before Update or Add, so changes they make to the object are saved. Deleted
        /// items pass through no hook, and a null MethodInfo skips that hook.
        /// </summary>
        public static List<object> AtualizarLista(this List<PostDado> lista, Type tipo, DadosEntities ObjectContext, string token, MethodInfo ValidarMetodo = null, MethodInfo InsertMetodo = null, MethodInfo UpdateMetodo = null)
        {
            var resultado = new List<object>();

            if (lista.Any(it => it.tipo == PostDado.TipoPost.Alterar))
            {
                foreach (var Kit in lista.Where(it => it.tipo == PostDado.TipoPost.Alterar).Select(it => it.objeto).ToArray())
                {
                    var campos = Newtonsoft.Json.JsonConvert.DeserializeObject(Kit.ToString(), tipo);
                    Validar(ObjectContext, ValidarMetodo, campos, token);
                    Update(ObjectContext, UpdateMetodo, campos, token);
                    resultado.Add(campos);
                    ObjectContext.Update(campos);
                }
            }

            if (lista.Any(it => it.tipo == PostDado.TipoPost.Incluir))
            {
                foreach (var Kit in lista.Where(it => it.tipo == PostDado.TipoPost.Incluir).Select(it => it.objeto).ToArray())
                {
                    var campos = Newtonsoft.Json.JsonConvert.DeserializeObject(Kit.ToString(), tipo);
                    Validar(ObjectContext, ValidarMetodo, campos, token);
                    Insert(ObjectContext, InsertMetodo, campos, token);
                    resultado.Add(campos);
                    ObjectContext.Add(campos);
                }
            }

            if (lista.Any(it => it.tipo == PostDado.TipoPost.Excluir))
            {
                foreach (var Kit in lista.Where(it => it.tipo == PostDado.TipoPost.Excluir).Select(it => it.objeto).ToArray())
                {
                    var campos = Newtonsoft.Json.JsonConvert.DeserializeObject(Kit.ToString(), tipo);
                    ObjectContext.Remove(campos);
                }
            }
            ObjectContext.SaveChanges();

            return resultado;
        }


        /// <summary>
        /// Calls the validator as a static method with (item, token); a non-empty returned string
        /// becomes a ValidationException with that message. This plain Invoke wraps an exception
        /// thrown inside the validator in TargetInvocationException, while Insert and Update pass
        /// DoNotWrapExceptions, so their hook's own exception reaches the caller.
        /// </summary>
        private static void Validar(DadosEntities ObjectContext, MethodInfo ValidarMetodo, object o, string token)
        {
            if (ValidarMetodo != null)
            {
                var lista = new List<object>();
                lista.Add(o);
                lista.Add(token);
                // A void method makes Invoke return null, which counts as valid; a non-string
                // return value fails the cast with InvalidCastException.
                var valido = (string)ValidarMetodo.Invoke(null, lista.ToArray());
                if (!String.IsNullOrEmpty(valido))
                {
                    throw new ValidationException(valido);
                }
            }
        }

        /// <summary>
        /// Same contract as Validar: a static method called with (item, token), where a non-empty
        /// string rejects the item.
        /// </summary>
        private static void Insert(DadosEntities ObjectContext, MethodInfo metodo, object o, string token)
        {
            if (metodo != null)
            {
                var lista = new List<object>();
                lista.Add(o);
                lista.Add(token);
                var valido = (string)metodo.Invoke(null, BindingFlags.DoNotWrapExceptions, null, lista.ToArray(), null);
                if (!String.IsNullOrEmpty(valido))
                {
                    throw new ValidationException(valido);
                }
            }
        }

        private static void Update(DadosEntities ObjectContext, MethodInfo metodo, object o, string token)
        {
            if (metodo != null)
            {
                var lista = new List<object>();
                lista.Add(o);
                lista.Add(token);
                var valido = (string)metodo.Invoke(null, BindingFlags.DoNotWrapExceptions, null, lista.ToArray(), null);
                if (!String.IsNullOrEmpty(valido))
                {
                    throw new ValidationException(valido);
                }
            }
        }

    }
}
