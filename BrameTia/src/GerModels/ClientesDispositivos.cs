/*
 * Stores one Token per ClientesDispositivos row for an optional Clientes, with a date, an Inativa
 * flag and the NotificacoesDestinatarios records tied to it; the constructor starts that
 * collection as an empty HashSet.
 */
using System;
using System.Collections.Generic;

namespace BrameTia.GerModels
{
    public class ClientesDispositivos
    {
        public ClientesDispositivos()
        {
            NotificacoesDestinatarios = new HashSet<NotificacoesDestinatarios>();
        }

        public int IdClientesDispositivos { get; set; }
        public int? IdClientes { get; set; }
        public string Token { get; set; }
        public DateTime? DataToken { get; set; }
        public bool Inativa { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }

        public virtual Clientes IdClientesNavigation { get; set; }
        public virtual ICollection<NotificacoesDestinatarios> NotificacoesDestinatarios { get; set; }
    }
}
