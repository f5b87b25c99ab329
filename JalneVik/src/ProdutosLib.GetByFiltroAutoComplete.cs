/*
 * Builds a deferred Entity Framework query that looks up active, sellable products for an
 * autocomplete box from one search text and a filter mode. The text is first normalised into
 * several forms: a lowercase copy, an integer id, a trimmed compatibility code cut out of 8- or
 * 13-digit barcodes, and a list of zero-padded barcode candidates. The `idParam` switch then picks
 * which of these forms are compared against which product fields. The context is created on first
 * use and kept in `ProdContext` for later calls.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.ProdModels;
using JalneVik.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik
{
    public partial class ProdutosLib
    {
        /// <summary>
        /// Returns an unexecuted `IQueryable` ordered by base description, so the SQL runs only
        /// when the caller enumerates it, and `ProdContext` must still be usable then.
        /// </summary>
        public IQueryable<Produtos> GetByFiltroAutoComplete(int idParam, string valor, bool lixeira)
        {
            // A null search becomes empty so the `Length`, `Substring` and `ToLower` calls below
            // cannot throw.
            if (valor == null)
            {
                valor = "";
            }
            if (ProdContext == null)
            {
                ProdContext = ContextoUtil.GetProdContext(token);
            }
            // Every mode starts from products that are sellable and in the active situation; the
            // switch below only narrows this set further.
            var it = ProdContext.Produtos
                    .Include(it => it.IdProdutosBaseNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                    .Include(it => it.IdDepartamentosNavigation)
                    .Include(it => it.IdCategoriasNavigation)
                    .Include(it => it.ProdutosEstoque)
                    .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                    .Include(it => it.ProdutosIcms)
                    .Include(it => it.ProdutosIssqn)
                    .Include(it => it.ProdutosIpi)
                    .Include(it => it.ProdutosFornecedorIpi)
                    .Include(it => it.IdTipoProdutoNavigation)
                    .Include(it => it.IdCategoriasPagamentoNavigation)
                    .Where(it => it.Comercializavel == true && it.IdSituacoesProduto == (int)Enums.Sit_IdSituacoesProduto.Ativo);

            int valorInt = -1;

            // `TryParse` writes 0 when it fails, so the value is reset to -1 to stop a non-numeric
            // search from matching a product whose id is 0.
            if (!int.TryParse(valor, out valorInt))
            {
                valorInt = -1;
            }
            // A 14-character value starting with zero loses that zero, e.g. "07891234567895"
            // becomes "7891234567895", so it can then reach the 13-character branch below.
            if (valor.Length == 14 && valor.Substring(0, 1) == "0") {
                valor = valor.Substring(1);
            }

            string valorCompatibilidade = "";
            string valorLower = valor.ToLower();

            if (!string.IsNullOrEmpty(valor) && valor.Length == 8)
            {
                // For 8 characters this takes indexes 3 to 6 and drops the last character; parsing
                // then removes leading zeros, e.g. "00012345" gives "1234" and "12301234" gives
                // "123". A non-numeric slice leaves the code empty.
                valorCompatibilidade = valor.Substring(valor.Length - 5, 4);
                int resultado = 0;
                if (int.TryParse(valorCompatibilidade, out resultado))
                {
                    valorCompatibilidade = resultado.ToString();
                }
                else
                {
                    valorCompatibilidade = "";
                }

            }
            else if (!string.IsNullOrEmpty(valor) && valor.Length == 13 && valor.Substring(0, 3) == "133")
            {

                // For 13 characters starting with "133", this takes indexes 3 to 11 and drops the
                // final digit, e.g. "1330000456789" gives "000045678", which parses to "45678".
                valorCompatibilidade = valor.Substring(valor.Length - 10, 9);
                int resultado = 0;
                if (int.TryParse(valorCompatibilidade, out resultado))
                {
                    valorCompatibilidade = resultado.ToString();
                }
                else
                {
                    valorCompatibilidade = "";
                }
            }

            //carregar lista de EAN
            List<string> listaEAN = new List<string>();
            if (!string.IsNullOrEmpty(valor))
            {
                string valorNum = Util.ExtraiNumeros(valor);
                // Adds between 0 and i zeros, yielding every length from the digit count up to 14,
                // e.g. "123" gives "123", "0123", and so on to eleven zeros. Fifteen or more
                // digits give an empty list.
                for (int i = 0; i < 15 - valorNum.Length; i++)
                {
                    string valorTemp = valorNum.PadLeft(valorNum.Length + i, '0');
                    listaEAN.Add(valorTemp);
                }
            }

            //procura por codigo do produto e descrição
            switch (idParam)
            {

                case (int)Enums.Filtro_Produtos.Filtro_Cod_Desc_Id://IdProdutos,CodigoCompatibilidade,Descrição,Código,EAN

                    // Only the barcode prefix compares the raw text; description and code prefixes
                    // compare lowercase on both sides.
                    it = it.Where(it => it.IdProdutos == valorInt || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade
                        || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().StartsWith(valorLower)
                        || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower().StartsWith(valorLower)
                        || (it.IdProdutosBaseNavigation.CodigoEan ?? "").StartsWith(valor)
                    );
                    break;
                case (int)Enums.Filtro_Produtos.Filtro_Cod_Desc_Forn://CódigoFornecedor,DescriçãoFornecedor
                    it = it.Where(it => (it.IdProdutosBaseNavigation.CodigoFornecedor ?? "").ToLower().StartsWith(valorLower) || (it.IdProdutosBaseNavigation.DescricaoFornecedor ?? "").ToLower().StartsWith(valorLower));
                    break;

                case (int)Enums.Filtro_Produtos.Filtro_Tags_Desc_Curta_Desc_Longa://Tags, DescriçãoCurta, DescriçãoLonga, EspecificaçãoTecnica 
                    // Unlike the other modes, this requires the whole lowercased field to equal
                    // the search text, not a prefix or substring.
                    it = it.Where(it => (it.IdProdutosBaseNavigation.ProdutosInfo.Tags ?? "").ToLower() == valorLower || (it.IdProdutosBaseNavigation.ProdutosInfo.DescricaoCurta ?? "").ToLower() == valorLower || (it.IdProdutosBaseNavigation.ProdutosInfo.DescricaoLonga ?? "").ToLower() == valorLower || (it.IdProdutosBaseNavigation.ProdutosInfo.Espeficicacao ?? "").ToLower() == valorLower);
                    break;

                case (int)Enums.Filtro_Produtos.Filtro_Descricoes://contem Descrição
                    // The text is passed as typed, with no lowercasing on either side.
                    it = it.Where(it => (it.IdProdutosBaseNavigation.Descricao ?? "").Contains(valor) || (it.IdProdutosBaseNavigation.DescricaoFornecedor ?? "").Contains(valor));
                    break;
                case (int)Enums.Filtro_Produtos.Filtro_CodCompleto:
                    //faz a busca "Codigo", "Descricao"
                    it = it.Where(it => (it.IdProdutosBaseNavigation.Codigo??"") == valorCompatibilidade
                                        || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().StartsWith(valorLower)
                                        || (it.IdProdutosBaseNavigation.Codigo ?? "") == valor
                    );
                    break;
                case (int)Enums.Filtro_Produtos.Filtro_Ean_Desc_Codigo:

                    string valorSTR = Util.ExtraiLetras(valor);
                    // With no letters in the text, only the exact code and the padded barcode list
                    // are tried, so "123" can match a stored barcode "000000000123".
                    if (string.IsNullOrEmpty(valorSTR))
                    {
                        it = it.Where(it => it.IdProdutosBaseNavigation.Codigo == valor
                       || listaEAN.Contains(it.IdProdutosBaseNavigation.CodigoEan)
                   );
                    }
                    else
                    {
                        it = it.Where(it => it.IdProdutosBaseNavigation.Codigo == valor
                      || listaEAN.Contains(it.IdProdutosBaseNavigation.CodigoEan)
                      || (it.IdProdutosBaseNavigation.Descricao??"")//produtos_base
                      .ToLower().Contains(valorSTR.ToLower())
                  );
                    }

                    break;
                case (int)Enums.Filtro_Produtos.Filtro_Codigo_Descricao:
                    // The description is matched by substring anywhere, not by prefix.
                    it = it.Where(it => it.IdProdutos == valorInt || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower)); //Id, DescricaoProduto

                    break;

                case (int)Enums.Filtro_Produtos.Filtro_Controle_Interno: //procurar igualdade no Codigo
                    // Matches either the compatibility code cut from a barcode or the whole text,
                    // both exactly.
                    it = it.Where(it => (it.IdProdutosBaseNavigation.Codigo ?? "") == valorCompatibilidade || (it.IdProdutosBaseNavigation.Codigo??"") == valor);
                    break;

                case (int)Enums.Filtro_Produtos.Filtro_Descricao_Alternativa://DescricaoAlternativa
                    it = it.Where(it => it.DescricaoAlternativa.Contains(valor));
                    break;
                case (int)Enums.Filtro_Produtos.Filtro_Id_Codigo_Descricao_Ean_Materia://para Composição de peça usado na tela ProdutoComposicao, ROTINA 1060, somente materiaprima
                    // Besides the usual id, code, description and barcode tests, this mode keeps
                    // only rows whose `MateriaPrima` is true.
                    it = it.Where(it => 
                          (it.IdProdutos == valorInt || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade
                          || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower)
                          || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower() == valorLower
                          || (it.IdProdutosBaseNavigation.CodigoEan??"").Contains(valor)
                      )
                      && it.MateriaPrima.HasValue && it.MateriaPrima.Value == true
                      
                    );
                    break;
                //todas as opções para default, sem case
                default:

                    //padrao faz a busca pela CodigoCompatibilidade + Descrição
                    it = it.Where(it => it.IdProdutos == valorInt || it.IdProdutosBaseNavigation.Codigo == valorCompatibilidade
                        || (it.IdProdutosBaseNavigation.Descricao ?? "").ToLower().Contains(valorLower)
                        || (it.IdProdutosBaseNavigation.Codigo ?? "").ToLower() == valorLower
                        || (it.IdProdutosBaseNavigation.CodigoEan ?? "").Contains(valor)

                        //aqui todas opçoes de busca foram colocadas, pois esta é a opcao default
                    );
                    break;


            }

            // For every other mode value, raw-material rows are dropped, and so are rows where
            // `MateriaPrima` is null. The raw-material mode above therefore returns rows only if
            // its enum value is the one exempted here.
            if (idParam != 10)
            {
                it = it.Where(it => it.MateriaPrima == false);
            }

            it = it.OrderBy(it => it.IdProdutosBaseNavigation.Descricao);
            return it;

        }


    }
}
