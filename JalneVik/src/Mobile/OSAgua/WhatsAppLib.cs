/*
 * Sends WhatsApp notices about a service order by posting a JSON body with a number and a message
 * to an HTTP service. The two static helpers build an entry or exit text from the person's name,
 * the order's manual identification and a timestamp. They read the destination number from the
 * file named in the configuration, take the service address from the configuration and call Send.
 * Any failure in them is swallowed, and Send's result is dropped. Send waits for the response and
 * reports errors as text, while SendThread starts the request without waiting.
 */
using Newtonsoft.Json;
using BrameTia.AguaModels;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace JalneVik.Mobile.OSAgua
{
    public class WhatsAppLib
    {
        /// <summary>
        /// Destination number, message text and service base address, set only by the constructor
        /// and used on each send.
        /// </summary>
        private string numero;
        private string endereco;
        private string mensagem;


        /// <summary>
        /// Entry notice, stamped with the order's opening date. Errors while building the text,
        /// such as the cast of DataAbertura, fall to the outer catch, and errors reading the file
        /// or sending fall to the inner one.
        /// </summary>
        public static void EnviaWhatsAbreOS(OrdemServico os, Pessoa pDestinatario)
        {
            try
            {
                string x = "Registro de Entrada";
                x += "\n\n" + "Pessoa: " + pDestinatario.Nome +
                    "\nIdentificação: " + os.IdentManual +
                    "\nData: " + ((DateTime)os.DataAbertura).ToString("dd/MM/yyyy HH:mm");
                try
                {
                    WhatsAppLib whats = new WhatsAppLib(System.IO.File.ReadAllText(JalneVik.Config.ObjMem.pathWhatsApp), x, JalneVik.Config.ObjMem.endWhatsApp);
                    whats.Send();
                }
                catch (Exception e) {
                    
                }
            }
            catch {
                
            }
        }

        /// <summary>
        /// Exit notice, whose timestamp is the current local time rather than a date taken from the
        /// order.
        /// </summary>
        public static void EnviaWhatsLiberaOS(OrdemServico os, Pessoa pDestinatario)
        {
            try
            {
                string x = "Registro e Saída";
                x += "\n\n" + "Pessoa: " + pDestinatario.Nome +
                    "\nIdentificação: " + os.IdentManual +
                    "\nData: " + ((DateTime)DateTime.Now).ToString("dd/MM/yyyy HH:mm");

                try
                {

                    WhatsAppLib whats = new WhatsAppLib(System.IO.File.ReadAllText(JalneVik.Config.ObjMem.pathWhatsApp), x, JalneVik.Config.ObjMem.endWhatsApp);
                    whats.Send();
                }
                catch (Exception e) {
                    
                }
            }
            catch {
                
            }
        }

        /// <summary>
        /// The parameter order is number, message, address, and the static helpers pass the file
        /// contents as the number exactly as read.
        /// </summary>
        public WhatsAppLib(string numero, string mensagem, string endereco)
        {
            this.numero = numero;
            this.mensagem = mensagem;
            this.endereco = endereco;
        }

        /// <summary>
        /// Returns an empty string when the request succeeds, otherwise a message describing the
        /// failure. Blocks until the response arrives.
        /// </summary>
        public string Send() {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(endereco);
                client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
            // The body is an object with the fields numero and mensagem, posted to api/mensagem/
            // resolved against endereco as the base address.
            string jsonCriado = JsonConvert.SerializeObject(new { numero = numero, mensagem = mensagem });

            HttpContent c = new StringContent(jsonCriado, Encoding.UTF8, "application/json");

            try
            {
                var responseTask = client.PostAsync("api/mensagem/", c);
                // Blocks the calling thread until the POST completes. A non-success status becomes
                // a message with its code and reason phrase, for example 500 Internal Server
                // Error.
                var response = responseTask.GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                    return "Dificuldade ao Enviar WhatsApp\n\nERRO: " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) {
                return "Dificuldade ao Enviar WhatsApp\n\nERRO: " + e.Message;
            }            

            return "";
        }

        /// <summary>
        /// Starts the POST and returns at once. The response and any later failure of the task are
        /// never observed, and the catch only sees exceptions thrown while starting the request.
        /// </summary>
        public void SendThread() {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(endereco);
            client.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));
            string jsonCriado = JsonConvert.SerializeObject(new { numero = numero, mensagem = mensagem });

            HttpContent c = new StringContent(jsonCriado, Encoding.UTF8, "application/json");

            try
            {
                var responseTask = client.PostAsync("api/mensagem/", c);
            } catch (Exception e)
            {
                
            }
        }


    }
}
