/*
 * Keeps person records for a mobile client in one EF Core context resolved from a token. It covers
 * self-registration with an activation code, reads shaped into PessoaMhMob, a filtered and paged
 * listing, soft deletion by situation code, a combined create-or-update that can also create or
 * link a service order, and a password change. Each method reports problems in the erros text of
 * its result and returns data in objeto or listaItens. UpdatePessoaMh can also mirror a new person
 * into a second GerContext as a Clientes row, linked to the Profissionais row whose Token matches
 * the one held here.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using QRCoder;
using BrameTia.GerModels;
using BrameTia.NordeVik;
using DraleRio.MobModels.OSMh;
using JalneVik.Config;
using JalneVik.Helpers;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using BraroRel.QueryModels;
using System.Text.RegularExpressions;
using Municipios = BrameTia.NordeVik.Municipios;

namespace JalneVik.Mobile.OSMh
{
    /// <summary>
    /// Every method works through the single context created in the constructor, so an instance
    /// only sees the data behind the token it was built with.
    /// </summary>
    public class PessoaMhLibMob
    {
        /// <summary>
        /// Kept after construction because UpdatePessoaMh uses it to find the Profissionais row in
        /// the Ger context whose Token matches.
        /// </summary>
        private string token;
        /// <summary>
        /// Shared by all methods; each write commits through its SaveChanges, so changes from one
        /// call are visible to later calls on the same instance.
        /// </summary>
        private DadosEntities ObjectContext;

        public PessoaMhLibMob(string token)
        {
            this.token = token;
            // The context is resolved once here and reused for every call, not created per method.
            this.ObjectContext = ContextoUtil.GetMHContext(token);
        }

        /// <summary>
        /// Validates the registration and gathers every problem into one message. When none are
        /// found, it makes sure situation 100 exists, saves a new Pessoa flagged as App, and sends
        /// the activation code by SMS or by e-mail. It returns the input DTO with codigoLib and
        /// idPessoa filled in.
        /// </summary>
        public ResultadoObjDado InsertPessoaMh(PessoaMhMob pessoaCad)
        {
            // Messages are appended with a newline, so the client gets every failed check in one
            // reply instead of only the first.
            string erros = "";

            if (string.IsNullOrEmpty(pessoaCad.nome))
            {
                erros += "Informe um nome.\n";
            }

            if (string.IsNullOrEmpty(pessoaCad.telefone))
            {
                erros += "Informe um telefone.\n";
            }

            if (string.IsNullOrEmpty(pessoaCad.senha))
            {
                erros += "Informe uma senha.\n";
            }

            Regex rg = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!rg.IsMatch(pessoaCad.email))
            {
                erros += "E-mail não esta em um formato válido.\n";
            }

            // Compares e-mail exactly against every Pessoa row whatever its situation, so a row
            // soft-deleted with situation 500 still blocks registering that address here.
            if (ObjectContext.Pessoa.Any(it => it.Email == pessoaCad.email))
            {
                erros += "Pessoa já cadastrada.\n";
            }

            // Nothing has been written yet at this point, so a validation failure leaves the
            // database untouched.
            if (!string.IsNullOrEmpty(erros))
            {
                return new ResultadoObjDado() { erros = erros };
            }

            // The new Pessoa below references IdSituacao 100, so that row is created on first use
            // and saved first. The lookup is by description, and the row is inserted with Id 100.
            if (!ObjectContext.Situacao.Any(it => it.Descricao == "Aplicativo"))
            {
                ObjectContext.Situacao.Add(new Situacao()
                {
                    IdSituacao = 100,
                    CorFonte = "Orange",
                    CorFundo = "Black",
                    Bloqueado = false,
                    Descricao = "Aplicativo"
                });
                ObjectContext.SaveChanges();
            }
            // App = true is what the "pre" filter in GetSelPessoa selects. The phone is stored as
            // DDD plus number, for example "11" + "987654321" gives "11987654321", which the read
            // methods split apart again.
            Pessoa pes = new Pessoa()
            {
                App = true,
                Nome = pessoaCad.nome,
                Apelido = pessoaCad.nomeApp,
                Telefone = pessoaCad.ddd + pessoaCad.telefone,
                Email = pessoaCad.email,
                SenhaAcesso = pessoaCad.senha,
                IsentaContribuicao = true,
                IdSituacao = 100,
                EnviarSms = true,
                QuerReceberSms = true,
            };
            // Messenger holds the activation code from Util.RandomNumero(6). The "semativa" filter
            // in GetSelPessoa lists people whose Messenger is still non-empty.
            pes.Messenger = Util.RandomNumero(6);
            pes.DataUltUpdate = DateTime.Now;
            pes.DataCadastro = DateTime.Now;
            // An empty PessoaFisica is created with the person so that later reads and
            // UpdatePessoaMh find a row to hold the birth date.
            pes.PessoaFisica = new PessoaFisica() { DataUltUpdate = DateTime.Now };
            ObjectContext.Pessoa.Add(pes);
            // A failed save returns the exception message as the error text, and no code is sent.
            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado() { erros = ex.Message };
            }

            // IdPessoa is read after SaveChanges, so the caller gets the key of the stored row
            // along with the code.
            pessoaCad.codigoLib = pes.Messenger;
            pessoaCad.idPessoa = pes.IdPessoa;

            // The code goes by SMS only when the first ConfigSiteApp row exists, both SendSms and
            // SendSms2 are true, and the phone is non-empty. In every other case it is sent by
            // e-mail to the registered address.
            ConfigSiteApp config = ObjectContext.ConfigSiteApp.FirstOrDefault();
            if (config != null && config.SendSms && config.SendSms2 && pes != null && !string.IsNullOrEmpty(pes.Telefone))
            {
                var nomeApp = Util.GetNomeApp(ObjectContext);
                SMSUtil.EnviarSMS("CÓDIGO ATIVAÇÃO", pes.Telefone, nomeApp + " => CÓDIGO DE ATIVAÇÃO: " + pes.Messenger, ObjectContext);

            }
            else
            {
                EmailUtil.EnviaCodigoLib(pes.Messenger, pes.Email, ObjectContext);
            }

            return new ResultadoObjDado() { objeto = pessoaCad };
        }

        /// <summary>
        /// Loads the person with PessoaFisica and the municipality navigation, so the birth date
        /// and city name come from the same query. It then flattens them into PessoaMhMob and a
        /// client address.
        /// </summary>
        public ResultadoObjDado GetPessoaById(QueryDado qd)
        {
            Pessoa pessoa = ObjectContext.Pessoa.Include(it => it.PessoaFisica).Include(it => it.CodigoMunicipioNavigation).FirstOrDefault(it => it.IdPessoa == qd.valorInt);

            PessoaMhMob pessoaCad = new PessoaMhMob()
            {
                idPessoa = pessoa.IdPessoa,
                nome = pessoa.Nome,
                email = pessoa.Email,
                senha = pessoa.SenhaAcesso,
                enviarSMS = pessoa.EnviarSms,
                podeSMS = pessoa.QuerReceberSms,
                nomeApp = pessoa.Apelido,
                usuario = pessoa.UsuarioAcesso,
            };

            // The length test uses the raw stored string, while the split works on its digits
            // only. For example "11987654321" gives ddd "11" and telefone "987654321". A value of
            // 8 characters or fewer is returned as stored, with no DDD.
            string telefone = Util.ExtraiNumeros(pessoa.Telefone ?? "");
            if ((pessoa.Telefone ?? "").Length > 8)
            {
                pessoaCad.telefone = telefone.Substring(2);
                pessoaCad.ddd = telefone.Substring(0, 2);
            }
            else
            {
                pessoaCad.telefone = pessoa.Telefone;
            }
            if (pessoa.PessoaFisica != null)
            {
                pessoaCad.dataNasc = pessoa.PessoaFisica.DataNascimento;
            }

            pessoaCad.endCli = new EndPessoaMhMob()
            {
                bairro = pessoa.Bairro,
                cep = pessoa.Cep,
                codigoMun = pessoa.CodigoMunicipio,
                complemento = pessoa.Complemento,
                endereco = pessoa.Logradouro,
                numero = pessoa.Numero,
                idPessoa = pessoa.IdPessoa,
            };
            if (pessoa.CodigoMunicipioNavigation != null)
            {
                pessoaCad.endCli.cidade = pessoa.CodigoMunicipioNavigation.Nome;
            }

            // tipo starts at its default and becomes 1 for a Func person. It then becomes 3
            // whenever the situation is neither 1 nor 100, and this applies even if the person is
            // Func.
            if (pessoa.Func)
            {
                pessoaCad.tipo = 1;
            }

            if (pessoa.IdSituacao != 1 && pessoa.IdSituacao != 100)
            {
                pessoaCad.tipo = 3;
            }

            return new ResultadoObjDado() { objeto = pessoaCad };
        }

        /// <summary>
        /// Resolves the person through the service order's IdDestinatario. It returns the same
        /// shape as GetPessoaById, plus idOS and a second address taken from the order's reference
        /// fields.
        /// </summary>
        public ResultadoObjDado GetPessoaByIdOS(QueryDado qd)
        {
            var idOS = qd.valorInt;
            OrdemServico os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == idOS);
            // A missing order and an order without a recipient give different messages, so the
            // client can tell the two cases apart.
            if (os == null)
            {
                return new ResultadoObjDado() { erros = "O.S. não localizada" };
            }
            if (!os.IdDestinatario.HasValue)
            {
                return new ResultadoObjDado() { erros = "O.S. sem cliente" };
            }

            int idPessoa = os.IdDestinatario.Value;
            Pessoa pessoa = ObjectContext.Pessoa.Include(it => it.PessoaFisica).Include(it => it.CodigoMunicipioNavigation).FirstOrDefault(it => it.IdPessoa == idPessoa);

            PessoaMhMob pessoaCad = new PessoaMhMob()
            {
                idPessoa = pessoa.IdPessoa,
                nome = pessoa.Nome,
                email = pessoa.Email,
                senha = pessoa.SenhaAcesso,
                idOS = idOS,
                enviarSMS = pessoa.EnviarSms,
                podeSMS = pessoa.QuerReceberSms,
                nomeApp = pessoa.Apelido,
                usuario = pessoa.UsuarioAcesso,
            };

            string telefone = Util.ExtraiNumeros(pessoa.Telefone ?? "");
            if ((pessoa.Telefone ?? "").Length > 8)
            {
                pessoaCad.telefone = telefone.Substring(2);
                pessoaCad.ddd = telefone.Substring(0, 2);
            }
            else
            {
                pessoaCad.telefone = pessoa.Telefone;
            }
            if (pessoa.PessoaFisica != null)
            {
                pessoaCad.dataNasc = pessoa.PessoaFisica.DataNascimento;
            }
            // Unlike GetPessoaById, a missing birth date is replaced by the current time, so
            // dataNasc is never null in this result.
            if (!pessoaCad.dataNasc.HasValue)
            {
                pessoaCad.dataNasc = DateTime.Now;
            }
            pessoaCad.endCli = new EndPessoaMhMob()
            {
                bairro = pessoa.Bairro,
                cep = pessoa.Cep,
                codigoMun = pessoa.CodigoMunicipio,
                complemento = pessoa.Complemento,
                endereco = pessoa.Logradouro,
                numero = pessoa.Numero,
                idPessoa = pessoa.IdPessoa,
            };
            if (pessoa.CodigoMunicipioNavigation != null)
            {
                pessoaCad.endCli.cidade = pessoa.CodigoMunicipioNavigation.Nome;
            }

            // The endObra address comes from the order's *Ref fields and carries the person's id,
            // not the order's.
            pessoaCad.endObra = new EndPessoaMhMob()
            {
                bairro = os.BairroRef,
                cep = os.CepRef,
                codigoMun = os.CodigoMunicipioRef,
                complemento = os.ComplementoRef,
                endereco = os.LogradouroRef,
                numero = os.NumeroRef,
                idPessoa = pessoa.IdPessoa,
            };
            // No municipality navigation is loaded for the order, so the city name needs a
            // separate Municipios lookup, and it is skipped when the code is empty or unknown.
            if (!string.IsNullOrEmpty(os.CodigoMunicipioRef))
            {
                Municipios pessoaMun = ObjectContext.Municipios.FirstOrDefault(it => it.CodigoMunicipio == os.CodigoMunicipioRef);
                if (pessoaMun != null)
                {
                    pessoaCad.endObra.cidade = pessoaMun.Nome;
                }
            }

            return new ResultadoObjDado() { objeto = pessoaCad };
        }

        /// <summary>
        /// valor2 chooses one named filter, valor adds a text search, and skip/take page the
        /// result. totItens reports the count before paging, so the client can work out the number
        /// of pages.
        /// </summary>
        public ResultadoListaDado GetSelPessoa(QueryDado qd)
        {
            List<SelPessoaMob> listaPessoas = new List<SelPessoaMob>();
            IQueryable<Pessoa> listaPes = ObjectContext.Pessoa.Include(it => it.PessoaFisica);
            // Most filters limit people to situations 1 and 100. "inativa" is their complement,
            // "lixo" selects 500, and any key not listed falls through to "everything except 500".
            if (qd.valor2 == "func")
            {
                listaPes = listaPes.Where(it => it.Func && (it.IdSituacao == 1 || it.IdSituacao == 100));
            }
            else if (qd.valor2 == "adm")
            {
                listaPes = listaPes.Where(it => it.Adm && (it.IdSituacao == 1 || it.IdSituacao == 100));
            }
            else if (qd.valor2 == "cli")
            {
                listaPes = listaPes.Where(it => !it.Func && !it.Forn && (it.IdSituacao == 1 || it.IdSituacao == 100));
            }
            else if (qd.valor2 == "cliativos")
            {
                // "cliativos" gathers the recipients of orders that are not trashed and have no
                // DataConcluido. When there are no such orders, the filter becomes IdPessoa < 0
                // instead of building the id list.
                if (ObjectContext.OrdemServico.Where(it => it.Lixo == false && it.DataConcluido == null).Any())
                {
                    List<int?> listaIdsCli = ObjectContext.OrdemServico.Where(it => it.Lixo == false && it.DataConcluido == null).Select(it => it.IdDestinatario).Distinct().ToList();
                    listaPes = listaPes.Where(it => listaIdsCli.Contains(it.IdPessoa) && (it.IdSituacao == 1 || it.IdSituacao == 100));
                }
                else
                {
                    listaPes = listaPes.Where(it => it.IdPessoa < 0);
                }
            }
            else if (qd.valor2 == "cliinativos")
            {
                // Uses the same pattern with completed orders. A person who has both open and
                // completed orders appears under both "cliativos" and "cliinativos".
                if (ObjectContext.OrdemServico.Where(it => it.Lixo == false && it.DataConcluido != null).Any())
                {
                    List<int?> listaIdsCli = ObjectContext.OrdemServico.Where(it => it.Lixo == false && it.DataConcluido != null).Select(it => it.IdDestinatario).Distinct().ToList();
                    listaPes = listaPes.Where(it => listaIdsCli.Contains(it.IdPessoa) && (it.IdSituacao == 1 || it.IdSituacao == 100));
                }
                else
                {
                    listaPes = listaPes.Where(it => it.IdPessoa < 0);
                }
            }
            else if (qd.valor2 == "inativa")
            {
                // Includes situation 500, so soft-deleted people are listed here along with every
                // other situation outside 1 and 100.
                listaPes = listaPes.Where(it => it.IdSituacao != 1 && it.IdSituacao != 100);
            }
            else if (qd.valor2 == "podesms")
            {
                listaPes = listaPes.Where(it => it.QuerReceberSms == true && (it.IdSituacao == 1 || it.IdSituacao == 100));
            }
            else if (qd.valor2 == "enviarsms")
            {
                listaPes = listaPes.Where(it => it.EnviarSms == true && (it.IdSituacao == 1 || it.IdSituacao == 100));
            }
            else if (qd.valor2 == "lixo")
            {
                listaPes = listaPes.Where(it => it.IdSituacao == 500);
            }
            else if (qd.valor2 == "pre")
            {
                listaPes = listaPes.Where(it => it.App == true);
            }
            else if (qd.valor2 == "semativa")
            {
                listaPes = listaPes.Where(it => it.Messenger != null && it.Messenger != "");
            }
            else
            {
                listaPes = listaPes.Where(it => it.IdSituacao != 500);
            }

            // Substring match on name, phone, mobile and e-mail, applied on top of whichever
            // filter was chosen.
            if (!string.IsNullOrEmpty(qd.valor))
            {
                listaPes = listaPes.Where(it => it.Nome.Contains(qd.valor) || it.Telefone.Contains(qd.valor) || it.Celular.Contains(qd.valor) || it.Email.Contains(qd.valor));
            }

            // Counted before Skip/Take, so totItens is the full filtered total and not the size of
            // one page.
            var totItens = listaPes.Count();

            // skip is a page index, not a row count. With skip = 2 and take = 20, it skips 40 rows
            // and returns rows 41–60. Ordering by IdPessoa after Nome keeps people with the same
            // name in a stable order across pages.
            listaPes = listaPes.OrderBy(it => it.Nome).ThenBy(it => it.IdPessoa).Skip(qd.skip * qd.take).Take(qd.take);
            // Captured once, so every row in the page is compared against the same instant.
            DateTime dataAgora = DateTime.Now;
            foreach (Pessoa item in listaPes.ToList())
            {
                SelPessoaMob selPessoaCad = new SelPessoaMob()
                {
                    idPessoa = item.IdPessoa,
                    nome = item.Nome,
                    nomeApp = item.Apelido,
                    telefone = item.Telefone,
                    email = item.Email,
                };

                // Runs one query per listed person. projetosAtivos is true when that person is the
                // recipient of any order that is not trashed and whose contract validity is later
                // than dataAgora.
                if (ObjectContext.OrdemServico.Any(it => it.IdDestinatario == item.IdPessoa && it.Lixo == false && it.DataValidadeContrato > dataAgora))
                {
                    selPessoaCad.projetosAtivos = true;
                }
                else
                {
                    selPessoaCad.projetosAtivos = false;
                }

                if (item.PessoaFisica != null)
                {
                    selPessoaCad.dataNasc = item.PessoaFisica.DataNascimento;
                }

                listaPessoas.Add(selPessoaCad);
            }

            return new ResultadoListaDado() { listaItens = listaPessoas, totItens = totItens };
        }
        /// <summary>
        /// Soft-deletes by setting IdSituacao to 500, the value the "lixo" filter lists and the
        /// default filter hides. A positive valorInt targets one person and takes precedence over
        /// valor. When neither is given, it returns success without changing anything.
        /// </summary>
        public ResultadoObjDado DeletePessoa(QueryDado qd)
        {
            if (qd.valorInt > 0)
            {
                int idImg = qd.valorInt;
                Pessoa img = ObjectContext.Pessoa.FirstOrDefault(it => it.IdPessoa == idImg);
                img.IdSituacao = 500;
                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado() { erros = "Dificuldade ao excluir dados" };
                }

            }
            else if (!string.IsNullOrEmpty(qd.valor))
            {
                // The ids are parsed from the text in valor, and all matching rows are marked and
                // committed in a single SaveChanges. Ids with no matching row are ignored.
                List<int> lista = Util.ExtraiValoresInt(qd.valor);

                foreach (Pessoa pes in ObjectContext.Pessoa.Where(it => lista.Contains(it.IdPessoa)))
                {
                    pes.IdSituacao = 500;
                }

                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception)
                {
                    return new ResultadoObjDado() { erros = "Dificuldade ao excluir dados" };
                }
            }

            return new ResultadoObjDado() { objeto = null };
        }

        /// <summary>
        /// Creates the person when idPessoa is 0 and updates it otherwise. It then applies type
        /// flags, optionally creates or edits a service order, and may create or link a client in
        /// the Ger context. If the e-mail already belongs to another person, it returns that person
        /// and an order instead of saving the input.
        /// </summary>
        public ResultadoObjDado UpdatePessoaMh(PessoaMhMob pessoaCad)
        {
            string erros = "";

            if (string.IsNullOrEmpty(pessoaCad.nome))
            {
                erros += "Informe um nome.\n";
            }

            if (string.IsNullOrEmpty(pessoaCad.telefone))
            {
                erros += "Informe um telefone.\n";
            }

            // A birth date is required here, although InsertPessoaMh does not ask for one.
            if (!pessoaCad.dataNasc.HasValue)
            {
                erros += "Informe a data nascimento.\n";
            }

            Regex rg = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!rg.IsMatch(pessoaCad.email))
            {
                erros += "E-mail não esta em um formato válido.\n";
            }

            // The person's own row is excluded, so keeping the same e-mail on update is not a
            // conflict. This branch runs before the error check below, so it returns even when
            // earlier messages were collected.
            if (ObjectContext.Pessoa.Any(it => it.Email == pessoaCad.email && it.IdPessoa != pessoaCad.idPessoa))
            {
                var pAtiva = ObjectContext.Pessoa.FirstOrDefault(it => it.Email == pessoaCad.email && it.IdPessoa != pessoaCad.idPessoa);
                if (pAtiva != null)
                {
                    // A soft-deleted owner of the e-mail is revived with situation 1. Only its
                    // name and phone are overwritten, and the phone is stored without the DDD. An
                    // order is created only if the owner has no order that is not trashed.
                    if (pAtiva.IdSituacao == 500)
                    {
                        pAtiva.Nome = pessoaCad.nome;
                        pAtiva.Telefone = pessoaCad.telefone;
                        pAtiva.DataUltUpdate = DateTime.Now;
                        pAtiva.IdSituacao = 1;
                        ObjectContext.SaveChanges();
                        pessoaCad.idPessoa = pAtiva.IdPessoa;

                        if (!ObjectContext.OrdemServico.Any(it => it.IdDestinatario == pAtiva.IdPessoa && it.Lixo == false))
                        {
                            // Saving right after CriarOSMH fills in IdOrdemServico before it is
                            // copied into osRef.
                            OrdemServico novaOS = Util.CriarOSMH(pAtiva.IdPessoa, ObjectContext);
                            ObjectContext.SaveChanges();
                            pessoaCad.osRef = new OSMhAdmMob()
                            {
                                idCliente = pAtiva.IdPessoa,
                                cliente = pAtiva.Nome,
                                idOS = novaOS.IdOrdemServico,
                                iduOS = novaOS.Idu,
                                status = novaOS.IdStatusOrdemServico,
                                dataContrato = DateTime.Now,
                                reunioes = novaOS.Reunioes ?? 1,
                                visitas = novaOS.Visitas ?? 1,
                                visitasExtras = novaOS.VisitasExtras ?? 0,
                            };
                            pessoaCad.osRef.datas = new OSMhDatasAdmMob()
                            {
                                status1 = novaOS.Status1,
                                status2 = novaOS.Status2,
                                status3 = novaOS.Status3,
                                status4 = novaOS.Status4,
                                status5 = novaOS.Status5,
                                status6 = novaOS.Status6,
                                status7 = novaOS.Status7,
                                status8 = novaOS.Status8,
                            };
                        }

                        return new ResultadoObjDado() { objeto = pessoaCad };
                    }

                    // For an owner who is not deleted, none of the person's data is changed. The
                    // caller only gets the id plus that person's first open order, which is
                    // created if absent.
                    var pessoaOS = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdDestinatario == pAtiva.IdPessoa && it.Lixo == false);
                    if (pessoaOS == null)
                    {
                        pessoaOS = Util.CriarOSMH(pAtiva.IdPessoa, ObjectContext);
                        ObjectContext.SaveChanges();
                    }
                    pessoaCad.osRef = new OSMhAdmMob()
                    {
                        idCliente = pAtiva.IdPessoa,
                        cliente = pAtiva.Nome,
                        idOS = pessoaOS.IdOrdemServico,
                        iduOS = pessoaOS.Idu,
                        status = pessoaOS.IdStatusOrdemServico,
                        dataContrato = DateTime.Now,
                        reunioes = pessoaOS.Reunioes ?? 1,
                        visitas = pessoaOS.Visitas ?? 1,
                        visitasExtras = pessoaOS.VisitasExtras ?? 0,
                    };
                    pessoaCad.osRef.datas = new OSMhDatasAdmMob()
                    {
                        status1 = pessoaOS.Status1,
                        status2 = pessoaOS.Status2,
                        status3 = pessoaOS.Status3,
                        status4 = pessoaOS.Status4,
                        status5 = pessoaOS.Status5,
                        status6 = pessoaOS.Status6,
                        status7 = pessoaOS.Status7,
                        status8 = pessoaOS.Status8,
                    };
                    pessoaCad.idPessoa = pAtiva.IdPessoa;
                    return new ResultadoObjDado() { objeto = pessoaCad };
                }
            }

            if (!string.IsNullOrEmpty(erros))
            {
                return new ResultadoObjDado() { erros = erros };
            }

            // Stays null unless the Ger context is in use. It ends up holding either a new client
            // to insert or the existing client found by e-mail, and the sync block near the end
            // runs only when it is set.
            Clientes cliGer = null;

            Pessoa pes;
            if (pessoaCad.idPessoa == 0)
            {
                pes = new Pessoa() { IsentaContribuicao = true, IdSituacao = 1 };


                // A non-empty ObjMem.baseToken turns on mirroring into the Ger context. A new Ger
                // client is prepared only when no client there already has this e-mail.
                if (!string.IsNullOrEmpty(ObjMem.baseToken))
                {
                    GerContext GerObjectContext = ContextoUtil.GetGerContext();
                    if (!GerObjectContext.Clientes.Any(it => it.Email == pessoaCad.email))
                    {
                        string acessoUnico = "";
                        // Draws values until one is not used as a Usuario in Ger Clientes. The
                        // same value becomes the person's UsuarioAcesso.
                        do
                        {
                            acessoUnico = Util.RandomNumero(6);
                        } while (GerObjectContext.Clientes.Any(it => it.Usuario == acessoUnico));
                        pes.UsuarioAcesso = acessoUnico;

                        // The Ger password is the last four characters of the phone without the
                        // DDD, for example "987654321" gives "4321". A phone shorter than four
                        // characters is used whole.
                        string senha = "";
                        if (pessoaCad.telefone.Length < 4)
                        {
                            senha = pessoaCad.telefone;
                        }
                        else
                        {
                            senha = pessoaCad.telefone.Substring(pessoaCad.telefone.Length - 4);
                        }

                        // It is not added to the Ger context yet, because IdPessoa only exists
                        // after the person is saved below.
                        cliGer = new Clientes()
                        {
                            DataCad = DateTime.Now,
                            Usuario = acessoUnico,
                            Email = pessoaCad.email,
                            Telefone = pessoaCad.ddd + pessoaCad.telefone,
                            SenhaAcesso = senha,
                        };
                    }
                }

                pes.DataCadastro = DateTime.Now;
                pes.PessoaFisica = new PessoaFisica() { DataUltUpdate = DateTime.Now };
                ObjectContext.Pessoa.Add(pes);
            }
            else
            {
                // For an existing person, the Ger client is looked up by e-mail only, so any
                // client with that address is linked in the sync block.
                if (!string.IsNullOrEmpty(ObjMem.baseToken))
                {
                    GerContext GerObjectContext = ContextoUtil.GetGerContext();
                    cliGer = GerObjectContext.Clientes.FirstOrDefault(it => it.Email == pessoaCad.email);
                }

                pes = ObjectContext.Pessoa.Include(it => it.PessoaFisica).FirstOrDefault(it => it.IdPessoa == pessoaCad.idPessoa);
            }

            // These fields are overwritten on both create and update, including the password,
            // which an empty senha clears before the fallback below.
            pes.DataUltUpdate = DateTime.Now;
            pes.Nome = pessoaCad.nome;
            pes.Apelido = pessoaCad.nomeApp;
            pes.Telefone = pessoaCad.ddd + pessoaCad.telefone;
            pes.Email = pessoaCad.email;
            pes.SenhaAcesso = pessoaCad.senha;
            pes.EnviarSms = pessoaCad.enviarSMS;
            pes.QuerReceberSms = pessoaCad.podeSMS;

            // When no password was given, it uses the last four characters of the stored
            // DDD-plus-number phone, for example "11987654321" gives "4321". A phone shorter than
            // four characters leaves the password empty.
            if (string.IsNullOrEmpty(pes.SenhaAcesso))
            {
                if ((pes.Telefone ?? "").Length >= 4)
                {
                    pes.SenhaAcesso = pes.Telefone.Substring(pes.Telefone.Length - 4);
                }
            }

            // The day and month are stored in their own columns next to the full date, derived
            // from the same value.
            if (pessoaCad.dataNasc != null && pes.PessoaFisica != null)
            {
                pes.PessoaFisica.DataNascimento = pessoaCad.dataNasc;
                pes.PessoaFisica.DiaNascimento = pessoaCad.dataNasc.Value.Day;
                pes.PessoaFisica.MesNascimento = pessoaCad.dataNasc.Value.Month;
            }

            // The municipality code and its UF are set only when the code exists in Municipios.
            // Otherwise the previously stored city is kept, while the street fields are still
            // overwritten.
            if (pessoaCad.endCli != null)
            {
                pes.Cep = pessoaCad.endCli.cep;
                pes.Logradouro = pessoaCad.endCli.endereco;
                pes.Bairro = pessoaCad.endCli.bairro;
                pes.Numero = pessoaCad.endCli.numero;
                pes.Complemento = pessoaCad.endCli.complemento;
                if (!string.IsNullOrEmpty(pessoaCad.endCli.codigoMun))
                {
                    Municipios pessoaMun = ObjectContext.Municipios.FirstOrDefault(it => it.CodigoMunicipio == pessoaCad.endCli.codigoMun);
                    if (pessoaMun != null)
                    {
                        pes.CodigoMunicipio = pessoaCad.endCli.codigoMun;
                        pes.CodigoUf = pessoaMun.CodigoUf;
                    }
                }
            }

            // tipo 1 sets Func with situation 1, and tipo 2 adds Adm. tipo 1 does not clear an
            // existing Adm flag. tipo 3 sets situation 2. Any other value clears both flags and
            // sets situation 1, except that a self-registered person keeps situation 100.
            if (pessoaCad.tipo == 1)
            {
                pes.IdSituacao = 1;
                pes.Func = true;
            }
            else if (pessoaCad.tipo == 2)
            {
                pes.IdSituacao = 1;
                pes.Func = true;
                pes.Adm = true;
            }
            else if (pessoaCad.tipo == 3)
            {
                pes.IdSituacao = 2;
            }
            else
            {
                if (pes.IdSituacao != 100)
                {
                    pes.IdSituacao = 1;
                }
                pes.Func = false;
                pes.Adm = false;
            }

            // The person is saved before any order work, so a new person's IdPessoa exists when
            // CriarOSMH and PessoasOrdemServico use it.
            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado() { erros = ex.Message };
            }

            OrdemServico os = null;
            // idOS -1 skips order handling entirely, 0 creates a new order for this person, and
            // any other value edits the existing order with that id.
            if (pessoaCad.idOS != -1)
            {
                if (pessoaCad.idOS == 0)
                {
                    os = Util.CriarOSMH(pes.IdPessoa, ObjectContext);
                }
                else
                {
                    os = ObjectContext.OrdemServico.FirstOrDefault(it => it.IdOrdemServico == pessoaCad.idOS);
                }

                // The reference address follows the same rule as the client address: the city and
                // UF change only for a code found in Municipios.
                if (pessoaCad.endObra != null)
                {
                    os.CepRef = pessoaCad.endObra.cep;
                    os.LogradouroRef = pessoaCad.endObra.endereco;
                    os.BairroRef = pessoaCad.endObra.bairro;
                    os.NumeroRef = pessoaCad.endObra.numero;
                    os.ComplementoRef = pessoaCad.endObra.complemento;
                    if (!string.IsNullOrEmpty(pessoaCad.endObra.codigoMun))
                    {
                        Municipios pessoaMun = ObjectContext.Municipios.FirstOrDefault(it => it.CodigoMunicipio == pessoaCad.endObra.codigoMun);
                        if (pessoaMun != null)
                        {
                            os.CodigoMunicipioRef = pessoaCad.endObra.codigoMun;
                            os.CodigoUfref = pessoaMun.CodigoUf;
                        }
                    }
                }

                // Adds this person to the order's PessoasOrdemServico collection, which is saved
                // together with the address changes.
                if (pessoaCad.pessoaEnvolvida)
                {
                    os.PessoasOrdemServico.Add(new PessoasOrdemServico() { IdPessoa = pes.IdPessoa, Nome = pes.Nome });
                }

                try
                {
                    ObjectContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    return new ResultadoObjDado() { erros = ex.Message };
                }
            }

            // osRef is filled only for a newly created order. Edits to an existing order return
            // without it.
            if (pessoaCad.idOS == 0)
            {
                pessoaCad.osRef = new OSMhAdmMob()
                {
                    idCliente = pes.IdPessoa,
                    cliente = pes.Nome,
                    idOS = os.IdOrdemServico,
                    iduOS = os.Idu,
                    status = os.IdStatusOrdemServico,
                    dataContrato = DateTime.Now,
                    reunioes = os.Reunioes ?? 1,
                    visitas = os.Visitas ?? 1,
                    visitasExtras = os.VisitasExtras ?? 0,
                };
                pessoaCad.osRef.datas = new OSMhDatasAdmMob()
                {
                    status1 = os.Status1,
                    status2 = os.Status2,
                    status3 = os.Status3,
                    status4 = os.Status4,
                    status5 = os.Status5,
                    status6 = os.Status6,
                    status7 = os.Status7,
                    status8 = os.Status8,
                };
            }

            int idPes = pes.IdPessoa;
            // Links the person to the Profissionais row whose Token matches this instance's token.
            // A client with IdClientes at or below zero has not been inserted yet, so it gets the
            // professional and person ids and is added. The save assigns IdClientes before the
            // link check.
            if (cliGer != null)
            {
                pessoaCad.usuario = cliGer.Usuario;
                GerContext GerObjectContext = ContextoUtil.GetGerContext();
                Profissionais prof = GerObjectContext.Profissionais.FirstOrDefault(it => it.Token == token);

                bool ehNovoCli = false;
                if (cliGer.IdClientes <= 0)
                {
                    ehNovoCli = true;
                    cliGer.IdProfissionais = prof.IdProfissionais;
                    cliGer.IdPessoa = idPes;
                    GerObjectContext.Clientes.Add(cliGer);
                }
                GerObjectContext.SaveChanges();

                // One ClientesProfissionais row per professional, client and person triple, so
                // repeated updates do not duplicate the link.
                if (!GerObjectContext.ClientesProfissionais.Any(it => it.IdProfissionais == prof.IdProfissionais && it.IdClientes == cliGer.IdClientes && it.IdPessoaProf == idPes))
                {
                    GerObjectContext.ClientesProfissionais.Add(new ClientesProfissionais() { IdProfissionais = prof.IdProfissionais, IdClientes = cliGer.IdClientes, IdPessoaProf = idPes });
                    GerObjectContext.SaveChanges();
                }

                // pessoaCad.idPessoa is only overwritten after this block, so here 0 still means
                // the person was created by this call. The access e-mail goes out only for tipo 0,
                // either for a new Ger client or for an existing one when the person itself is
                // new.
                if (pessoaCad.tipo == 0 & ehNovoCli)
                {
                    EmailUtil.EnviaAcessoLib(pessoaCad.email, pes.SenhaAcesso, pes.Email, prof.Nome, ObjectContext);
                }
                else if (pessoaCad.tipo == 0 && !ehNovoCli && pessoaCad.idPessoa == 0)
                {
                    EmailUtil.EnviaAcessoLib(pessoaCad.email, pes.SenhaAcesso, pes.Email, prof.Nome, ObjectContext);
                }
            }

            pessoaCad.idPessoa = pes.IdPessoa;
            return new ResultadoObjDado() { objeto = pessoaCad };
        }

        /// <summary>
        /// Changes only the password and DataUltUpdate of the person with pessoaCad.idPessoa. It
        /// returns the input DTO unchanged, or the exception message if the save fails.
        /// </summary>
        public ResultadoObjDado UpdateSenhaPessoaMh(PessoaMhMob pessoaCad)
        {
            Pessoa pes = ObjectContext.Pessoa.Include(it => it.PessoaFisica).FirstOrDefault(it => it.IdPessoa == pessoaCad.idPessoa);
            pes.DataUltUpdate = DateTime.Now;
            pes.SenhaAcesso = pessoaCad.senha;

            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado() { erros = ex.Message };
            }

            return new ResultadoObjDado() { objeto = pessoaCad };
        }
    }
}
