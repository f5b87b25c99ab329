/*
 * One assessment record that links three Pessoa rows: the person assessed, a required IdProfessor
 * and an optional IdCordenador. It stores the assessment date, an optional validity date, weight
 * and height, decimal circumference measures, right and left limb measures in mirrored groups, and
 * seven sites that each hold three int readings.
 */
using System;

namespace DraleRio.Models
{
    public class AvaliacoesFisicas
    {
        public int IdAvaliacoesFisicas { get; set; }
        public int IdPessoa { get; set; }
        /// <summary>
        /// Only this key is nullable, so every record names a person and a professor but may have
        /// no coordinator.
        /// </summary>
        public int? IdCordenador { get; set; }
        public int IdProfessor { get; set; }
        public DateTime DataAvaliacao { get; set; }
        public DateTime? DataValidade { get; set; }
        public string Obs { get; set; }
        public decimal Peso { get; set; }
        /// <summary>
        /// Altura is an int while Peso is decimal, so height holds only whole units.
        /// </summary>
        public int Altura { get; set; }
        public decimal Ombro { get; set; }
        public decimal PeitoralInspirado { get; set; }
        public decimal PeitoralNormal { get; set; }
        public decimal Quadril { get; set; }
        public decimal Abdomen { get; set; }
        public decimal Cintura { get; set; }
        /// <summary>
        /// The Direito and Esquerdo groups list the same six measures in the same order; a change
        /// to one side should be mirrored on the other.
        /// </summary>
        public decimal DireitoCoxaProximal { get; set; }
        public decimal DireitoPerna { get; set; }
        public decimal DireitoBracoContraido { get; set; }
        public decimal DireitoBracoRelaxado { get; set; }
        public decimal DireitoAntebraco { get; set; }
        public decimal DireitoPunho { get; set; }
        public decimal EsquerdoCoxaProximal { get; set; }
        public decimal EsquerdoPerna { get; set; }
        public decimal EsquerdoBracoContraido { get; set; }
        public decimal EsquerdoBracoRelaxado { get; set; }
        public decimal EsquerdoAntebraco { get; set; }
        public decimal EsquerdoPunho { get; set; }
        /// <summary>
        /// Each of the seven sites has three int readings, Medida1 to Medida3; this class does not
        /// average or combine them.
        /// </summary>
        public int PeitoralMedida1 { get; set; }
        public int PeitoralMedida2 { get; set; }
        public int PeitoralMedida3 { get; set; }
        public int AbdominalMedida1 { get; set; }
        public int AbdominalMedida2 { get; set; }
        public int AbdominalMedida3 { get; set; }
        public int CoxaMedialMedida1 { get; set; }
        public int CoxaMedialMedida2 { get; set; }
        public int CoxaMedialMedida3 { get; set; }
        public int TricipitalMedida1 { get; set; }
        public int TricipitalMedida2 { get; set; }
        public int TricipitalMedida3 { get; set; }
        public int SupraLiacaMedida1 { get; set; }
        public int SupraLiacaMedida2 { get; set; }
        public int SupraLiacaMedida3 { get; set; }
        public int SubescapularMedida1 { get; set; }
        public int SubescapularMedida2 { get; set; }
        public int SubescapularMedida3 { get; set; }
        public int AxilarMedialMedida1 { get; set; }
        public int AxilarMedialMedida2 { get; set; }
        public int AxilarMedialMedida3 { get; set; }
        public decimal GorduraIdealPorCento { get; set; }

        /// <summary>
        /// Three separate Pessoa references are needed because the same entity type fills three
        /// roles in one record.
        /// </summary>
        public Pessoa IdCordenadorNavigation { get; set; }
        public Pessoa IdPessoaNavigation { get; set; }
        public Pessoa IdProfessorNavigation { get; set; }
    }
}
