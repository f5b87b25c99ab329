/*
 * Reads and updates product stock and product codes for the partial ProdutosLib class, working
 * through its ObjectContext database context. Two supplier lookups scan the distinct
 * CodigoFornecedor values of one supplier's base products and parse them as numbers: one lists the
 * five highest, the other offers the next free code. Two stock adjusters change either the
 * physical or the fiscal stock of one ProdutosEstoque row. Each one adds a manual
 * ProdutosHistMudanca entry with the before and after values in the same SaveChanges. A next-code
 * search counts up from a stored sequence until it finds a product code that no product uses. Most
 * methods catch exceptions and return them as JsonUtil error results.
 */
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using JalneVik.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using System.Linq.Expressions;
using MimeKit.Encodings;
using DraleRio.MyModels;
using System.Linq.Dynamic.Core;

namespace JalneVik
{
    #region ProdutosLib

    public partial class ProdutosLib
    {
        #region "Get"

        /// <summary>
        /// Returns up to five of the supplier's highest numeric supplier codes, highest first. Id
        /// holds the position starting at 1, and IdInfo holds the code as text.
        /// </summary>
        public ResultadoListaDado GetCodForn(QueryDado queryDado)
        {
            int _idFornecedor = 0;
            // When valor is not a number, TryParse leaves 0, so the query looks for products of
            // supplier id 0 and usually finds none.
            Int32.TryParse(queryDado.valor, out _idFornecedor);

            try
            {
                //obter codigos do fornecedor
                List<long> listCodigos = new List<long>();

                var dados1 = from it in ObjectContext.ProdutosBase
                             where it.IdFornecedores == _idFornecedor
                             select it.CodigoFornecedor;

                // Distinct runs in the database on the raw strings, so "007" and "7" both arrive;
                // the Any check below keeps a single 7. Text that does not parse, and values of
                // zero or below, are dropped because TryParse leaves them at 0 or below.
                foreach (var it in dados1.Distinct())
                {
                    long _codForn = 0;
                    long.TryParse(it, out _codForn);
                    if (_codForn > 0)
                        if (!listCodigos.Any(it1 => it1 == _codForn))
                        {
                            listCodigos.Add(_codForn);
                        }
                }

                // The codes are ordered as numbers, not as text: 9, 10 and 100 give 100, 10, 9.
                // With fewer than five codes all of them are returned, and with none the list is
                // empty.
                var listok = listCodigos.OrderByDescending(it => it).Take(5);

                var listRet = new List<ListaDado>();
                int ii = 1;
                foreach (var it in listok)
                {
                    listRet.Add(new ListaDado
                    {
                        Id = ii,
                        IdInfo = it.ToString()
                    });
                    ii++;
                }

                return JsonUtil.GetResultado(listRet, 0);
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErros(ex);
            }
        }

        public ResultadoListaDado GetProximoCodigoFornecedor(QueryDado queryDado)
        {
            int _idFornecedor = 0;
            // As in GetCodForn: valor is the supplier id, 0 when it is not a number.
            Int32.TryParse(queryDado.valor, out _idFornecedor);

            try
            {
                // The next code is one above the highest numeric supplier code of this supplier,
                // 1 when it has none. It only reads the codes and does not reserve the new one.
                long ultimoCodigo = 0;

                var dados1 = from it in ObjectContext.ProdutosBase
                             where it.IdFornecedores == _idFornecedor
                             select it.CodigoFornecedor;

                foreach (var it in dados1.Distinct())
                {
                    long _codForn = 0;
                    // A code that fails to parse becomes 0 and can never raise the maximum. For
                    // example, codes "12", "A7" and "30" give 31.
                    long.TryParse(it, out _codForn);
                    if (_codForn > ultimoCodigo)
                        ultimoCodigo = _codForn;
                }

                var resRet = new List<CodigoProdutoDado>();
                resRet.Add(new CodigoProdutoDado { codigo = ultimoCodigo + 1 });

                return JsonUtil.GetResultado(resRet, 0);
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErros(ex);
            }
        }

