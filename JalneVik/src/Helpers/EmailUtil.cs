/*
 * Builds and sends the application's plain-text notification emails through MailKit, with one
 * static method per kind of message: password recovery, activation code, sign-up welcome, file
 * delivery, suggestions, messages and project notices. Every method follows the same order. It
 * swaps the recipient for EMAIL_DEV when EM_TESTE is set, gets the app name from Util, and formats
 * the subject and body. It then builds a MimeMessage from EMAIL to the recipient, records the send
 * through Util, and finally opens its own SMTP connection to authenticate, send and disconnect.
 * Server address, sender and port come from ObjMem, and no SmtpClient is shared between calls.
 */
using System;
using System.Threading.Tasks;
using MailKit.Net.Smtp;
using MimeKit;
using MailKit.Security;
using JalneVik.Config;
using BrameTia.NordeVik;

namespace JalneVik.Helpers
{
    public class EmailUtil
    {

        // email teste
        internal static Boolean EM_TESTE = ObjMem.ambienteTeste;

        /// <summary>
        /// SMTP and EMAIL are expression-bodied, so each access rereads ObjMem. EM_TESTE, by
        /// contrast, is a field copied once when the class is first initialized, so later changes
        /// to ObjMem.ambienteTeste do not reach it.
        /// </summary>
        internal static string SMTP => ObjMem.endSmtp;
        internal static string EMAIL => ObjMem.emailSmtp;
        /// <summary>
        /// Paired with EMAIL as the login for AuthenticateAsync in every method below.
        /// </summary>
        internal const string SENHA_EMAIL = "<SMTP_PASSWORD>";
        private const bool SSL_BOOL = false;

        /// <summary>
        /// Replaces the caller's recipient in every method while EM_TESTE is true, so test runs
        /// deliver only to this address.
        /// </summary>
        internal const string EMAIL_DEV = "dev@mail.example";

        /// <summary>
        /// Mails login and the new senha to the given address and logs through
        /// RegistrarEnvioEmailGer, because this method has no DadosEntities to pass.
        /// </summary>
        public static async Task EnviaSenhaRecuperada(string login, string email, string senha)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            // Null is passed because no context is available here; EnviaCadAnunciante does the
            // same.
            var nomeApp = Util.GetNomeApp(null);
            var assunto = nomeApp + " - Recuperação de Senha";

            // Placeholder {0} is used twice, so login appears both in the request line and in the
            // Login field, and {1} is senha. This whole body, password included, is also handed to
            // the logging call below.
            var corpo = string.Format(nomeApp + "\n" +
                "\n" +
                "\n" +
                "Foi solicitado uma recuperação de senha pelo usuario:\n{0}" + "\n" +
                "\n" +
                "Por favor retorne ao aplicativo e informe os novos dados de autenticação abaixo: \n" +
                " \n" +
                "Login: {0} \n" +
                "Senha: {1} \n" +
                "\n" +
                "\n" +
                "\n" +
                "Mensagem automática." + "\n" +
                "Favor não responder.", login, senha);


            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            // Empty display name, so only the address is shown for the recipient.
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;
            // A bare TextPart("plain") makes the message a single text/plain body with no
            // multipart wrapper.
            emailMessage.Body = new TextPart("plain") { Text = corpo };

            // The record is written before any SMTP step, so it exists even if connecting,
            // authenticating or sending then throws.
            Util.RegistrarEnvioEmailGer("RECUPERAÇÃO SENHA", assunto, corpo, EMAIL, email);

            // A new client per call; the using block disposes it even when a step throws, and the
            // exception surfaces through the returned Task.
            using (var client = new SmtpClient())
            {
                // SecureSocketOptions.Auto lets MailKit choose implicit SSL or STARTTLS from the
                // port and what the server offers. ConfigureAwait(false) keeps continuations off
                // the caller's synchronization context.
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                // Must come after ConnectAsync, since authentication runs on the open connection
                // and SendAsync needs it.
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                // Passing true sends QUIT so the server closes the session cleanly before the
                // socket is released.
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }


        /// <summary>
        /// Sends at most one attachment. tipo 0 makes it a PDF and any other value a ZIP, and
        /// tipoConteudo picks the wording used both in the subject and as the attachment's file
        /// name. A null arquivo yields a text-only message.
        /// </summary>
        public static async Task EnviaArquivos(string email, byte[] arquivo, int tipo, string tipoConteudo, DadosEntities ObjectContext)  // 0 pdf  1 zip
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);
            var txtTipo = "Documento";
            // Only "do" and "dt" are matched, so any other value, null included, ends in
            // "Foto(s)". Example: "dt" with tipo 0 gives the subject "<app> - Detalhamento(s)" and
            // the attachment "Detalhamento(s).pdf".
            if (tipoConteudo == "do")
                txtTipo = "Orçamento(s)";
            else if (tipoConteudo == "dt")
                txtTipo = "Detalhamento(s)";
            else
                txtTipo = "Foto(s)";


