/*
 * Product type lookup with a description and an inactive flag. The Produtos collection, started
 * empty, holds the products whose optional IdTipoProduto points here.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class TipoProduto
{
		public TipoProduto() { Produtos = new System.Collections.Generic.HashSet<Produtos>(); }

		public int IdTipoProduto {set;get;}
		public string Descricao {set;get;}
		public bool Inativo {set;get;}

		public virtual System.Collections.Generic.ICollection<Produtos> Produtos {set;get;}
}
