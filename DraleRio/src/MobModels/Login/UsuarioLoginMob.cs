/*
 * Carries user and login data as settable properties with no logic. Every property except msgCor
 * starts at its type's default value: null, 0 or false.
 */
using System;

namespace DraleRio.MobModels.Login
{
    public class UsuarioLoginMob
    {
        public string usuario { get; set; }
        public string senha { get; set; }
        public int idPessoa { get; set; }
        public int idCliente { get; set; }
        public int idProfissional { get; set; }
        public string nome { get; set; }
        public string nomeProf { get; set; }
        /// <summary>
        /// Nullable, so null can stand for no value set, whereas a plain DateTime would default to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? dataExpira { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// Typed as object, so any value fits here and readers must cast or inspect it.
        /// </summary>
        public object objeto { get; set; }
        public string codLib { get; set; }
        public bool func { get; set; }
        public bool adm { get; set; }
        public string tokenInfo { get; set; }
        public string corFonte { get; set; }
        public string corFundo { get; set; }
        public string nomeFonte { get; set; }
        public string corFonteMenu { get; set; }
        public string corFundoMenu { get; set; }
        public string corSite { get; set; }

        public bool comLogo { get; set; }
        public bool comLogoPerfil { get; set; }
        public bool appMh { get; set; }
        public bool usarTokenPath { get; set; }
        public string codigoId { get; set; }
        public int? idPlano { get; set; }
        public DateTimeOffset? dataCad { get; set; }
        /// <summary>
        /// Starts as "Black" on construction unless an initializer or setter replaces it.
        /// </summary>
        public string msgCor { get; set; } = "Black";
        public bool multiProjetos { get; set; }
        public string endBucket { get; set; }

    }

}