            var assunto = nomeApp + " - " + txtTipo;

            var txtCorpo = string.Format(nomeApp + "\n" +
                "\n" +
                "\n" +
                "Foi solicitado o envio de conteúdo por email." + "\n" +
                "\n" +
                "Este email foi enviado de forma automática." + "\n" +
                "Favor não responder este email.");

            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;

            //corpo
            var bodyBuilder = new BodyBuilder
            {
                TextBody = txtCorpo
            };

            // anexos
            if (arquivo != null)
            {
                // Only 0 selects PDF; 1, 2 or a negative value all produce a .zip part typed
                // application/zip.
                if (tipo == 0)
                {
                    bodyBuilder.Attachments.Add(txtTipo + ".pdf", arquivo, ContentType.Parse("application/pdf"));
                }
                else
                {
                    bodyBuilder.Attachments.Add(txtTipo + ".zip", arquivo, ContentType.Parse("application/zip"));
                }
            }

            // With nothing attached, BodyBuilder yields the text part alone; otherwise it yields
            // multipart/mixed holding the text plus the attachment.
            emailMessage.Body = bodyBuilder.ToMessageBody();

            // Only txtCorpo goes to the log; the attachment bytes are not passed.
            Util.RegistrarEnvioEmail("ENVIO DE ARQUIVOS", assunto, txtCorpo, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }

