/*
 * Resolves the items of one or more NFe records to registered products and returns a query for
 * those products with their related data loaded. The NFe ids are pulled from the input string, and
 * their items are loaded together with their header. Each item is then matched to a product either
 * by the product's own Codigo or by a CodigoFornecedor tied to a supplier id. The item's
 * OrigemCadastro decides which code is tried first. Whether the header's issuer is found among
 * Empresas decides which supplier id is used. Matched ids are gathered in a list that filters the
 * final query.
 */
using DraleRio.Models;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BravaRen.PostModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using Microsoft.EntityFrameworkCore;

namespace JalneVik
{
    public partial class ProdutosLib
    {

        /// <summary>
        /// Matching runs item by item in memory. Each item costs one Empresas lookup plus one or
        /// two Produtos lookups, and an item with no match is left out without error. The id list
        /// can hold the same product twice, but the final Contains filter still returns it once.
        /// </summary>
        public IQueryable<Produtos> GetListaProdutosByNFe(string listaNFe)
        {
            // If parsing yields no ids, no items load and the returned query is empty.
            List<int> listaNotas = JalneVik.Helpers.Util.ExtraiValoresInt(listaNFe);
            // ToList runs the query here, so the loop can read IdNfeNavigation from the loaded
            // items instead of querying for each header.
            var itensN = ObjectContext.ItensNfe.Include(it => it.IdNfeNavigation).Where(it => listaNotas.Contains(it.IdNfe)).ToList();
            List<int> listaIdsProdutos = new List<int>();
            foreach (var item in itensN)
            {
                // A null here means the issuer id is not among Empresas. The code's own comments
                // read that as a note from a supplier, and the else branch as a note issued by the
                // client.
                var empEmitente = ObjectContext.Empresas.FirstOrDefault(it => it.IdEmpresa == item.IdNfeNavigation.IdPessoaEmitente);
                Produtos p = null;
                //se a nota eh de emitida por fornecedor
                if (empEmitente == null)
                {
                    // With OrigemCadastro 0 the item's code is tried first as the product's own
                    // Codigo and then as the issuer's CodigoFornecedor. Any other value reverses
                    // that order.
                    if (item.OrigemCadastro == 0)
                    {
                        //verifica do cliente
                        p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.Codigo == item.CodigoProduto);
                        if (p == null)
                        {
                            //verifica cod do forn
                            p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto
                            && it.IdProdutosBaseNavigation.IdFornecedores == item.IdNfeNavigation.IdPessoaEmitente);
                            if (p != null)
                            {
                                listaIdsProdutos.Add(p.IdProdutos);
                            }
                        }
                        else
                        { listaIdsProdutos.Add(p.IdProdutos); }
                    }
                    else
                    {
                        // A set IdFornecedorProd overrides the issuer as the supplier. Example:
                        // CodigoProduto "A1", IdFornecedorProd null, issuer 7. The product with
                        // CodigoFornecedor "A1" and IdFornecedores 7 is taken if one exists,
                        // otherwise any product whose Codigo is "A1".
                        if (item.IdFornecedorProd != null)
                        {
                            p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto
                            && it.IdProdutosBaseNavigation.IdFornecedores == item.IdFornecedorProd);
                        }
                        else
                        {
                            p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto
                            && it.IdProdutosBaseNavigation.IdFornecedores == item.IdNfeNavigation.IdPessoaEmitente);
                        }
                        if (p == null)
                        {
                            p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.Codigo == item.CodigoProduto);
                            if (p != null)
                            {
                                listaIdsProdutos.Add(p.IdProdutos);
                            }
                        }
                        else
                        { listaIdsProdutos.Add(p.IdProdutos); }
                    }
                }
                else //se a nota foi emitida pelo cliente
                {                   
                    if (item.OrigemCadastro == 0)
                    {
                        //verifica do cliente
                        p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.Codigo == item.CodigoProduto);
                        if (p == null)
                        {
                            //verifica cod do forn
                            //huuumm. perigoso, pois na nota do cliente os cod do destinatario sao usados
                            if (item.IdFornecedorProd != null)
                            {
                                // In notes from an Empresa issuer, the supplier fallback uses
                                // IdFornecedorProd when set, otherwise the recipient
                                // IdPessoaDestinatario, never the issuer.
                                p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto && it.IdProdutosBaseNavigation.IdFornecedores == item.IdFornecedorProd);
                            }
                            else
                            {
                                p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto
                                  && it.IdProdutosBaseNavigation.IdFornecedores == item.IdNfeNavigation.IdPessoaDestinatario);
                            }
                            if (p != null)
                            {
                                listaIdsProdutos.Add(p.IdProdutos);
                            }
                        }
                        else
                        { listaIdsProdutos.Add(p.IdProdutos); }
                    }
                    else
                    {
                        // Same supplier-first order as the branch above, but here the recipient
                        // stands in when IdFornecedorProd is null.
                        if (item.IdFornecedorProd != null)
                        {
                            p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto && it.IdProdutosBaseNavigation.IdFornecedores == item.IdFornecedorProd);
                        }
                        else
                        {
                            p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.CodigoFornecedor == item.CodigoProduto
                                  && it.IdProdutosBaseNavigation.IdFornecedores == item.IdNfeNavigation.IdPessoaDestinatario);
                        }
                        if (p == null)
                        {
                            p = ObjectContext.Produtos.FirstOrDefault(it => it.IdProdutosBaseNavigation.Codigo == item.CodigoProduto);
                            if (p != null)
                            {
                                listaIdsProdutos.Add(p.IdProdutos);
                            }
                        }
                        else
                        { listaIdsProdutos.Add(p.IdProdutos); }
                    }

                }
            }
            // The query is returned without running. listaIdsProdutos is captured and becomes an
            // IN filter only when the caller enumerates, so the caller can still add filters,
            // ordering or paging. The Includes bring base data, unit, the supplier chain, type,
            // tax tables, payment category and situation with each product.
            var result = ObjectContext.Produtos.Include(it => it.IdProdutosBaseNavigation).Include(it => it.ProdutosEstoque)
                .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                .Include(it=>it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)                
                .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                .Include(it=>it.IdTipoProdutoNavigation)
                .Include(it=>it.ProdutosIcms)
                .Include(it=>it.ProdutosIssqn)
                .Include(it=>it.ProdutosIpi)
                .Include(it => it.ProdutosFornecedorIpi)
                .Include(it => it.IdCategoriasPagamentoNavigation)
                .Include(it => it.IdSituacoesProdutoNavigation)
                .Where(it => listaIdsProdutos.Contains(it.IdProdutos));

            return result;
        }

    }
}
