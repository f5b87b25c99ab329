/*
 * Carries the same kind of user data as UsuarioLoginMob, but as a separate class with no shared
 * base, so a change to one class does not carry over to the other. It lacks idCliente,
 * idProfissional, multiProjetos and endBucket, and adds five module strings.
 */
using System;

namespace DraleRio.MobModels.Login
{
    public class UsuarioLoginMob2
    {
        public string usuario { get; set; }
        public string senha { get; set; }
        public int idPessoa { get; set; }
        public string nome { get; set; }
        public string nomeProf { get; set; }
        public DateTime? dataExpira { get; set; }
        public string msg { get; set; }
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
        /// The five module values are plain strings whose content and format are not checked here.
        /// </summary>
        public string moduloSiApoio { get; set; }
        public string moduloSiPDV { get; set; }
        public string moduloSiADM { get; set; }
        public string moduloSiNFe { get; set; }
        public string moduloGenerico { get; set; }
        /// <summary>
        /// Defaults to "Black" on construction, as in UsuarioLoginMob.
        /// </summary>
        public string msgCor { get; set; } = "Black";


    }

}