        /// <summary>
        /// Sends the activation code, with {0} in the body replaced by codigoLib, and logs it with
        /// the caller's context.
        /// </summary>
        public static async Task EnviaCodigoLib(string codigoLib, string email, DadosEntities ObjectContext)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);
            var assunto = nomeApp + " - Seja bem-vindo!";

            var corpo = string.Format(nomeApp + "\n" +
                "\n" +
                "\n" +
                "Você se cadastrou no " + nomeApp + "." + "\n" +
                "\n" +
                "CÓDIGO DE ATIVAÇÃO: {0}" + "\n" +
                "\n" +
                "Por favor retorne ao aplicativo e informe o código de ativação." + "\n" +
                "\n" +
                "\n" +
                "\n" +
                "Mensagem automática." + "\n" +
                "Favor não responder.", codigoLib);


            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;
            emailMessage.Body = new TextPart("plain") { Text = corpo };

            Util.RegistrarEnvioEmail("ENVIO DE CÓDIGO DE LIBERAÇÃO", assunto, corpo, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }


        /// <summary>
        /// Sends a welcome mail whose body depends on aprovado. Both variants list email, senha and
        /// the site address from Util.GetEndSite, but only the unapproved one says approval is
        /// pending. With no context, Util gets null and logging uses RegistrarEnvioEmailGer.
        /// </summary>
        public static async Task EnviaCadAnunciante(bool aprovado, string senha, string email)
        {
            if (EM_TESTE)
            {
                // From here on email holds EMAIL_DEV, so in test mode the body's {0} shows
                // EMAIL_DEV instead of the account's own address.
                email = EMAIL_DEV;
            }

            var end = Util.GetEndSite(null);
            var nomeApp = Util.GetNomeApp(null);
            var assunto = nomeApp + " - Seja bem-vindo!";

            string corpo = "";
            if (aprovado)
            {

                corpo = string.Format(nomeApp + "\n" +
                    "\n" +
                    "\n" +
                    "Você foi cadastrado no " + nomeApp + "." + "\n" +
                    "\n" +
                    "SEU ACESSO É: \n" +
                    "E-MAI: {0}\n" +
                    "SENHA: {1}.\n" +
                    "\n" +
                    "Por favor acesse o site: {2}\n" +
                    "\n" +
                    "\n" +
                    "\n" +
                    "Mensagem automática." + "\n" +
                    "Favor não responder.", email, senha, end);

            }
            else
            {
                corpo = string.Format(nomeApp + "\n" +
                     "\n" +
                     "\n" +
                     "Você se cadastrou no " + nomeApp + ". Seu cadastro será aprovado em breve." + "\n" +
                     "\n" +
                     "SEU ACESSO É: \n" +
                     "E-MAI: {0}\n" +
                     "SENHA: {1}.\n" +
                     "\n" +
                     "Por favor acesse o site: {2}\n" +
                     "\n" +
                     "\n" +
                     "\n" +
                     "Mensagem automática." + "\n" +
                     "Favor não responder.", email, senha, end);
            }

            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;
            emailMessage.Body = new TextPart("plain") { Text = corpo };

            Util.RegistrarEnvioEmailGer("ENVIO CADASTRO ANUNCIANTE", assunto, corpo, EMAIL, email);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }

        /// <summary>
        /// Tells a new client the usuario and senha created for them by nomeProf. The body is built
        /// by concatenation, not string.Format, so braces in any input are kept as typed.
        /// </summary>
        public static async Task EnviaAcessoLib(string usuario, string senha, string email, string nomeProf, DadosEntities ObjectContext)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);
            var nomeAppMH = Util.GetNomeApp(ObjectContext);
            var assunto = nomeApp + " - Seja bem-vindo!";

            var corpo = nomeApp + "\n" +
                "\n" +
                "\n" +
                "Você foi cadastrado no " + nomeApp + " pelo profissional " + nomeProf + "." + "\n" +
                "\n" +
                "SEU USUÁRIO: " + usuario + "\n" +
                "SUA SENHA: " + senha + "\n" +
                "\n" +
                "Por favor retorne ao aplicativo e informe seus dados de acesso." + "\n" +
                "\n" +
                "Caso você ainda não tenha este aplicativo instalado, baixe no endereço: " + nomeAppMH + "\n" +
                "\n" +
                "\n" +
                "\n" +
                "Mensagem automática." + "\n" +
                "Favor não responder.";


            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;
            emailMessage.Body = new TextPart("plain") { Text = corpo };

            Util.RegistrarEnvioEmail("ENVIO DE CADASTRO NOVO CLIENTE", assunto, corpo, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }


        /// <summary>
        /// Forwards a user's suggestion to the address in email. emailPessoa is the sender's own
        /// address and only appears inside the body, so the EM_TESTE swap never touches it. For
        /// example, idPessoa 42 becomes "ID PESSOA: 42".
        /// </summary>
        public static async Task EnviaSugestao(string nomeUsuario, string telefone, string emailPessoa, string msg, int idPessoa, string email, DadosEntities ObjectContext)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);

            var assunto = nomeApp + " - Nova sugestão";

            var corpo = nomeApp + "\n" +
                "\n" +
                "\n" +
                "Foi enviada uma nova sugestão:" + "\n" +
                "\n" +
                "ID PESSOA: " + idPessoa.ToString() + "\n" +
                "USUÁRIO: " + nomeUsuario + "\n" +
                "TELEFONE: " + telefone + "\n" +
                "EMAIL: " + emailPessoa + "\n" +
                "MENSAGEM:" + "\n" +
                msg;
            // The footer is appended after msg, so it closes the body however msg ends, even when
            // msg is empty.
            corpo = corpo + "\n" + "\n" + "\n" + "(EMAIL AUTOMÁTICO. NÃO RESPONDER)";


            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;
            emailMessage.Body = new TextPart("plain") { Text = corpo };

            Util.RegistrarEnvioEmail("ENVIO DE SUGESTÃO", assunto, corpo, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }


        /// <summary>
        /// Same body layout and send flow as EnviaSugestao; only the subject, the intro line and
        /// the log label differ.
        /// </summary>
        public static async Task EnviaMensagem(string nomeUsuario, string telefone, string emailPessoa, string msg, int idPessoa, string email, DadosEntities ObjectContext)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);

            var assunto = nomeApp + " - Nova mensagem";

            var corpo = nomeApp + "\n" +
                "\n" +
                "\n" +
                "Foi enviada uma nova mensagem:" + "\n" +
                "\n" +
                "ID PESSOA: " + idPessoa.ToString() + "\n" +
                "USUÁRIO: " + nomeUsuario + "\n" +
                "TELEFONE: " + telefone + "\n" +
                "EMAIL: " + emailPessoa + "\n" +
                "MENSAGEM:" + "\n" +
                msg;
            corpo = corpo + "\n" + "\n" + "\n" + "(EMAIL AUTOMÁTICO. NÃO RESPONDER)";

            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;
            emailMessage.Body = new TextPart("plain") { Text = corpo };

            Util.RegistrarEnvioEmail("ENVIO DE MENSAGEM", assunto, corpo, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }


        /// <summary>
        /// Sends a project message with an optional file and an optional QR code. The body heads
        /// msg with the project emp and tipoProj. anexo is attached under fileName when it is not
        /// null, and a non-empty qrCode is rendered by QRCodeUtil.GetQRCode and attached as
        /// qrcode.png, so either, both or neither attachment may be present.
        /// </summary>
        public static async Task EnviaMsgProj(string emp, string tipoProj, string msg, byte[] anexo, string fileName, string email, string qrCode, DadosEntities ObjectContext)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);

            var assunto = nomeApp + " - Projeto";

            var msgTxt = nomeApp + "\n" +
            "\n" +
            "\n" +
            "PROJETO: " + emp + "\n" +
            "TIPO: " + tipoProj + "\n" +
            "\n" +
            msg;

            msgTxt = msgTxt + "\n" + "\n" + "\n" + "(EMAIL AUTOMÁTICO. FAVOR NÃO RESPONDER)";


            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;

            // inicio corpo
            var bodyBuilder = new BodyBuilder
            {
                TextBody = msgTxt
            };
            //fim corpo

            // inicio anexos
            if (anexo != null)
            {
                // No content type is given here, unlike in EnviaArquivos; MimeKit derives it from
                // the fileName extension, so fileName must be set whenever anexo is.
                bodyBuilder.Attachments.Add(fileName, anexo);
            }
            // fim anexos

            // inicio qrcode
            if (!string.IsNullOrEmpty(qrCode))
            {
                // The returned bytes are attached as they are under the fixed name qrcode.png,
                // whose extension sets the part's MIME type.
                var imgQrCode = QRCodeUtil.GetQRCode(qrCode);

                bodyBuilder.Attachments.Add("qrcode.png", imgQrCode);
            }
            // fim qrcode

            emailMessage.Body = bodyBuilder.ToMessageBody();

            // Only msgTxt is logged; neither the file nor the QR image is part of the record.
            Util.RegistrarEnvioEmail("ENVIO DE MENSAGEM PROJETO", assunto, msgTxt, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }

        /// <summary>
        /// Uses the same attachment and QR handling as EnviaMsgProj, but the body is just the app
        /// name, msg and the footer, and the subject reads "Mensagem". It logs under the same label
        /// as EnviaMsgProj.
        /// </summary>
        public static async Task EnviaMsgCli(string msg, byte[] anexo, string fileName, string email, string qrCode, DadosEntities ObjectContext)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);

            var assunto = nomeApp + " - Mensagem";

            var msgTxt = nomeApp + "\n" +
            "\n" +
            "\n" +
            msg;

            msgTxt = msgTxt + "\n" + "\n" + "\n" + "(EMAIL AUTOMÁTICO. FAVOR NÃO RESPONDER)";


            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;

            // inicio corpo
            var bodyBuilder = new BodyBuilder
            {
                TextBody = msgTxt
            };
            //fim corpo

            // inicio anexos
            if (anexo != null)
            {
                bodyBuilder.Attachments.Add(fileName, anexo);
            }
            // fim anexos

            // inicio qrcode
            if (!string.IsNullOrEmpty(qrCode))
            {
                var imgQrCode = QRCodeUtil.GetQRCode(qrCode);

                bodyBuilder.Attachments.Add("qrcode.png", imgQrCode);
            }
            // fim qrcode

            emailMessage.Body = bodyBuilder.ToMessageBody();

            Util.RegistrarEnvioEmail("ENVIO DE MENSAGEM PROJETO", assunto, msgTxt, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }


        /// <summary>
        /// Sends a text-only project notice: BodyBuilder gets no attachments, so the body is a
        /// single text part, and the send is logged as "MUDANÇA PROJETO".
        /// </summary>
        public static async Task EnviaMsgProjeto(string msg, string email, DadosEntities ObjectContext)
        {
            if (EM_TESTE)
            {
                email = EMAIL_DEV;
            }

            var nomeApp = Util.GetNomeApp(ObjectContext);

            var assunto = nomeApp + " - Projeto";

            var msgTxt = nomeApp + "\n" +
            "\n" +
            "\n" +
            msg;

            msgTxt = msgTxt + "\n" + "\n" + "\n" + "(EMAIL AUTOMÁTICO. FAVOR NÃO RESPONDER)";


            var emailMessage = new MimeMessage();
            emailMessage.From.Add(new MailboxAddress(nomeApp, EMAIL));
            emailMessage.To.Add(new MailboxAddress("", email));
            emailMessage.Subject = assunto;

            // inicio corpo
            var bodyBuilder = new BodyBuilder
            {
                TextBody = msgTxt
            };
            //fim corpo

            emailMessage.Body = bodyBuilder.ToMessageBody();

            Util.RegistrarEnvioEmail("MUDANÇA PROJETO", assunto, msgTxt, EMAIL, email, ObjectContext);

            using (var client = new SmtpClient())
            {
                await client.ConnectAsync(SMTP, ObjMem.portaSmtp, SecureSocketOptions.Auto).ConfigureAwait(false);
                await client.AuthenticateAsync(EMAIL, SENHA_EMAIL).ConfigureAwait(false);

                await client.SendAsync(emailMessage).ConfigureAwait(false);
                await client.DisconnectAsync(true).ConfigureAwait(false);

            }

        }

    }
}
