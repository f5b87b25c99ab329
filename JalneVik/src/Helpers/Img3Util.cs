/*
 * Shrinks image bytes with MagicScaler so the image fits inside a size-by-size square, then
 * re-encodes it as JPEG and returns the new bytes.
 */
using PhotoSauce.MagicScaler;
using System.IO;

namespace JalneVik.Helpers
{
    public class Img3Util
    {
        public static byte[] DiminuirTamanho(byte[] vetorBytes, string outputPath, int size = 512, int quality = 75)
        {
            using (MemoryStream input = new MemoryStream())
            {
                input.Write(vetorBytes, 0, vetorBytes.Length);
                // Write leaves the position at the end, so the stream is rewound to let
                // ProcessImage read from the first byte.
                input.Position = 0;

                // Max fits the image inside the box without cropping and keeps its aspect ratio:
                // 1024x768 at size 512 gives 512x384.
                var settings = new ProcessImageSettings
                {
                    Width = size,
                    Height = size,
                    ResizeMode = CropScaleMode.Max,
                    SaveFormat = FileFormat.Jpeg,
                    JpegQuality = quality,
                    JpegSubsampleMode = ChromaSubsampleMode.Subsample420,
                };

                using (MemoryStream output = new MemoryStream())
                {
                    MagicImageProcessor.ProcessImage(input, output, settings);

                    return output.ToArray();
                }
            }

        }
    }
}
