using System;
using System.Linq;
using DraleRio.Models;

namespace JalneVik.Helpers
{
    /// <summary>
    /// Product codes and serials that must be unique in the base, and the Insert/Update steps that
    /// ContextoUtil.AtualizarLista runs (reached by name from ProdutosLib) before a product is saved:
    /// a non-empty answer is a validation error.
    /// </summary>
    public class ProdutosUtil
    {
        private String token;

        public ProdutosUtil(String token)
        {
            this.token = token;
        }

        /// <summary>
        /// The code itself when no other base product holds it; otherwise the next numeric code
        /// that is free (or the code with a numeric suffix, for a code that is not a number).
        /// </summary>
        public string GeraCodigoUnico(string codigo, int idProdutosBase, int? idPontoVenda, DadosEntities dd)
        {
            string novo = codigo;
            long numero;
            bool numerico = long.TryParse(codigo, out numero);
            int sufixo = 1;
            while (dd.ProdutosBase.Any(it => it.Codigo == novo && it.IdProdutosBase != idProdutosBase))
            {
                novo = numerico ? (++numero).ToString() : codigo + "-" + (sufixo++);
            }
            return novo;
        }

        /// <summary>
        /// Null when no base product of that supplier has the supplier code; otherwise the name of
        /// the company that holds it.
        /// </summary>
        public string ExisteCodigoFornecedor(int idFornecedores, string codigoFornecedor, DadosEntities dd)
        {
            if (idFornecedores <= 0 || String.IsNullOrEmpty(codigoFornecedor))
            {
                return null;
            }
            if (!dd.ProdutosBase.Any(it => it.IdFornecedores == idFornecedores && it.CodigoFornecedor == codigoFornecedor))
            {
                return null;
            }
            return dd.Empresas.Select(it => it.IdEmpresaNavigation.Nome).FirstOrDefault() ?? "";
        }

        /// <summary>
        /// A 13-digit serial that no product serial of the base holds yet.
        /// </summary>
        public string GeraSerialUnico(DadosEntities dd)
        {
            string serial;
            do
            {
                serial = "2" + Util.RandomNumero(12);
            } while (dd.ProdutosSeriais.Any(it => it.Eansistema == serial));
            return serial;
        }

        public static string Insert(object objeto, string token)
        {
            Produtos prod = objeto as Produtos;
            if (prod != null && prod.DataCadastro == null)
            {
                prod.DataCadastro = DateTime.Now;
            }
            return Update(objeto, null);
        }

        /// <summary>
        /// Stamps the product and its parts with the time of the change, which the sync routes
        /// read; an existing product also gets its price history (token given only then).
        /// </summary>
        public static string Update(object objeto, string token)
        {
            Produtos prod = objeto as Produtos;
            if (prod == null)
            {
                return null;
            }
            if (token != null && prod.IdProdutos > 0)
            {
                new ProdutosHistUtil(token).GerarHistoricoProd(prod);
            }
            prod.DataUltUpdate = DateTime.Now;
            if (prod.IdProdutosBaseNavigation != null)
            {
                prod.IdProdutosBaseNavigation.DataUltUpdate = prod.DataUltUpdate;
            }
            if (prod.ProdutosIcms != null)
            {
                prod.ProdutosIcms.DataUltUpdate = prod.DataUltUpdate;
            }
            return null;
        }
    }
}
