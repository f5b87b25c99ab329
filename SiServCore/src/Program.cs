/*
 * Starts the web host with Startup, listening for HTTP on port 5000 on all network interfaces.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace SiServCore
{
  public class Program
  {
    public static void Main(string[] args)
    {
      BuildWebHost(args).Run();
    }

    public static IWebHost BuildWebHost(string[] args)
    {
      return WebHost.CreateDefaultBuilder(args)
        .UseStartup<Startup>()
        .UseUrls("http://0.0.0.0:5000") // Define a porta do servidor
        .UseKestrel(options =>          // Tamanho máximo do request
            {
              // 50 MB; Kestrel rejects larger request bodies, e.g. a 60 MB upload.
              options.Limits.MaxRequestBodySize = 52428800; // 50 MB (50 * 1024 * 1024)
            })
        .Build();   
    }
  }
}