        /// <summary>
        /// Changes only the physical stock (Estoque) of the ProdutosEstoque row whose
        /// IdProdutosEstoque equals idProduto. The same id is written as IdProdutos in the history
        /// row, and reserved and fiscal stock are left unchanged.
        /// </summary>
        public ResultadoObjDado GetAtualizaEstoque(Int32 idProduto, Boolean incrementa, Decimal quantidade, string motivo)
        {
            try
            {
                var estoque = ObjectContext.ProdutosEstoque.FirstOrDefault(it => it.IdProdutosEstoque == idProduto);
                if (estoque == null)
                    return JsonUtil.GetErrosObj(new Exception("ID de produto não localizado"));

                // Both checks run before anything is modified, so a rejected call saves nothing.
                // The direction of the change comes only from incrementa.
                if (quantidade <= 0)
                    return JsonUtil.GetErrosObj(new Exception("Informe uma quantidade positiva"));

                var his = new ProdutosHistMudanca();
                his.Manual = true;
                his.DataMudanca = DateTime.Now;
                his.IdProdutos = idProduto;
                // The "Antes" values are copied before the change and the plain values after it.
                // EstoqueQuant holds the unsigned quantity. For example, stock 10 with an abate of
                // 3 gives EstoqueAntes 10, Estoque 7 and EstoqueQuant 3.
                his.EstoqueAntes = estoque.Estoque;
                his.EstoqueReservadoAntes = estoque.EstoqueReservado;
                his.EstoqueFiscalAntes = estoque.EstoqueFiscal;

                if (incrementa)
                {
                    his.Descricao = "INCREMENTO MANUAL DE ESTOQUE:\n" + motivo;
                    estoque.Estoque = estoque.Estoque + quantidade;
                }
                else
                {
                    his.Descricao = "ABATE MANUAL DE ESTOQUE:\n" + motivo;
                    // There is no lower bound here: abating 5 from a stock of 3 stores -2.
                    estoque.Estoque = estoque.Estoque - quantidade;
                }

                his.Estoque = estoque.Estoque;
                his.EstoqueReservado = estoque.EstoqueReservado;
                his.EstoqueFiscal = estoque.EstoqueFiscal;
                his.EstoqueQuant = quantidade;
                his.EstoqueReservadoQuant = 0;
                his.EstoqueFiscalQuant = 0;
                ObjectContext.ProdutosHistMudanca.Add(his);

                // One SaveChanges writes the stock change and the history row together.
                ObjectContext.SaveChanges();

                return JsonUtil.GetResultadoObj(null);
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErrosObj(ex);
            }
        }

        /// <summary>
        /// Does the same as GetAtualizaEstoque but changes EstoqueFiscal. The quantity goes into
        /// EstoqueFiscalQuant and EstoqueQuant is 0. The description text matches the physical
        /// case, so these Quant columns are what tell fiscal entries apart from physical ones.
        /// </summary>
        public ResultadoObjDado GetAtualizaEstoqueFiscal(Int32 idProduto, Boolean incrementa, Decimal quantidade, string motivo)
        {
            try
            {
                var estoque = ObjectContext.ProdutosEstoque.FirstOrDefault(it => it.IdProdutosEstoque == idProduto);
                if (estoque == null)
                    return JsonUtil.GetErrosObj(new Exception("ID de produto não localizado"));

                if (quantidade <= 0)
                    return JsonUtil.GetErrosObj(new Exception("Informe uma quantidade positiva"));

                var his = new ProdutosHistMudanca();
                his.Manual = true;
                his.DataMudanca = DateTime.Now;
                his.IdProdutos = idProduto;
                his.EstoqueAntes = estoque.Estoque;
                his.EstoqueReservadoAntes = estoque.EstoqueReservado;
                his.EstoqueFiscalAntes = estoque.EstoqueFiscal;

                if (incrementa)
                {
                    his.Descricao = "INCREMENTO MANUAL DE ESTOQUE:\n" + motivo;                                    
                    estoque.EstoqueFiscal = estoque.EstoqueFiscal + quantidade;
                }
                else
                {
                    his.Descricao = "ABATE MANUAL DE ESTOQUE:\n" + motivo;
                    estoque.EstoqueFiscal = estoque.EstoqueFiscal - quantidade;
                }

                his.Estoque = estoque.Estoque;
                his.EstoqueReservado = estoque.EstoqueReservado;
                his.EstoqueFiscal = estoque.EstoqueFiscal;
                his.EstoqueQuant = 0;
                his.EstoqueReservadoQuant = 0;
                his.EstoqueFiscalQuant = quantidade;
                ObjectContext.ProdutosHistMudanca.Add(his);

                ObjectContext.SaveChanges();

                return JsonUtil.GetResultadoObj(null);
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErrosObj(ex);
            }
        }

