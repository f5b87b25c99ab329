/*
 * Attachment record for one Nfe that keeps raw bytes in Anexo beside document-identifying fields,
 * most of them optional.
 */
namespace DraleRio.Models
{
    public class ArquivosNfe
    {
        public int IdArquivosNfe { get; set; }
        public string Descricao { get; set; }
        public byte[] Anexo { get; set; }
        public string Obs { get; set; }
        public int IdNfe { get; set; }
        public string Modelo { get; set; }
        /// <summary>
        /// Serie, Numero, Ano, Mes and Tipo are nullable ints, so unset values stay null instead of
        /// reading as zero.
        /// </summary>
        public int? Serie { get; set; }
        public int? Numero { get; set; }
        public string Documento { get; set; }
        public int? Ano { get; set; }
        public int? Mes { get; set; }
        public string CodigoUf { get; set; }
        public string Ie { get; set; }
        /// <summary>
        /// The access-key and Ecf fields are plain strings; this class applies no length or format
        /// checks to them.
        /// </summary>
        public string ChaveAcessoCte { get; set; }
        public string ChaveAcessoNfe { get; set; }
        public string ModeloEcf { get; set; }
        public string NumeroEcf { get; set; }
        public string Coo { get; set; }
        public int? Tipo { get; set; }

        public Nfe IdNfeNavigation { get; set; }
    }
}
