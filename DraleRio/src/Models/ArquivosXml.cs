/*
 * Stores one XML document both as bytes in Arquivo and as text in ArquivoXml, linked optionally to
 * an Nfe and a TransmiteNfe.
 */
namespace DraleRio.Models
{
    public class ArquivosXml
    {
        public int IdArquivosXml { get; set; }
        public byte[] Arquivo { get; set; }
        public string ChaveAcesso { get; set; }
        public string Id { get; set; }
        public string IduNfe { get; set; }
        public string IduEvento { get; set; }
        /// <summary>
        /// Both keys are nullable, so a row can be tied to either, both or neither.
        /// </summary>
        public int? IdNfe { get; set; }
        public int? IdTransmiteNfe { get; set; }
        public string ArquivoXml { get; set; }

        public Nfe IdNfeNavigation { get; set; }
        public TransmiteNfe IdTransmiteNfeNavigation { get; set; }
    }
}
