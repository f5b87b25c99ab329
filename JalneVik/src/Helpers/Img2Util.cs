/*
 * Shrinks image bytes and returns them as JPEG in two ways. DiminuirTamanho re-encodes through
 * MagicScaler to fit a width and height box. CreateThumbnail decodes with System.Drawing, computes
 * dimensions so the longer side equals a given length, and draws the result through ResizeImage.
 * Both take and return byte arrays and keep no state between calls.
 */
using PhotoSauce.MagicScaler;
using System.Drawing;
using System.IO;
using System.Linq;


namespace JalneVik.Helpers
{
    public class Img2Util
    {
        /// <summary>
        /// Fits the image inside size by sizeH without cropping and keeps its aspect ratio
        /// (CropScaleMode.Max), then encodes JPEG at quality with 4:2:0 chroma. Example: 4000x3000
        /// into an 800x800 box gives 800x600.
        /// </summary>
        public static byte[] DiminuirTamanho(byte[] vetorBytes, int size, int sizeH, int quality = 75)
        {
            using (MemoryStream input = new MemoryStream(vetorBytes))
            {
                var settings = new ProcessImageSettings
                {
                    Width = size,
                    Height = sizeH,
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

        /// <summary>
        /// Returns a JPEG whose longer side is exactly LargestSide; smaller sources are enlarged
        /// the same way larger ones are reduced.
        /// </summary>
        public static byte[] CreateThumbnail(byte[] PassedImage, int LargestSide)
        {
            byte[] ReturnedThumbnail;

            using (MemoryStream StartMemoryStream = new MemoryStream())
            {
                using (MemoryStream NewMemoryStream = new MemoryStream())
                {
                    // write the image bytes to the stream  
                    StartMemoryStream.Write(PassedImage, 0, PassedImage.Length);

                    // create the start Bitmap from the MemoryStream that contains the image  
                    using System.Drawing.Bitmap startBitmap = new System.Drawing.Bitmap(StartMemoryStream);

                    // calculate the new image dimensions  
                    int newWidth, newHeight;
                    // A square takes the else branch. The short side is scaled by the same ratio
                    // and truncated by the cast: 3000x4000 with 400 gives 300x400, and 1000x333
                    // with 200 gives 200x66.
                    if (startBitmap.Height > startBitmap.Width)
                    {
                        newHeight = LargestSide;
                        newWidth = (int)(((double)LargestSide / (double)startBitmap.Height) * startBitmap.Width);
                    }
                    else
                    {
                        newWidth = LargestSide;
                        newHeight = (int)(((double)LargestSide / (double)startBitmap.Width) * startBitmap.Height);
                    }

                    using (Bitmap novaImagem = ResizeImage(startBitmap, newWidth, newHeight))
                    {
                        novaImagem.Save(NewMemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }

                    // create a return byte array
                    ReturnedThumbnail = NewMemoryStream.ToArray();
                }
            }

            return ReturnedThumbnail;
        }

        /// <summary>
        /// Stretches the whole source rectangle onto a new bitmap of exactly width by height using
        /// default Graphics settings. The caller owns the returned Bitmap and must dispose it, as
        /// CreateThumbnail does.
        /// </summary>
        static Bitmap ResizeImage(System.Drawing.Bitmap image, int width, int height)
        {
            System.Drawing.Bitmap destImage = new System.Drawing.Bitmap(width, height);

            using (var graphics = System.Drawing.Graphics.FromImage(destImage))
            {
                graphics.DrawImage(image, new Rectangle(0, 0, width, height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }

            return destImage;
        }

    }
}
