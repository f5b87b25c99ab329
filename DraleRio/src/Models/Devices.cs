/*
 * Holds a Devices row with NomeMaquina, Os, two nullable dates and hardware and user strings, and
 * acts as the principal for the twenty-eight entity types that carry an IdDevices key. The
 * constructor creates each of those collections as an empty HashSet, so navigation code can add to
 * them without null checks. None of the collections is virtual, so they fill only through Include,
 * explicit loading, or entities already tracked by the same context.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Devices
    {
        /// <summary>
        /// Creating a Devices object allocates twenty-eight sets even when none is used. HashSet
        /// compares entries with each entity's Equals, which is reference equality unless a class
        /// overrides it, so adding the same instance twice keeps one entry.
        /// </summary>
        public Devices()
        {
            CupomFiscalVenda = new HashSet<CupomFiscalVenda>();
            Dav = new HashSet<Dav>();
            Devolucoes = new HashSet<Devolucoes>();
            DevolucoesProdutos = new HashSet<DevolucoesProdutos>();
            DuplicatasNfe = new HashSet<DuplicatasNfe>();
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
            EntradaSaida = new HashSet<EntradaSaida>();
            ItensCupomFiscal = new HashSet<ItensCupomFiscal>();
            ItensDav = new HashSet<ItensDav>();
            ItensEntradaSaida = new HashSet<ItensEntradaSaida>();
            ItensNfe = new HashSet<ItensNfe>();
            ItensPreVenda = new HashSet<ItensPreVenda>();
            ItensTransferencia = new HashSet<ItensTransferencia>();
            MaloteMovimentos = new HashSet<MaloteMovimentos>();
            Nfe = new HashSet<Nfe>();
            Nfeimportadas = new HashSet<Nfeimportadas>();
            OrdemServico = new HashSet<OrdemServico>();
            OrdemServicoGenerica = new HashSet<OrdemServicoGenerica>();
            Pessoa = new HashSet<Pessoa>();
            PreVendas = new HashSet<PreVendas>();
            Produtos = new HashSet<Produtos>();
            ProdutosOrdemServico = new HashSet<ProdutosOrdemServico>();
            ProdutosOrdemServicoGenerica = new HashSet<ProdutosOrdemServicoGenerica>();
            ServicosOrdemServico = new HashSet<ServicosOrdemServico>();
            ServicosOrdemServicoGenerica = new HashSet<ServicosOrdemServicoGenerica>();
            SolucoesOrdemServico = new HashSet<SolucoesOrdemServico>();
            SolucoesOrdemServicoGenerica = new HashSet<SolucoesOrdemServicoGenerica>();
            Transferencias = new HashSet<Transferencias>();
        }

        /// <summary>
        /// IdDevices is the int key that every dependent's IdDevices value must match.
        /// </summary>
        public int IdDevices { get; set; }
        public string NomeMaquina { get; set; }
        public string Os { get; set; }
        /// <summary>
        /// Both dates are nullable, so a device row may exist before its creation or last access is
        /// recorded, and queries filtering on these dates must allow for null.
        /// </summary>
        public DateTime? DataCriacao { get; set; }
        public DateTime? DataUltimoAcesso { get; set; }
        public string HdInfo { get; set; }
        public string CpuInfo { get; set; }
        public string UsuarioLogadoSo { get; set; }

        /// <summary>
        /// Loading a device with Include on several of these collections pulls every related row
        /// for that device, which can be many, since both header and item rows attach here.
        /// </summary>
        public ICollection<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        public ICollection<Dav> Dav { get; set; }
        public ICollection<Devolucoes> Devolucoes { get; set; }
        public ICollection<DevolucoesProdutos> DevolucoesProdutos { get; set; }
        public ICollection<DuplicatasNfe> DuplicatasNfe { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
        public ICollection<EntradaSaida> EntradaSaida { get; set; }
        public ICollection<ItensCupomFiscal> ItensCupomFiscal { get; set; }
        public ICollection<ItensDav> ItensDav { get; set; }
        public ICollection<ItensEntradaSaida> ItensEntradaSaida { get; set; }
        public ICollection<ItensNfe> ItensNfe { get; set; }
        public ICollection<ItensPreVenda> ItensPreVenda { get; set; }
        public ICollection<ItensTransferencia> ItensTransferencia { get; set; }
        public ICollection<MaloteMovimentos> MaloteMovimentos { get; set; }
        public ICollection<Nfe> Nfe { get; set; }
        public ICollection<Nfeimportadas> Nfeimportadas { get; set; }
        public ICollection<OrdemServico> OrdemServico { get; set; }
        public ICollection<OrdemServicoGenerica> OrdemServicoGenerica { get; set; }
        public ICollection<Pessoa> Pessoa { get; set; }
        public ICollection<PreVendas> PreVendas { get; set; }
        public ICollection<Produtos> Produtos { get; set; }
        public ICollection<ProdutosOrdemServico> ProdutosOrdemServico { get; set; }
        public ICollection<ProdutosOrdemServicoGenerica> ProdutosOrdemServicoGenerica { get; set; }
        public ICollection<ServicosOrdemServico> ServicosOrdemServico { get; set; }
        public ICollection<ServicosOrdemServicoGenerica> ServicosOrdemServicoGenerica { get; set; }
        public ICollection<SolucoesOrdemServico> SolucoesOrdemServico { get; set; }
        public ICollection<SolucoesOrdemServicoGenerica> SolucoesOrdemServicoGenerica { get; set; }
        public ICollection<Transferencias> Transferencias { get; set; }
    }
}
