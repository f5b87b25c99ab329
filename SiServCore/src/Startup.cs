/*
 * Wires the web host: ConfigureServices registers typed settings, culture options, a permissive
 * CORS policy, MVC with Newtonsoft JSON, an S3 client and the HTTP context accessor. Configure
 * then copies the "Config" section key by key into the static JalneVik.Config.ObjMem, which
 * CacheUtil reads for usaCache and endCache, and sets the pipeline order: static images, CORS,
 * forwarded headers, MVC. The same section is read twice, once into ConfigSettings through options
 * and once into ObjMem, so the two copies are independent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;
using System.Globalization;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.HttpOverrides;
using JalneVik.Helpers;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Authorization;
using Amazon.S3;

namespace SiServCore
{ 
  public class Startup
  {

    public Startup(IConfiguration configuration)
    {
      Configuration = configuration;
    }

    public IConfiguration Configuration { get; }

    public void ConfigureServices(IServiceCollection services)
    {
      // Binds ConfigSettings to the "Config" section for injection as IOptions<ConfigSettings>;
      // names match case-insensitively, so pathImg fills PathImg.
      services.Configure<ConfigSettings>(Configuration.GetSection("Config"));
            
       // Only pt is offered, and the culture is looked up from the query string and then the
       // cookie; the Accept-Language header is not among the providers.
       var supportedCultures = new[]
          {
            new CultureInfo("pt"),
          };
          services.Configure<RequestLocalizationOptions>(options =>
          {
            options.DefaultRequestCulture = new RequestCulture("pt");
            options.SupportedCultures = supportedCultures;
            options.SupportedUICultures = supportedCultures;
            options.RequestCultureProviders = new List<IRequestCultureProvider>
            {
              new QueryStringRequestCultureProvider(),
              new CookieRequestCultureProvider()
            };
          });     
          // Allows any origin, method and header; applied to the pipeline at UseCors below.
          services.AddCors(o => o.AddPolicy("MyPolicy", builder =>
          {
            builder.AllowAnyOrigin()
                   .AllowAnyMethod()
                   .AllowAnyHeader();
          }));
          // Endpoint routing is off because the pipeline ends with UseMvc, which needs the older
          // routing; ignoring reference loops matches the setting CacheUtil uses when it stores
          // answers.
          services.AddMvc(options => options.EnableEndpointRouting = false)
              .AddNewtonsoftJson(options => options.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore);

          // Registers an IAmazonS3 client, built from the AWS options found in configuration since
          // none are given here.
          services.AddAWSService<IAmazonS3>();
          // Singleton accessor that yields the current request's HttpContext to services outside
          // controllers.
          services.AddSingleton<Microsoft.AspNetCore.Http.IHttpContextAccessor, Microsoft.AspNetCore.Http.HttpContextAccessor>();
        }

    /// <summary>
    /// Settings are copied before any middleware is added, so ObjMem is filled before the first
    /// request reaches a controller.
    /// </summary>
    public void Configure(IApplicationBuilder app, IHostingEnvironment env)
    {
      if (env.IsDevelopment())
      {
        app.UseDeveloperExceptionPage();
      }

      var appSettingsSection = Configuration.GetSection("Config");
      // Kept in a local because the static file provider below needs it; a missing value makes
      // Path.Combine throw and startup fail, and PhysicalFileProvider also needs an absolute path.
      String pathImg = (String)appSettingsSection.GetValue(typeof(String), "pathImg");
      JalneVik.Config.ObjMem.pathImg = pathImg;
      // Two-argument GetValue returns null for a missing key, so each of these fields becomes null
      // in that case; configuration keys match case-insensitively.
      JalneVik.Config.ObjMem.baseToken = (String)appSettingsSection.GetValue(typeof(String), "baseToken");
            JalneVik.Config.ObjMem.stringConexaoPadrao = (String)appSettingsSection.GetValue(typeof(String), "stringConexaoPadrao");
            JalneVik.Config.ObjMem.pathScriptBase = (String)appSettingsSection.GetValue(typeof(String), "pathScriptBase");
            JalneVik.Config.ObjMem.pathSaveBase = (String)appSettingsSection.GetValue(typeof(String), "pathSaveBase");
            JalneVik.Config.ObjMem.nomeBancoBase = (String)appSettingsSection.GetValue(typeof(String), "nomeBancoBase");
            JalneVik.Config.ObjMem.chaveFirebaseAdm = (String)appSettingsSection.GetValue(typeof(String), "chaveFirebaseAdm");
            JalneVik.Config.ObjMem.chaveFirebaseCli = (String)appSettingsSection.GetValue(typeof(String), "chaveFirebaseCli");
            JalneVik.Config.ObjMem.nomeApp = (String)appSettingsSection.GetValue(typeof(String), "nomeApp");
            JalneVik.Config.ObjMem.endBaixarApp = (String)appSettingsSection.GetValue(typeof(String), "endBaixarApp");
            JalneVik.Config.ObjMem.endSite = (String)appSettingsSection.GetValue(typeof(String), "endSite");
            JalneVik.Config.ObjMem.emailSuporte = (String)appSettingsSection.GetValue(typeof(String), "emailSuporte");
            JalneVik.Config.ObjMem.emailComunica1 = (String)appSettingsSection.GetValue(typeof(String), "emailComunica1");
            JalneVik.Config.ObjMem.emailComunica2 = (String)appSettingsSection.GetValue(typeof(String), "emailComunica2");
            JalneVik.Config.ObjMem.emailNovosCad = (String)appSettingsSection.GetValue(typeof(String), "emailNovosCad");
            JalneVik.Config.ObjMem.msgAcabouDemo = (String)appSettingsSection.GetValue(typeof(String), "msgAcabouDemo");
            JalneVik.Config.ObjMem.passwordAppApple = (String)appSettingsSection.GetValue(typeof(String), "passwordAppApple");
            JalneVik.Config.ObjMem.packageNameAppGoogle = (String)appSettingsSection.GetValue(typeof(String), "packageNameAppGoogle");
            JalneVik.Config.ObjMem.msgLicencaVencida = (String)appSettingsSection.GetValue(typeof(String), "msgLicencaVencida");
            JalneVik.Config.ObjMem.msgDemo = (String)appSettingsSection.GetValue(typeof(String), "msgDemo");
            JalneVik.Config.ObjMem.bucketS3 = (String)appSettingsSection.GetValue(typeof(String), "bucketS3");
            JalneVik.Config.ObjMem.endBucketApi = (String)appSettingsSection.GetValue(typeof(String), "endBucketApi");
            JalneVik.Config.ObjMem.endVideoBucketApi = (String)appSettingsSection.GetValue(typeof(String), "endVideoBucketApi");
            JalneVik.Config.ObjMem.endImgApi = (String)appSettingsSection.GetValue(typeof(String), "endImgApi");
            JalneVik.Config.ObjMem.endBucketAplicativo = (String)appSettingsSection.GetValue(typeof(String), "endBucketAplicativo");
            JalneVik.Config.ObjMem.endCriarBancoApi = (String)appSettingsSection.GetValue(typeof(String), "endCriarBancoApi");
            JalneVik.Config.ObjMem.pathFFmpeg = (String)appSettingsSection.GetValue(typeof(String), "pathFFmpeg");
            JalneVik.Config.ObjMem.endBanco = (String)appSettingsSection.GetValue(typeof(String), "endBanco");
            JalneVik.Config.ObjMem.userBanco = (String)appSettingsSection.GetValue(typeof(String), "userBanco");
            JalneVik.Config.ObjMem.pwdBanco = (String)appSettingsSection.GetValue(typeof(String), "pwdBanco");
            JalneVik.Config.ObjMem.endCache = (String)appSettingsSection.GetValue(typeof(String), "endCache");
            JalneVik.Config.ObjMem.enderecoAlt = (String)appSettingsSection.GetValue(typeof(String), "enderecoAlt");
            // From here the current ObjMem value is passed as the default, so a missing key leaves
            // the field as it was rather than setting it to null.
            JalneVik.Config.ObjMem.endCep = (String)appSettingsSection.GetValue(typeof(String), "endCep", JalneVik.Config.ObjMem.endCep);
            JalneVik.Config.ObjMem.endWhatsApp = (String)appSettingsSection.GetValue(typeof(String), "endWhatsApp", JalneVik.Config.ObjMem.endWhatsApp);
            JalneVik.Config.ObjMem.pathWhatsApp = (String)appSettingsSection.GetValue(typeof(String), "pathWhatsApp", JalneVik.Config.ObjMem.pathWhatsApp);
            JalneVik.Config.ObjMem.endSmtp = (String)appSettingsSection.GetValue(typeof(String), "endSmtp", JalneVik.Config.ObjMem.endSmtp);
            JalneVik.Config.ObjMem.emailSmtp = (String)appSettingsSection.GetValue(typeof(String), "emailSmtp", JalneVik.Config.ObjMem.emailSmtp);
            JalneVik.Config.ObjMem.endApple = (String)appSettingsSection.GetValue(typeof(String), "endApple", JalneVik.Config.ObjMem.endApple);
            JalneVik.Config.ObjMem.endAppleSandbox = (String)appSettingsSection.GetValue(typeof(String), "endAppleSandbox", JalneVik.Config.ObjMem.endAppleSandbox);
            JalneVik.Config.ObjMem.endS3Download = (String)appSettingsSection.GetValue(typeof(String), "endS3Download", JalneVik.Config.ObjMem.endS3Download);
            JalneVik.Config.ObjMem.endPush = (String)appSettingsSection.GetValue(typeof(String), "endPush", JalneVik.Config.ObjMem.endPush);
            JalneVik.Config.ObjMem.endSMS = (String)appSettingsSection.GetValue(typeof(String), "endSMS", JalneVik.Config.ObjMem.endSMS);
            JalneVik.Config.ObjMem.pathTabelaIBPT = (String)appSettingsSection.GetValue(typeof(String), "pathTabelaIBPT", JalneVik.Config.ObjMem.pathTabelaIBPT);
            try
            {
                // These values share one try: a missing key gives null, and casting null to bool
                // or int throws, so every later assignment in the block is skipped silently. E.g.
                // without tempoDemo, usaCache and the rest keep whatever ObjMem already held,
                // which for usaCache decides whether CacheUtil caches at all.
                JalneVik.Config.ObjMem.tokenPath = (bool)appSettingsSection.GetValue(typeof(bool), "tokenPath");
                JalneVik.Config.ObjMem.tempoDemo = (int)appSettingsSection.GetValue(typeof(int), "tempoDemo");
                JalneVik.Config.ObjMem.avisoEspacoPercentual = (int)appSettingsSection.GetValue(typeof(int), "avisoEspacoPercentual");
                JalneVik.Config.ObjMem.comunicarNovosCad = (bool)appSettingsSection.GetValue(typeof(bool), "comunicarNovosCad");
                JalneVik.Config.ObjMem.comunicarFeedBack = (bool)appSettingsSection.GetValue(typeof(bool), "comunicarFeedBack");
                // espacoAtual is read as text and parsed with the process's current culture, so
                // its decimal separator must match that culture; a bad value skips the rest of the
                // block.
                JalneVik.Config.ObjMem.espacoAtual = decimal.Parse((String)appSettingsSection.GetValue(typeof(String), "espacoAtual"));
                JalneVik.Config.ObjMem.validarEspacoAtual = (bool)appSettingsSection.GetValue(typeof(bool), "validarEspacoAtual");
                JalneVik.Config.ObjMem.enviarSMS = (bool)appSettingsSection.GetValue(typeof(bool), "enviarSMS");
                JalneVik.Config.ObjMem.tamanhoMinhaturas = (int)appSettingsSection.GetValue(typeof(int), "tamanhoMinhaturas");
                JalneVik.Config.ObjMem.tempoCheckServer = (int)appSettingsSection.GetValue(typeof(int), "tempoCheckServer");
                JalneVik.Config.ObjMem.validarAppleGoogle = (bool)appSettingsSection.GetValue(typeof(bool), "validarAppleGoogle");
                JalneVik.Config.ObjMem.usarBucket = (bool)appSettingsSection.GetValue(typeof(bool), "usarBucket");
                JalneVik.Config.ObjMem.copiaLocal = (bool)appSettingsSection.GetValue(typeof(bool), "copiaLocal");
                JalneVik.Config.ObjMem.ambienteTeste = (bool)appSettingsSection.GetValue(typeof(bool), "ambienteTeste");
                JalneVik.Config.ObjMem.criarBaseRemota = (bool)appSettingsSection.GetValue(typeof(bool), "criarBaseRemota");
                JalneVik.Config.ObjMem.usarImgApi = (bool)appSettingsSection.GetValue(typeof(bool), "usarImgApi");
                JalneVik.Config.ObjMem.usaMySqlGer = (bool)appSettingsSection.GetValue(typeof(bool), "usaMySqlGer");
                JalneVik.Config.ObjMem.usaMySqlMH = (bool)appSettingsSection.GetValue(typeof(bool), "usaMySqlMH");
                // Turns caching in CacheUtil on or off; endCache above gives it the Redis address.
                JalneVik.Config.ObjMem.usaCache = (bool)appSettingsSection.GetValue(typeof(bool), "usaCache");
                JalneVik.Config.ObjMem.usaEnderecoAlt = (bool)appSettingsSection.GetValue(typeof(bool), "usaEnderecoAlt");                
                // Has a default, so a missing portaSmtp leaves the previous value instead of
                // throwing.
                JalneVik.Config.ObjMem.portaSmtp = (int)appSettingsSection.GetValue(typeof(int), "portaSmtp", JalneVik.Config.ObjMem.portaSmtp);
            }
            catch
            {
            }

        //configurando local Arquivos
        app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(Path.Combine(pathImg, "")),
                RequestPath = new PathString("/Img")
            });

          // Comes after the static files, so files served from pathImg under /Img (e.g.
          // pathImg/a.jpg at /Img/a.jpg) get no CORS headers; MVC answers, added after, do.
          app.UseCors("MyPolicy");

          // Rewrites the request's remote IP and scheme from X-Forwarded-For and
          // X-Forwarded-Proto, by default only when the request comes from a loopback proxy;
          // static files, placed earlier, see the values unchanged.
          app.UseForwardedHeaders(new ForwardedHeadersOptions{
            ForwardedHeaders = ForwardedHeaders.XForwardedFor | ForwardedHeaders.XForwardedProto
          });

          // Routes to the controllers by their Route attributes, e.g. POST api/Cep/GetCep; it
          // requires EnableEndpointRouting set to false as done in ConfigureServices.
          app.UseMvc();
        }
    }
}
