/*
 * Checks in-app subscription purchases with the Apple and Google stores and reports the latest
 * expiry found. Each method calls the store synchronously, reads the receipt list from the JSON
 * reply and keeps the greatest expires_date. A nonzero store status is returned as resposta, and a
 * failed call or any exception becomes resposta -1 with a message. On success only dataMaxima is
 * set.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using DraleRio.MyModels;
using DraleRio.MyModels.Apple;
using JalneVik.Config;

namespace JalneVik.Helpers {
    public class ValidarAppleGoogleUtil {
        public static RespostaValidacaoAppleGoogleDado ValidarApple(string rec, bool sandBox) {
            string password = ObjMem.passwordAppApple;
            // Starting floor: an expiry replaces it only if it is later, and the floor is returned
            // unchanged when the reply has no usable dates.
            DateTime dataMax = new DateTime(1984, 12, 23);

            var client = new HttpClient();
            if (sandBox) {
                client.BaseAddress = new Uri(ObjMem.endAppleSandbox);
            } else {
                client.BaseAddress = new Uri(ObjMem.endApple);
            }
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // An anonymous type cannot have a hyphen in a property name, so the field is
            // serialized as receiptzdata and then renamed in the JSON text to receipt-data.
            var content = new StringContent(JsonConvert.SerializeObject(new { receiptzdata = rec, password = password }).Replace("receiptzdata", "receipt-data"), Encoding.UTF8, "application/json");
            try {
                HttpResponseMessage response = client.PostAsync("verifyReceipt", content).Result;
                if (response.IsSuccessStatusCode) {
                    AppleDado ret = JsonConvert.DeserializeObject<AppleDado>(response.Content.ReadAsStringAsync().Result);

                    // A nonzero status ends the check, returning that code and no date.
                    if (ret.status != 0) {
                        return new RespostaValidacaoAppleGoogleDado() { resposta = ret.status };
                    }

                    if (ret != null && ret.latest_receipt_info != null) {
                        foreach (LatestReceiptInfo info in ret.latest_receipt_info) {
                            if (!String.IsNullOrEmpty(info.expires_date)) {
                                //2018-09-26 14:14:57 Etc/GMT
                                DateTime dataMaxAtual = DateTime.MinValue;
                                // The suffix is removed so that TryParse accepts the text; the
                                // value is then moved three hours earlier before the comparison.
                                DateTime.TryParse(info.expires_date.Replace(" Etc/GMT", ""), out dataMaxAtual);
                                dataMaxAtual = dataMaxAtual.AddHours(-3);
                                if (dataMaxAtual > dataMax) {
                                    dataMax = dataMaxAtual;
                                }
                            }
                        }
                    }
                } else {
                    // Throws for the failed status, so the catch below turns it into resposta -1
                    // carrying the exception message.
                    response.EnsureSuccessStatusCode();
                    return new RespostaValidacaoAppleGoogleDado() { resposta = -1, erro = "erro ao chamar serviço" };
                }
            } catch (Exception ex) {
                return new RespostaValidacaoAppleGoogleDado() { resposta = -1, erro = ex.Message };
            }
            return new RespostaValidacaoAppleGoogleDado() { dataMaxima = dataMax };
        }

        /// <summary>
        /// Puts the whole subscription URL, with package name, subscription id and token, into the
        /// base address and issues a GET with an empty relative path. The reply is read with the
        /// same AppleDado shape. Expiries are compared as parsed, without the hour shift, starting
        /// from DateTime.MinValue.
        /// </summary>
        public static RespostaValidacaoAppleGoogleDado ValidarGoogle(string subscriptionId, string token) {
            string packageName = ObjMem.packageNameAppGoogle;
            DateTime dataMax = DateTime.MinValue;

            var client = new HttpClient();
            client.BaseAddress = new Uri("https://www.googleapis.com/androidpublisher/v3/applications/" + packageName + "/purchases/subscriptions/" + subscriptionId + "/tokens/" + token);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            try {
                HttpResponseMessage response = client.GetAsync("").Result;
                if (response.IsSuccessStatusCode) {
                    AppleDado ret = JsonConvert.DeserializeObject<AppleDado>(response.Content.ReadAsStringAsync().Result);

                    if (ret.status != 0) {
                        return new RespostaValidacaoAppleGoogleDado() { resposta = ret.status };
                    }

                    if (ret != null && ret.latest_receipt_info != null) {
                        foreach (LatestReceiptInfo info in ret.latest_receipt_info) {
                            if (!String.IsNullOrEmpty(info.expires_date)) {
                                DateTime dataMaxAtual = DateTime.MinValue;
                                DateTime.TryParse(info.expires_date, out dataMaxAtual);
                                if (dataMaxAtual > dataMax) {
                                    dataMax = dataMaxAtual;
                                }
                            }
                        }
                    }
                } else {
                    response.EnsureSuccessStatusCode();
                    return new RespostaValidacaoAppleGoogleDado() { resposta = -1, erro = "erro ao chamar serviço" };
                }
            } catch (Exception ex) {
                return new RespostaValidacaoAppleGoogleDado() { resposta = -1, erro = ex.Message };
            }
            return new RespostaValidacaoAppleGoogleDado() { dataMaxima = dataMax };
        }
    }
}
