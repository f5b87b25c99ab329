/*
 * Settings row of flags and values, with an optional Departamentos link and a Padrao flag.
 * UltimoCodigoSequencial and DataSincContaPessoa stay null until set.
 */
using System;

namespace DraleRio.Models
{
    public class ParametrosGerais
    {
        public int IdParametrosGerais { get; set; }
        public string Descricao { get; set; }
        public bool Padrao { get; set; }
        public int? IdDepartamentos { get; set; }
        public int? UltimoCodigoSequencial { get; set; }
        public bool UnicoEan { get; set; }
        public bool UsaProdPdv { get; set; }
        public bool PedirNcmprod { get; set; }
        public bool NaoPedeEnderecoPessoa { get; set; }
        public bool NaoPedeDocPessoa { get; set; }
        public bool PedeCelularPessoa { get; set; }
        public bool PedeEmailPessoa { get; set; }
        /// <summary>
        /// Unlike the other Pede flags, this one is nullable, so a test such as == true treats null
        /// as false.
        /// </summary>
        public bool? PedeTelefonePessoa { get; set; }
        public bool BlockLiberaPessoaDia { get; set; }
        public DateTime? DataSincContaPessoa { get; set; }
        public bool VerificarSinalizacao { get; set; }
        public decimal ValorSinalizaPessoa { get; set; }

        public Departamentos IdDepartamentosNavigation { get; set; }
    }
}
