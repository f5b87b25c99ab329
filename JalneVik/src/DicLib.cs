/*
 * Serves lookup tables from a per-token database context to clients that cache them, each tagged
 * with an md5 that the client sends back. GetMultiDicDado looks up each requested table by name
 * through CoreUtil and calls the matching Get method of this instance with the client's md5. It
 * returns only the tables whose md5 changed. Each Get method builds a query and passes it through
 * JsonUtil.GetResultado and ValidarMD5; some first rewrite or seed rows and save before the query
 * runs. AtualizarLista inserts new descriptions into seven tables. All methods share one
 * ObjectContext created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.EntityFrameworkCore;
using BrameTia.MShipModels;
using DraleRio.Models;
using JalneVik.Helpers;
using BravaRen.DicModels;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace JalneVik {
    /// <summary>
    /// One instance is bound to one token and one data context for its whole life. Tracked entities
    /// loaded by one call stay attached for later calls on the same instance.
    /// </summary>
    public class DicLib {
        /// <summary>
        /// Kept so that GetUsuario can open the second context and UsuarioLib with the same token
        /// the constructor used.
        /// </summary>
        private string token;
        /// <summary>
        /// Created once in the constructor and used by every method. Tracked entities from
        /// AsQueryable queries stay attached here between calls.
        /// </summary>
        private DadosEntities ObjectContext;        
        /// <summary>
        /// Null until the first GetUsuario call, which creates it from the token and keeps it for
        /// later calls.
        /// </summary>
        private MShipContext MShipContext;

        /// <summary>
        /// Construtor com token
        /// </summary>
        public DicLib(string token) {
            this.token = token;                              
            // The context is resolved from the token here, so every query and save in the class
            // runs against the database that token selects.
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        /// <summary>
        /// Batch entry point. For each requested dictionary it runs the named loader with the
        /// client's md5 and returns only the dictionaries whose content md5 differs from what the
        /// client holds.
        /// </summary>
        public ResultadoMultiDicDado GetMultiDicDado(QueryMultiDicDado queryDado) {
            ResultadoMultiDicDado resultado = new ResultadoMultiDicDado();
            try {
                foreach (DicDado Dic in queryDado.listaDic) {
                    // The name must resolve to a method that takes a single string and returns
                    // ResultadoListaDado, as every Get method below does. It is invoked on this
                    // instance, so it uses this ObjectContext.
                    var metodo = CoreUtil.GetMetodoServCore(Dic.nomeDic);
                    List<object> parametros = new List<object>();
                    // The client's md5 is the only argument; a client with nothing cached can send
                    // null or an empty value.
                    parametros.Add(Dic.md5);
                    var retorno = (ResultadoListaDado)metodo.Invoke(this, parametros.ToArray());
                    // A dictionary whose loader reports errors or returns a null list is silently
                    // left out, and the rest of the batch continues.
                    if (!retorno.comErros && retorno.listaItens != null) {
                        // Example: the client sends md5 "A". If the loader's result also carries
                        // "A", the dictionary is omitted. If it carries "B", the request's own
                        // DicDado object gets the new items and md5 and is added to the result.
                        if (Dic.md5 != retorno.md5) {
                            Dic.listaItens = retorno.listaItens;
                            Dic.md5 = retorno.md5;
                            resultado.listaDic.Add(Dic);
                        }
                    }
                }
            } catch (Exception ex) {
                // Any exception from the name lookup, the invocation or the cast aborts the whole
                // batch. Dictionaries already collected are dropped and only the error result is
                // returned.
                return JsonUtil.GetErrosMultiDic(ex);
            }
            return resultado;
        }

        public ResultadoListaDado GetNaturezaOperacaoNfe(string md5) {
            // The query is deferred, so it runs inside GetResultado after the fix-up below and
            // sees the saved Modelo values.
            var query = ObjectContext.NaturezaOperacaoNfe.AsNoTracking().OrderBy(x => x.Descricao).Include(x => x.CodigoCfopNavigation).Include(x => x.IdTipoContaClienteNavigation);
            // Rows with a null or empty Modelo are set to "55". The loop walks the tracked DbSet,
            // not the AsNoTracking query, because changes to untracked entities would not be
            // saved.
            if (ObjectContext.NaturezaOperacaoNfe.Any(it => it.Modelo == null || it.Modelo == "")) {
                foreach (var v in ObjectContext.NaturezaOperacaoNfe) {
                    if (string.IsNullOrEmpty(v.Modelo)) {
                        v.Modelo = "55";
                    }
                }
                // One save covers all fixed rows. Afterwards the check is false, so the fix-up
                // runs again only if a row without Modelo appears.
                ObjectContext.SaveChanges();
            }
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetFormaPagamento(string md5) {
            // Ordered by id and loaded with three related entities, so each item carries its
            // linked records in the same response.
            var query = ObjectContext.FormaPagamento.AsNoTracking().OrderBy(x => x.IdFormaPagamento).Include(x => x.IdConfigTefNavigation).Include(x => x.IdGrupoFormaPagamentoNavigation).Include(x => x.IdTipoContaClienteNavigation);
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetEcf(string md5) {
            // Read-only and with no OrderBy, so row order is left to the database.
            var query = ObjectContext.Ecf.AsNoTracking();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetSituacao(string md5) {
            var query = ObjectContext.Situacao.AsNoTracking();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetGruposPessoa(string md5) {
            var query = ObjectContext.GruposPessoa.AsNoTracking();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetSetores(string md5) {
            var query = ObjectContext.Setores.AsNoTracking().OrderBy(x => x.Descricao);
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetTipoDevolucoes(string md5) {
            var query = ObjectContext.TipoDevolucoes.AsNoTracking();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetRacas(string md5) {
            var query = ObjectContext.Racas.AsNoTracking();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetTipoEventosAnimais(string md5) {
            var query = ObjectContext.TipoEventosAnimais.AsNoTracking();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetOrigemIcms(string md5) {
            // Unlike the AsNoTracking loaders above, this one and several below leave the returned
            // rows tracked by the shared context.
            var query = ObjectContext.OrigemIcms.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetSituacaoTributariaEcf(string md5) {
            var query = ObjectContext.SituacaoTributariaEcf.AsQueryable();
            // The rewrite is keyed on a row whose Descricao is exactly "Padrão". Every row then
            // gets its code prefixed, so a row with code X and Descricao D becomes "X - D".
            if (query.Any(it => it.Descricao == "Padrão")) {
                foreach (var v in query) {
                    v.Descricao = v.CodigoSituacaoTributariaEcf + " - " + v.Descricao;
                }
                // After the save the key row reads "X - Padrão", so the check fails on later calls
                // and no row is prefixed twice.
                ObjectContext.SaveChanges();
            }
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetSituacaoTributariaIcms(string md5) {
            var query = ObjectContext.SituacaoTributariaIcms.AsQueryable();
            // Same pattern keyed on "Tributada Integralmente": once that exact text is found, all
            // rows are prefixed with their code and saved. The changed key text stops the rewrite
            // from repeating.
            if (query.Any(it => it.Descricao == "Tributada Integralmente")) {
                foreach (var v in query) {
                    v.Descricao = v.CodigoSituacaoTributariaIcms + " - " + v.Descricao;
                }
                ObjectContext.SaveChanges();
            }
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetDepartamentos(string md5) {
            var query = ObjectContext.Departamentos.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetCategorias(string md5) {
            var query = ObjectContext.Categorias.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetFabricantes(string md5) {
            var query = ObjectContext.Fabricantes.AsNoTracking().AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetTamanhos(string md5) {
            var query = ObjectContext.Tamanhos.AsNoTracking().AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetCores(string md5) {
            var query = ObjectContext.Cores.AsNoTracking().AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetMarcas(string md5) {
            var query = ObjectContext.Marcas.AsNoTracking().AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetModelos(string md5) {
            var query = ObjectContext.Modelos.AsNoTracking().AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetParametrizacaoPreco(string md5) {
            var query = ObjectContext.ParametrizacaoPreco.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetSituacoesProdutos(string md5) {
            var query = ObjectContext.SituacoesProdutos.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetUnidadeMedida(string md5) {
            var query = ObjectContext.UnidadeMedida.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetParametrosGerais(string md5) {
            var query = ObjectContext.ParametrosGerais.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetCategoriaPagamento(string md5) {
            var query = ObjectContext.CategoriaPagamento.AsQueryable().OrderBy(x => x.Descricao);
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetSituacaoTributariaIpi(string md5) {
            var query = ObjectContext.SituacaoTributariaIpi.AsQueryable();
            // Prefix keyed on "Entrada com Recuperação de crédito". Unlike the other tables, the
            // prefix goes into Info, not Descricao, so the key text stays as it is; an Info that
            // already starts with its code is not prefixed again.
            if (query.Any(it => it.Descricao == "Entrada com Recuperação de crédito")) {
                foreach (var v in query) {
                    // Example: id 5 with Info "X" becomes "05 - X", and id 5 with null Info
                    // becomes "05 - ". Id 50 pads to "50 - ". Id -1 is skipped, and an Info
                    // already starting with its padded prefix is left alone.
                    if (v.IdSituacaoTributariaIpi != -1 && !(v.Info ?? "").StartsWith(v.IdSituacaoTributariaIpi.ToString().PadLeft(2, '0') + " - ")) {
                        v.Info = v.IdSituacaoTributariaIpi.ToString().PadLeft(2, '0') + " - " + v.Info;
                    }
                }
                // The key text is never changed, so this save runs on every call while that row
                // exists. The StartsWith guard makes the repeat runs change nothing.
                ObjectContext.SaveChanges();
            }
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetTipoProduto(string md5) {
            var query = ObjectContext.TipoProduto.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetTributacaoIssqn(string md5) {
            var query = ObjectContext.TributacaoIssqn.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetMotivoDesoneracaoIcms(string md5) {
            var query = ObjectContext.MotivoDesoneracaoIcms.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetModalidadeBaseCalculoIcms(string md5) {
            var query = ObjectContext.ModalidadeBaseCalculoIcms.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetUf(string md5) {
            var query = ObjectContext.Uf.AsQueryable();
            // These six locals, plus literal 0, are the only values assigned below. Each listed
            // state gets Fcp, AliquotaInterna and AliquotaInterestadual from them.
            var baixo = 2;
            var alto = 17;
            var medio = 12;
            var clt10 = 18;
            var clt7 = 7;
            var clt12 = 19;
            // Seeding runs only while no row has AliquotaInterna set. A single filled row anywhere
            // disables it, so values edited later are never overwritten.
            if (!query.Any(it => it.AliquotaInterna != null)) {
                foreach (var v in query) {
                    // Matching is exact on CodigoUf. A code not listed, or written differently,
                    // matches no case and keeps its values. If no row matches any case, the check
                    // stays true and this loop repeats on each call.
                    switch (v.CodigoUf) {
                        case "AC": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "AL": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        // AliquotaInterestadual is 0 here and also for PA, RR and SC.
                        case "AM": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = 0;
                                break;
                            }
                        // AP is the only case given an Fcp of 0; every other case gets baixo,
                        // which is 2.
                        case "AP": {
                                v.Fcp = 0;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "BA": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "CE": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "DF": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "ES": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "GO": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "MA": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        // The value 7 from clt7 goes to MG, PR, RJ, RS and SP; most other states
                        // get medio, which is 12.
                        case "MG": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = clt7;
                                break;
                            }
                        case "MS": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "MT": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "PA": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = 0;
                                break;
                            }
                        case "PB": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "PE": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "PI": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "PR": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = clt7;
                                break;
                            }
                        // RJ is the only case using clt12. It ends with Fcp 2, AliquotaInterna 19
                        // and AliquotaInterestadual 7.
                        case "RJ": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt12;
                                v.AliquotaInterestadual = clt7;
                                break;
                            }
                        case "RN": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "RO": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "RR": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = 0;
                                break;
                            }
                        case "RS": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = clt7;
                                break;
                            }
                        case "SC": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = alto;
                                v.AliquotaInterestadual = 0;
                                break;
                            }
                        case "SE": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                        case "SP": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = clt7;
                                break;
                            }
                        case "TO": {
                                v.Fcp = baixo;
                                v.AliquotaInterna = clt10;
                                v.AliquotaInterestadual = medio;
                                break;
                            }
                    }
                }
                // One save stores every matched state. After it the check at the top of this block
                // fails on later calls.
                ObjectContext.SaveChanges();
            }
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetRegimeTributarioProd(string md5) {
            // Sorted by Descricao so the list comes back alphabetically, as with
            // FinalidadeProdutos below.
            var query = ObjectContext.RegimeTributarioProd.AsQueryable().OrderBy(x => x.Descricao);
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetFinalidadeProdutos(string md5) {
            var query = ObjectContext.FinalidadeProdutos.AsQueryable().OrderBy(x => x.Descricao);
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetGarantiasProd(string md5) {
            var query = ObjectContext.GarantiasProd.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetRegimeTributario(string md5) {
            var query = ObjectContext.RegimeTributario.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetEstadoCivil(string md5) {
            var query = ObjectContext.EstadoCivil.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetSexo(string md5) {
            var query = ObjectContext.Sexo.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetTipoIe(string md5) {

            // The DbSet itself is the query. Any checks the database directly, and GetResultado
            // reads after the seed below has been saved.
            var query = ObjectContext.TipoIe;
            if (!query.Any()) {
                // Ids 1, 2 and 9 are given explicitly, not generated, and each Descricao starts
                // with its id.
                ObjectContext.TipoIe.Add(new TipoIe() { IdTipoIe = 1, Descricao = "1 - Contribuinte com Inscrição Estadual" });
                ObjectContext.TipoIe.Add(new TipoIe() { IdTipoIe = 2, Descricao = "2 - Contribuinte isento de Inscrição no cadastro de Contribuintes do ICMS" });
                ObjectContext.TipoIe.Add(new TipoIe() { IdTipoIe = 9, Descricao = "9 - Não Contribuinte, que pode ou não possuir Inscrição Estadual no Cadastro de Contribuintes do ICMS" });
                // The seed runs only when the table is empty. A table holding any row, even just
                // one of these three, is left untouched.
                ObjectContext.SaveChanges();
            }
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetPaises(string md5) {
            var query = ObjectContext.Paises.AsQueryable();
            return JsonUtil.ValidarMD5(JsonUtil.GetResultado(query), md5);
        }

        public ResultadoListaDado GetUsuario(string md5) {
            // Created lazily on first use and kept for later calls on this instance.
            if (MShipContext == null) {
                MShipContext = ContextoUtil.GetMShipContext(token);
            }
            // Users come from UsuarioLib with the same token, not from ObjectContext.
            var lib = new UsuarioLib(token);
            // take = 100 caps how many users this dictionary can return.
            var query = lib.GetUsuarios(new QueryDado() { take = 100 });
            // The user result goes to ValidarMD5 as it is, without GetResultado.
            return JsonUtil.ValidarMD5(query, md5);
        }

        /// <summary>
        /// Inserts one new description per item into the table chosen by its tipoInt, then saves
        /// all of them at once. Validation problems and other failures come back as separate error
        /// results.
        /// </summary>
        public ResultadoListaDado AtualizarLista(List<BravaRen.PostModels.PostDado> lista) {
            try {
                foreach (var v in lista) {
                    // A null object, or one whose text is empty, rejects the whole list.
                    // Whitespace-only text passes this check.
                    if (v.objeto == null || v.objeto.ToString() == "") {
                        throw new ValidationException("Informe um valor");
                    }
                    // tipoInt 1 to 7 selects Departamentos, Categorias, Tamanhos, Cores,
                    // Fabricantes, Marcas or Modelos. Any other value matches no case and adds
                    // nothing, with no error.
                    var i = v.tipoInt;
                    string valor = v.objeto.ToString();
                    switch (i) {
                        case 1: {
                                // The duplicate check queries the database only. Rows added
                                // earlier in this same list are not saved yet, so two equal values
                                // in one list both pass.
                                if (ObjectContext.Departamentos.Any(it => it.Descricao == valor)) {
                                    throw new ValidationException("Departamento já cadastrado");
                                }
                                // New rows in all seven tables get CorFonte "Black" and CorFundo
                                // "White".
                                ObjectContext.Departamentos.Add(new Departamentos { Descricao = valor, CorFonte = "Black", CorFundo = "White" });
                                break;
                            }
                        case 2: {
                                if (ObjectContext.Categorias.Any(it => it.Descricao == valor)) {
                                    throw new ValidationException("Categoria já cadastrada");
                                }
                                ObjectContext.Categorias.Add(new Categorias { Descricao = valor, CorFonte = "Black", CorFundo = "White" });
                                break;
                            }
                        case 3: {
                                if (ObjectContext.Tamanhos.Any(it => it.Descricao == valor)) {
                                    throw new ValidationException("Tamanho já cadastrada");
                                }
                                ObjectContext.Tamanhos.Add(new Tamanhos { Descricao = valor, CorFonte = "Black", CorFundo = "White" });
                                break;
                            }
                        case 4: {
                                if (ObjectContext.Cores.Any(it => it.Descricao == valor)) {
                                    throw new ValidationException("Cor já cadastrada");
                                }
                                ObjectContext.Cores.Add(new Cores { Descricao = valor, CorFonte = "Black", CorFundo = "White" });
                                break;
                            }
                        case 5: {
                                if (ObjectContext.Fabricantes.Any(it => it.Descricao == valor)) {
                                    throw new ValidationException("Fabricante já cadastrado");
                                }
                                ObjectContext.Fabricantes.Add(new Fabricantes { Descricao = valor, CorFonte = "Black", CorFundo = "White" });
                                break;
                            }
                        case 6: {
                                if (ObjectContext.Marcas.Any(it => it.Descricao == valor)) {
                                    throw new ValidationException("Marca já cadastrado");
                                }
                                ObjectContext.Marcas.Add(new Marcas { Descricao = valor, CorFonte = "Black", CorFundo = "White" });
                                break;
                            }
                        case 7: {
                                if (ObjectContext.Modelos.Any(it => it.Descricao == valor)) {
                                    throw new ValidationException("Modelo já cadastrado");
                                }
                                ObjectContext.Modelos.Add(new Modelos { Descricao = valor, CorFonte = "Black", CorFundo = "White" });
                                break;
                            }
                    }
                }
                // The single save comes after the loop. If any item throws, this line is not
                // reached and nothing from the list is saved here.
                ObjectContext.SaveChanges();
                return JsonUtil.GetResultado();
            } catch (ValidationException v) {
                // ValidationException is caught first, so duplicate and empty-value messages go
                // through GetErrosValidacao. Everything else, including save failures, goes to
                // GetErros.
                return JsonUtil.GetErrosValidacao(v);
            } catch (Exception ex) {
                return JsonUtil.GetErros(ex);
            }
        }
    }
}
