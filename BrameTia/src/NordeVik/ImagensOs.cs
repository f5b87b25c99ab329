namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A photo or file attached to an order, to one of its solutions (IduSolucao) or to a message
/// (IduOs), with its stored size and the size of its thumbnail.
/// </summary>
public partial class ImagensOs
{
		public int IdImagensOs {set;get;}
		public long? TamanhoMinhatura {set;get;}
		public long? Tamanho {set;get;}
		public System.DateTime? DataFoto {set;get;}
		public string Descricao {set;get;}
		public byte[] Foto {set;get;}
		public int? IdAnalista {set;get;}
		public int? IdOs {set;get;}
		public int? IdOsgenerica {set;get;}
		public string Idu {set;get;}
		public string IduOs {set;get;}
		public string IduOsgenerica {set;get;}
		public string IduSolucao {set;get;}
		public bool Invisivel {set;get;}
		public bool Lixo {set;get;}
		public string NomePasta {set;get;}
		public string Observacao {set;get;}
		public bool Padrao {set;get;}
		public string PathFisico {set;get;}
		public string Titulo {set;get;}

		public virtual Pessoa IdAnalistaNavigation {set;get;}
		public virtual OrdemServico IdOsNavigation {set;get;}
}
