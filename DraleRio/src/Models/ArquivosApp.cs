/*
 * Header record with an update date, a description, an optional Ativo flag and a command string,
 * owning a set of ArquivosAppFiles byte blobs.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class ArquivosApp
    {
        public ArquivosApp()
        {
            ArquivosAppFiles = new HashSet<ArquivosAppFiles>();
        }

        public int IdArquivosApp { get; set; }
        public DateTime DataAtualizacao { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Nullable, so null is a third state kept apart from false.
        /// </summary>
        public bool? Ativo { get; set; }
        public string ComandoExecucao { get; set; }

        public ICollection<ArquivosAppFiles> ArquivosAppFiles { get; set; }
    }
}
