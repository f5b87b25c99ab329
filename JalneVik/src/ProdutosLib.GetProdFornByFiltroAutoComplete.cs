/*
 * Builds a supplier-scoped product search for an autocomplete box, and also collects product codes
 * from invoices. GetProdFornByFiltroAutoComplete first opens ProdContext if it is not already set.
 * It then starts from sellable, active products of one supplier and reshapes the typed text into a
 * parsed integer and a reduced "compatibility" code. A filter chosen by idParam is applied to that
 * query. The query comes back unexecuted, so it runs later against the same ProdContext.
 * ObtemListaProdutos walks every item of every invoice in a list and returns each product code
 * once.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.ProdModels;
using DraleRio.Models;
using JalneVik.Helpers;
using BravaRen;
using System;
using System.Collections.Generic;
using System.Linq;
using Produtos = BrameTia.ProdModels.Produtos;

namespace JalneVik
{
    public partial class ProdutosLib
    {

        public IQueryable<Produtos> GetProdFornByFiltroAutoComplete(int idParam, string valor, int idFornecedor, bool lixeira)
        {
            // A null search text becomes empty, so the Length, Substring and ToLower calls below
            // need no null checks.
            if (valor == null)
                valor = "";

            // The context is created lazily and kept on the instance, so later calls reuse it.
            if (ProdContext == null)
                ProdContext = ContextoUtil.GetProdContext(token);

            // Every case below builds on this base query, so results are limited to sellable,
            // active products whose base record belongs to idFornecedor. The Include calls load
            // the related rows when the query finally runs.
            IQueryable<Produtos> produtos = ProdContext.Produtos
                                                        .Include(it => it.IdProdutosBaseNavigation)
                                                        .Include(it => it.ProdutosEstoque)
                                                        .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                                                        .Include(it => it.IdDepartamentosNavigation)
                                                        .Include(it => it.IdCategoriasNavigation)
                                                        .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                                                        .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                                                        .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                                                        .Include(it => it.IdTipoProdutoNavigation)
                                                        .Include(it => it.ProdutosIcms)
                                                        .Include(it => it.ProdutosIssqn)
                                                        .Include(it => it.ProdutosIpi)
                                                        .Include(it => it.ProdutosFornecedorIpi)
                                                        .Include(it => it.IdCategoriasPagamentoNavigation)
                                                        .Where(it => it.Comercializavel == true && it.IdSituacoesProduto == (int)Enums.Sit_IdSituacoesProduto.Ativo)
                                                        .Where(it => it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);

            // When valor is not an integer, TryParse sets valorInt to 0, replacing the -1 seed, so
            // the id comparisons then test IdProdutos against 0.
            int valorInt = -1;
            // The integer is parsed before the leading-zero strip below, so it reflects the text
            // as typed.
            Int32.TryParse(valor, out valorInt);
            //zeros do código de ean não interessam
            if (valor.Length == 14 && valor.Substring(0, 1) == "0")
            {
                // A 14-character value loses only its first zero, for example "07891234567895"
                // becomes "7891234567895". The lowered copy below is taken after this strip.
                valor = valor.Substring(1);
            }

            string valorCompatibilidade = "";
            string valorLower = valor.ToLower();
            // valorCompatibilidade is compared with Codigo in several filters. For any text that
            // is not one of the two shapes below, it stays empty.
            if (!string.IsNullOrEmpty(valor) && valor.Length == 8)
            {
                // For 8 characters, this keeps the four characters at positions 3 to 6 and drops
                // the last one. For example, "20004257" yields "0425".
                valorCompatibilidade = valor.Substring(valor.Length - 5, 4);
                int valorOut = 0;
                if (Int32.TryParse(valorCompatibilidade, out valorOut))
                {
                    // Re-printing the parsed number drops leading zeros, so "0425" becomes "425"
                    // and can equal a stored code without padding.
                    valorCompatibilidade = valorOut.ToString();
                }
                else
                {
                    // Text that is not numeric there yields no compatibility code.
                    valorCompatibilidade = "";
                }
            }
            else if (!string.IsNullOrEmpty(valor) && valor.Length == 13 && valor.Substring(0, 3) == "133")
            {
                // For 13 characters beginning with "133", this keeps the nine characters after the
                // prefix and drops the last one. For example, "1330000012349" yields "000001234",
                // which becomes "1234". Nine digits always fit an int, so the parse cannot
                // overflow.
                valorCompatibilidade = valor.Substring(valor.Length - 10, 9);
                int valorOut = 0;
                if (Int32.TryParse(valorCompatibilidade, out valorOut))
                {
                    valorCompatibilidade = valorOut.ToString();
                }
                else
                {
                    valorCompatibilidade = "";
                }
            }

            // Each case below repeats the supplier condition that the base query already applies.
            switch (idParam)
            {
                // Id, compatibility code, prefixes of description and code, or an EAN prefix. The
                // EAN prefix is matched against valor as typed, not lowered.
                case ((int)Enums.Filtro_Produtos.Filtro_Cod_Desc_Id):
                    // These comparisons lower-case both the column and valor, so typed capitals
                    // match as lower-case letters do.
                    produtos = produtos.Where(it => (it.IdProdutos == valorInt
                                                    || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade
                                                    || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().StartsWith(valorLower)
                                                    || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower().StartsWith(valorLower)
                                                    || (it.IdProdutosBaseNavigation.CodigoEan ?? "").StartsWith(valor))
                                                    && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    break;

                // Matches the start of the supplier's own code or description for the product.
                case ((int)Enums.Filtro_Produtos.Filtro_Cod_Desc_Forn):
                    produtos = produtos.Where(it => ((it.IdProdutosBaseNavigation.CodigoFornecedor ?? "").ToLower().StartsWith(valorLower)
                                                    || (it.IdProdutosBaseNavigation.DescricaoFornecedor ?? "").ToLower().StartsWith(valorLower))
                                                    && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    break;

                // Substring search over the product info texts (tags, short and long description,
                // specification).
                case ((int)Enums.Filtro_Produtos.Filtro_Tags_Desc_Curta_Desc_Longa):
                    produtos = produtos.Where(it => ((it.IdProdutosBaseNavigation.ProdutosInfo.Tags ?? "").ToLower().Contains(valorLower)
                                                    || (it.IdProdutosBaseNavigation.ProdutosInfo.DescricaoCurta ?? "").ToLower().Contains(valorLower)
                                                    || (it.IdProdutosBaseNavigation.ProdutosInfo.DescricaoLonga ?? "").ToLower().Contains(valorLower)
                                                    || (it.IdProdutosBaseNavigation.ProdutosInfo.Espeficicacao ?? "").ToLower().Contains(valorLower))
                                                     && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    break;

                // Unlike the other text cases, valor is used here without lowering.
                case ((int)Enums.Filtro_Produtos.Filtro_Descricoes):
                    produtos = produtos.Where(it => ((it.IdProdutosBaseNavigation.Descricao ?? "").Contains(valor) ||
                                                    (it.IdProdutosBaseNavigation.DescricaoFornecedor ?? "").Contains(valor))
                                                    && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    break;

                // Exact code match against either the compatibility code or the raw text, or a
                // description prefix.
                case ((int)Enums.Filtro_Produtos.Filtro_CodCompleto):
                    produtos = produtos.Where(it => (it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade
                                                    || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().StartsWith(valorLower)
                                                    || (it.IdProdutosBaseNavigation.Codigo ?? "") == valor) && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    break;

                // Several EAN spellings are tried, because a stored code may carry leading zeros
                // that the typed value lacks.
                case ((int)Enums.Filtro_Produtos.Filtro_Ean_Desc_Codigo):
                    List<string> listaEAN = new List<string>();
                    if (!string.IsNullOrEmpty(valor))
                    {
                        // The loop pads the Util.ExtraiNumeros result with i zeros for each i from
                        // 0 up to 14 minus its length. An 8-character result gives 7 entries of 8
                        // to 14 characters, and a 13-character result gives 2 entries. A result of
                        // 15 or more characters adds nothing.
                        string VALOREAN = Util.ExtraiNumeros(valor);
                        //Mais uma forma de tratar XML de fornecedores que não manda o zero em todos o Códigos de Barras
                        //Sendo assim, vamos criar uma talela que tratando os valore para ver se já temos no banco com 0 na frente
                        for (int i = 0; i < (15 - VALOREAN.Length); i++)
                        {
                            string EANZERO = VALOREAN.PadLeft(VALOREAN.Length + i, '0');
                            listaEAN.Add(EANZERO);
                        }
                    }

                    // Only when Util.ExtraiLetras returns text is a description search added,
                    // using that text lowered.
                    var valorSTR = Util.ExtraiLetras(valor);
                    if (string.IsNullOrEmpty(valorSTR))
                    {
                        // The list is tested with Contains, which the query provider turns into a
                        // set membership test on CodigoEan.
                        produtos = produtos.Where(it => (it.IdProdutosBaseNavigation.Codigo == valor
                                                            || listaEAN.Contains(it.IdProdutosBaseNavigation.CodigoEan)) //SEM ZEROS
                                                        && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    }
                    else
                    {
                        produtos = produtos.Where(it => (it.IdProdutosBaseNavigation.Codigo == valor
                                                            || listaEAN.Contains(it.IdProdutosBaseNavigation.CodigoEan) //SEM ZEROS
                                                            || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorSTR.ToLower()))
                                                        && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    }
                    break;

                // Matches the id, or a substring of the description.
                case ((int)Enums.Filtro_Produtos.Filtro_Codigo_Descricao):
                    produtos = produtos.Where(it => (it.IdProdutos == valorInt
                                                    || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower))
                                                     && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    break;

                // This case adds no supplier condition of its own; the base query still keeps
                // results to idFornecedor.
                case ((int)Enums.Filtro_Produtos.Filtro_Controle_Interno):
                    produtos = produtos.Where(it => (it.IdProdutosBaseNavigation.Codigo ?? "") == valorCompatibilidade
                                                    || (it.IdProdutosBaseNavigation.Codigo ?? "") == valor);
                    break;

                // Plain substring search on the alternative description, with no null fallback and
                // no lowering.
                case ((int)Enums.Filtro_Produtos.Filtro_Descricao_Alternativa):
                    produtos = produtos.Where(it => it.DescricaoAlternativa.Contains(valor));
                    break;


                // Same tests as the default case, but only products flagged as raw material are
                // kept.
                case ((int)Enums.Filtro_Produtos.Filtro_Id_Codigo_Descricao_Ean_Materia):
                    produtos = produtos.Where(it => (
                                                            it.IdProdutos == valorInt
                                                            || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade
                                                            || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower)
                                                            || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower().Contains(valorLower)
                                                            || (it.IdProdutosBaseNavigation.CodigoEan ?? "").Contains(valor)
                                                         )
                                                            && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor
                                                            && it.MateriaPrima.HasValue && it.MateriaPrima.Value == true);
                    break;

                // Any other idParam value uses substring matches, where the first case uses prefix
                // matches.
                default:
                    produtos = produtos.Where(it => (it.IdProdutos == valorInt
                                                        || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade
                                                        || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower)
                                                        || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower().Contains(valorLower)
                                                        || (it.IdProdutosBaseNavigation.CodigoEan ?? "").Contains(valor))
                                                    && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor);
                    break;
            }

            // Every filter except the raw-material one keeps only products whose MateriaPrima is
            // false. This way raw materials appear solely through that dedicated filter.
            if (idParam != (int)Enums.Filtro_Produtos.Filtro_Id_Codigo_Descricao_Ean_Materia)
            {
                produtos = produtos.Where(it => it.MateriaPrima == false);
            }


            // Sorting by base description is the last step. The caller decides when the query
            // runs, and with it the Includes and filters.
            produtos = produtos.OrderBy(it => it.IdProdutosBaseNavigation.Descricao);

            return produtos;

        }

        /// <summary>
        /// Gathers the distinct CodigoProduto values from every item of every invoice, keeping the
        /// order in which each code is first seen. An empty list of invoices gives an empty result.
        /// </summary>
        public List<string> ObtemListaProdutos(List<Nfe> lista)
        {

            List<string> listaProdutos = new List<string>();

            foreach (var nfe in lista)
            {
                foreach (var itensNf in nfe.ItensNfe)
                {
                    // List.Contains checks for an existing entry before adding, which removes
                    // duplicates. A null code is added at most once.
                    if (!listaProdutos.Contains(itensNf.CodigoProduto))
                        listaProdutos.Add(itensNf.CodigoProduto);
                }
            }

            return listaProdutos;

        }
    }
}
