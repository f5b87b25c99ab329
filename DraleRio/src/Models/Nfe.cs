/*
 * Header row carrying the string ChaveAcesso, Modelo, Serie and Numero, a required IdStatusNfe,
 * and optional IdPessoaEmitente, IdPessoaDestinatario, IdDestinoNfe and IdDevices. Its eight child
 * collections all start as empty sets in the constructor. ArquivosXml and Dfe also appear as
 * collections on TransmiteNfe.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Nfe
    {
        public Nfe()
        {
            ArquivosNfe = new HashSet<ArquivosNfe>();
            ArquivosXml = new HashSet<ArquivosXml>();
            Dfe = new HashSet<Dfe>();
            DuplicatasNfe = new HashSet<DuplicatasNfe>();
            ItensNfe = new HashSet<ItensNfe>();
            PagamentosNfce = new HashSet<PagamentosNfce>();
            TransmiteNfe = new HashSet<TransmiteNfe>();
            VolumesNfe = new HashSet<VolumesNfe>();
        }

        public int IdNfe { get; set; }
        public string ChaveAcesso { get; set; }
        public DateTime? DataEmissao { get; set; }
        public string Modelo { get; set; }
        public int Serie { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Required status id with no navigation here. IdPessoaEmitente and IdPessoaDestinatario
        /// likewise have no navigation, so loading the related rows takes a separate query.
        /// </summary>
        public int IdStatusNfe { get; set; }
        public int? IdPessoaEmitente { get; set; }
        public int? IdPessoaDestinatario { get; set; }
        public int? IdDestinoNfe { get; set; }
        public int? IdDevices { get; set; }

        public DestinoNfe IdDestinoNfeNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public ICollection<ArquivosNfe> ArquivosNfe { get; set; }
        public ICollection<ArquivosXml> ArquivosXml { get; set; }
        public ICollection<Dfe> Dfe { get; set; }
        public ICollection<DuplicatasNfe> DuplicatasNfe { get; set; }
        public ICollection<ItensNfe> ItensNfe { get; set; }
        public ICollection<PagamentosNfce> PagamentosNfce { get; set; }
        public ICollection<TransmiteNfe> TransmiteNfe { get; set; }
        public ICollection<VolumesNfe> VolumesNfe { get; set; }
    }
}
