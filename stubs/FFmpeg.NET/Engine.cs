// A local replacement for the package FFmpeg.NET, which is not served here.
// It has only the members that UploadMhLibMob (JalneVik) uses, and hands the work on to the
// ffmpeg program at the path it is given (Debian's ffmpeg, /usr/bin/ffmpeg): ExecuteAsync runs it
// with the caller's arguments and waits for it to exit.
using System.Diagnostics;
using System.Threading.Tasks;

namespace FFmpeg.NET
{
    public class Engine
    {
        private readonly string ffmpegPath;

        public Engine(string ffmpegPath)
        {
            this.ffmpegPath = ffmpegPath;
        }

        public async Task ExecuteAsync(string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(ffmpegPath, arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            using (Process process = Process.Start(startInfo))
            {
                // ffmpeg gets no keys from us; its output is read so that it never blocks on a full pipe.
                process.StandardInput.Close();
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                Task<string> error = process.StandardError.ReadToEndAsync();

                await process.WaitForExitAsync();
                await Task.WhenAll(output, error);
            }
        }
    }
}
