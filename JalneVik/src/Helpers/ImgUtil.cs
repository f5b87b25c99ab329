/*
 * Decodes image bytes with ImageSharp, either to report their pixel dimensions or to resize and
 * re-encode them as JPEG; each method loads its own Rgba32 image and disposes it before returning.
 */
using DraleRio.MyModels;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using System.IO;

namespace JalneVik.Helpers
{
    public static class ImgUtil
    {

        public static TamanhoDado ConvertByteArrayToImage(byte[] byteArray)
        {
            using (Image<Rgba32> image = Image.Load<Rgba32>(byteArray))
            {
                var size = image.Size();

                TamanhoDado tm = new TamanhoDado();
                // Height goes into altura and width into largura.
                tm.altura = size.Height;
                tm.largura = size.Width;

                return tm;

            }
        }

        public static byte[] DiminuirTamanho(byte[] byteArray, int size, int sizeH, int quality = 75)
        {
            using (Image<Rgba32> image = Image.Load<Rgba32>(byteArray))
            {
                // Resizes to exactly size by sizeH, so the aspect ratio can change; ImageSharp
                // keeps it when one dimension is 0, e.g. 1000x500 with (200, 0) gives 200x100.
                image.Mutate(x => x
                     .Resize(size, sizeH));

                MemoryStream outPutStream = new MemoryStream();

                var encoder = new JpegEncoder();
                encoder.Quality = quality;

                image.Save(outPutStream, encoder);

                return outPutStream.ToArray();
            }
        }

    }
}
