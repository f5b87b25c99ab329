/*
 * Builds a query of products from a list of codes or from the items of NFe notes, and stores each
 * product's position in EstoqueFiscalN so the query can be returned in the requested order. The
 * codes come from listaProdutos or, when that is empty, from ObtemListaProdutos over the notes'
 * items. Each code's origin decides whether it is matched by product code or by supplier code.
 * When any note id is zero, codes are resolved directly and the method returns early. Otherwise
 * the notes' parties limit the supplier-code matches, and pre-registration products may take
 * fields from a product in another context. Every path calls SaveChanges before returning a query
 * sorted by EstoqueFiscalN.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DraleRio.Models;
using JalneVik.Helpers;
using JalneVik.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik {
    public partial class ProdutosLib {
        /// <summary>
        /// listaOrigem is read position by position alongside the codes, so it must hold at least
        /// as many values as there are codes, empty codes included.
        /// </summary>
        public IQueryable<Produtos> GetListaProdutos(string listaProdutos, string listaOrigem, string listaIdsNFE) {
            var listaCodigos = new List<string>();
            if (string.IsNullOrEmpty(listaProdutos)) {
                // Without explicit codes, the notes named in listaIdsNFE are loaded with their
                // items, and ObtemListaProdutos turns those items into the code list.
                var listaIdsNotas = listaIdsNFE.ExtraiValoresInt();
                var listaItensNotas = ObjectContext.Nfe
                    .Include(it => it.ItensNfe)
                    .Where(it => listaIdsNotas.Contains(it.IdNfe))
                    .ToList();
                listaCodigos = ObtemListaProdutos(listaItensNotas);
            } else
                listaCodigos = listaProdutos.ExtraiValoresString();

            var listaOrigens = new List<int>();
            // With no origins given, every code gets origin 1, so all of them are later treated as
            // supplier codes. For example, three codes give [1, 1, 1]. Empty codes also get an
            // entry, which keeps the two lists aligned by index.
            if (string.IsNullOrEmpty(listaOrigem)) {
                foreach (string item in listaCodigos)
                    listaOrigens.Add(1);
            } else
                listaOrigens = listaOrigem.ExtraiValoresInt();

            // This stays empty when listaIdsNFE is empty, and then supplier codes below match
            // products of any supplier.
            var listaIdsForn = new List<int?>();
            if (!string.IsNullOrEmpty(listaIdsNFE)) {
                var listaIdsNotas = listaIdsNFE.ExtraiValoresInt();

                // A zero among the note ids switches to direct resolution: each code is looked up
                // with its origin value used as the supplier id, and the method returns from this
                // branch. The supplier list and the pre-registration copy further down are
                // skipped.
                if (listaIdsNotas.Any(it => it == 0)) {
                    var listaCodigosOK = new List<int>();

                    var idx = 0;
                    foreach (var item in listaCodigos) {
                        if (!string.IsNullOrEmpty(item)) {
                            // idx moves on for every code, including empty ones, so the origin
                            // read here is the one at the same position as the code.
                            var idForn = listaOrigens[idx];
                            var pb = ObjectContext.Produtos
                                .Include(it => it.IdProdutosBaseNavigation)
                                .FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item && it.IdProdutosBaseNavigation.IdFornecedores == idForn);
                            if (pb != null)
                                listaCodigosOK.Add(pb.IdProdutos);
                        }

                        idx++;
                    }

                    if (ProdContext == null)
                        ProdContext = JalneVik.Helpers.ContextoUtil.GetProdContext(token);

                    // The Description ordering here is replaced by the OrderBy on EstoqueFiscalN
                    // at the return below.
                    var queryCodigos = ObjectContext.Produtos
                        .Include(it => it.IdProdutosBaseNavigation)
                        .ThenInclude(it => it.ProdutosInfo)
                        .Include(it => it.ProdutosEstoque)
                        .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                        .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                        .ThenInclude(it => it.IdFornecedoresNavigation)
                        .Include(it => it.IdTipoProdutoNavigation)
                        .Include(it => it.ProdutosIcms)
                        .Include(it => it.ProdutosIssqn)
                        .Include(it => it.ProdutosIpi)
                        .Include(it => it.ProdutosFornecedorIpi)
                        .Include(it => it.IdCategoriasPagamentoNavigation)
                        .Include(it => it.IdSituacoesProdutoNavigation)
                        .Where(it => listaCodigosOK.Contains(it.IdProdutos))
                        .OrderBy(it => it.IdProdutosBaseNavigation.Descricao);
                    // Each resolved product gets its position in listaCodigosOK. For example, ids
                    // [42, 7] give product 42 the value 0 and product 7 the value 1.
                    var ordem = 0;
                    foreach (var item in listaCodigosOK) {
                        var prod = queryCodigos.FirstOrDefault(it => it.IdProdutos == item);
                        prod.EstoqueFiscalN = ordem;
                        ordem++;
                    }

                    // The positions must be saved first, because the returned query is sorted by
                    // the database, which only sees stored values.
                    ObjectContext.SaveChanges();

                    return queryCodigos.OrderBy(it => it.EstoqueFiscalN);
                } else {
                    // Positions from the note items are set only when every item of these notes
                    // has a supplier product id.
                    if (!ObjectContext.ItensNfe
                        .Include(it => it.IdNfeNavigation)
                        .Any(it => it.IdFornecedorProd == null && listaIdsNotas.Contains(it.IdNfeNavigation.IdNfe))) {
                        // A missing listaOrigem is read as an empty list here.
                        if (!(listaOrigem ?? string.Empty).Any(it => it == '\0')) {
                            var itensNfe = ObjectContext.ItensNfe
                                .Include(it => it.IdNfeNavigation)
                                .Where(it => it.IdFornecedorProd != null)
                                .Where(it => listaIdsNotas.Contains(it.IdNfeNavigation.IdNfe))
                                .ToList();

                            var listaCodigosOK = new List<int>();

                            // For each item, the lookup tries the supplier code together with the
                            // item's supplier id first. If that finds nothing, it falls back to
                            // the plain product code.
                            foreach (var item in itensNfe) {
                                // busca primeiro o código do fornecedor, pois e o melhor para o Optimus
                                DraleRio.Models.Produtos pb = null;
                                pb = ObjectContext.Produtos
                                    .Include(it => it.IdProdutosBaseNavigation)
                                    .FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto && it.IdProdutosBaseNavigation.IdFornecedores == item.IdFornecedorProd);
                                if (pb != null)
                                    listaCodigosOK.Add(pb.IdProdutos);
                                else {
                                    // Se não achou, busca pelo código de produto do item de NFE
                                    pb = ObjectContext.Produtos
                                        .Include(it => it.IdProdutosBaseNavigation)
                                        .FirstOrDefault(it => it.IdProdutosBaseNavigation.Codigo == item.CodigoProduto);
                                    if (pb != null)
                                        listaCodigosOK.Add(pb.IdProdutos);
                                }
                            }

                            var queryItens = ObjectContext.Produtos
                                .Include(it => it.IdProdutosBaseNavigation)
                                .ThenInclude(it => it.ProdutosInfo)
                                .Include(it => it.ProdutosEstoque)
                                .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                                .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                                .ThenInclude(it => it.IdFornecedoresNavigation)
                                .Include(it => it.IdTipoProdutoNavigation)
                                .Include(it => it.ProdutosIcms)
                                .Include(it => it.ProdutosIssqn)
                                .Include(it => it.ProdutosIpi)
                                .Include(it => it.ProdutosFornecedorIpi)
                                .Include(it => it.IdCategoriasPagamentoNavigation)
                                .Include(it => it.IdSituacoesProdutoNavigation)
                                .Where(it => listaCodigosOK.Contains(it.IdProdutos));

                            // coloca a EstoqueFiscal como o Index do produto na lista, para poder ordenar na mesma ordem da lista enviada pelo Optimus
                            var ordem = 0;
                            // ordem moves on for every item, even when no product matches, so
                            // positions follow the item order with gaps. For example, with items
                            // X, Y and Z where Y has no match, X gets 0 and Z gets 2. Here the
                            // match is made by supplier code alone, within the resolved products.
                            foreach (var item in itensNfe) {
                                var prod = queryItens.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto);
                                if (prod != null)
                                    prod.EstoqueFiscalN = ordem;
                                ordem++;
                            }

                            // These saved positions can be replaced by the final loop below for
                            // products that also appear in the final query.
                            ObjectContext.SaveChanges();
                        }
                    }
                }

                // Busca códigos de fornecedores
                foreach (var item in ObjectContext.Nfe.Where(it => listaIdsNotas.Contains(it.IdNfe)).ToList()) {
                    // The issuing party is added when it is a supplier. Contains keeps each id in
                    // the list once, even across several notes.
                    if (!listaIdsForn.Contains(item.IdPessoaEmitente)) {
                        if (ObjectContext.Fornecedores.Any(it => it.IdFornecedores == item.IdPessoaEmitente))
                            listaIdsForn.Add(item.IdPessoaEmitente);
                    }

                    // The receiving party is added only when it is a supplier and not one of the
                    // companies.
                    if (!listaIdsForn.Contains(item.IdPessoaDestinatario)) {
                        if (ObjectContext.Fornecedores.Any(it => it.IdFornecedores == item.IdPessoaDestinatario)) {
                            if (!ObjectContext.Empresas.Any(it => it.IdEmpresa == item.IdPessoaDestinatario))
                                listaIdsForn.Add(item.IdPessoaDestinatario);
                        }
                    }
                }
            }

            IQueryable<Produtos> query = null;

            var codigosProd = new List<string>();
            var codigosForn = new List<string>();
            var cont = 0;
            // Codes are split by origin: 0 means product code, any other value means supplier
            // code. Duplicates are removed, and the first occurrence keeps its position. The
            // counter moves on for every code, like the counter used above.
            foreach (var item in listaCodigos) {
                if (!string.IsNullOrEmpty(item)) {
                    // Origin 0 sends the code to the product-code list. Any other value sends it
                    // to the supplier-code list.
                    if (listaOrigens[cont] == 0) {
                        // Produto
                        if (!codigosProd.Contains(item))
                            codigosProd.Add(item);
                    } else {
                        // Fornecedor/Revenda
                        if (!codigosForn.Contains(item))
                            codigosForn.Add(item);
                    }
                }
                cont++;
            }

            // When both kinds of code are present, the supplier-code query assigned below replaces
            // this one and also matches the product codes.
            if (codigosProd.Count > 0)
                query = ObjectContext.Produtos
                    .Include(it => it.IdProdutosBaseNavigation)
                    .ThenInclude(it => it.ProdutosInfo)
                    .Include(it => it.ProdutosEstoque)
                    .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                    .ThenInclude(it => it.IdFornecedoresNavigation)
                    .Include(it => it.IdTipoProdutoNavigation)
                    .Include(it => it.ProdutosIcms)
                    .Include(it => it.ProdutosIssqn)
                    .Include(it => it.ProdutosIpi)
                    .Include(it => it.ProdutosFornecedorIpi)
                    .Include(it => it.IdCategoriasPagamentoNavigation)
                    .Include(it => it.IdSituacoesProdutoNavigation)
                    .Where(it => codigosProd.Contains(it.IdProdutosBaseNavigation.Codigo));

            // Either supplier query also keeps the product-code condition, so products matched by
            // product code stay in the result.
            if (codigosForn.Count > 0) {
                // With no supplier ids from the notes, supplier codes match any supplier.
                if (listaIdsForn.Count == 0) {
                    query = ObjectContext.Produtos
                        .Include(it => it.IdProdutosBaseNavigation)
                        .ThenInclude(it => it.ProdutosInfo)
                        .Include(it => it.ProdutosEstoque)
                        .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                        .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                        .ThenInclude(it => it.IdFornecedoresNavigation)
                        .Include(it => it.IdTipoProdutoNavigation)
                        .Include(it => it.ProdutosIcms)
                        .Include(it => it.ProdutosIssqn)
                        .Include(it => it.ProdutosIpi)
                        .Include(it => it.ProdutosFornecedorIpi)
                        .Include(it => it.IdCategoriasPagamentoNavigation)
                        .Include(it => it.IdSituacoesProdutoNavigation)
                        .Where(it => codigosForn.Contains(it.IdProdutosBaseNavigation.CodigoFornecedor) || codigosProd.Contains(it.IdProdutosBaseNavigation.Codigo));
                } else {
                    // With supplier ids from the notes, a supplier-code match counts only when the
                    // product's supplier is one of the notes' parties. Product-code matches are
                    // not restricted.
                    query = ObjectContext.Produtos
                        .Include(it => it.IdProdutosBaseNavigation)
                        .ThenInclude(it => it.ProdutosInfo)
                        .Include(it => it.ProdutosEstoque)
                        .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                        .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                        .ThenInclude(it => it.IdFornecedoresNavigation)
                        .Include(it => it.IdTipoProdutoNavigation)
                        .Include(it => it.ProdutosIcms)
                        .Include(it => it.ProdutosIssqn)
                        .Include(it => it.ProdutosIpi)
                        .Include(it => it.ProdutosFornecedorIpi)
                        .Include(it => it.IdCategoriasPagamentoNavigation)
                        .Include(it => it.IdSituacoesProdutoNavigation)
                        .Where(it => (codigosForn.Contains(it.IdProdutosBaseNavigation.CodigoFornecedor) && listaIdsForn.Contains(it.IdProdutosBaseNavigation.IdFornecedores)) || codigosProd.Contains(it.IdProdutosBaseNavigation.Codigo));
                }
            }

            // An always-false filter stands in for "no codes", so the steps below run on an empty
            // query instead of null.
            if (query == null)
                query = ObjectContext.Produtos.Where(it => false);

            // If no codes were given at all, query matches no product at this point. The copy
            // runs only when more than one company is synchronized.
            if (query.Any(it => it.IdSituacoesProduto == (int)ESituacaoProduto.PreCadastro) && ObjectContext.EmpresaSinc.Count() > 1) {
                // Captura o código do produto na outra empresa e copia os campos de margem
                foreach (var prod in query.Where(it => it.IdSituacoesProduto == (int)ESituacaoProduto.PreCadastro)) {
                    // Only products with a base record and a supplier can be matched in the other
                    // context.
                    if (prod.IdProdutosBaseNavigation != null) {
                        var idForn = prod.IdProdutosBaseNavigation.IdFornecedores;
                        if (idForn.HasValue) {
                            // The matching product must have the same product code, the same
                            // supplier code, and a supplier with the same CodigoFornecedorOrigem.
                            var prodOutraEmp = ContextoUtil.GetProdContext(token).Produtos
                                .Include(it => it.IdProdutosBaseNavigation)
                                .Where(it => it.IdProdutosBaseNavigation.Codigo == prod.IdProdutosBaseNavigation.Codigo)
                                .FirstOrDefault(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.CodigoFornecedorOrigem == prod.IdProdutosBaseNavigation.IdFornecedoresNavigation.CodigoFornecedorOrigem && it.IdProdutosBaseNavigation.CodigoFornecedor == prod.IdProdutosBaseNavigation.CodigoFornecedor);
                            if (prodOutraEmp != null) {
                                // The unit quantities are copied before the check below, so that
                                // check tests the copied values.
                                prod.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque = prodOutraEmp.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque;
                                prod.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada = prodOutraEmp.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada;
                                prod.IdProdutosBaseNavigation.TipoQuantidadeUnidade = prodOutraEmp.IdProdutosBaseNavigation.TipoQuantidadeUnidade;

                                // The last-cost routine runs when either quantity is positive and
                                // not 1. For example, 12 in QuantidadeUnidadeEstoque triggers it.
                                // When both quantities are 1 or 0, it does not run.
                                if (prod.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque != 1 && prod.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque > 0 ||
                                    prod.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada != 1 && prod.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada > 0) {
                                    NFEUtil.IncluiUltCustoProd(prod);
                                }

                                prod.MargemAtacado = prodOutraEmp.MargemAtacado;
                                prod.MargemPromocao = prodOutraEmp.MargemPromocao;
                                prod.MargemVenda = prodOutraEmp.MargemVenda;
                                prod.ValorAtacado = prodOutraEmp.ValorAtacado;
                                prod.ValorPromocional = prodOutraEmp.ValorPromocional;
                                prod.ValorVenda = prodOutraEmp.ValorVenda;
                                prod.PermiteAlterarPreco = prodOutraEmp.PermiteAlterarPreco;
                                prod.NaoComprar = prodOutraEmp.NaoComprar;
                                prod.PublicaSite = prodOutraEmp.PublicaSite;
                                prod.MultiFornecedores = prodOutraEmp.MultiFornecedores;
                                prod.MultiFornecedores = prodOutraEmp.MultiFornecedores;
                                prod.DescontoMaximo = prodOutraEmp.DescontoMaximo;
                                prod.NaoMudarPrecoProd = prodOutraEmp.NaoMudarPrecoProd;
                                prod.PadraoComposicao = prodOutraEmp.PadraoComposicao;
                                prod.ImpNaoFiscal = prodOutraEmp.ImpNaoFiscal;
                                prod.NaoImprimirCupom = prodOutraEmp.NaoImprimirCupom;
                                // Copying the situation can move the product out of
                                // pre-registration when the other product has a different
                                // situation.
                                prod.IdSituacoesProduto = prodOutraEmp.IdSituacoesProduto;
                                // A history entry is written for each product updated from the
                                // other context.
                                new ProdutosHistUtil(token).GerarHistoricoNovoProd(prod, "Alteração de produto pré-caadstro com base em outra empresa ");
                            }
                        }
                    }
                }

                // All copied fields are stored in one save after the loop.
                ObjectContext.SaveChanges();
            }

            // The position is the first index of the product's supplier code in codigosForn.
            // List.IndexOf gives -1 when the code is not there. For example, with codigosForn
            // ["A7", "B2"], a product with supplier code "B2" gets 1, and one matched only by
            // product code gets -1, so it sorts first.
            foreach (var prod in query) {
                var pos = codigosForn.IndexOf(prod.IdProdutosBaseNavigation.CodigoFornecedor);
                prod.EstoqueFiscalN = pos;
            }

            // The new positions are saved before returning, because the ordering below is
            // evaluated by the database.
            ObjectContext.SaveChanges();

            // The query is returned unexecuted, so the caller runs it with all of the includes and
            // the filter chosen above.
            return query.OrderBy(it => it.EstoqueFiscalN);
        }

    }
}
