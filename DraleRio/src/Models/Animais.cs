/*
 * Record keyed by IdAnimais that belongs to one Pessoa through a required key, optionally to one
 * Racas, and owns four child collections.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Animais
    {
        public Animais()
        {
            // Every child collection is created empty here, so a newly built instance can be
            // enumerated or added to without null checks.
            EventosAnimais = new HashSet<EventosAnimais>();
            ImagensAnimais = new HashSet<ImagensAnimais>();
            OrdemServico = new HashSet<OrdemServico>();
            OrdemServicoGenerica = new HashSet<OrdemServicoGenerica>();
        }

        public int IdAnimais { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Nullable, so a record can exist with no Racas assigned.
        /// </summary>
        public int? IdRacas { get; set; }
        public DateTime? DataNasc { get; set; }
        public decimal? Peso { get; set; }
        public string Cuidados { get; set; }
        public string Obs { get; set; }
        public string Idu { get; set; }
        public int IdPessoa { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// Removido is a bool kept on the record itself; it starts false.
        /// </summary>
        public bool Removido { get; set; }

        public Pessoa IdPessoaNavigation { get; set; }
        public Racas IdRacasNavigation { get; set; }
        public ICollection<EventosAnimais> EventosAnimais { get; set; }
        public ICollection<ImagensAnimais> ImagensAnimais { get; set; }
        public ICollection<OrdemServico> OrdemServico { get; set; }
        public ICollection<OrdemServicoGenerica> OrdemServicoGenerica { get; set; }
    }
}
