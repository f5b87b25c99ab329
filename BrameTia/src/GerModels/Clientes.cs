/*
 * Holds one Clientes record with login and contact fields, a block flag with its reason, an
 * optional Profissionais, and four collections of records tied to it.
 */
using System;
using System.Collections.Generic;

namespace BrameTia.GerModels
{
    public class Clientes
    {
        /// <summary>
        /// Gives each collection an empty HashSet so a new Clientes can be filled without null
        /// checks.
        /// </summary>
        public Clientes()
        {
            Clicks = new HashSet<Clicks>();
            ClientesDispositivos = new HashSet<ClientesDispositivos>();
            ClientesProfissionais = new HashSet<ClientesProfissionais>();
            FeedBack = new HashSet<FeedBack>();
        }

        public int IdClientes { get; set; }
        /// <summary>
        /// Uses DateTimeOffset, unlike the DateTime dates in the other classes here, so the stored
        /// value keeps its UTC offset.
        /// </summary>
        public DateTimeOffset? DataCad { get; set; }
        public string Usuario { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string SenhaAcesso { get; set; }
        public int? IdProfissionais { get; set; }
        public int? IdPessoa { get; set; }
        public bool Bloqueio { get; set; }
        public string MotivoBloqueio { get; set; }

        public virtual Profissionais IdProfissionaisNavigation { get; set; }
        public virtual ICollection<Clicks> Clicks { get; set; }
        public virtual ICollection<ClientesDispositivos> ClientesDispositivos { get; set; }
        public virtual ICollection<ClientesProfissionais> ClientesProfissionais { get; set; }
        public virtual ICollection<FeedBack> FeedBack { get; set; }
    }
}