        /// <summary>
        /// Starts from UltimoCodigoSequencial of the default ParametrosGerais row, or from 0 when
        /// there is none, and counts up until no product's base Codigo equals the number as text.
        /// </summary>
        public ResultadoListaDado GetProximoCodigoProduto()
        {
            try
            {
                Int64 ultimoCodigoSequencial = 0;
                Boolean erro = false;
                var param = ObjectContext.ParametrosGerais.FirstOrDefault(it => it.Padrao == true);
                if ((param != null) && (param.UltimoCodigoSequencial != null))
                    ultimoCodigoSequencial = (Int64)param.UltimoCodigoSequencial;

                var sincs = ObjectContext.EmpresaSinc;
                // When EmpresaSinc rows exist, each pass also checks that every one of them has a
                // connection string. The method returns an error naming the first one that has
                // none.
                if (sincs.Any())
                {
                    #region "se tiver sincronizadores"

                    //atualiza
                    do
                    {
                        // Each candidate costs one database query. For example, with a stored
                        // value of 100 and products 101 and 102 already present, it checks 101,
                        // 102 and 103 and returns 103.
                        ultimoCodigoSequencial++;
                        string codigoStr = ultimoCodigoSequencial.ToString();
                        erro = ObjectContext.Produtos.Any(it => it.IdProdutosBaseNavigation.Codigo == codigoStr);

                        //somente checa se o codigo existe, nao reserva o codigo pois considerar que exista parametro para isto

                        //verifica nas empresas sincronizadas
                        foreach (EmpresaSinc sinc in sincs)
                        {
                            if (String.IsNullOrEmpty(sinc.StringConexao))
                                return JsonUtil.GetErros(new Exception("Impossível executar análise." + sinc.Descricao + "\nVerificar conexões de Empresa Sinc\n"));
                        }
                    } while (erro);

                    #endregion
                }
                else
                {

                    //somente checa se o codigo existe, nao reserva o codigo pois considerar que exista parametro para isto
                    do
                    {
                        ultimoCodigoSequencial++;
                        string codigoStr = ultimoCodigoSequencial.ToString();
                        if (ObjectContext.Produtos.Include("IdProdutosBaseNavigation").Any(it => it.IdProdutosBaseNavigation.Codigo == codigoStr))
                            erro = true;
                        else
                            erro = false;
                    } while (erro);
                }

                //atualiza
                if (param != null)
                {
                    try
                    {
                        // The stored value is set five below the returned code, with a minimum of
                        // 1: returning 103 stores 98, so the next call checks again from 99. A
                        // value beyond Int32 range makes Convert throw. The empty catch hides that
                        // error and any SaveChanges failure, leaves the stored value as it was,
                        // and still returns the code.
                        param.UltimoCodigoSequencial = Convert.ToInt32(ultimoCodigoSequencial - 5);
                        if ((param.UltimoCodigoSequencial) <= 0)
                            param.UltimoCodigoSequencial = 1;

                        ObjectContext.SaveChanges();
                    }
                    catch { }
                }

                #region "retorna"

                var resRet = new List<CodigoProdutoDado>();
                var resu = new CodigoProdutoDado();
                resu.codigo = ultimoCodigoSequencial;

                resRet.Add(resu);

                return JsonUtil.GetResultado(resRet, 0);

                #endregion
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErros(ex);
            }
        }

