/*
 * Product offered by one advertiser, with an optional type, pricing, stock, links, view and click
 * counters, validity and approval state. It holds collections of clicks, cart items and images
 * that reference it, all three started empty by the constructor.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

public class Produtos
{
		public Produtos() { Clicks = new System.Collections.Generic.HashSet<Clicks>(); ItensCarrinho = new System.Collections.Generic.HashSet<ItensCarrinho>(); ProdutosImg = new System.Collections.Generic.HashSet<ProdutosImg>(); }

		public int IdProdutos {set;get;}
		public string Codigo {set;get;}
		public string Descricao {set;get;}
		public string DescricaoLonga {set;get;}
		public decimal? Valor {set;get;}
		public decimal? Estoque {set;get;}
		public string QrCode {set;get;}
		public string LinkLoja {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		/// <summary>
		/// Visu, Click1 and Click2 are nullable ints, so code that increments a counter must treat
		/// null as a starting value first; adding 1 to null gives null.
		/// </summary>
		public int? Visu {set;get;}
		public int? Click1 {set;get;}
		public int? Click2 {set;get;}
		public int? IdTipoProduto {set;get;}
		public System.DateTime? DataValidade {set;get;}
		public System.DateTime? DataCad {set;get;}
		public bool Inativo {set;get;}
		/// <summary>
		/// Required foreign key to Anunciantes, while IdTipoProduto is optional and its navigation
		/// may be null.
		/// </summary>
		public int IdAnunciantes {set;get;}
		/// <summary>
		/// ItensCarrinho has its own ValorAntigo column, so a cart line's copy does not change when
		/// this one does.
		/// </summary>
		public decimal? ValorAntigo {set;get;}
		public bool Aprovado {set;get;}
		public System.DateTime? DataAprovado {set;get;}
		public string Idu {set;get;}
		public bool? CliApp {set;get;}
		public bool? AdmApp {set;get;}
		public bool AbaterEstoque {set;get;}

		public virtual Anunciantes IdAnunciantesNavigation {set;get;}
		public virtual TipoProduto IdTipoProdutoNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<Clicks> Clicks {set;get;}
		public virtual System.Collections.Generic.ICollection<ItensCarrinho> ItensCarrinho {set;get;}
		public virtual System.Collections.Generic.ICollection<ProdutosImg> ProdutosImg {set;get;}
}
