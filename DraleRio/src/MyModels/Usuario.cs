/*
 * User record with name, roles, password fields, module strings and approval state; the
 * constructor fills in two defaults.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.MyModels
{
    public class Usuario
    {
        public Usuario()
        {
            IsApproved = true;
            // New users start approved, with the password change time set to local DateTime.Now
            // when the object is built, so a fresh object looks as if its password was just
            // changed.
            ultimaMudancaSenha = DateTime.Now;
        }
        public string Nome { get; set; }
        /// <summary>
        /// Not initialized, so it stays null until assigned and needs a null check before it is
        /// enumerated.
        /// </summary>
        public IEnumerable<string> Roles { get; set; }
        public int idFuncionario { get; set; }
        public int tamanhoPaginas { get; set; }
        public string senhaHash { get; set; }
        public string senhaNormal { get; set; }
        public string email { get; set; }
        public bool obrigaMudaSenha { get; set; }

        /// <summary>
        /// tempo de expiração da senha
        /// </summary>
        public int tempoExpiraSenha { get; set; }

        /// <summary>
        /// ultima (atual) data de senha alterada
        /// </summary>
        public DateTime ultimaMudancaSenha { get; set; }

        public string ModuloSiApoio { get; set; }
        public string ModuloSiPDV { get; set; }
        public string ModuloSiADM { get; set; }
        public string ModuloSiNFe { get; set; }
        public string ModuloGenerico { get; set; }
        public bool IsApproved { get; set; }
    }
}
