/*
 * Builds a filtered, optionally sorted and paged product listing and returns it as a grid result
 * together with the total match count. GetByFiltro starts from a read-only query of products
 * joined to their base, stock, tax, department and category data, then narrows it in a fixed
 * order: id filters, one flag filter chosen by idFiltros, a text search chosen by idParam, and a
 * raw-material rule. Flag 27 reads invoice data through a second context and can write NCM codes
 * back through the product context before it filters. OrdenacaoValida checks a requested sort
 * expression against the entity's properties before dynamic LINQ ordering is applied.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrameTia.ProdModels;
using DraleRio;
using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using JalneVik.Helpers;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;

namespace JalneVik
{
    public partial class ProdutosLib
    {
        /// <summary>
        /// Every step wraps lista in another Where, so all active filters combine with AND. The
        /// query runs only at the Count and when JsonUtil.GetResultado reads the rows. Passing zero
        /// or a negative number for an id argument, or an empty codigoNCM, switches that filter
        /// off.
        /// </summary>
        public ResultadoListaDado GetByFiltro(int idParam, string valor, int idSituacao, int idDepartamento, int idCategoria, string codigoNCM, int idFiltros, int idFornecedor, QueryDado queryDado)
        {
            // A null search text becomes empty, so the later Length, Substring and ToLower calls
            // do not throw.
            if (valor == null)
            {
                valor = "";
            }

            // The product context is created on first use from the instance token and then kept
            // for later calls on this instance.
            if (ProdContext == null)
            {
                ProdContext = ContextoUtil.GetProdContext(token);
            }

            // AsNoTracking makes these rows read-only for the context. The NCM updates in flag 27
            // therefore go through separate tracked queries on ProdContext.Produtos, not through
            // lista.
            var lista = ProdContext.Produtos
                .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                .Include(it => it.ProdutosEstoque)
                .Include(it => it.IdProdutosBaseNavigation.ProdutosVideos)
                .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                .Include(it => it.IdDepartamentosNavigation)
                .Include(it => it.IdCategoriasNavigation)
                .Include(it => it.ProdutosIcms)
                .Include(it => it.ProdutosIcms.CodigoSituacaoTributariaIcmsNavigation)
                .Include(it => it.ProdutosIssqn)
                .Include(it => it.ProdutosFornecedorIpi)
                .Include(it => it.ProdutosIpi)
                .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                .Include(it => it.ProdutosIssqn.CodigoTributacaoIssqnNavigation)
                .Include(it => it.IdSituacoesProdutoNavigation)
                .AsNoTracking();

            var valorOriginalStr = valor;

            var valorInt = -1;
            // int.TryParse writes 0 when it fails, and 0 could match a real IdProdutos. Resetting
            // to -1 keeps non-numeric text such as "abc" from matching any product id.
            if (!int.TryParse(valor, out valorInt))
            {
                valorInt = -1;
            }

            if (idSituacao > 0)
            {
                lista = lista.Where(it => it.IdSituacoesProduto == idSituacao);
            }

            if (idDepartamento > 0)
            {
                // A product counts as being in the department when either its base product's
                // ProdutosInfo or its own IdDepartamentos holds that id.
                lista = lista.Where(it => it.IdProdutosBaseNavigation.ProdutosInfo.IdDepartamentos == idDepartamento || it.IdDepartamentos == idDepartamento);
            }

            if (idCategoria > 0)
            {
                // Category matching works the same way as departments: either the base product's
                // info or the product's own category can match.
                lista = lista.Where(it => it.IdProdutosBaseNavigation.ProdutosInfo.IdCategorias == idCategoria || it.IdCategorias == idCategoria);
            }

            if (!string.IsNullOrEmpty(codigoNCM))
            {
                // This is an exact match on the base product's NCM code, and it is applied before
                // flag 27 runs. A codigoNCM chosen inside flag 27 therefore never reaches this
                // filter.
                lista = lista.Where(it => it.IdProdutosBaseNavigation.CodigoNcm == codigoNCM);
            }

            if (idFornecedor > 0)
            {
                lista = lista.Where(it => it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
            }

            if (idFiltros > 0)
            {
                // Each flag value adds at most one more condition. A value with no case here
                // leaves lista unchanged, while the search and raw-material steps below still
                // apply.
                switch (idFiltros)
                {
                    case 1:
                        {
                            lista = lista.Where(it => it.PublicaSite == true);
                            break;
                        }
                    case 2:
                        {
                            lista = lista.Where(it => it.Comercializavel == false);
                            break;
                        }
                    case 3:
                        {
                            lista = lista.Where(it => it.Novidade == true);
                            break;
                        }
                    case 4:
                        {
                            lista = lista.Where(it => it.TemGarantia == true);
                            break;
                        }
                    case 5:
                        {
                            lista = lista.Where(it => it.TemGarantia == false);
                            break;
                        }
                    case 6:
                        {
                            lista = lista.Where(it => it.Vitrine == true);
                            break;
                        }
                    case 7:
                        {
                            lista = lista.Where(it => it.Comissao > 0);
                            break;
                        }
                    case 8:
                        {
                            // Flags 8 to 11, 14 and 15 test the stock row in ProdutosEstoque.
                            // Flags 10 and 11 compare the stock against the product's own minimum
                            // and maximum levels.
                            lista = lista.Where(it => it.ProdutosEstoque.Estoque > 0);
                            break;
                        }
                    case 9:
                        {
                            lista = lista.Where(it => it.ProdutosEstoque.Estoque <= 0);
                            break;
                        }
                    case 10:
                        {
                            lista = lista.Where(it => it.ProdutosEstoque.Estoque <= it.EstoqueMinimo);
                            break;
                        }
                    case 11:
                        {
                            lista = lista.Where(it => it.ProdutosEstoque.Estoque >= it.EstoqueMaximo);
                            break;
                        }
                    case 12:
                        {
                            lista = lista.Where(it => it.GerarEtiqueta == true);
                            break;
                        }
                    case 13:
                        {
                            lista = lista.Where(it => it.GerarEtiqueta == false);
                            break;
                        }
                    case 14:
                        {
                            lista = lista.Where(it => it.ProdutosEstoque.EstoqueReservado > 0);
                            break;
                        }
                    case 15:
                        {
                            // The product matches when either the stock quantity or the reserved
                            // quantity is negative.
                            lista = lista.Where(it => it.ProdutosEstoque.Estoque < 0 || it.ProdutosEstoque.EstoqueReservado < 0);
                            break;
                        }
                    case 16:
                        {
                            lista = lista.Where(it => it.IdProdutosBaseNavigation != null && it.IdProdutosBaseNavigation.CodigoNcm == null);
                            break;
                        }
                    case 17:
                        {
                            // The product needs an ICMS row, and that row must hold a positive
                            // unit ST value, or the product's ECF tax situation code must equal
                            // the literal shown.
                            lista = lista.Where(it => it.ProdutosIcms != null && ((it.ProdutosIcms.ValorUnitarioSt != null && it.ProdutosIcms.ValorUnitarioSt > 0) || it.CodigoSituacaoTributariaEcf == "FF"));
                            break;
                        }
                    case 18:
                        {
                            lista = lista.Where(it => it.ValorCusto >= it.ValorVenda);
                            break;
                        }
                    case 19:
                        {
                            // Flag 19 matches when either the entry quantity or the stock quantity
                            // is 1 or not positive. Flag 20, below, needs both quantities to be
                            // exactly 1 or 0.
                            lista = lista.Where(it => it.IdProdutosBaseNavigation != null && ((it.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada == 1 || it.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada <= 0) || (it.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque == 1 || it.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque <= 0)));
                            break;
                        }
                    case 20:
                        {
                            lista = lista.Where(it => it.IdProdutosBaseNavigation != null && ((it.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada == 1 || it.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada == 0) && (it.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque == 1 || it.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque == 0)));
                            break;
                        }
                    case 21:
                        {
                            lista = lista.Where(it => it.ProdutosFornecedorIpi != null && (it.ProdutosFornecedorIpi.Aliquota != null && it.ProdutosFornecedorIpi.Aliquota > 0));
                            break;
                        }
                    case 22:
                        {
                            // Flags 22 and 23 split products by whether the base product's EAN is
                            // null or empty.
                            lista = lista.Where(it => (it.IdProdutosBaseNavigation.CodigoEan == null || it.IdProdutosBaseNavigation.CodigoEan == ""));
                            break;
                        }
                    case 23:
                        {
                            lista = lista.Where(it => (it.IdProdutosBaseNavigation.CodigoEan != null && it.IdProdutosBaseNavigation.CodigoEan != ""));
                            break;
                        }
                    case 24:
                        {
                            lista = lista.Where(it => (it.NaoComprar.HasValue && it.NaoComprar.Value));
                            break;
                        }
                    case 25:
                        {
                            lista = lista.Where(it => it.ProdutosEstoque.EstoqueFiscal > 0);
                            break;
                        }
                    case 26:
                        {
                            lista = lista.Where(it => it.ProdutosEstoque.EstoqueFiscal <= 0);
                            break;
                        }
                    case 27:
                        {
                            // Flag 27 treats valor as an invoice reference, either an access key
                            // compared as text or an invoice id through valorInt. It reads
                            // invoices, suppliers and invoice items through the data context built
                            // from the same token.
                            var ObjectContext2 = ContextoUtil.GetDadosContext(token);
                            var idForn = 0;

                            var colNotaTorrent = ObjectContext2.Nfe.Where(it => it.ChaveAcesso == valor || it.IdNfe == valorInt).ToList();
                            if (colNotaTorrent.Any())
                            {
                                // The supplier is the emitter of the first matching invoice. When
                                // no invoice matches, idForn stays 0, and every supplier lookup
                                // below uses that value.
                                idForn = colNotaTorrent.First().IdPessoaEmitente.GetValueOrDefault();
                            }

                            var forn = ObjectContext2.Fornecedores.Where(it => it.IdFornecedores == idForn).FirstOrDefault();
                            List<string> listaCodigos = null;
                            // When the supplier has ValidarDescricao set, invoice items are
                            // identified by their product description. Otherwise they are
                            // identified by the supplier's product code. In both cases
                            // listaCodigos holds one entry per invoice item line.
                            if (forn != null && forn.ValidarDescricao == true)
                            {
                                listaCodigos = ObjectContext2.ItensNfe.Include(it => it.IdNfeNavigation).Where(it => it.IdNfeNavigation.ChaveAcesso == valor || it.IdNfeNavigation.IdNfe == valorInt).Select(it => it.DescricaoProduto).ToList();
                                var listaProd = ObjectContext2.Produtos.Include(it => it.IdProdutosBaseNavigation).Where(it => listaCodigos.Contains(it.IdProdutosBaseNavigation.DescricaoFornecedor) && it.IdProdutosBaseNavigation.IdFornecedores == idForn).ToList();
                            }
                            else
                            {
                                listaCodigos = ObjectContext2.ItensNfe.Include(it => it.IdNfeNavigation).Where(it => it.IdNfeNavigation.ChaveAcesso == valor || it.IdNfeNavigation.IdNfe == valorInt).Select(it => it.CodigoProduto).ToList();
                                var listaProd = ObjectContext2.Produtos.Include(it => it.IdProdutosBaseNavigation).Where(it => listaCodigos.Contains(it.IdProdutosBaseNavigation.CodigoFornecedor) && it.IdProdutosBaseNavigation.IdFornecedores == idForn).ToList();
                            }

                            // The NCM to fill in is picked only when the caller gave none or gave
                            // "0". The candidates are the non-null NCMs of this supplier's
                            // products whose DescricaoFornecedor is in listaCodigos.
                            if (string.IsNullOrEmpty(codigoNCM) || codigoNCM == "0")
                            {
                                var listaCodigoNcm = ObjectContext2.Produtos.Include(it => it.IdProdutosBaseNavigation).Where(it => it.IdProdutosBaseNavigation.IdFornecedores == idForn && listaCodigos.Contains(it.IdProdutosBaseNavigation.DescricaoFornecedor) && it.IdProdutosBaseNavigation.CodigoNcm != null).Select(it => it.IdProdutosBaseNavigation.CodigoNcm).ToList();

                                // The grouping counts how often each NCM occurs. Because the list
                                // is sorted first, the groups come out in ascending NCM order.
                                var listaCodigoNcm2 = (from it in listaCodigoNcm
                                                       orderby it
                                                       group it by it into g
                                                       select new
                                                       {
                                                           codigoNcm = g.Key,
                                                           total = g.Count()
                                                       }).ToList();

                                // The most frequent NCM wins. The descending sort is stable, so a
                                // tie goes to the smaller code. Example: ["A","B","B"] gives A:1
                                // and B:2, so "B" is picked; ["A","B"] is a tie, so "A" is picked.
                                if (listaCodigoNcm2.Count > 1)
                                {
                                    var listaOrdenada = (from it in listaCodigoNcm2
                                                         orderby it.total descending
                                                         select new
                                                         {
                                                             it.codigoNcm,
                                                             it.total
                                                         }).ToList();
                                    codigoNCM = listaOrdenada[0].codigoNcm;
                                }
                                else
                                {
                                    // With one distinct NCM this takes that NCM. With no
                                    // candidates it is null, which skips the update block below.
                                    codigoNCM = listaCodigoNcm.FirstOrDefault();
                                }
                            }
                            if (!string.IsNullOrEmpty(codigoNCM))
                            {
                                // This query is tracked and not AsNoTracking, so setting CodigoNcm
                                // marks each entity as changed. Only products that have no NCM yet
                                // are touched.
                                var listaProd = ProdContext.Produtos.Include(it => it.IdProdutosBaseNavigation).Where(it => it.IdProdutosBaseNavigation.IdFornecedores == idForn && listaCodigos.Contains(it.IdProdutosBaseNavigation.DescricaoFornecedor) && (it.IdProdutosBaseNavigation.CodigoNcm == null || it.IdProdutosBaseNavigation.CodigoNcm == ""));
                                foreach (var itemProd in listaProd)
                                {
                                    itemProd.IdProdutosBaseNavigation.CodigoNcm = codigoNCM;
                                    // Removes the first entry equal to this product's description.
                                    // What is left lists the invoice items that no product matched
                                    // by description, and the next step tries those by supplier
                                    // code.
                                    listaCodigos.Remove(itemProd.IdProdutosBaseNavigation.DescricaoFornecedor);
                                }
                                if (listaCodigos.Any())
                                {
                                    var listaProd2 = ProdContext.Produtos.Include(it => it.IdProdutosBaseNavigation).Where(it => it.IdProdutosBaseNavigation.IdFornecedores == idForn && listaCodigos.Contains(it.IdProdutosBaseNavigation.CodigoFornecedor) && (it.IdProdutosBaseNavigation.CodigoNcm == null || it.IdProdutosBaseNavigation.CodigoNcm == ""));
                                    foreach (var itemProd in listaProd2)
                                    {
                                        itemProd.IdProdutosBaseNavigation.CodigoNcm = codigoNCM;
                                    }
                                }

                                // Writes every NCM assignment from both loops in a single save on
                                // ProdContext.
                                ProdContext.SaveChanges();
                            }

                            // The remaining entries select the products to list: first by supplier
                            // description, then by supplier code if nothing matched. If neither
                            // matches, flag 27 adds no condition to lista. Entries removed during
                            // the NCM update do not take part here.
                            if (listaCodigos.Any())
                            {
                                var listaProd = ProdContext.Produtos.Include(it => it.IdProdutosBaseNavigation).Where(it => it.IdProdutosBaseNavigation.IdFornecedores == idForn && listaCodigos.Contains(it.IdProdutosBaseNavigation.DescricaoFornecedor));
                                if (listaProd.Any())
                                {
                                    // listaIds stays an IQueryable on the same context, so it is
                                    // composed into lista's query as a subquery instead of being
                                    // loaded into memory.
                                    var listaIds = listaProd.Select(it => it.IdProdutos);
                                    lista = lista.Where(it => listaIds.Contains(it.IdProdutos));
                                }
                                else
                                {
                                    listaProd = ProdContext.Produtos.Include(it => it.IdProdutosBaseNavigation).Where(it => it.IdProdutosBaseNavigation.IdFornecedores == idForn && listaCodigos.Contains(it.IdProdutosBaseNavigation.CodigoFornecedor));
                                    if (listaProd.Any())
                                    {
                                        var listaIds = listaProd.Select(it => it.IdProdutos);
                                        lista = lista.Where(it => listaIds.Contains(it.IdProdutos));
                                    }
                                }
                            }
                            break;
                        }
                    case 28:
                        {
                            // Flags 28 and 29 find products with stock on hand that had no receipt
                            // item in the last three (28) or six (29) months. Both the item and
                            // its receipt must have IdSituacoesItens equal to 1. The sold ids are
                            // loaded into a list first, then used in a NOT IN style test.
                            var dI = DateTime.Now.AddMonths(-3);
                            var dF = DateTime.Now;
                            var listaIdsItens = ObjectContext.ItensCupomFiscal.Include(it => it.IdCupomFiscalVendaNavigation).Where(it => it.IdCupomFiscalVendaNavigation.DataInicioEmissao >= dI && it.IdCupomFiscalVendaNavigation.DataInicioEmissao <= dF && it.IdSituacoesItens == 1 && it.IdCupomFiscalVendaNavigation.IdSituacoesItens == 1).Select(it => it.IdProdutos).ToList();
                            lista = lista.Where(it => it.ProdutosEstoque.Estoque > 0 && !listaIdsItens.Contains(it.IdProdutos));
                            break;
                        }
                    case 29:
                        {
                            var dI = DateTime.Now.AddMonths(-6);
                            var dF = DateTime.Now;
                            var listaIdsItens = ObjectContext.ItensCupomFiscal.Include(it => it.IdCupomFiscalVendaNavigation).Where(it => it.IdCupomFiscalVendaNavigation.DataInicioEmissao >= dI && it.IdCupomFiscalVendaNavigation.DataInicioEmissao <= dF && it.IdSituacoesItens == 1 && it.IdCupomFiscalVendaNavigation.IdSituacoesItens == 1).Select(it => it.IdProdutos).ToList();
                            lista = lista.Where(it => it.ProdutosEstoque.Estoque > 0 && !listaIdsItens.Contains(it.IdProdutos));

                            break;
                        }
                    case 30:
                        {
                            // Loads the distinct base-product ids that have at least one image. A
                            // null IdProdutosBase is compared as 0.
                            var listaProdBase = ObjectContext.ProdutosImagens.Select(it => it.IdProdutosBase).Distinct().ToList();
                            lista = lista.Where(it => listaProdBase.Contains(it.IdProdutosBase ?? 0));
                            break;
                        }
                    case 31:
                        {
                            // Flag 31 matches products whose IBPT tax is missing or zero.
                            lista = lista.Where(it => it.ImpostoIbpt == null || it.ImpostoIbpt == 0 || !it.ImpostoIbpt.HasValue);
                            break;
                        }
                    case 32:
                        {
                            lista = lista.Where(it => it.IdPlanos.HasValue);
                            break;
                        }
                    case 33:
                        {
                            lista = lista.Where(it => it.PedirValidade.HasValue && it.PedirValidade.Value);
                            break;
                        }
                    case 34:
                        {
                            // Flags 34 and 35 split products by whether CEST is null or empty.
                            lista = lista.Where(it => it.Cest != null && it.Cest != "");

                            break;
                        }
                    case 35:
                        {
                            lista = lista.Where(it => it.Cest == null || it.Cest == "");
                            break;
                        }
                    case 36:
                        {
                            lista = lista.Where(it => it.ComNota == true);
                            break;
                        }
                    case 37:
                        {
                            lista = lista.Where(it => it.ComNota == false);
                            break;
                        }
                    case 38:
                        {
                            lista = lista.Where(it => it.MateriaPrima == true);
                            break;
                        }
                    case 39:
                        {
                            // Flag 39 matches only rows where NaoComprar is stored as false. Flag
                            // 24 above matches only rows where it is true, so a null value matches
                            // neither flag.
                            lista = lista.Where(it => it.NaoComprar == false);
                            break;
                        }
                    case 40:
                        {
                            lista = lista.Where(it => it.IdDepartamentos == null);
                            break;
                        }
                    case 41:
                        {
                            lista = lista.Where(it => it.IdCategorias == null);
                            break;
                        }
                    case 42:
                        {
                            // Flags 42 and 43 compare the cost without IPI against the cost.
                            // Products where the two are equal match neither flag.
                            lista = lista.Where(it => it.ValorCustoSemIpi > it.ValorCusto);
                            break;
                        }
                    case 43:
                        {
                            lista = lista.Where(it => it.ValorCustoSemIpi < it.ValorCusto);
                            break;
                        }

                }
            }

            // A 14-character input that starts with "0" loses that zero. For example,
            // "01234567890123" becomes "1234567890123". This runs after flag 27 has already used
            // valor.
            if (valor.Length == 14 && valor.Substring(0, 1) == "0")
            {
                valor = valor.Substring(1);
            }

            var valorCompatibilidade = "";
            string valorLower = valor.ToLower();
            // For an 8-character input, the four characters starting at index 3 are parsed as an
            // integer, which drops leading zeros. For example, "00001234" takes "0123" and gives
            // "123". If that slice is not numeric, valorCompatibilidade becomes empty.
            if (!string.IsNullOrEmpty(valor) && valor.Length == 8)
            {
                valorCompatibilidade = valor.Substring(valor.Length - 5, 4);

                var valorCompatInt = 0;
                if (int.TryParse(valorCompatibilidade, out valorCompatInt))
                {
                    valorCompatibilidade = valorCompatInt.ToString();
                }
                else
                {
                    valorCompatibilidade = "";
                }
            }
            else if (!string.IsNullOrEmpty(valor) && valor.Length == 13 && valor.Substring(0, 3) == "133")
            {
                // For a 13-character input starting with "133", the nine characters starting at
                // index 3 are parsed the same way. For example, "1330000012345" takes "000001234"
                // and gives "1234".
                valorCompatibilidade = valor.Substring(valor.Length - 10, 9);

                var valorCompatInt = 0;
                if (int.TryParse(valorCompatibilidade, out valorCompatInt))
                {
                    valorCompatibilidade = valorCompatInt.ToString();
                }
                else
                {
                    valorCompatibilidade = "";
                }
            }


            // The text search is skipped for flag 27, because valor then holds an invoice
            // reference and not a product search term.
            if (idFiltros != 27)
            {
                var listaEAN = new List<string>();
                if (!string.IsNullOrEmpty(valor))
                {
                    // Builds zero-padded variants of the digits taken from valor, from no padding
                    // up to a length of 14. For example, "12345678" gives seven strings,
                    // "12345678" through "00000012345678". Digits that are 15 or more characters
                    // long give no variants.
                    var valorAux = Util.ExtraiNumeros(valor);
                    for (var i = 0; i < 15 - valorAux.Length; i++)
                    {
                        var eANStr = valorAux.PadLeft(valorAux.Length + i, '0');
                        listaEAN.Add(eANStr);
                    }
                }

                // idParam picks how valor is matched. An unknown value falls to the default
                // search, a substring match on id, code, description and EAN. Where a mode uses
                // StartsWith or Contains, an empty valor makes those tests true, so every row
                // passes.
                switch (idParam)
                {
                    case 1:
                        {
                            // Matching is by prefix, on the lowercased description and code.
                            lista = lista.Where(it => it.IdProdutos == valorInt || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().StartsWith(valorLower) || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower().StartsWith(valorLower) || (it.IdProdutosBaseNavigation.CodigoEan ?? "").StartsWith(valor));
                            break;
                        }
                    case 2:
                        {
                            // Mode 2 searches by prefix on the supplier's code and the supplier's
                            // description.
                            lista = lista.Where(it => (it.IdProdutosBaseNavigation.CodigoFornecedor ?? "").ToLower().StartsWith(valorLower) || (it.IdProdutosBaseNavigation.DescricaoFornecedor ?? "").ToLower().StartsWith(valorLower));
                            break;
                        }
                    case 4:
                        {
                            // Mode 4 uses substring matches on tags and on the short and long
                            // descriptions, but a prefix match on the specification field.
                            lista = lista.Where(it => ((it.IdProdutosBaseNavigation.ProdutosInfo.Tags ?? "").ToLower().Contains(valorLower)
                            || (it.IdProdutosBaseNavigation.ProdutosInfo.DescricaoCurta ?? "").ToLower().Contains(valorLower)
                            || (it.IdProdutosBaseNavigation.ProdutosInfo.DescricaoLonga ?? "").ToLower().Contains(valorLower)
                            || (it.IdProdutosBaseNavigation.ProdutosInfo.Espeficicacao ?? "").ToLower().StartsWith(valorLower)));
                            break;
                        }
                    case 3:
                        {
                            // Mode 3 compares valor as given, without lowercasing either side.
                            lista = lista.Where(it => (it.IdProdutosBaseNavigation.Descricao ?? "").Contains(valor) || (it.IdProdutosBaseNavigation.DescricaoFornecedor ?? "").Contains(valor));
                            break;
                        }
                    case 5:
                        {
                            // Mode 5 matches the code exactly, either against the converted value
                            // or against valor itself, or matches the description by lowercase
                            // prefix.
                            lista = lista.Where(it => (it.IdProdutosBaseNavigation.Codigo ?? "") == valorCompatibilidade || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().StartsWith(valorLower) || (it.IdProdutosBaseNavigation.Codigo ?? "") == valor);
                            break;
                        }
                    case 6:
                        {
                            // Mode 6 tests the exact code and the EAN variants. When valor also
                            // holds letters, as returned by Util.ExtraiLetras, the description can
                            // match those letters as a substring as well.
                            var valorSTR = Util.ExtraiLetras(valor);
                            if (string.IsNullOrEmpty(valorSTR))
                            {
                                lista = lista.Where(it => it.IdProdutosBaseNavigation.Codigo == valor || listaEAN.Contains(it.IdProdutosBaseNavigation.CodigoEan));
                            }
                            else
                            {
                                lista = lista.Where(it => it.IdProdutosBaseNavigation.Codigo == valor || listaEAN.Contains(it.IdProdutosBaseNavigation.CodigoEan) || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorSTR.ToLower()));
                            }
                            break;
                        }
                    case 7:
                        {
                            var valorSTR = Util.ExtraiLetras(valor);
                            if (string.IsNullOrEmpty(valorSTR))
                            {
                                // Mode 7 matches the product id or a lowercase substring of the
                                // description, whatever ExtraiLetras returns.
                                lista = lista.Where(it => it.IdProdutos == valorInt || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower));

                            }
                            else
                            {
                                lista = lista.Where(it => it.IdProdutos == valorInt || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower));
                            }
                            break;
                        }
                    case 8:
                        {
                            // Mode 8 matches the code exactly only, with no description search.
                            lista = lista.Where(it => (it.IdProdutosBaseNavigation.Codigo ?? "") == valorCompatibilidade || (it.IdProdutosBaseNavigation.Codigo ?? "") == valor);

                            break;
                        }
                    case 9:
                        {
                            // Mode 9 searches DescricaoAlternativa directly, without a null
                            // fallback or lowercasing.
                            lista = lista.Where(it => it.DescricaoAlternativa.Contains(valor));
                            break;
                        }
                    case 10:
                        {
                            // Mode 10 uses the unmodified input and filters when it holds at
                            // least one code. No code leaves the list unfiltered.
                            var listaCodigos = Util.ExtraiValoresString(valorOriginalStr);
                            if (listaCodigos != null && listaCodigos.Count > 0)
                            {
                                lista = lista.Where(it => listaCodigos.Contains(it.IdProdutosBaseNavigation.Codigo));
                            }
                            break;
                        }
                    case 11:
                        {
                            // Mode 11 is the default substring search restricted to raw-material
                            // products. This is why the raw-material exclusion below skips this
                            // mode.
                            lista = lista.Where(it => (it.IdProdutos == valorInt || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower) || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower().Contains(valorLower) || (it.IdProdutosBaseNavigation.CodigoEan ?? "").Contains(valor)) && it.MateriaPrima == true);
                            break;
                        }
                    default:
                        {
                            lista = lista.Where(it => it.IdProdutos == valorInt || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower) || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower().Contains(valorLower) || (it.IdProdutosBaseNavigation.CodigoEan ?? "").Contains(valor));
                            break;
                        }
                }
            }

            // Raw-material products are hidden unless the caller asked for them with flag 38 or
            // search mode 11. Both of those require MateriaPrima to be true, so excluding them
            // would leave nothing.
            if (idFiltros != 38 && idParam != 11)
            {
                lista = lista.Where(it => it.MateriaPrima == false);
            }

            // The count covers every filter but no paging, so totItens reports all matches and not
            // just the current page.
            var totReg = lista.Count();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    // The direction text is appended with no separator, so orderbyAD has to carry
                    // its own leading space, for example " desc". Without it, "Descricao" plus
                    // "desc" becomes "Descricaodesc", which fails validation, and the list is left
                    // unsorted.
                    var orderby = $"{queryDado.orderby}{queryDado.orderbyAD}";
                    if (OrdenacaoValida(lista.ElementType, orderby))
                    {
                        lista = lista.OrderBy(orderby);
                    }
                }

                // skip is a page index, not a row count. With skip 2 and take 20, rows 41 to 60
                // are returned. Paging runs even when no valid ordering was applied.
                lista = lista.Skip(queryDado.skip * queryDado.take).Take(queryDado.take);
            }

            // The current page of rows is turned into the grid result, and then the total from
            // before paging replaces its item count.
            var tabGrid = JsonUtil.GetResultado(lista.Cast<object>());
            tabGrid.totItens = totReg;
            return tabGrid;
        }

        /// <summary>
        /// Returns true only when every comma-separated part is a property path, optionally
        /// followed by asc, ascending, desc or descending. Any other part returns false at once,
        /// and an empty part fails because it has no terms.
        /// </summary>
        internal static bool OrdenacaoValida(Type tipo, string ordenacao)
        {
            var direcoes = new[] { "asc", "ascending", "desc", "descending" };
            foreach (var parte in ordenacao.Split(','))
            {
                var termos = parte.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (termos.Length == 0 || termos.Length > 2)
                {
                    return false;
                }
                if (termos.Length == 2 && !direcoes.Contains(termos[1].ToLowerInvariant()))
                {
                    return false;
                }
                var atual = tipo;
                // Each dotted segment must be a public instance property, matched without regard
                // to case, on the type reached so far. For example,
                // "IdProdutosBaseNavigation.Descricao desc" moves from the product type to the
                // base product type, then checks Descricao there.
                foreach (var nome in termos[0].Split('.'))
                {
                    var prop = atual.GetProperty(nome, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop == null)
                    {
                        return false;
                    }
                    atual = prop.PropertyType;
                }
            }
            return true;
        }
    }
}
