/*
 * Holds one Anunciantes record as plain properties, with virtual references to the records tied to
 * it: one TipoAnunciantes through IdTipoAnunciantesNavigation and five collections of Carrinhos,
 * Clicks, FeedBack, PlanosAnunciantesHist and Produtos. Scalar keys such as IdTipoAnunciantes sit
 * beside the navigation objects, and nothing in the class keeps the two in step.
 */
using System;
using System.Collections.Generic;

namespace BrameTia.GerModels
{
    public class Anunciantes
    {
        /// <summary>
        /// Starts every collection as an empty HashSet so callers can add to it without a null
        /// check; unless the element types define their own equality, a set rejects only the very
        /// same object added twice.
        /// </summary>
        public Anunciantes()
        {
            Carrinhos = new HashSet<Carrinhos>();
            Clicks = new HashSet<Clicks>();
            FeedBack = new HashSet<FeedBack>();
            PlanosAnunciantesHist = new HashSet<PlanosAnunciantesHist>();
            Produtos = new HashSet<Produtos>();
        }

        public int IdAnunciantes { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public DateTime? DataCad { get; set; }
        public bool Inativo { get; set; }
        public int? Classificacao { get; set; }
        /// <summary>
        /// Nullable, so an Anunciantes may have no TipoAnunciantes; IdTipoAnunciantesNavigation is
        /// a separate property and is not set from this value here.
        /// </summary>
        public int? IdTipoAnunciantes { get; set; }
        public int? Visu { get; set; }
        public int Prioridade { get; set; }
        public string Site { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Instagram { get; set; }
        public string Facebook { get; set; }
        public string Logradouro { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Cep { get; set; }
        public string SenhaAcesso { get; set; }
        public bool? Aprovado { get; set; }
        public DateTime? DataAprovado { get; set; }
        public bool Adm { get; set; }
        public string Idu { get; set; }
        public bool? CliApp { get; set; }
        public bool? AdmApp { get; set; }
        public int? Click1 { get; set; }
        public int? Click2 { get; set; }
        public string Doc { get; set; }
        public string Ie { get; set; }
        public bool Gerencia { get; set; }

        public virtual TipoAnunciantes IdTipoAnunciantesNavigation { get; set; }
        public virtual ICollection<Carrinhos> Carrinhos { get; set; }
        public virtual ICollection<Clicks> Clicks { get; set; }
        public virtual ICollection<FeedBack> FeedBack { get; set; }
        public virtual ICollection<PlanosAnunciantesHist> PlanosAnunciantesHist { get; set; }
        public virtual ICollection<Produtos> Produtos { get; set; }
    }
}
