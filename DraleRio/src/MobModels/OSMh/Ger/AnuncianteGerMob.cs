/*
 * Carries one record as a flat set of public auto-properties with no behaviour, so any code can
 * fill or read it field by field. Nullable value types such as the dates, counters and approval
 * flag can hold null to mark absence. The plain int and bool members fall back to 0 and false when
 * unset. The numbered product and price groups at the end repeat the same shape three times, so
 * one record holds at most three such entries rather than a list.
 */
using System;

namespace DraleRio.MobModels.OSMh.Ger
{
    public class AnuncianteGerMob
    {
        public int idAnunciantes { get; set; }
        public string nome { get; set; }
        public string descricao { get; set; }
        public DateTime? dataCad { get; set; }
        public bool inativo { get; set; }
        public int? classificacao { get; set; }
        public int? idTipoAnunciantes { get; set; }
        public int? visu { get; set; }
        public int? click1 { get; set; }
        public int? click2 { get; set; }
        public int prioridade { get; set; }
        public string site { get; set; }
        public string telefone { get; set; }
        public string email { get; set; }
        public string instagram { get; set; }
        public string facebook { get; set; }
        public string logradouro { get; set; }
        public string complemento { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string codigoMunicipio { get; set; }
        public string cidade { get; set; }
        public string cep { get; set; }
        public string tipoAnunciante { get; set; }
        /// <summary>
        /// img holds raw bytes and stays null until assigned; an unset image is null, not an empty
        /// array.
        /// </summary>
        public byte[] img { get; set; }
        public bool? aprovado { get; set; }
        public DateTime? dataAprovado { get; set; }
        public string idu { get; set; }
        public bool cliApp { get; set; }
        public bool admApp { get; set; }

        public int? idProd1 { get; set; }
        public int? idProd2 { get; set; }
        public int? idProd3 { get; set; }

        public int? idAnunc1 { get; set; }
        public int? idAnunc2 { get; set; }
        public int? idAnunc3 { get; set; }
        public string nomeProd1 { get; set; }
        public string nomeProd2 { get; set; }
        public string nomeProd3 { get; set; }
        public decimal? valorProd1 { get; set; }
        public decimal? valorProd2 { get; set; }
        public decimal? valorProd3 { get; set; }
        public decimal? valorAntigoProd1 { get; set; }
        public decimal? valorAntigoProd2 { get; set; }
        public decimal? valorAntigoProd3 { get; set; }
    }
}
