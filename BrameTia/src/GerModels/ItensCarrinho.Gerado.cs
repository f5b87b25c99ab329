/*
 * Line item that links one product to one cart. It carries code, description, value, quantity and
 * a previous value on its own row, plus inclusion and update times.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

public class ItensCarrinho
{
		public int IdItensCarrinho {set;get;}
		/// <summary>
		/// Non-nullable, as is IdCarrinhos, so every item must point at both a product and a cart.
		/// </summary>
		public int IdProdutos {set;get;}
		public string Codigo {set;get;}
		public string Descricao {set;get;}
		public decimal? Valor {set;get;}
		public decimal? Quantidade {set;get;}
		public decimal? ValorAntigo {set;get;}
		public int IdCarrinhos {set;get;}
		public System.DateTime? DataIncluido {set;get;}
		public System.DateTime? DataAtualizado {set;get;}

		public virtual Carrinhos IdCarrinhosNavigation {set;get;}
		public virtual Produtos IdProdutosNavigation {set;get;}

}