        /// <summary>
        /// Returns null rather than a result when valor is empty. Otherwise it lists active
        /// products whose base EAN equals valor, leaving out the product whose base code is codigo,
        /// and loads their ProdutosEstoque with them.
        /// </summary>
        public ResultadoListaDado GetProdutosByCodigoEANInfo(String valor, String codigo)
        {
            try
            {
                if (String.IsNullOrEmpty(valor))
                    return null;

                var estoque = ObjectContext.Produtos.
                    Include(it => it.ProdutosEstoque).
                    Where(it => it.IdProdutosBaseNavigation.CodigoEan == valor &&
                        it.IdProdutosBaseNavigation.Codigo != codigo && it.IdSituacoesProduto == (int)Enums.Sit_IdSituacoesProduto.Ativo);

                return JsonUtil.GetResultado(estoque, 0);
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErros(ex);
            }
        }

        /// <summary>
        /// Unlike the other methods, this one has no try block, so query errors reach the caller.
        /// tipo values 1 to 10 select the source of the change, such as a cupom, an NFe, a transfer
        /// or manual entries, and any other value applies no filter.
        /// </summary>
        public ResultadoListaDado GetProdutosHistMudancaByIdProdBusca(Int32 idProd, Int32 tipo, Int32 modo, QueryDado queryDado)
        {
            var dados1 = from it in ObjectContext.ProdutosHistMudanca.Include(it => it.IdProdutosNavigation).
                        Include(it => it.IdProdutosNavigation.IdProdutosBaseNavigation)
                         where it.IdProdutos == idProd
                         select it;

            if (tipo == 1)
                dados1 = from it in dados1 where it.IdCupomFiscal != null select it;
            else if (tipo == 2)
                dados1 = from it in dados1 where it.ChaveNfe != null select it; //NFe entrada
            else if (tipo == 3)
                dados1 = from it in dados1 where ((it.IdEntradaSaida != null) || (it.IduEntradaSaida != null)) select it;
            else if (tipo == 4)
                dados1 = from it in dados1 where ((it.IdDevolucoes != null) || (it.IduDevolucoes != null)) select it;
            else if (tipo == 5)
                dados1 = from it in dados1 where (it.CustosValores == true) select it;
            else if (tipo == 6)
                dados1 = from it in dados1 where ((it.IdOrdemServico != null) || (it.IduOrdemServico != null)) select it;
            else if (tipo == 7)
                dados1 = from it in dados1 where ((it.IdOrdemServicoGenerica != null) || (it.IduOrdemServicoGenerica != null)) select it;
            else if (tipo == 8)
                dados1 = from it in dados1 where (it.IdTransferencias != null) select it;
            else if (tipo == 9)
                dados1 = from it in dados1 where (it.IdBalancos != null) select it;
            else if (tipo == 10) 
                dados1 = from it in dados1 where (it.Manual == true || it.Descricao.Contains("Modificação produto")) select it;

            // modo 1 keeps entries that recorded stock and modo 2 keeps entries that recorded a
            // sale value. Any other value applies no filter here.
            if (modo == 1)
                dados1 = from it in dados1 where (it.Estoque != null) select it;
            if (modo == 2)
                dados1 = from it in dados1 where (it.ValorVenda != null) select it;

            // The total is counted after filtering but before paging, so it covers every page.
            int totcount = dados1.Count();

            if (queryDado != null)
            {
                // The orderby and orderbyAD strings are joined and passed to the
                // System.Linq.Dynamic.Core OrderBy, but only when OrdenacaoValida accepts them for
                // the element type. Otherwise the newest changes come first.
                if (!String.IsNullOrEmpty(queryDado.orderby) && OrdenacaoValida(dados1.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string ordQ = queryDado.orderby + queryDado.orderbyAD;
                    dados1 = dados1.OrderBy(ordQ);
                }
                else
                    dados1 = dados1.OrderByDescending(it => it.DataMudanca);

                // skip is a page index, not a row count: skip 2 with take 20 returns rows 41 to
                // 60. When queryDado is null, all filtered rows are returned without ordering or
                // paging.
                dados1 = dados1.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }

            var resu = JsonUtil.GetResultado(dados1, 0);
            resu.totItens = totcount;
            return resu;
        }

        #endregion
    }

    #endregion

}
