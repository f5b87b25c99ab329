using QRCoder;

namespace JalneVik.Helpers
{
    public class QRCodeUtil
    {
        /// <summary>
        /// Returns the PNG image of a QR code holding the given text.
        /// </summary>
        public static byte[] GetQRCode(string texto)
        {
            using (var qrGenerator = new QRCodeGenerator())
            using (var qrCodeData = qrGenerator.CreateQrCode(texto, QRCodeGenerator.ECCLevel.Q))
            using (var qrCode = new PngByteQRCode(qrCodeData))
            {
                return qrCode.GetGraphic(20);
            }
        }
    }
}
