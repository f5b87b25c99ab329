/*
 * Holds one FeedBack message with its Assunto, Mensagem, Resposta and Resolvido flag, tied to an
 * optional Profissionais, Clientes and Anunciantes.
 */
using System;

namespace BrameTia.GerModels
{
    public class FeedBack
    {
        public int IdFeedBack { get; set; }
        public int? IdProfissionais { get; set; }
        public int? IdClientes { get; set; }
        public int? IdAnunciantes { get; set; }
        public string Assunto { get; set; }
        public string Mensagem { get; set; }
        public string Resposta { get; set; }
        public bool Resolvido { get; set; }
        public DateTime? DataFeedBack { get; set; }
        /// <summary>
        /// Profissional, Cliente and Anunciante are text kept apart from the ids and navigation
        /// references, so changing a related record does not change them here.
        /// </summary>
        public string Profissional { get; set; }
        public string Cliente { get; set; }
        public string Anunciante { get; set; }

        public virtual Anunciantes IdAnunciantesNavigation { get; set; }
        public virtual Clientes IdClientesNavigation { get; set; }
        public virtual Profissionais IdProfissionaisNavigation { get; set; }
    }
}
