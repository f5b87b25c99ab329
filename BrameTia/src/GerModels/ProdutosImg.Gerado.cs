/*
 * Product image row holding a path and Idu. It links to a product through the optional IdProdutos
 * and also carries IduProduto as a plain string.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

public class ProdutosImg
{
		public int IdProdutosImg {set;get;}
		public int? IdProdutos {set;get;}
		public string IduProduto {set;get;}
		public string Path {set;get;}
		public string Idu {set;get;}

		public virtual Produtos IdProdutosNavigation {set;get;}

}
