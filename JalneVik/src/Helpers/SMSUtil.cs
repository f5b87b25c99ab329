using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using BrameTia.NordeVik;
using DraleRio.SMSModel;
using JalneVik.Config;

namespace JalneVik.Helpers
{
    /// <summary>
    /// SMS through the gateway at endSMS, whenever a caller sends one (the callers check their own
    /// switches). The request is an SMSDado and
    /// the gateway answers the message id (Dados). Every send is recorded with Util.RegistrarSMS in
    /// the caller's context, titulo as its description; a failed send is recorded, never thrown.
    /// </summary>
    public class SMSUtil
    {
        public static void EnviarSMS(string titulo, string tel, string msg, DadosEntities ObjectContext)
        {
            try
            {
                var sms = new SMSDado
                {
                    numero_destino = tel,
                    mensagem = msg,
                    resposta_usuario = false,
                    multi_sms = msg != null && msg.Length > 160
                };

                string erro = null;
                string id = "";
                try
                {
                    using (var client = new HttpClient())
                    {
                        HttpContent c = new StringContent(JsonConvert.SerializeObject(sms), Encoding.UTF8, "application/json");
                        var result = client.PostAsync(ObjMem.endSMS, c).Result;
                        var readTask = result.Content.ReadAsStringAsync().Result;
                        if (result.IsSuccessStatusCode)
                        {
                            var dados = JsonConvert.DeserializeObject<Dados>(readTask);
                            if (dados != null && dados.id > 0)
                            {
                                id = dados.id.ToString();
                            }
                        }
                        else
                        {
                            erro = (int)result.StatusCode + " " + readTask;
                        }
                    }
                }
                catch (Exception ex)
                {
                    erro = ex.GetBaseException().Message;
                }

                Util.RegistrarSMS(titulo, tel, msg, erro, id, erro == null, ObjectContext);
            }
            catch (Exception)
            {

            }
        }
    }
}
