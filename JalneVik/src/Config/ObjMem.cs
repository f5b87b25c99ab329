/*
 * Keeps the application's runtime settings as static, mutable properties, so every caller reads
 * and writes one shared copy without creating an instance. Values without an initializer start as
 * null, false or zero until startup code assigns them. Those with initializers act as defaults
 * that later assignments can override. The helpers read them at call time: Util for connection
 * strings, image paths and the service-order contract date, ImgApiUtil for the resize endpoint,
 * and ValidarAppleGoogleUtil for store endpoints and credentials.
 */
using System.Collections.Generic;
using BravaRen;

namespace JalneVik.Config {
    public class ObjMem {
        /// <summary>
        /// The backing list starts empty rather than null, but the public setter accepts any value,
        /// including null, and replaces the list for every caller.
        /// </summary>
        private static List<TokenDado> _listaToken = new List<TokenDado>();

        public static List<TokenDado> listaToken {
            get {
                return _listaToken;
            }
            set {
                _listaToken = value;
            }
        }

        /// <summary>
        /// When not empty, Util.CriarOSMH gives each new service order a contract validity of
        /// ninety days from its creation.
        /// </summary>
        public static string baseToken { get; set; }

        public static string stringConexaoPadrao { get; set; }
        public static string pathScriptBase { get; set; }
        public static string pathSaveBase { get; set; }

        public static string nomeBancoBase { get; set; }

        /// <summary>
        /// Root folder for locally stored images; Util appends subfolders such as Produtos,
        /// Anunciantes or a per-token folder to it.
        /// </summary>
        public static string pathImg { get; set; }

        public static string chaveFirebaseAdm { get; set; }
        public static string chaveFirebaseCli { get; set; }

        /// <summary>
        /// When true and a token is given, Util.GetPathImg puts images under a per-token folder
        /// locally, or under a token prefix in the bucket.
        /// </summary>
        public static bool tokenPath { get; set; }

        public static string emailSuporte { get; set; }
        public static string emailComunica1 { get; set; }
        public static string emailComunica2 { get; set; }
        public static bool comunicarNovosCad { get; set; }
        public static string emailNovosCad { get; set; }
        public static bool comunicarFeedBack { get; set; }

        public static int tempoDemo { get; set; } = 15;

        public static decimal espacoAtual { get; set; }

        public static bool validarEspacoAtual { get; set; }

        public static bool enviarSMS { get; set; }

        public static int avisoEspacoPercentual { get; set; } = 10;

        public static string nomeApp { get; set; } = "MOVH";
        public static string endBaixarApp { get; set; } = "";
        public static string endSite { get; set; } = "";

        public static int tamanhoMinhaturas { get; set; }

        public static string msgAcabouDemo { get; set; }

        public static int tempoCheckServer { get; set; }

        /// <summary>
        /// Sent together with every receipt in the body of ValidarApple's request.
        /// </summary>
        public static string passwordAppApple { get; set; }
        /// <summary>
        /// Inserted into the subscription URL path that ValidarGoogle builds.
        /// </summary>
        public static string packageNameAppGoogle { get; set; }

        public static string msgLicencaVencida { get; set; }
        public static bool validarAppleGoogle {get; set; }
        public static string msgDemo { get; set; }

        public static string msgTituloUpload { get; set; } = "Envio arquivos";
        public static string msgTituloAlterarProj { get; set; } = "Projeto";
        public static string msgTituloAlterarObra { get; set; } = "Obra";
        public static string msgTituloDownload { get; set; } = "Cliente";
        public static string msgTituloPortfolio { get; set; } = "Portfólio";

        public static string msgUpload { get; set; } = "Novos arquivos foram adicionados ao seu projeto";
        public static string msgAlterarProj { get; set; } = "Seu projeto foi atualizado";
        public static string msgAlterarObra { get; set; } = "Uma visita a sua obra foi realizada!";
        public static string msgDownload { get; set; } = "Cliente baixou conteúdo";
        public static string msgPortfolio { get; set; } = "Portfólio foi atualizado";

        public static string bucketS3 { get; set; }
        public static string endBucketApi { get; set; }
        public static string endVideoBucketApi { get; set; }
        /// <summary>
        /// Base address for ImgApiUtil.ResizeImg; it must be an absolute URI, since new Uri throws
        /// on null or relative text.
        /// </summary>
        public static string endImgApi { get; set; }
        public static string endBucketAplicativo { get; set; }
        public static string endCriarBancoApi { get; set; }

        public static string pathFFmpeg { get; set; }

        public static bool usarBucket { get; set; }
        public static bool copiaLocal { get; set; }
        public static bool ambienteTeste { get; set; }
        public static bool criarBaseRemota { get; set; }
        public static bool usarImgApi { get; set; }

        public static bool usaMySqlGer { get; set; }
        public static bool usaMySqlMH { get; set; }

        /// <summary>
        /// These three replace fixed placeholder text for server, user and password in
        /// Util.GetStrConexaoOk; an empty value leaves its placeholder in the connection string as
        /// it is.
        /// </summary>
        public static string endBanco { get; set; }
        public static string userBanco { get; set; }
        public static string pwdBanco { get; set; }

        public static string endCache { get; set; }
        public static bool usaCache { get; set; }

        public static string enderecoAlt { get; set; }
        public static bool usaEnderecoAlt { get; set; }

        public static string endCep { get; set; } = "http://cep-service.example";
        public static string endWhatsApp { get; set; } = "http://whatsapp.example/";
        public static string pathWhatsApp { get; set; } = @"c:\welreren\email.txt";
        public static string endSmtp { get; set; } = "smtp.mail.example";
        public static int portaSmtp { get; set; } = 587;
        public static string emailSmtp { get; set; } = "erp@mail.example";
        /// <summary>
        /// ValidarApple uses this address, or the sandbox one below when its sandBox flag is set,
        /// and posts to verifyReceipt relative to it.
        /// </summary>
        public static string endApple { get; set; } = "https://buy.itunes.apple.com";
        public static string endAppleSandbox { get; set; } = "https://sandbox.itunes.apple.com";
        public static string endS3Download { get; set; } = "https://s3.amazonaws.com/";
        public static string endPush { get; set; } = "https://fcm.googleapis.com/fcm/send";
        public static string endSMS { get; set; } = "";
        public static string pathTabelaIBPT { get; set; } = "e:\\temp\\tabelaIBPT.csv";
    }
}
