/*
 * Handles sign-in, password changes, password recovery, activation-code resends and professional
 * sign-up for four kinds of account. Persons live in a per-tenant database that
 * ContextoUtil.GetMHContext opens from a token, while professionals, advertisers, professional
 * clients and web login codes live in the shared database from GetGerContext. Logins find the
 * record, compare the password, and check for a pending activation code in Pessoa.Messenger, which
 * is cleared once matched. The record is then mapped to a UsuarioLoginMob by one of the Get*
 * builders. Every public operation returns a ResultadoObjDado carrying either erros or objeto.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using Amazon.S3;
using DraleRio.MobModels.Login;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using BrameTia.NordeVik;
using BrameTia.GerModels;
using DraleRio.MobModels.OSMh;
using JalneVik.Mobile.OSMh;
using JalneVik.Mobile.Ger;
using JalneVik.Helpers;
using JalneVik.Config;
using DraleRio.MobModels.OSMh.Ger;
using Newtonsoft.Json;
using MySqlLib;
using Microsoft.EntityFrameworkCore.Storage;

namespace JalneVik.Mobile.Login
{
    public class LoginLibMob
    {
        /// <summary>
        /// Tenant token given at construction. It selects the database behind ObjectContext, is
        /// passed on to OSMhLibMob and AnuncianteGerLibMob, and picks the professional in
        /// AlterarSenhaProf. GetProfissional and GetClienteProf fill it in when it is empty.
        /// </summary>
        private String token;
        private String pathImg;

        /// <summary>
        /// Context for the constructor token's tenant, opened once per instance. Methods that serve
        /// another tenant (a professional found by email, a client's professional) open their own
        /// context from that record's Token instead.
        /// </summary>
        private DadosEntities ObjectContext;

        /// <summary>
        /// Passed on to BucketS3Util when registration copies default logos, and to
        /// AnuncianteGerLibMob when an advertiser is created.
        /// </summary>
        private IAmazonS3 S3Client
        {
            get;
            set;
        }

        public LoginLibMob(String token, IAmazonS3 s3cli)
        {
            S3Client = s3cli;
            this.token = token;
            // The context is built here and never rebuilt, so a later change to token through
            // GetProfissional or GetClienteProf does not move ObjectContext to another tenant.
            ObjectContext = ContextoUtil.GetMHContext(token);
        }


        //CLIENTE
        public UsuarioLoginMob GetUsuarioMh(BrameTia.NordeVik.Pessoa p)
        {
            // Builds the login result for a tenant person and attaches their most recent project.
            // When there is no project, it adds a 60-day expiry and a message instead.
            UsuarioLoginMob usuario = new UsuarioLoginMob();
            usuario.idPessoa = p.IdPessoa;
            usuario.nome = p.Nome;
            // A non-empty nickname replaces the full name as the display name; the same rule is
            // used in GetFuncMh, GetProfissional and GetClienteProf.
            if (!String.IsNullOrEmpty(p.Apelido))
            {
                usuario.nome = p.Apelido;
            }
            usuario.senha = p.SenhaAcesso;
            usuario.usuario = p.UsuarioAcesso;
            usuario.func = p.Func;
            usuario.adm = p.Adm;
            usuario.usarTokenPath = JalneVik.Config.ObjMem.tokenPath;

            // The project lookup runs on a new OSMhLibMob for the same token, and the person id is
            // carried in valorInt.
            OSMhLibMob osLib = new OSMhLibMob(token);
            ResultadoObjDado resProj = osLib.GetProjetoRecentePessoa(new QueryDado() { valorInt = p.IdPessoa });
            if (resProj.objeto != null)
            {
                // The result object is cast to OSMhMob, and its dataLimite becomes the session
                // expiry.
                OSMhMob os = resProj.objeto as OSMhMob;
                usuario.dataExpira = os.dataLimite;
                usuario.objeto = os;
            } else
            {
                // With no recent project the expiry is counted from now; a login at 09:00 on a
                // given day expires at 09:00 sixty days later.
                DateTime? dataLimite = DateTime.Now.AddDays(60);
                usuario.dataExpira = dataLimite;
            }

            // The message is set only when no project was attached. It comes from Texto3 of the
            // first ConfigSiteApp row, or falls back to the fixed text when that row or field is
            // empty.
            if (usuario.objeto == null)
            {
                var site = ObjectContext.ConfigSiteApp.FirstOrDefault();
                if (site != null && !String.IsNullOrEmpty(site.Texto3))
                {
                    usuario.msg = site.Texto3;
                }
                else
                {
                    usuario.msg = "Contrato vencido. Entrar em contato.";
                }
            }

            return usuario;
        }
        public UsuarioLoginMob GetFuncMh(BrameTia.NordeVik.Pessoa p)
        {
            // Same mapping as GetUsuarioMh, but with no project lookup, expiry or message.
            // LoginMhFunc uses it for staff and admin logins.
            UsuarioLoginMob usuario = new UsuarioLoginMob();
            usuario.idPessoa = p.IdPessoa;
            usuario.nome = p.Nome;
            if (!String.IsNullOrEmpty(p.Apelido))
            {
                usuario.nome = p.Apelido;
            }
            usuario.senha = p.SenhaAcesso;
            usuario.usuario = p.UsuarioAcesso;
            usuario.func = p.Func;
            usuario.adm = p.Adm;
            usuario.usarTokenPath = JalneVik.Config.ObjMem.tokenPath;
            
            return usuario;
        }
        /// <summary>
        /// Resolves a project by the id in qd.valorInt and returns its recipient person in the same
        /// shape as a password login, built by GetUsuarioMh.
        /// </summary>
        public ResultadoObjDado LoginOS(QueryDado qd)
        {
            var os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == qd.valorInt);
            if (os == null)
            {
                return new ResultadoObjDado() { erros = "Projeto não localizado" };
            }

            // The person is found through the project's IdDestinatario, so a project whose
            // recipient was removed yields "Pessoa não localizada".
            var p = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == os.IdDestinatario);
            if (p == null)
            {
                return new ResultadoObjDado() { erros = "Pessoa não localizada" };
            }

            var p1 = GetUsuarioMh(p);
            return new ResultadoObjDado() { objeto = p1 };
        }
        /// <summary>
        /// Web login handshake keyed by the code in qd.valor. The first call with an unknown code
        /// stores it and returns no object. A call with podeBuscar true marks the stored code Ok
        /// and saves the token from qd.valor2. A later call with podeBuscar false then returns the
        /// professional owning that token, built by GetProfissional.
        /// </summary>
        public ResultadoObjDado LoginWeb(QueryDado qd)
        {

            var gerContext = ContextoUtil.GetGerContext();
            var web = gerContext.LoginWeb.FirstOrDefault(it => it.Codigo == qd.valor);
            if (web == null)
            {
                // The new row has Ok false until a confirming call sets it, so the polling branch
                // below returns nothing until then.
                LoginWeb add = new LoginWeb();
                add.Codigo = qd.valor;
                add.DataLogin = DateTime.Now;
                gerContext.LoginWeb.Add(add);
                gerContext.SaveChanges();

                // The purge runs only after the new code is saved and its errors are swallowed, so
                // a failing cleanup never changes this call's result.
                try
                {
                    // Purges unconfirmed codes at least one day old. For a call at 10:00, every
                    // row still not Ok with DataLogin at or before 10:00 of the previous day is
                    // removed.
                    var dataRef = DateTime.Now.AddDays(-1);
                    foreach (var item in gerContext.LoginWeb.Where(it => it.DataLogin <= dataRef && it.Ok == false).ToList())
                    {
                        gerContext.LoginWeb.Remove(item);
                    }

                    gerContext.SaveChanges();
                }
                catch (Exception)
                {
                }

                return new ResultadoObjDado() { objeto = null };
            }


            // A known code that has not been confirmed yet makes polling return an empty object,
            // so the caller keeps waiting.
            if (!qd.podeBuscar && !web.Ok)
            {
                return new ResultadoObjDado() { objeto = null };
            }

            if (!qd.podeBuscar && web.Ok)
            {
                // The professional is matched by the token stored at confirmation time, not by the
                // code itself.
                var prof = gerContext.Profissionais.FirstOrDefault(it => it.Token == web.Token);
                var p1 = GetProfissional(prof);
                return new ResultadoObjDado() { objeto = p1 };
            }

            // Confirmation only works on a code an earlier call already stored; an unknown code
            // with podeBuscar true takes the creation branch above instead.
            if (qd.podeBuscar == true)
            {
                    web.Ok = true;
                    web.Token = qd.valor2;
                    gerContext.SaveChanges();
                    return new ResultadoObjDado() { objeto = null };
            }

            return new ResultadoObjDado() { objeto = null };

        }

        /// <summary>
        /// Tenant person login. The identifier is tried in order as access login, email, CPF and
        /// then CNPJ. Next come the password check, the pending activation code and the situation
        /// check, and success is mapped by GetUsuarioMh.
        /// </summary>
        public ResultadoObjDado LoginMhUsuario(UsuarioLoginMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.usuario) || string.IsNullOrEmpty(usuario.senha))
            {
                return new ResultadoObjDado() { erros = "Informe um usuário e senha" };
            }
            var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.UsuarioAcesso == usuario.usuario);
            if (pessoa == null)
            {
                pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.Email == usuario.usuario);
                if (pessoa == null)
                {
                    // long.TryParse leaves doc at 0 when it fails, so text that is not a number,
                    // or is the number 0 itself, stops here as not registered. Input such as
                    // "12345678901" parses and is searched as a CPF.
                    long doc = 0;
                    long.TryParse(usuario.usuario, out doc);
                    if (doc == 0)
                    {
                        return new ResultadoObjDado() { erros = "Usuário não cadastrado" };
                    }
                    pessoa = ObjectContext.Pessoa.Include(it => it.PessoaFisica).FirstOrDefault(it => it.PessoaFisica.Cpf == doc);
                }
            }

            // Reached only when a numeric identifier matched no CPF. The same text is parsed again
            // and searched as a CNPJ.
            if (pessoa == null)
            {
                long doc = 0;
                long.TryParse(usuario.usuario, out doc);
                if (doc == 0)
                {
                    return new ResultadoObjDado() { erros = "Usuário não cadastrado" };
                }
                pessoa = ObjectContext.Pessoa.Include(it => it.PessoaJuridica).FirstOrDefault(it => it.PessoaJuridica.Cnpj == doc);


            }

            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
            }


            // A person with no stored password gets the typed one saved as their password on this
            // first login, and no comparison is made.
            if (String.IsNullOrEmpty(pessoa.SenhaAcesso))
            {
                pessoa.SenhaAcesso = usuario.senha;
                ObjectContext.SaveChanges();
            }
            else if (pessoa.SenhaAcesso != usuario.senha)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
            }

            // A non-empty Messenger holds a pending activation code. The request must carry the
            // same value in codLib, and once it matches the code is cleared and saved, so later
            // logins skip this step.
            if (!String.IsNullOrEmpty(pessoa.Messenger))
            {
                if (String.IsNullOrEmpty(usuario.codLib))
                {
                    return new ResultadoObjDado() { erros = "Usuário ainda não foi ativado" };
                }
                if (pessoa.Messenger != usuario.codLib)
                {
                    return new ResultadoObjDado() { erros = "Código de ativação inválido" };
                }

                pessoa.Messenger = null;
                ObjectContext.SaveChanges();
            }

            // Only situations 1 and 100 may log in. This check runs after the password and
            // activation steps have already saved their changes, so an inactive person can still
            // have a first password set or a code cleared.
            if (pessoa.IdSituacao != 1 && pessoa.IdSituacao != 100)
            {
                return new ResultadoObjDado() { erros = "Usuário inátivo" };
            }


            usuario = GetUsuarioMh(pessoa);
            return new ResultadoObjDado() { objeto = usuario };

        }

        /// <summary>
        /// Staff login: the identifier lookup is the same as LoginMhUsuario, but the person must be
        /// flagged Func or Adm. Pending activation codes are not checked, and the result comes from
        /// GetFuncMh without a project.
        /// </summary>
        public ResultadoObjDado LoginMhFunc(UsuarioLoginMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.usuario) || string.IsNullOrEmpty(usuario.senha))
            {
                return new ResultadoObjDado() { erros = "Informe um usuário e senha" };
            }
            var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.UsuarioAcesso == usuario.usuario);
            if (pessoa == null)
            {
                pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.Email == usuario.usuario);
                if (pessoa == null)
                {
                    long doc = 0;
                    long.TryParse(usuario.usuario, out doc);
                    if (doc == 0)
                    {
                        return new ResultadoObjDado() { erros = "Usuário não cadastrado" };
                    }
                    pessoa = ObjectContext.Pessoa.Include(it => it.PessoaFisica).FirstOrDefault(it => it.PessoaFisica.Cpf == doc);
                }
            }

            if (pessoa == null)
            {
                long doc = 0;
                long.TryParse(usuario.usuario, out doc);
                if (doc == 0)
                {
                    return new ResultadoObjDado() { erros = "Usuário não cadastrado" };
                }
                pessoa = ObjectContext.Pessoa.Include(it => it.PessoaJuridica).FirstOrDefault(it => it.PessoaJuridica.Cnpj == doc);


            }

            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
            }

            // A person who is neither staff nor admin gets the same message as a wrong password.
            if (!pessoa.Func && !pessoa.Adm)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };

            }

            if (String.IsNullOrEmpty(pessoa.SenhaAcesso))
            {
                pessoa.SenhaAcesso = usuario.senha;
                ObjectContext.SaveChanges();
            }
            else if (pessoa.SenhaAcesso != usuario.senha)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
            }

            if (pessoa.IdSituacao != 1 && pessoa.IdSituacao != 100)
            {
                return new ResultadoObjDado() { erros = "Usuário inátivo" };
            }


            usuario = GetFuncMh(pessoa);
            return new ResultadoObjDado() { objeto = usuario };

        }

        /// <summary>
        /// Changes a tenant person's password, found by usuario.idPessoa in this instance's tenant,
        /// after an exact match of senhaAtual against the stored value.
        /// </summary>
        public ResultadoObjDado AlterarSenha(AlterarSenhaMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.senhaAtual) || string.IsNullOrEmpty(usuario.novaSenha))
            {
                return new ResultadoObjDado() { erros = "Dados incompletos" };
            }


            var pessoa = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == usuario.idPessoa);
            if (pessoa.SenhaAcesso != usuario.senhaAtual)
            {
                return new ResultadoObjDado() { erros = "Senha atual inválida" };
            }

            pessoa.SenhaAcesso = usuario.novaSenha;
            ObjectContext.SaveChanges();


            return new ResultadoObjDado();

        }


        /// <summary>
        /// Changes a professional's password in the shared database. The professional is chosen by
        /// this instance's token, not by any id in the request.
        /// </summary>
        public ResultadoObjDado AlterarSenhaProf(AlterarSenhaMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.senhaAtual) || string.IsNullOrEmpty(usuario.novaSenha))
            {
                return new ResultadoObjDado() { erros = "Dados incompletos" };
            }

            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Profissionais.FirstOrDefault(it => it.Token == token);
            if (prof.SenhaAcesso != usuario.senhaAtual)
            {
                return new ResultadoObjDado() { erros = "Senha atual inválida" };
            }

            prof.SenhaAcesso = usuario.novaSenha;
            gerContext.SaveChanges();

            return new ResultadoObjDado();

        }
        /// <summary>
        /// Sends a new random password to a tenant person identified by email, access login, CPF or
        /// CNPJ, all matched in a single query.
        /// </summary>
        public ResultadoObjDado RecuperarSenha(String email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return new ResultadoObjDado() { erros = "Dados não informados" };
            }

            long doc = 0;
            long.TryParse(email, out doc);
            // When the identifier is not a number, doc becomes -1, so the CPF and CNPJ parts of
            // the query do not match people whose document is stored as 0.
            if (doc == 0)
            {
                doc = -1;
            }
            var pessoa = ObjectContext.Pessoa.Include(it => it.PessoaJuridica).Include(it => it.PessoaFisica).FirstOrDefault(it => it.Email == email || it.UsuarioAcesso == email || (it.PessoaFisica != null && it.PessoaFisica.Cpf == doc) || (it.PessoaJuridica != null && it.PessoaJuridica.Cnpj == doc));
            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Usuário não localizado" };
            }

            Regex emailFormat = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (String.IsNullOrEmpty(pessoa.Email) || !emailFormat.IsMatch(pessoa.Email))
            {
                return new ResultadoObjDado() { erros = "E-Mail não esta em um formato correto.\n" };
            }


            // The new password is six random characters in lower case. It is emailed before
            // SaveChanges, so if sending throws, the stored password stays unchanged.
            pessoa.SenhaAcesso = Util.RandomString(6).ToLower();

            EmailUtil.EnviaSenhaRecuperada(email, pessoa.Email, pessoa.SenhaAcesso);

            ObjectContext.SaveChanges();

            return new ResultadoObjDado();

        }

        /// <summary>
        /// Password recovery for a professional found by email in the shared database. One new
        /// password is written both to the professional and to the owning person in that
        /// professional's own tenant.
        /// </summary>
        public ResultadoObjDado RecuperarSenhaProf(String email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return new ResultadoObjDado() { erros = "Dados não informados" };
            }


            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Profissionais.FirstOrDefault(it => it.Email == email);

            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Profissional não localizado" };
            }


            var mhContext = ContextoUtil.GetMHContext(prof.Token);
            var pessoa = mhContext.Pessoa.Include(it => it.PessoaJuridica).Include(it => it.PessoaFisica).FirstOrDefault(it => it.IdPessoa == prof.IdPessoa);
            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Usuário não localizado" };
            }

            Regex emailFormat = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!emailFormat.IsMatch(pessoa.Email))
            {
                return new ResultadoObjDado() { erros = "E-Mail não esta em um formato correto.\n" };
            }


            pessoa.SenhaAcesso = Util.RandomString(6).ToLower();
            prof.SenhaAcesso = pessoa.SenhaAcesso;
            EmailUtil.EnviaSenhaRecuperada(email, pessoa.Email, pessoa.SenhaAcesso);

            // The two databases are saved one after the other with no shared transaction; if the
            // second save fails, the professional and the person hold different passwords.
            gerContext.SaveChanges();
            mhContext.SaveChanges();

            return new ResultadoObjDado();

        }

        /// <summary>
        /// Issues a new six-digit activation code for a tenant person found the same way as in
        /// RecuperarSenha, and emails it. The code must then be sent as codLib on the next
        /// LoginMhUsuario.
        /// </summary>
        public ResultadoObjDado ReenviarCodLib(String email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return new ResultadoObjDado() { erros = "Dados não informados" };
            }

            long doc = 0;
            long.TryParse(email, out doc);
            if (doc == 0)
            {
                doc = -1;
            }
            var pessoa = ObjectContext.Pessoa.Include(it => it.PessoaJuridica).Include(it => it.PessoaFisica).FirstOrDefault(it => it.Email == email || it.UsuarioAcesso == email || (it.PessoaFisica != null && it.PessoaFisica.Cpf == doc) || (it.PessoaJuridica != null && it.PessoaJuridica.Cnpj == doc));
            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Usuário não localizado" };
            }

            Regex emailFormat = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!emailFormat.IsMatch(pessoa.Email))
            {
                return new ResultadoObjDado() { erros = "E-Mail não esta em um formato correto.\n" };
            }

            // Overwrites any pending code, so only the most recently sent code is accepted.
            pessoa.Messenger = Util.RandomNumero(6);
            EmailUtil.EnviaCodigoLib(pessoa.Messenger, pessoa.Email, ObjectContext);
            
            ObjectContext.SaveChanges();

            return new ResultadoObjDado();

        }



        /// <summary>
        /// Registers a professional. It validates the form, reserves a unique token, creates the
        /// shared record, creates the tenant database and its owner person, and links the two. It
        /// then copies default logos, sends the activation code and returns the login built by
        /// GetProfissional.
        /// </summary>
        public ResultadoObjDado CadProfissional(CadProfissionalMob pessoaCad)
        {
            // Every failed check adds its own line, so a form missing both name and telephone
            // returns "Informe um nome.\nInforme um telefone.\n".
            string erros = "";
            if (String.IsNullOrEmpty(pessoaCad.nome))
            {
                erros += "Informe um nome.\n";
            }
            if (String.IsNullOrEmpty(pessoaCad.telefone))
            {
                erros += "Informe um telefone.\n";
            }
            if (String.IsNullOrEmpty(pessoaCad.senhaAcesso))
            {
                erros += "Informe uma senha.\n";
            }
            if (String.IsNullOrEmpty(pessoaCad.codMun))
            {
                erros += "Informe sua cidade.\n";
            }

            Regex emailFormat = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!emailFormat.IsMatch(pessoaCad.email))
            {
                erros += "E-mail não esta em um formato válido.\n";
            }

            var gerContext = ContextoUtil.GetGerContext();
            // Duplicates are detected by email alone, the same key LoginProfissional and
            // RecuperarSenhaProf use.
            if (gerContext.Profissionais.Any(it => it.Email == pessoaCad.email))
            {
                erros += "Profissional já cadastrado.\n";
            }

            if (!String.IsNullOrEmpty(erros))
            {
                return new ResultadoObjDado()
                {
                    erros = erros
                };
            }

            // When remote creation is configured, all provisioning is handed to
            // CriarBaseRemotaUtil. Its objeto is read as JSON for a UsuarioLoginMob and returned,
            // and nothing below runs.
            if (ObjMem.criarBaseRemota)
            {
                string res = CriarBaseRemotaUtil.CriarBaseRemota(pessoaCad).objeto.ToString();
                UsuarioLoginMob login = JsonConvert.DeserializeObject<UsuarioLoginMob>(res);

                return new ResultadoObjDado()
                {
                    objeto = login
                };


            }



            // Draws 10-character tokens until one is not used by any professional; the token
            // becomes the tenant key for every later GetMHContext call.
            string tokenNova = "";
            do
            {
                tokenNova = Util.RandomString(10);

            } while (gerContext.Profissionais.Any(it => it.Token == tokenNova));



            string stordage = "movh";
            // The tenant database name is the GetIDU value followed by "_movh", and the connection
            // string stored on the professional points to that database on the local server.
            string nomeBanco = Util.GetIDU() + "_" + stordage;
            string strCon = "Server=localhost;Database=" + nomeBanco + ";user id=super;password=DB_PASSWORD_PLACEHOLDER";


            Profissionais prof = new Profissionais();
            prof.CodigoMunicipio = pessoaCad.codMun;
            prof.Token = tokenNova;
            prof.StringConexaoBanco = strCon;
            prof.CorFonte = "4291260887";
            prof.CorFundo = "4293601908";
            prof.CorFonteMenu = "#FEBB00";
            prof.CorFundoMenu = "4285840631";
            prof.CorSite = "Blue";
            prof.DataCad = DateTime.Now;
            prof.Email = pessoaCad.email;
            prof.Nome = pessoaCad.nome;
            prof.SenhaAcesso = pessoaCad.senhaAcesso;
            prof.Telefone = pessoaCad.telefone;
            prof.CodigoId = Util.RandomNumero(6);
            prof.IdPlanos = null;
            prof.Push1 = true;
            prof.Push2 = true;
            prof.Push3 = true;
            prof.Push4 = true;
            prof.Push5 = true;
            prof.Push6 = true;
            prof.Push7 = true;
            prof.MsgPush1 = ObjMem.msgUpload;
            prof.MsgPush2 = ObjMem.msgAlterarProj;
            prof.MsgPush3 = ObjMem.msgAlterarObra;
            prof.MsgPush4 = ObjMem.msgDownload;
            prof.MsgPush5 = ObjMem.msgPortfolio;
            prof.TempoDemo = JalneVik.Config.ObjMem.tempoDemo;
            prof.EspacoAtual = JalneVik.Config.ObjMem.espacoAtual;
            prof.DataEspacoAtual = DateTime.Now;
            prof.ValidarEspacoAtual = JalneVik.Config.ObjMem.validarEspacoAtual;
            prof.AlertarEspacoPercentual = JalneVik.Config.ObjMem.avisoEspacoPercentual;
            // The state code is copied from the chosen municipality; if the code is not found, Uf
            // is left unset.
            var mun = gerContext.Municipios.FirstOrDefault(it => it.CodigoMunicipio == pessoaCad.codMun);
            if (mun != null)
            {
                prof.Uf = mun.CodigoUf;
            }

            // The professional is saved before the database exists. On failure the message is
            // returned and no database is created.
            gerContext.Profissionais.Add(prof);
            try
            {
                gerContext.SaveChanges();
            }
            catch (Exception erro)
            {
                return new ResultadoObjDado() { erros = erro.Message };
            }

            // The new database is created either by MySqlUtil or by restoring a SQL Server backup.
            // The restore moves the data and log files into pathSaveBase; with pathSaveBase
            // "D:/bases/" and name "x_movh" the data file becomes "D:\bases\x_movh.mdf".
            if (ObjMem.usaMySqlMH)
            {
                MySqlUtil.CriarBaseMovh(Util.GetStrConexaoOk("Server=localhost;user id=super;password=DB_PASSWORD_PLACEHOLDER"), nomeBanco);
            }
            else
            {


                var pathScript = ObjMem.pathScriptBase;
                var pathSalvarBasesLocal = ObjMem.pathSaveBase;
                var nomeBase = ObjMem.nomeBancoBase;
                String axSql = "restore database {0} from disk={1} WITH move {2} to {3}, move {4} to {5};";

                // The file paths and names are passed as arguments to ExecuteSqlRaw, which turns
                // the numbered placeholders into command parameters, and forward slashes are
                // turned into backslashes first.
                gerContext.Database.ExecuteSqlRaw(axSql,
                    nomeBanco.Replace("/", "\\"),
                    (pathScript + "").Replace("/", "\\"),
                    (nomeBase + "").Replace("/", "\\"),
                    (pathSalvarBasesLocal + nomeBanco + ".mdf").Replace("/", "\\"),
                    (nomeBase + "_log").Replace("/", "\\"),
                    (pathSalvarBasesLocal + nomeBanco + "_log.ldf").Replace("/", "\\"));
            }

            // The owner person is created inside the new tenant as both staff and admin, with
            // situation 1; its telephone is the area code followed directly by the number.
            var mhContext = ContextoUtil.GetMHContext(tokenNova);
            var pessoa = new BrameTia.NordeVik.Pessoa()
            {
                App = true,
                Nome = pessoaCad.nome,
                Telefone = pessoaCad.ddd + pessoaCad.telefone,
                Email = pessoaCad.email,
                SenhaAcesso = pessoaCad.senhaAcesso,
                IsentaContribuicao = true,
                IdSituacao = 1,
                EnviarSms = false,
                QuerReceberSms = false,
                Func = true,
                Adm = true
            };

            // A pending six-digit activation code is set, so the first LoginProfissional must
            // present it as codLib.
            pessoa.Messenger = Util.RandomNumero(6);
            pessoa.DataUltUpdate = DateTime.Now;
            pessoa.DataCadastro = DateTime.Now;

            // An empty physical-person record is attached so the new person is saved with a
            // PessoaFisica row.
            BrameTia.NordeVik.PessoaFisica fisica = new BrameTia.NordeVik.PessoaFisica();
            fisica.DataUltUpdate = DateTime.Now;
            pessoa.PessoaFisica = fisica;


            mhContext.Pessoa.Add(pessoa);
            try
            {
                mhContext.SaveChanges();
            }
            catch (Exception erro)
            {
                return new ResultadoObjDado() { erros = erro.Message };
            }

            // IdPessoa is known only after the person insert, so the professional is linked and
            // the shared database is saved a second time.
            prof.IdPessoa = pessoa.IdPessoa;

            try
            {
                gerContext.SaveChanges();
            }
            catch (Exception erroSalva)
            {
                return new ResultadoObjDado() { erros = erroSalva.Message };
            }


            // Copies the default logo.png and logoPerfil.png with the token added to each name,
            // for example "logo" + token + ".png". This goes to the bucket, the local folder or
            // both, depending on configuration. Errors are swallowed, so registration succeeds
            // even without logos.
            try
            {
                if (JalneVik.Config.ObjMem.usarBucket)
                {

                    String pathImgRemotoPadrao = Util.GetPathImgsPadrao(true);
                    String pathImgRemoto = Util.GetPathImg(tokenNova, true) + "os/";
                    BucketS3Util.CopyFile(pathImgRemotoPadrao + "logo.png", pathImgRemoto + "logo" + tokenNova + ".png", S3Client);
                    BucketS3Util.CopyFile(pathImgRemotoPadrao + "logoPerfil.png", pathImgRemoto + "logoPerfil" + tokenNova + ".png", S3Client);
                }
                if (JalneVik.Config.ObjMem.copiaLocal)
                {
                    String pathImgLocalPadrao = Util.GetPathImgsPadrao(false);

                    String pathImgLocal = Util.GetPathImg(tokenNova, false) + "os/";
                    if (!Directory.Exists(pathImgLocal))
                    {
                        Directory.CreateDirectory(pathImgLocal);
                    }

                    System.IO.File.Copy(pathImgLocalPadrao + "logo.png", pathImgLocal + "logo" + tokenNova + ".png");
                    System.IO.File.Copy(pathImgLocalPadrao + "logoPerfil.png", pathImgLocal + "logoPerfil" + tokenNova + ".png");
                }

            }
            catch (Exception)
            {

            }


            // Sends the activation code by SMS when enabled and by email, then emails a summary of
            // the new professional. Failures here are ignored, so the returned login never depends
            // on delivery.
            try
            {
                var configApp = mhContext.ConfigSiteApp.FirstOrDefault();
                if (JalneVik.Config.ObjMem.enviarSMS && pessoa != null && !String.IsNullOrEmpty(pessoa.Telefone))
                {
                    string nomeApp = Util.GetNomeApp(mhContext);
                    // The SMS call receives this instance's ObjectContext, while the app name and
                    // the activation email use the new tenant's mhContext.
                    SMSUtil.EnviarSMS("CÓDIGO ATIVAÇÃO", pessoa.Telefone, nomeApp + " => CÓDIGO DE ATIVAÇÃO: " + pessoa.Messenger, ObjectContext);
                }
                EmailUtil.EnviaCodigoLib(pessoa.Messenger, pessoa.Email, mhContext);

                String novoCadFinal = String.Format("Novo Cadastro de Profissional!" + "\n\n" +
                "ID: {0}\n" +
                                "NOME: {1}\n" +
                                "EMAIL: {2}\n" +
                                "ESPAÇO: {3}\n" +
                                "TEMPO GRÁTIS: {4} dias\n\n",
                                    prof.IdProfissionais, prof.Nome, prof.Email, prof.EspacoAtual, JalneVik.Config.ObjMem.tempoDemo);

                EmailGerUtil.EnviarCadNovoProf(novoCadFinal);



            }
            catch (Exception)
            {

            }


            UsuarioLoginMob login1 = GetProfissional(prof);

            return new ResultadoObjDado()
            {
                objeto = login1
            };
        }

        /// <summary>
        /// Professional login against the shared database, matching email and password together in
        /// one query. The account is then checked for block and removal, and the owner person in
        /// its tenant for a pending activation code.
        /// </summary>
        public ResultadoObjDado LoginProfissional(UsuarioLoginMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.usuario) || string.IsNullOrEmpty(usuario.senha))
            {
                return new ResultadoObjDado() { erros = "Informe um usuário e senha" };
            }

            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Profissionais.FirstOrDefault(it => it.Email == usuario.usuario && it.SenhaAcesso == usuario.senha);
            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
            }

            if (prof.Bloqueado)
            {
                // The block reason is appended on its own line after the fixed message.
                return new ResultadoObjDado() { erros = "Usuário bloqueado.\n" + prof.MotivoBloqueio };
            }

            if (prof.Removido)
            {
                return new ResultadoObjDado() { erros = "Usuário cancelado." };
            }

            var mhContext = ContextoUtil.GetMHContext(prof.Token);
            var pessoa = mhContext.Pessoa.FirstOrDefault(it => it.IdPessoa == prof.IdPessoa);

            // The same activation rule as LoginMhUsuario, applied to the professional's owner
            // person and saved in that tenant's context.
            if (!String.IsNullOrEmpty(pessoa.Messenger))
            {
                if (String.IsNullOrEmpty(usuario.codLib))
                {
                    return new ResultadoObjDado() { erros = "Usuário ainda não foi ativado" };
                }
                if (pessoa.Messenger != usuario.codLib)
                {
                    return new ResultadoObjDado() { erros = "Código de ativação inválido" };
                }

                pessoa.Messenger = null;
                mhContext.SaveChanges();
            }


            usuario = GetProfissional(prof);
            return new ResultadoObjDado() { objeto = usuario };

        }
        /// <summary>
        /// Builds a professional's login from the owner person in its tenant and the shared
        /// professional record. The username is the person's email, tokenInfo is the tenant token,
        /// and the colours, app, id code and plan come from the professional.
        /// </summary>
        public UsuarioLoginMob GetProfissional(Profissionais prof)
        {
            var mhContext = ContextoUtil.GetMHContext(prof.Token);
            var p = mhContext.Pessoa.FirstOrDefault(it => it.IdPessoa == prof.IdPessoa);

            UsuarioLoginMob usuario = new UsuarioLoginMob();
            usuario.idPessoa = p.IdPessoa;
            usuario.nome = p.Nome;
            usuario.idProfissional = prof.IdProfissionais;
            if (!String.IsNullOrEmpty(p.Apelido))
            {
                usuario.nome = p.Apelido;
            }
            usuario.senha = p.SenhaAcesso;
            usuario.usuario = p.Email;
            usuario.usarTokenPath = JalneVik.Config.ObjMem.tokenPath;
            usuario.func = p.Func;
            usuario.adm = p.Adm;
            usuario.tokenInfo = prof.Token;
            usuario.corFonte = prof.CorFonte;
            usuario.corFonteMenu = prof.CorFonteMenu;
            usuario.corFundo = prof.CorFundo;
            usuario.corFundoMenu = prof.CorFundoMenu;
            // nomeFonte is filled from ObjMem.msgDemo for professionals, whereas GetClienteProf
            // takes it from the professional's NomeFonte.
            usuario.nomeFonte = JalneVik.Config.ObjMem.msgDemo;
            usuario.corSite = prof.CorSite;
            usuario.appMh = prof.AppMh;
            usuario.codigoId = prof.CodigoId;
            usuario.idPlano = prof.IdPlanos;

            usuario.dataCad = prof.DataCad;

            // An instance built without a token adopts this professional's token, which later
            // calls such as AlterarSenhaProf then use.
            if (String.IsNullOrEmpty(token))
            {
                token = prof.Token;
            }

            // Both logo flags are set true without checking that the logo files exist.
            usuario.comLogo = true;
            usuario.comLogoPerfil = true;

            if (JalneVik.Config.ObjMem.usarBucket)
            {
                // The bucket address is filled only when bucket storage is on, and is left unset
                // otherwise.
                usuario.endBucket = JalneVik.Config.ObjMem.endBucketAplicativo;
            }


            return usuario;
        }

        /// <summary>
        /// Advertiser login: email and password must match together in the Anunciantes table, and
        /// the result is mapped by GetAnunciante with no activation or block check.
        /// </summary>
        public ResultadoObjDado LoginAnunciante(UsuarioLoginMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.usuario) || string.IsNullOrEmpty(usuario.senha))
            {
                return new ResultadoObjDado() { erros = "Informe um usuário e senha" };
            }

            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Anunciantes.FirstOrDefault(it => it.Email == usuario.usuario && it.SenhaAcesso == usuario.senha);
            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
            }


            usuario = GetAnunciante(prof);
            return new ResultadoObjDado() { objeto = usuario };

        }

        /// <summary>
        /// Maps an advertiser to the common login shape. IdAnunciantes goes into both idPessoa and
        /// idProfissional, tokenInfo is empty, and token is turned from null into an empty string.
        /// </summary>
        public UsuarioLoginMob GetAnunciante(Anunciantes prof)
        {
            UsuarioLoginMob usuario = new UsuarioLoginMob();
            usuario.idPessoa = prof.IdAnunciantes;
            usuario.nome = prof.Nome;
            usuario.idProfissional = prof.IdAnunciantes;
            usuario.senha = prof.SenhaAcesso;
            usuario.usuario = prof.Email;
            usuario.usarTokenPath = JalneVik.Config.ObjMem.tokenPath;
            usuario.adm = prof.Adm;
            usuario.tokenInfo = "";

            usuario.dataCad = prof.DataCad;

            if (String.IsNullOrEmpty(token))
            {
                token = "";
            }

            return usuario;
        }

        /// <summary>
        /// Changes an advertiser's password. The advertiser is found by usuario.idPessoa, which
        /// holds IdAnunciantes as GetAnunciante fills it.
        /// </summary>
        public ResultadoObjDado AlterarSenhaAnunciante(AlterarSenhaMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.senhaAtual) || string.IsNullOrEmpty(usuario.novaSenha))
            {
                return new ResultadoObjDado() { erros = "Dados incompletos" };
            }

            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Anunciantes.FirstOrDefault(it => it.IdAnunciantes == usuario.idPessoa);
            if (prof.SenhaAcesso != usuario.senhaAtual)
            {
                return new ResultadoObjDado() { erros = "Senha atual inválida" };
            }

            prof.SenhaAcesso = usuario.novaSenha;
            gerContext.SaveChanges();

            return new ResultadoObjDado();

        }

        /// <summary>
        /// Sends a new random password to an advertiser found by email. The address format is
        /// checked only after the lookup, and the typed address is used both as the identifier and
        /// as the recipient.
        /// </summary>
        public ResultadoObjDado RecuperarSenhaAnunciante(String email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return new ResultadoObjDado() { erros = "Dados não informados" };
            }


            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Anunciantes.FirstOrDefault(it => it.Email == email);


            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Anunciante não localizado" };
            }


            Regex emailFormat = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!emailFormat.IsMatch(email))
            {
                return new ResultadoObjDado() { erros = "E-Mail não esta em um formato correto.\n" };
            }


            prof.SenhaAcesso = Util.RandomString(6).ToLower();

            EmailUtil.EnviaSenhaRecuperada(email, email, prof.SenhaAcesso);


            gerContext.SaveChanges();

            return new ResultadoObjDado();

        }

        /// <summary>
        /// Creates an advertiser from qd.valor (email), qd.valor2 (name) and qd.valor3 (password)
        /// through AnuncianteGerLibMob.UpdateAnunciante, then returns its login.
        /// </summary>
        public ResultadoObjDado CadNovoAnunciante(QueryDado qd)
        {

            string erros = "";
            if (String.IsNullOrEmpty(qd.valor))
            {
                erros += "Informe o email\n";
            }
            if (String.IsNullOrEmpty(qd.valor2))
            {
                erros += "Informe o nome\n";
            }
            if (String.IsNullOrEmpty(qd.valor3))
            {
                erros += "Informe uma senha\n";
            }

            if (!String.IsNullOrEmpty(erros))
            {
                return new ResultadoObjDado()
                {
                    erros = erros
                };
            }

            // If an exception is thrown before UpdateAnunciante returns, res is still null and
            // null is what the catch returns.
            ResultadoObjDado res = null;
            try
            {
                AnuncianteGerLibMob libAnu = new AnuncianteGerLibMob(token, S3Client);
                AnuncianteGerMob anuncianteM = new AnuncianteGerMob();
                anuncianteM.email = qd.valor;
                anuncianteM.nome = qd.valor2;

                res = libAnu.UpdateAnunciante(anuncianteM, qd.valor3);

                if (res.comErros)
                {
                    return res;
                }
            }
            catch (Exception)
            {
                return res;
            }

            // The new advertiser is read back by email from a new shared context so its generated
            // id and DataCad reach GetAnunciante.
            var gerContext = ContextoUtil.GetGerContext();
            var anunciante = gerContext.Anunciantes.FirstOrDefault(it => it.Email == qd.valor);

            UsuarioLoginMob l = this.GetAnunciante(anunciante);

            return new ResultadoObjDado() { objeto = l };

        }

        /// <summary>
        /// Issues a new activation code for a professional's owner person, found through the
        /// professional's email and token, and saves it in that tenant.
        /// </summary>
        public ResultadoObjDado ReenviarCodLibProf(String email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return new ResultadoObjDado() { erros = "Dados não informados" };
            }


            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Profissionais.FirstOrDefault(it => it.Email == email);

            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Profissional não localizado" };
            }


            var mhContext = ContextoUtil.GetMHContext(prof.Token);
            var pessoa = mhContext.Pessoa.Include(it => it.PessoaJuridica).Include(it => it.PessoaFisica).FirstOrDefault(it => it.IdPessoa == prof.IdPessoa);
            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Usuário não localizado" };
            }

            Regex emailFormat = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!emailFormat.IsMatch(pessoa.Email))
            {
                return new ResultadoObjDado() { erros = "E-Mail não esta em um formato correto.\n" };
            }

            pessoa.Messenger = Util.RandomNumero(6);
            EmailUtil.EnviaCodigoLib(pessoa.Messenger, pessoa.Email, mhContext);

            mhContext.SaveChanges();

            return new ResultadoObjDado();

        }



        /// <summary>
        /// Builds a professional client's login from three sources. The client record gives
        /// idCliente and the email used as username. The tenant person gives the name, password and
        /// roles. The professional gives the token, colours, font, app and plan.
        /// </summary>
        public UsuarioLoginMob GetClienteProf(Clientes prof, BrameTia.NordeVik.Pessoa p, Profissionais profissional)
        {
            UsuarioLoginMob usuario = new UsuarioLoginMob();
            usuario.idCliente = prof.IdClientes;
            usuario.idPessoa = p.IdPessoa;
            usuario.nome = p.Nome;
            usuario.nomeProf = profissional.Nome;
            if (!String.IsNullOrEmpty(p.Apelido))
            {
                usuario.nome = p.Apelido;
            }
            usuario.senha = p.SenhaAcesso;
            usuario.usuario = prof.Email;
            usuario.usarTokenPath = JalneVik.Config.ObjMem.tokenPath;
            usuario.func = p.Func;
            usuario.adm = p.Adm;
            usuario.tokenInfo = profissional.Token;
            usuario.corFonte = profissional.CorFonte;
            usuario.corFonteMenu = profissional.CorFonteMenu;
            usuario.corFundo = profissional.CorFundo;
            usuario.corFundoMenu = profissional.CorFundoMenu;
            usuario.nomeFonte = profissional.NomeFonte;
            usuario.appMh = profissional.AppMh;
            usuario.idPlano = profissional.IdPlanos;

            usuario.dataCad = profissional.DataCad;

            // As in GetProfissional, an instance without a token adopts the professional's token.
            if (String.IsNullOrEmpty(token))
            {
                token = profissional.Token;
            }

            usuario.comLogo = true;
            usuario.comLogoPerfil = true;


            if (JalneVik.Config.ObjMem.usarBucket)
            {
                usuario.endBucket = JalneVik.Config.ObjMem.endBucketAplicativo;
            }

            return usuario;
        }

        /// <summary>
        /// Client login. Email and password must match a client, the client must not be blocked,
        /// and the first professional link is used to open the right tenant. multiProjetos is set
        /// when there is more than one link or more than one active project.
        /// </summary>
        public ResultadoObjDado LoginClienteProf(UsuarioLoginMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.usuario) || string.IsNullOrEmpty(usuario.senha))
            {
                return new ResultadoObjDado() { erros = "Informe um usuário e senha" };
            }

            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Clientes.Include(it => it.ClientesProfissionais).FirstOrDefault(it => it.Email == usuario.usuario && it.SenhaAcesso == usuario.senha);
            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Usuário ou senha inválidos" };
            }

            if (prof.Bloqueio)
            {
                return new ResultadoObjDado() { erros = "Usuário bloqueado.\n" + prof.MotivoBloqueio };
            }

            bool multiProjeto = false;

            // The first loaded link decides which professional and tenant person the session uses,
            // even when the client has several links.
            var cliProf = prof.ClientesProfissionais.FirstOrDefault();
            if (prof.ClientesProfissionais.Count() > 1)
            {
                multiProjeto = true;
            }


            if (cliProf == null)
            {
                return new ResultadoObjDado() { erros = "Nenhum vinculo de profissional localizado" };
            }


            var profissional = gerContext.Profissionais.FirstOrDefault(it => it.IdProfissionais == cliProf.IdProfissionais);

            var mhContext = ContextoUtil.GetMHContext(profissional.Token);
            var pessoa = mhContext.Pessoa.FirstOrDefault(it => it.IdPessoa == cliProf.IdPessoaProf);


            // Counts projects for this person that are not in the bin and whose contract is still
            // valid now; two or more such projects also set multiProjetos.
            if (mhContext.OrdemServico.Where(it => it.IdDestinatario == pessoa.IdPessoa && it.Lixo == false && it.DataValidadeContrato >= DateTime.Now).Count() > 1)
            {
                multiProjeto = true;
            }


            // Same activation rule as the other logins, applied to the client's person in the
            // professional's tenant.
            if (!String.IsNullOrEmpty(pessoa.Messenger))
            {
                if (String.IsNullOrEmpty(usuario.codLib))
                {
                    return new ResultadoObjDado() { erros = "Usuário ainda não foi ativado" };
                }
                if (pessoa.Messenger != usuario.codLib)
                {
                    return new ResultadoObjDado() { erros = "Código de ativação inválido" };
                }

                pessoa.Messenger = null;
                mhContext.SaveChanges();
            }

            usuario = GetClienteProf(prof, pessoa, profissional);
            if (multiProjeto)
            {
                usuario.multiProjetos = true;
            }

            return new ResultadoObjDado() { objeto = usuario };

        }

        /// <summary>
        /// Sends a new random password to a professional client found by email. The address format
        /// is not checked, and the new password is saved after the email is sent.
        /// </summary>
        public ResultadoObjDado RecuperarSenhaClienteProf(String usuario)
        {
            if (String.IsNullOrEmpty(usuario))
            {
                return new ResultadoObjDado() { erros = "Dados não informados" };
            }


            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Clientes.FirstOrDefault(it => it.Email == usuario);

            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Cliente não localizado" };
            }


            prof.SenhaAcesso = Util.RandomString(6).ToLower();
            EmailUtil.EnviaSenhaRecuperada(usuario, prof.Email, prof.SenhaAcesso);

            gerContext.SaveChanges();

            return new ResultadoObjDado();

        }

        /// <summary>
        /// Changes a client's password. usuario.idPessoa is matched against IdClientes, so it must
        /// carry the idCliente value from the login result, not its idPessoa.
        /// </summary>
        public ResultadoObjDado AlterarSenhaClienteProf(AlterarSenhaMob usuario)
        {
            if (string.IsNullOrEmpty(usuario.senhaAtual) || string.IsNullOrEmpty(usuario.novaSenha))
            {
                return new ResultadoObjDado() { erros = "Dados incompletos" };
            }

            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Clientes.FirstOrDefault(it => it.IdClientes == usuario.idPessoa);
            if (prof.SenhaAcesso != usuario.senhaAtual)
            {
                return new ResultadoObjDado() { erros = "Senha atual inválida" };
            }

            prof.SenhaAcesso = usuario.novaSenha;
            gerContext.SaveChanges();

            return new ResultadoObjDado();

        }

        /// <summary>
        /// Issues a new activation code for a client's person. The tenant is the one of the
        /// client's own professional (IdProfissionaisNavigation), and the person is matched by the
        /// client's IdPessoa.
        /// </summary>
        public ResultadoObjDado ReenviarCodLibClienteProf(String usuario)
        {
            if (String.IsNullOrEmpty(usuario))
            {
                return new ResultadoObjDado() { erros = "Dados não informados" };
            }

            var gerContext = ContextoUtil.GetGerContext();
            var prof = gerContext.Clientes.Include(it => it.IdProfissionaisNavigation).FirstOrDefault(it => it.Email == usuario);

            if (prof == null)
            {
                return new ResultadoObjDado() { erros = "Cliente não localizado" };
            }


            var mhContext = ContextoUtil.GetMHContext(prof.IdProfissionaisNavigation.Token);
            var pessoa = mhContext.Pessoa.Include(it => it.PessoaJuridica).Include(it => it.PessoaFisica).FirstOrDefault(it => it.IdPessoa == prof.IdPessoa);
            if (pessoa == null)
            {
                return new ResultadoObjDado() { erros = "Usuário não localizado" };
            }

            Regex emailFormat = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!emailFormat.IsMatch(pessoa.Email))
            {
                return new ResultadoObjDado() { erros = "E-Mail não esta em um formato correto.\n" };
            }

            // Replaces any earlier code. The next LoginClienteProf on this tenant person must send
            // this value as codLib.
            pessoa.Messenger = Util.RandomNumero(6);
            EmailUtil.EnviaCodigoLib(pessoa.Messenger, pessoa.Email, mhContext);

            mhContext.SaveChanges();

            return new ResultadoObjDado();

        }




    }
}
