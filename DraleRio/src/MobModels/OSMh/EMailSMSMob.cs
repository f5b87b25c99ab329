using System;

namespace DraleRio.MobModels.OSMh
{
    /// <summary>
    /// Message sent by e-mail or SMS about an order, with an optional attachment and QR code.
    /// </summary>
    public class EMailSMSMob
    {
        public int valorInt { get; set; }
        public string valor { get; set; }
        public string valor2 { get; set; }
        public string valor3 { get; set; }
        public byte[] anexo { get; set; }
        public string fileName { get; set; }
        public string qrCode { get; set; }
        public bool todos { get; set; }
    }
}
