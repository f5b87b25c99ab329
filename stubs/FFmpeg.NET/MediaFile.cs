// A local replacement for the package FFmpeg.NET, which is not served here:
// UploadMhLibMob (JalneVik) builds a MediaFile for each of its files and uses nothing of it.
namespace FFmpeg.NET
{
    public class MediaFile
    {
        public MediaFile(string path)
        {
        }
    }
}
