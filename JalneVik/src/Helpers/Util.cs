/*
 * Static helpers shared across the application, most of which read the settings in ObjMem, so
 * those must be assigned before the first call. They adapt connection strings and format byte
 * counts. They build image locations, as key prefixes when a bucket is used and otherwise as local
 * folders created on demand. They also create service orders, log sent e-mails and SMS, generate
 * identifiers, file names, random codes and EAN-13 style numbers, split semicolon lists and handle
 * XML serialization. The database helpers work on the context the caller passes: the logging ones
 * call SaveChanges themselves, while CriarOSMH only adds the order and leaves saving to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BrameTia.GerModels;
using BrameTia.NordeVik;
using JalneVik.Config;
using BravaRen;

namespace JalneVik.Helpers {
    public static class Util {

        /// <summary>
        /// Swaps fixed placeholder text for the configured server, user and password; Replace is
        /// exact and case-sensitive and changes every occurrence. Example: with endBanco set to
        /// db1, "server=localhost;user id=super" becomes "server=db1;user id=super", and the user
        /// part changes only if userBanco is set.
        /// </summary>
        public static String GetStrConexaoOk(String strBanco) {
            if (!String.IsNullOrEmpty(ObjMem.endBanco)) {
                strBanco = strBanco.Replace("localhost", ObjMem.endBanco);
            }
            if (!String.IsNullOrEmpty(ObjMem.userBanco)) {
                strBanco = strBanco.Replace("user id=super", "user id=" + ObjMem.userBanco);
            }
            if (!String.IsNullOrEmpty(ObjMem.pwdBanco)) {
                strBanco = strBanco.Replace("password=DB_PASSWORD", "password=" + ObjMem.pwdBanco);
            }
			return strBanco;
        }

        /// <summary>
        /// Uses binary steps of 1024, shows bytes without decimals and larger units with three,
        /// formatted by the current culture. Example: 1536 is 1.5 KB, written "1.500 KB" in an
        /// English culture; -1536 gives "-1.500 KB", because the sign is removed before the unit is
        /// chosen and put back afterwards.
        /// </summary>
        public static String GetEspaco(Int64 tamanho) {
            bool tamNegativo = false;
            if (tamanho < 0) {
                tamNegativo = true;
                tamanho = tamanho * (-1);
            }

            String  espaco = "";
            if (tamanho < 1024) {
                espaco = tamanho.ToString("n0") + " Bytes";
            } else if (tamanho < 1048576) {
                espaco = (tamanho / 1024.000).ToString("n3") + " KB";
            } else if (tamanho < 1073741824) {
                espaco = (tamanho / 1048576.000).ToString("n3") + " MB";
            } else {
                espaco = (tamanho / 1073741824.000).ToString("n3") + " GB";
            }
            if(tamNegativo) {
                espaco = "-" + espaco;
            }
            return espaco;
        }

        /// <summary>
        /// With a bucket, returns only the key prefix; otherwise returns the Produtos folder under
        /// pathImg, creating it first if it is absent.
        /// </summary>
        public static string GetPathImgProdutos(string token, bool bucket) {
            if (bucket) {
                return "Produtos/";
            }

            string path = ObjMem.pathImg;
            path += "/Produtos/";
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Same scheme as GetPathImgProdutos, using the Anunciantes folder.
        /// </summary>
        public static string GetPathImgAnunciantes(string token, bool bucket) {
            if (bucket) {
                return "Anunciantes/";
            }

            string path = ObjMem.pathImg;
            path += "/Anunciantes/";
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Example: pathImg C:/img, tokenPath true and token abc give C:/img/abc/ locally, created
        /// if missing, or abc/ for a bucket. With tokenPath false or no token, the bucket prefix is
        /// empty and the local result is pathImg itself, which is not created here and gets no
        /// trailing separator.
        /// </summary>
        public static string GetPathImg(string token, bool bucket = false) {
            if (bucket) {
                if (ObjMem.tokenPath && !String.IsNullOrEmpty(token)) {
                    return token + "/";
                } else {
                    return "";
                }
            }

            string path = ObjMem.pathImg;
            if (ObjMem.tokenPath && !String.IsNullOrEmpty(token)) {
                path = path + "/" + token + "/";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
            }

            return path;
        }

        /// <summary>
        /// An empty prefix means the bucket root.
        /// </summary>
        public static string GetPathImgsPadrao(bool bucket = false) {
            if (bucket) {
                return "";
            }
            return ObjMem.pathImg;
        }

        

        /// <summary>
        /// Builds an open service order with fixed counters and all eight status flags true, then
        /// adds it to the given context without saving; the caller must call SaveChanges for it to
        /// persist.
        /// </summary>
        public static OrdemServico CriarOSMH(int idPessoa, DadosEntities ObjectContext) {
            OrdemServico os = new OrdemServico() {
                DataAbertura = DateTime.Now,
                IdStatusOrdemServico = 1,
                IdDestinatario = idPessoa,
                Idu = GetIDU(),
                Reunioes = 8,
                Visitas = 1,
                Status1 = true,
                Status2 = true,
                Status3 = true,
                Status4 = true,
                Status5 = true,
                Status6 = true,
                Status7 = true,
                Status8 = true
            };

            if(!String.IsNullOrEmpty(ObjMem.baseToken)) {
                os.DataValidadeContrato = DateTime.Now.AddDays(90);
            }
            
            // Status 1 is only a fallback: the first status marked as a contract stage with
            // PosicaoData 1 replaces it when the table has one.
            StatusOrdemServico obj = ObjectContext.StatusOrdemServico.FirstOrDefault(it => it.EtapaContrato && it.PosicaoData == 1);
            if (obj != null) {
                os.IdStatusOrdemServico = obj.IdStatusOrdemServico;
            }
            ObjectContext.OrdemServico.Add(os);

            return os;
        }

        public static byte[] ImageToByte(Bitmap img) {
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        /// <summary>
        /// Ok and Erro are set only when an error text is passed; otherwise they keep the entity's
        /// defaults. SaveChanges here also commits any other pending changes in the caller's
        /// context.
        /// </summary>
        public static void RegistrarSMS(string desc, string numero, string msg, string erro, string id, bool ok, DadosEntities ObjectContext) {
            EmaisEnviados obj = new EmaisEnviados() {
                Para = numero,
                Assunto = "SMS " + id,
                Mensagem = msg,
                Descricao = desc,
                DataEnvio = DateTime.Now,
            };

            if (!String.IsNullOrEmpty(erro)) {
                obj.Ok = ok;
                obj.Erro = erro;
            } 
            ObjectContext.EmaisEnviados.Add(obj);
            ObjectContext.SaveChanges();
        }

        /// <summary>
        /// Records the e-mail with Ok set to true and saves the caller's context at once, including
        /// its other pending changes.
        /// </summary>
        public static void RegistrarEnvioEmail(string desc, string assunto, string msg, string de, string para, DadosEntities ObjectContext) {
            EmaisEnviados obj = new EmaisEnviados() {
                Para = para,
                De = de,
                Assunto = assunto,
                Mensagem = msg,
                Descricao = desc,
                DataEnvio = DateTime.Now,
                Ok = true
            };
            ObjectContext.EmaisEnviados.Add(obj);
            ObjectContext.SaveChanges();
        }

        /// <summary>
        /// Writes to a separate context obtained from ContextoUtil, with desc stored as Tipo; any
        /// exception is swallowed, so a logging failure does not reach the caller.
        /// </summary>
        public static void RegistrarEnvioEmailGer(string desc, string assunto, string msg, string de, string para) {
            try {
                GerContext ObjectContextGer = ContextoUtil.GetGerContext();

                EmailsEnviados obj = new EmailsEnviados() {
                    Para = para,
                    De = de,
                    Assunto = assunto,
                    Mensagem = msg,
                    Tipo = desc,
                    DataEnvio = DateTime.Now,
                };
                ObjectContextGer.EmailsEnviados.Add(obj);
                ObjectContextGer.SaveChanges();
            } catch (Exception) {

            }
        }

        public static string GetNomeApp(DadosEntities ObjectContext) {
            return ObjMem.nomeApp;
        }

        public static string GetEndBaixarApp(DadosEntities ObjectContext) {
            return ObjMem.endBaixarApp;
        }

        public static string GetEndSite(DadosEntities ObjectContext) {
            return ObjMem.endSite;
        }
        
        /// <summary>
        /// Sixteen digits from the clock in this order: year, month, day, four fractional-second
        /// digits, seconds, minutes and hour. Two calls within the same ten-thousandth of a second
        /// return the same value.
        /// </summary>
        public static String GetIDU() {
            return DateTime.Now.ToString("yyMMddffffssmmHH");
        }

        /// <summary>
        /// Result is iduOS, an underscore, the timestamp joined by underscores, and then a number
        /// from 0 to 9998 appended without padding, so the length varies. For iduOS 77 and the
        /// number 42, it has the form 77_dd_MM_yy_HH_mm_ss42.
        /// </summary>
        public static String GetNomeArq(String iduOS) {
            String nomeArq = DateTime.Now.ToString("dd_MM_yy_HH_mm_ss");
            Random r = new Random();
            int numAleatorio = r.Next(0, 9999);
            nomeArq = nomeArq + numAleatorio.ToString();

            return iduOS + "_" + nomeArq;
        }

        /// <summary>
        /// Each of the length characters is drawn independently from the ten digits; a length of 0
        /// returns an empty string.
        /// </summary>
        public static string RandomNumero(int length) {
            Random random = new Random();
            return new string(Enumerable.Repeat("0123456789", length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }

        /// <summary>
        /// Same scheme as RandomNumero, drawing from uppercase letters and digits.
        /// </summary>
        public static string RandomString(int length) {
            Random random = new Random();
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }

        /// <summary>
        /// Extension method: splits on semicolons and keeps, in order, only the parts that parse as
        /// Int32. Example: "1;x;3" gives [1, 3]; null or empty gives an empty list.
        /// </summary>
        public static List<Int32> ExtraiValoresInt(this String valores) {
            List<Int32> retorno = new List<Int32>();
            if (!String.IsNullOrEmpty(valores)) {
                foreach (String val in valores.Split(';')) {
                    int numero = -1;
                    if (Int32.TryParse(val, out numero)) {
                        retorno.Add(numero);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Keeps every part, empty ones included: "a;;b" gives ["a", "", "b"]; null or empty gives
        /// an empty list.
        /// </summary>
        public static List<String> ExtraiValoresString(this String valores) {
            List<String> retorno = new List<String>();
            if (!String.IsNullOrEmpty(valores)) {
                foreach (String val in valores.Split(';')) {
                    retorno.Add(val);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Keeps characters that parse on their own as an integer and drops the rest through the
        /// swallowed exception. Example: "(11) 9-88" gives "11988"; null returns null.
        /// </summary>
        public static String ExtraiNumeros(String valor) {
            String ret = "";
            if (valor == null) {
                return null;
            }

            foreach (char c in valor) {
                try {
                    var num = int.Parse(c.ToString());
                    ret += num.ToString();
                } catch { }
            }
            return ret;
        }

        /// <summary>
        /// char.IsLetter also accepts accented and other Unicode letters, so "Ab1ç" gives "Abç".
        /// </summary>
        public static String ExtraiLetras(String valor) {
            String ret = "";
            if (valor == null) {
                return null;
            }

            foreach (char c in valor) {
                if (char.IsLetter(c)) {
                    ret += c.ToString();
                }
            }
            return ret;
        }


        /// <summary>
        /// Declares only the NF-e namespace, as the default one, so the output carries that xmlns
        /// without the serializer's usual xsi and xsd declarations; because a StringWriter is used,
        /// the XML declaration states utf-16.
        /// </summary>
        public static String SerializarNFe(Object algumObjeto) {
            StringWriter strwriter = new StringWriter();
            XmlSerializer serializer = new XmlSerializer(algumObjeto.GetType());
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "http://www.portalfiscal.inf.br/nfe");

            serializer.Serialize(strwriter, algumObjeto, ns);
            return strwriter.ToString();
        }

        public static object DeserializarNFe(string xml, Type type) {
            StringReader strreader = new StringReader(xml);
            XmlSerializer serializer = new XmlSerializer(type);
            return serializer.Deserialize(strreader);
        }

        /// <summary>
        /// Serializes with the serializer's default namespace declarations, unlike SerializarNFe.
        /// </summary>
        public static String Serializar(Object algumObjeto) {
            StringWriter strwriter = new StringWriter();
            XmlSerializer serializer = new XmlSerializer(algumObjeto.GetType());
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();

            serializer.Serialize(strwriter, algumObjeto);
            return strwriter.ToString();
        }

        /// <summary>
        /// type must match the XML root element; otherwise Deserialize throws
        /// InvalidOperationException.
        /// </summary>
        public static object Deserializar(string xml, Type type) {
            StringReader strreader = new StringReader(xml);
            XmlSerializer serializer = new XmlSerializer(type);
            return serializer.Deserialize(strreader);
        }

        /// <summary>
        /// Trims, lowercases and title-cases the text using the current culture, then strips &gt;,
        /// &lt;, &amp; and both kinds of quote. Example: "  RUA das FLORES " gives "Rua Das
        /// Flores". Null is returned unchanged.
        /// </summary>
        public static string ConverteStringCultural(String valor) {
            if (valor != null) {
                valor = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(valor.Trim().ToLower());
                valor = valor.Replace(">", "").Replace("<", "").Replace("&", "").Replace("\"", "").Replace("'", "");
            }
            return valor;
        }

        /// <summary>
        /// Builds 12 digits, the prefix 123 plus nine random ones, and appends a check digit
        /// computed with weights alternating 1 and 3. Example: for 123100000000 the sum is 1+6+3+3
        /// = 13, so the check digit is 10 - 3 = 7, giving 1231000000007.
        /// </summary>
        public static String GerarEAN13() {
            String ean13 = "";
            do {
                Random r = new Random();

                int valor1etapa1 = 123;
                int valor2etapa1 = r.Next(100000000, 999999999);
                string etapa1 = valor1etapa1.ToString() + valor2etapa1.ToString();

                int digitoverificador = 0;
                int chave = 0;

                string alfa = etapa1;
                int tmp = 0;
                for (int i = 0; i <= alfa.Length - 1; i++) {
                    tmp = tmp + int.Parse(alfa[i].ToString()) * int.Parse("131313131313"[i].ToString());
                }
                // When the weighted sum is a multiple of 10 this yields 10, which makes the code
                // 14 characters long, so the loop discards it and draws again.
                chave = 10 - tmp % 10;
                digitoverificador = chave;
                ean13 = etapa1 + digitoverificador.ToString();
            } while (ean13.Length != 13);

            return ean13;
        }

        /// <summary>
        /// Same construction as GerarEAN13, with the prefix 111.
        /// </summary>
        public static String GerarSerialEAN13() {
            String ean13 = "";
            do {
                Random r = new Random();

                int valor1etapa1 = 111;
                int valor2etapa1 = r.Next(100000000, 999999999);
                string etapa1 = valor1etapa1.ToString() + valor2etapa1.ToString();

                int digitoverificador = 0;
                int chave = 0;

                string alfa = etapa1;
                int tmp = 0;
                for (int i = 0; i <= alfa.Length - 1; i++) {
                    tmp = tmp + int.Parse(alfa[i].ToString()) * int.Parse("131313131313"[i].ToString());
                }
                chave = 10 - tmp % 10;
                digitoverificador = chave;
                ean13 = etapa1 + digitoverificador.ToString();
            } while (ean13.Length != 13);

            return ean13;
        }
    }
}
