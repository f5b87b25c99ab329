// A local replacement for the package PhotoSauce.MagicScaler, which is not served here.
// It has only the members that Img2Util and Img3Util (JalneVik) use, and hands the work on to
// SixLabors.ImageSharp: the image is read from the input stream, resized within the Width x Height box
// keeping its aspect ratio (CropScaleMode.Max, ImageSharp's ResizeMode.Max) and written to the output
// stream as JPEG with the given quality and 4:2:0 chroma subsampling.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Processing;

namespace PhotoSauce.MagicScaler
{
    // Only the values the callers use.
    public enum CropScaleMode
    {
        Max
    }

    public enum FileFormat
    {
        Jpeg
    }

    public enum ChromaSubsampleMode
    {
        Subsample420
    }

    public class ProcessImageSettings
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public CropScaleMode ResizeMode { get; set; }
        public FileFormat SaveFormat { get; set; }
        public int JpegQuality { get; set; }
        public ChromaSubsampleMode JpegSubsampleMode { get; set; }
    }

    public static class MagicImageProcessor
    {
        public static void ProcessImage(Stream imgStream, Stream outStream, ProcessImageSettings settings)
        {
            using (Image image = Image.Load(imgStream))
            {
                image.Mutate(x => x.Resize(new ResizeOptions
                {
                    Size = new Size(settings.Width, settings.Height),
                    Mode = ResizeMode.Max
                }));

                image.Save(outStream, new JpegEncoder
                {
                    Quality = settings.JpegQuality,
                    ColorType = JpegColorType.YCbCrRatio420
                });
            }
        }
    }
}
