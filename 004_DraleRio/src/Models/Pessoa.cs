using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Pessoa
    {
        public Pessoa()
        {
            Animais = new HashSet<Animais>();
            AvaliacoesFisicasIdCordenadorNavigation = new HashSet<AvaliacoesFisicas>();
            AvaliacoesFisicasIdPessoaNavigation = new HashSet<AvaliacoesFisicas>();
            AvaliacoesFisicasIdProfessorNavigation = new HashSet<AvaliacoesFisicas>();
            CertificadosDigitais = new HashSet<CertificadosDigitais>();
            CupomFiscalVenda = new HashSet<CupomFiscalVenda>();
            DavIdClientesNavigation = new HashSet<Dav>();
            DavIdParceiroNavigation = new HashSet<Dav>();
            DespesasFuncionarios = new HashSet<DespesasFuncionarios>();
            DespesasVeiculos = new HashSet<DespesasVeiculos>();
            DevolucoesIdClienteNavigation = new HashSet<Devolucoes>();
            DevolucoesIdFuncionarioNavigation = new HashSet<Devolucoes>();
            DevolucoesIdOperadorNavigation = new HashSet<Devolucoes>();
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
            InsumosPessoa = new HashSet<InsumosPessoa>();
            PessoaConta = new HashSet<PessoaConta>();
        }

        public int IdPessoa { get; set; }
        public string Nome { get; set; }
        public DateTime DataCadastro { get; set; }
        public int IdSituacao { get; set; }
        public long? InscricaoEstadual { get; set; }
        public string Logradouro { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string CodigoUf { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Cep { get; set; }
        public string PontoReferencia { get; set; }
        public string Celular { get; set; }
        public string CodigoPais { get; set; }
        public bool RecebeMerchan { get; set; }
        public decimal LimiteCredito { get; set; }
        public int? DiaVencimento { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public string ObsMotivo { get; set; }
        public bool Func { get; set; }
        public bool Forn { get; set; }
        public bool Transp { get; set; }
        public bool Cont { get; set; }
        public bool EmpEmit { get; set; }
        public int? IdGruposPessoa { get; set; }
        public int? IdTipoIe { get; set; }
        public DateTime? DataTolerancia { get; set; }
        public int? IdDevices { get; set; }
        public bool Sinaliza { get; set; }
        public decimal ValorUltSinaliza { get; set; }

        public Municipios CodigoMunicipioNavigation { get; set; }
        public Paises CodigoPaisNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public Situacao IdSituacaoNavigation { get; set; }
        public Clientes Clientes { get; set; }
        public Contador Contador { get; set; }
        public Empresas Empresas { get; set; }
        public Fornecedores Fornecedores { get; set; }
        public Funcionarios Funcionarios { get; set; }
        public PessoaFisica PessoaFisica { get; set; }
        public PessoaJuridica PessoaJuridica { get; set; }
        public Transportadoras Transportadoras { get; set; }
        public ICollection<Animais> Animais { get; set; }
        public ICollection<AvaliacoesFisicas> AvaliacoesFisicasIdCordenadorNavigation { get; set; }
        public ICollection<AvaliacoesFisicas> AvaliacoesFisicasIdPessoaNavigation { get; set; }
        public ICollection<AvaliacoesFisicas> AvaliacoesFisicasIdProfessorNavigation { get; set; }
        public ICollection<CertificadosDigitais> CertificadosDigitais { get; set; }
        public ICollection<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        public ICollection<Dav> DavIdClientesNavigation { get; set; }
        public ICollection<Dav> DavIdParceiroNavigation { get; set; }
        public ICollection<DespesasFuncionarios> DespesasFuncionarios { get; set; }
        public ICollection<DespesasVeiculos> DespesasVeiculos { get; set; }
        public ICollection<Devolucoes> DevolucoesIdClienteNavigation { get; set; }
        public ICollection<Devolucoes> DevolucoesIdFuncionarioNavigation { get; set; }
        public ICollection<Devolucoes> DevolucoesIdOperadorNavigation { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
        public ICollection<InsumosPessoa> InsumosPessoa { get; set; }
        public ICollection<PessoaConta> PessoaConta { get; set; }
    }
}
