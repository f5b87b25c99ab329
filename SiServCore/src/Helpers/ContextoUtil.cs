/*
 * Reads the caller's token from the tokenInfo request header, giving an empty string when the
 * header is absent or reading it throws.
 */
using System;
using Microsoft.AspNetCore.Server.Kestrel;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Http.Extensions;
using JalneVik;
using BravaRen;

namespace SiServCore.Helpers
{
  public class ContextoUtil
  {
    public static String GetToken(HttpRequest requisicao)
    {
      try
      {
        if (requisicao.Headers.ContainsKey("tokenInfo"))
        {
          // If the header repeats, the cast joins its values with commas.
          return (String) requisicao.Headers["tokenInfo"];
        }

        return "";
      }
      catch
      {
        return "";
      }
    }

  }


}
