/*
 * Runs the program's own Startup in memory for the xUnit tests. Each App takes a random Id,
 * creates the MariaDB bases Id_ger and Id_movh from the db/ scripts, copies SiServCore/img into a
 * temp folder, and points the Config settings at all three before the TestServer is built. Tests
 * call routes through Post and Get, which send the token in the tokenInfo header and fail on any
 * non-success status, and check stored rows through Sql, which pipes SQL into the mariadb client.
 * Esperar polls for work the program does in the background. Dispose drops every tenant base
 * listed in Profissionais, then the fixture's own two bases. Test classes run one after another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiServCore.Tests
{
    /// <summary>
    /// The program's own Startup on a test server, with its settings pointed at bases of its own
    /// (created from db/*.sql) and a pathImg folder of its own.
    /// </summary>
    public class App : IDisposable
    {
        /// <summary>
        /// Every path to db/, img/ and data/ is built from this folder: the nearest one above the
        /// test binaries that holds SiServCore.sln.
        /// </summary>
        public static readonly string Root = FindRoot();
        /// <summary>
        /// Ends at "Database=" so that callers append a base name and a semicolon, as in Conn + Id
        /// + "_ger;".
        /// </summary>
        public const string Conn = "Server=localhost;user id=super;password=DB_PASSWORD_PLACEHOLDER;Database=";
        /// <summary>
        /// "t" and the first 10 hex digits of a GUID, such as "t3f9a0c1b2d". It prefixes base
        /// names, the temp folder, emails and names, so fixtures alive at the same time, or rows
        /// left by earlier runs, never match each other's data.
        /// </summary>
        public readonly string Id = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
        public readonly string PathImg;
        public readonly TestServer Server;
        public readonly HttpClient Client;

        /// <summary>
        /// Runs once, before the first App builds a server, so the variables are already set when
        /// Startup starts.
        /// </summary>
        static App()
        {
            // Any key: the S3 stand-in takes every credential, and the SDK wants one.
            Environment.SetEnvironmentVariable("AWS_ACCESS_KEY_ID", "local");
            Environment.SetEnvironmentVariable("AWS_SECRET_ACCESS_KEY", "local");
        }

        /// <summary>
        /// The plain fixture takes no settings beyond the defaults built in the constructor.
        /// </summary>
        public App() : this(null) { }

        /// <summary>
        /// The folder and both bases must exist before new TestServer, because building the server
        /// runs Startup against these settings.
        /// </summary>
        protected App(Dictionary<string, string> settings)
        {
            // Ends with "/" because the program and the tests join file names to it by plain
            // concatenation, as in PathImg + token + "/os/".
            PathImg = Path.Combine(Path.GetTempPath(), Id) + "/";
            Directory.CreateDirectory(PathImg);
            // The signup copies logo.png and logoPerfil.png from here into the professional's
            // folder, and the tests compare the two copies byte for byte.
            foreach (var f in Directory.GetFiles(Path.Combine(Root, "SiServCore", "img")))
                File.Copy(f, PathImg + Path.GetFileName(f));
            // NewBase returns without creating anything when the script is missing.
            NewBase(Id + "_ger", "ger.sql");
            NewBase(Id + "_movh", "movh.sql");
            // These keys win over the program's own appsettings, because this in-memory source is
            // added after the default builder's sources.
            var config = new Dictionary<string, string>
            {
                ["Config:pathImg"] = PathImg,
                ["Config:baseToken"] = Conn + Id + "_ger;",
                ["Config:stringConexaoPadrao"] = Conn + Id + "_movh;",
                ["Config:pathScriptBase"] = Path.Combine(Root, "db", "movh.sql"),
                ["Config:pathWhatsApp"] = Path.Combine(Root, "SiServCore", "data", "whatsapp.txt"),
                ["Config:pathTabelaIBPT"] = Path.Combine(Root, "SiServCore", "data", "tabelaIBPT.csv"),
            };
            // A subclass's settings replace defaults key by key; AppComSms uses this to switch
            // enviarSMS on.
            foreach (var kv in settings ?? new Dictionary<string, string>()) config[kv.Key] = kv.Value;
            // The content root is the program's folder, so its own settings and files are found
            // there.
            var builder = WebHost.CreateDefaultBuilder()
                .UseContentRoot(Path.Combine(Root, "SiServCore"))
                .ConfigureAppConfiguration((c, cfg) => cfg.AddInMemoryCollection(config))
                .UseStartup<Startup>();
            Server = new TestServer(builder);
            // This client sends requests in memory, and relative URLs such as "api/Cep/GetCep"
            // resolve against its base address.
            Client = Server.CreateClient();
        }

        /// <summary>
        /// Signs a professional up through the program's own route (which creates its tenant base)
        /// and answers its token.
        /// </summary>
        public string NovoProfissional(string email = null)
        {
            var res = Post("api/mob/LoginMob/CadProfissional", new
            {
                nome = "Prof " + Id, ddd = "79", telefone = "999990000", senhaAcesso = "senha1",
                codMun = "2800308", email = email ?? Id + "@prof.com"
            });
            // Route errors come back as text in erros, which is null on success; that text is the
            // failure message.
            Assert.True(res["erros"].Type == JTokenType.Null, (string)res["erros"]);
            // The token that Post and Get later send as the tokenInfo header.
            return (string)res["objeto"]["tokenInfo"];
        }

        /// <summary>What a stand-in of stubs/services recorded: whatsapp, push, sms or mail.</summary>
        public static JArray Recebidos(string tipo)
        {
            using var http = new HttpClient();
            // Answers everything recorded so far for that kind, as a JSON array; callers search it
            // for their own entry.
            return JArray.Parse(http.GetStringAsync("http://127.0.0.1:5099/test/" + tipo).Result);
        }

        /// <summary>Reads until the answer is there (what the program sends in the background).</summary>
        public static T Esperar<T>(Func<T> ler) where T : class
        {
            // Up to 150 reads, 100 ms apart (about 15 s). The sleep sits in the loop's step, so it
            // only follows a read that answered null. The first non-null value is returned.
            for (int i = 0; i < 150; i++, System.Threading.Thread.Sleep(100))
                if (ler() is T v) return v;
            // Nothing arrived in time, so the test fails.
            throw new TimeoutException();
        }

        /// <summary>Creates a base from one of the scripts in db/, when the script exists.</summary>
        public static void NewBase(string name, string script)
        {
            var path = Path.Combine(Root, "db", script);
            if (!File.Exists(path)) return;
            // The name is quoted with backticks so that it is taken as written.
            Sql(null, "CREATE DATABASE `" + name + "`");
            // The whole script goes in one run, through standard input.
            Sql(name, File.ReadAllText(path));
        }

        /// <summary>Runs SQL in a base through the mariadb client and answers its tab-separated rows.</summary>
        public static string Sql(string db, string sql)
        {
            // -N drops column headers and -B gives tab-separated rows, each ending in a newline,
            // so a single value reads as "5\n" and callers Trim it. With db null the client opens
            // no base, as CREATE DATABASE, DROP and information_schema queries need.
            var psi = new ProcessStartInfo("mariadb", "-usuper -pDB_PASSWORD_PLACEHOLDER -h127.0.0.1 -N -B" + (db == null ? "" : " " + db))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using var p = Process.Start(psi);
            p.StandardInput.Write(sql);
            // Closing input marks its end, and then the client runs what it got and exits.
            p.StandardInput.Close();
            var output = p.StandardOutput.ReadToEnd();
            var err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            // A non-zero exit becomes an exception carrying the client's error text, so a failing
            // statement fails the test.
            if (p.ExitCode != 0) throw new Exception(err);
            return output;
        }

        public JToken Post(string url, object body, string token = null)
        {
            var req = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            };
            // The program finds the professional, and with it the tenant base, from this header.
            if (token != null) req.Headers.Add("tokenInfo", token);
            return Send(req);
        }

        public JToken Get(string url, string token = null)
        {
            var req = new HttpRequestMessage(HttpMethod.Get, url);
            if (token != null) req.Headers.Add("tokenInfo", token);
            return Send(req);
        }

        JToken Send(HttpRequestMessage req)
        {
            var text = Text(req);
            // An empty body answers null instead of a parse error.
            return text.Length == 0 ? null : JToken.Parse(text);
        }

        public string Text(HttpRequestMessage req)
        {
            // Blocks on the async call. Validation errors still come with a success status and are
            // read from erros; only other statuses fail here, with the code and body in the
            // message.
            var res = Client.SendAsync(req).Result;
            var text = res.Content.ReadAsStringAsync().Result;
            Assert.True(res.IsSuccessStatusCode, (int)res.StatusCode + " " + text);
            return text;
        }

        public void Dispose()
        {
            // The server stops first, so nothing in it is still using the bases when they are
            // dropped.
            Client.Dispose();
            Server.Dispose();
            // Each signup stores its tenant base's connection string in Id_ger's Profissionais.
            // The output ends with a newline, so the last element is empty.
            var bases = Sql(Id + "_ger", "SELECT stringConexaoBanco FROM Profissionais").Split('\n');
            foreach (var conn in bases)
            {
                // An empty line, or a string without Database=, gives an empty group and is
                // skipped.
                var db = System.Text.RegularExpressions.Regex.Match(conn, "Database=([^;]+)").Groups[1].Value;
                if (db.Length > 0) Sql(null, "DROP DATABASE IF EXISTS `" + db + "`");
            }
            // The fixture's own bases go last, because the list above is read from Id_ger.
            foreach (var b in new[] { "_ger", "_movh" }) Sql(null, "DROP DATABASE IF EXISTS `" + Id + b + "`");
        }

        static string FindRoot()
        {
            // Walks up parent folders until one holds SiServCore.sln.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "SiServCore.sln"))) dir = dir.Parent;
            return dir.FullName;
        }
    }
}
