/*
 * Builds plain-text notification emails and sends them over SMTP. Each public method checks an
 * ObjMem flag (except the user confirmation) and passes a type, a title, a body and recipient
 * addresses to Enviar. Enviar removes duplicate addresses, redirects mail to the developer address
 * in test mode, adds the app name and a do-not-reply footer, records the send, and then connects,
 * authenticates, sends and disconnects. Enviar's task is not awaited, so callers return as soon as
 * sending starts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MailKit.Net.Smtp;
using MimeKit;
using MailKit.Security;
using JalneVik.Config;

namespace JalneVik.Helpers
{
    /// <summary>
    /// Messages of the Ger base (new signups, advertisers, products, cancellations, feedback),
    /// sent with EmailUtil's SMTP settings to the addresses the settings name for each.
    /// </summary>
    public class EmailGerUtil
    {
        public static void EnviarCadAnunciante(string msg)
        {
            // comunicarNovosCad controls the signup, product and cancellation messages. Feedback
            // has its own flag.
            if (ObjMem.comunicarNovosCad)
            {
                Enviar("NOVO CADASTRO ANUNCIANTE", "Novo cadastro de anunciante", msg, ObjMem.emailNovosCad);
            }
        }

        public static void EnviarCadNovoProf(string msg)
        {
            if (ObjMem.comunicarNovosCad)
            {
                Enviar("NOVO CADASTRO PROFISSIONAL", "Novo cadastro de profissional", msg, ObjMem.emailNovosCad);
            }
        }

        public static void EnviarContaCanceladaProf(string msg)
        {
            if (ObjMem.comunicarNovosCad)
            {
                Enviar("CONTA PROFISSIONAL CANCELADA", "Conta de profissional cancelada", msg, ObjMem.emailNovosCad);
            }
        }

        public static void EnviarFeedBack(string msg)
        {
            if (ObjMem.comunicarFeedBack)
            {
                // Feedback can go to up to three addresses. Enviar drops empty ones and repeats.
                Enviar("NOVO FEEDBACK", "Novo feedback", msg, ObjMem.emailSuporte, ObjMem.emailComunica1, ObjMem.emailComunica2);
            }
        }

        public static void EnviarPreCadAnunciante(string msg)
        {
            if (ObjMem.comunicarNovosCad)
            {
                Enviar("PRÉ-CADASTRO ANUNCIANTE", "Pré-cadastro de anunciante", msg, ObjMem.emailNovosCad);
            }
        }

        public static void EnviarCadProduto(string msg, string anunciante)
        {
            if (ObjMem.comunicarNovosCad)
            {
                Enviar("NOVO CADASTRO PRODUTO", "Novo produto - " + anunciante, msg, ObjMem.emailNovosCad);
            }
        }

        /// <summary>
        /// Confirms the pre-registration to the address the user gave.
        /// </summary>
        public static void EnviarPreCadAnuncianteUsuario(string msg, string email)
        {
            // This confirmation is not gated by any ObjMem flag, so it is sent every time it is
            // called.
            var corpo = "Recebemos seu pré-cadastro de anunciante. Em breve entraremos em contato." + "\n" +
                "\n" +
                msg;
            Enviar("PRÉ-CADASTRO ANUNCIANTE USUÁRIO", "Pré-cadastro recebido", corpo, email);
        }

        /// <summary>
        /// Sends one message to every non-empty address; with none it sends nothing.
        /// </summary>
        private static async Task Enviar(string tipo, string titulo, string msg, params string[] emails)
        {
            var para = new List<string>();
            foreach (var email in emails)
            {
                // Repeats are detected with case-sensitive string equality, so "a@x" and "A@x" are
                // both kept.
                if (!string.IsNullOrEmpty(email) && !para.Contains(email))
                {
                    para.Add(email);
                }
            }
            // Test mode swaps the whole recipient list for the developer address. It does this
            // only when at least one recipient remained, so a message with no recipients still
            // sends nothing.
            if (EmailUtil.EM_TESTE && para.Count > 0)
            {
                para = new List<string>() { EmailUtil.EMAIL_DEV };
            }
            if (para.Count == 0)
            {
                return;
            }

            var nomeApp = Util.GetNomeApp(null);
            var assunto = nomeApp + " - " + titulo;

            var corpo = nomeApp + "\n" +
                "\n" +
                "\n" +
                msg;
            corpo = corpo + "\n" + "\n" + "\n" + "(EMAIL AUTOMÁTICO. NÃO RESPONDER)";

            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EmailUtil.EMAIL));
            foreach (var email in para)
            {
                emailMessage.To.Add(new MailboxAddress("", email));
            }
            emailMessage.Subject = assunto;
            emailMessage.Body = new TextPart("plain") { Text = corpo };

            // The send is recorded before the SMTP connection opens, so the record exists even if
            // connecting or sending then throws.
            Util.RegistrarEnvioEmailGer(tipo, assunto, corpo, EmailUtil.EMAIL, string.Join(";", para));

            using (var client = new SmtpClient())
            {
                // Auto lets MailKit choose between SSL and STARTTLS based on the configured port.
                await client.ConnectAsync(EmailUtil.SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EmailUtil.EMAIL, EmailUtil.SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                // Passing true sends QUIT so the server ends the session cleanly.
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }
    }
}
