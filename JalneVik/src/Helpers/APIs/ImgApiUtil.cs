/*
 * Posts an image with its target width, height and quality as JSON to the resize service at
 * ObjMem.endImgApi and returns the resized bytes from the reply.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using DraleRio.MyModels.AmazonS3;
using JalneVik.Config;

namespace JalneVik.Helpers.APIs {
    public class ImgApiUtil {
        public static byte[] ResizeImg(string nomeArq, byte[] arq, int largura, int altura, int qualidade) {
            try {
                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri(ObjMem.endImgApi);
                var content = new StringContent(JsonConvert.SerializeObject(new ImgDado() {
                    nomeArquivo = nomeArq,
                    arquivo = arq,
                    largura = largura,
                    altura = altura,
                    qualidade = qualidade
                }), Encoding.UTF8, "application/json");
                // Blocks on the asynchronous call; ResizeImg is resolved against the base address,
                // so if that address has no trailing slash its last path segment is replaced.
                HttpResponseMessage response = client.PostAsync("ResizeImg", content).Result;
                if (response.IsSuccessStatusCode) {
                    var ret = JsonConvert.DeserializeObject<ImgDado>(response.Content.ReadAsStringAsync().Result);
                    return ret.arquivo;
                } else {
                    // Throws for any non-success status, and the catch rethrows it, so callers get
                    // the exception rather than null.
                    response.EnsureSuccessStatusCode();
                }
            } catch (Exception) {
                throw;
            }
            return null;
        }
    }
}
