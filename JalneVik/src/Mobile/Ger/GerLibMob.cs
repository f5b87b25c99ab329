/*
 * Serves the mobile back end's account operations: storage quota and usage, subscription plans and
 * purchase history, professional profiles and app configuration, push-device registration, FAQ,
 * feedback, notifications and plan administration. Each method opens its own contexts through
 * ContextoUtil. The Ger context holds account rows, and a per-professional MH context, keyed by
 * the professional's token, holds orders and images. The constructor's token names the calling
 * professional wherever a method does not take one from its query. AtualizarParametrosProf
 * refreshes cached counters for InsertHistPlanos, GetProf, GetProfConfigById and GetConfigAtu,
 * calling GetEspacoOcupado for storage, and AlertarEspacoOcupado later reads the byte total it
 * cached.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrameTia.GerModels;
using DraleRio.Models;
using DraleRio.MyModels;
using DraleRio.MobModels.OSMh.Ger;
using DraleRio.MobModels.OSMh;
using JalneVik.Config;
using JalneVik.Helpers;
using JalneVik.Mobile.Config;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrameTia.NordeVik;
using Amazon.S3;
using Amazon.S3.Model;
using OrdemServico = BrameTia.NordeVik.OrdemServico;
using MailKit.Security;
using MimeKit;
using DraleRio.MobModels;
using MailKit;

namespace JalneVik.Mobile.Ger
{
    /// <summary>
    /// Keeps no per-request data beyond the two properties below, so one instance can answer any
    /// number of calls for the same professional token; every database context is obtained inside
    /// the method that uses it.
    /// </summary>
    public class GerLibMob
    {
        /// <summary>
        /// Token of the calling professional. AlertarEspacoOcupado, InsertHistPlanos, GetPlanos and
        /// DeleteProfissional look the professional up by it, and the image paths in UpdateProf are
        /// built from it. Several other methods take the professional's token from the query
        /// instead.
        /// </summary>
        string token { get; set; }
        /// <summary>
        /// S3 client handed to BucketS3Util when UpdateProf uploads logo images with
        /// ObjMem.usarBucket enabled.
        /// </summary>
        IAmazonS3 S3Client { get; set; }
        /// <summary>
        /// Only stores its arguments; nothing is validated or loaded here, so a wrong token only
        /// shows up later as an empty lookup in the methods that use it.
        /// </summary>
        public GerLibMob(string token, IAmazonS3 s3cli)
        {
            S3Client = s3cli;
            this.token = token;
        }

        /// <summary>
        /// Computes how much storage a professional uses against the plan quota and, for
        /// professionals still on a demo, how many days remain. The returned EspacoInfoDado carries
        /// raw byte counts and ready-made display strings. AtualizarParametrosProf passes a token
        /// in qd.valor so it can measure any professional, not only the instance one.
        /// </summary>
        public ResultadoObjDado GetEspacoOcupado(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            BrameTia.GerModels.Profissionais prof = null;
            // A non-empty qd.valor wins over the instance token; an empty or null valor falls back
            // to the caller's own account. prof is read below, so a matching professional is
            // required.
            if (!string.IsNullOrEmpty(qd.valor))
                prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == qd.valor);
            else
                prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == token);
            var tokenEmp = prof.Token;
            // Root folder for locally stored images; a professional's folder is this root with the
            // token appended.
            var pathImpPadrao = Util.GetPathImgsPadrao(false);
            long espacoOcupado = 0;
            var EspacoInfo = new EspacoInfoDado();
            // With bucket storage the usage is read from the image table instead of disk. Each
            // non-trashed image counts its full size, and its thumbnail size is added only when it
            // differs from the full size. Example: an image of 500000 bytes with a 40000-byte
            // thumbnail adds 540000, while one whose Tamanho equals TamanhoMinhatura adds its size
            // once.
            if (ObjMem.usarBucket)
            {
                var ctx = ContextoUtil.GetMHContext(prof.Token);
                // The Any checks skip the sums entirely when no row matches, leaving espacoOcupado
                // at zero.
                if (ctx.ImagensOs.Any(it => !it.Lixo))
                {
                    var espaco = Convert.ToInt64(ctx.ImagensOs.Where(it => !it.Lixo).Sum(it => it.Tamanho));
                    espacoOcupado += espaco;
                }
                if (ctx.ImagensOs.Any(it => !it.Lixo && it.Tamanho != it.TamanhoMinhatura))
                {
                    var espacoMin = Convert.ToInt64(ctx.ImagensOs.Where(it => !it.Lixo && it.Tamanho != it.TamanhoMinhatura).Sum(it => it.TamanhoMinhatura));
                    espacoOcupado += espacoMin;
                }

                EspacoInfo.espacoOcupado = espacoOcupado;
                // EspacoAtual is the plan size in gigabytes. Multiplying by 1073741824 (1024
                // cubed) converts it to bytes, so 2 gives 2147483648. A null EspacoAtual becomes
                // 0, so every used byte then counts as excess.
                var EspacoAtu = prof.EspacoAtual.GetValueOrDefault() * 1073741824;
                EspacoInfo.tamanhoEspaco = Decimal.ToInt64(EspacoAtu);
                // Free space goes negative once usage passes the quota, and the sign picks the
                // message below.
                EspacoInfo.espacoLivre = EspacoInfo.tamanhoEspaco - espacoOcupado;
                // On excess the negative free value itself is formatted, so the text reports the
                // overrun next to the quota.
                if (EspacoInfo.espacoLivre < 0)
                {
                    EspacoInfo.espacoStr = "Espaço excedido " + Util.GetEspaco(EspacoInfo.espacoLivre) + " de " + Util.GetEspaco(EspacoInfo.tamanhoEspaco);
                }
                else
                {
                    EspacoInfo.espacoStr = Util.GetEspaco(EspacoInfo.espacoLivre) + " livres de " + Util.GetEspaco(EspacoInfo.tamanhoEspaco);
                }
            }
            else if (Directory.Exists(pathImpPadrao + tokenEmp))
            {
                espacoOcupado = GetDirectorySize(new DirectoryInfo(pathImpPadrao + tokenEmp), true);
                EspacoInfo.espacoOcupado = espacoOcupado;
                var EspacoAtu = prof.EspacoAtual.GetValueOrDefault() * 1073741824;
                EspacoInfo.tamanhoEspaco = Decimal.ToInt64(EspacoAtu);
                EspacoInfo.espacoLivre = EspacoInfo.tamanhoEspaco - espacoOcupado;
                if (EspacoInfo.espacoLivre < 0)
                {
                    EspacoInfo.espacoStr = "Espaço excedido " + Util.GetEspaco(EspacoInfo.espacoLivre) + " de " + Util.GetEspaco(EspacoInfo.tamanhoEspaco);
                }
                else
                {
                    EspacoInfo.espacoStr = Util.GetEspaco(EspacoInfo.espacoLivre) + " livres de " + Util.GetEspaco(EspacoInfo.tamanhoEspaco);
                }
            }
            else
            {
                // When neither a bucket nor a folder exists, nothing has been stored. Only the
                // quota text is set, and the byte fields of EspacoInfo stay at their defaults.
                var EspacoAtu = prof.EspacoAtual.GetValueOrDefault() * 1073741824;
                EspacoInfo.espacoStr = "Espaço livre total " + Util.GetEspaco(Convert.ToInt64(EspacoAtu));
            }
            // The demo countdown applies only to professionals with a registration date, a
            // positive TempoDemo and no plan. Example: registered 10.4 days ago with TempoDemo 30,
            // checkDt lies 19.6 days ahead, and Convert.ToInt32 rounds that to "20 dia(s)
            // restante(s)". Once the deadline passes, the expired-licence message is used instead.
            if (prof.DataCad.HasValue && prof.TempoDemo > 0)
            {
                if (!prof.IdPlanos.HasValue)
                {
                    var checkDt = prof.DataCad.Value.AddDays(prof.TempoDemo);
                    if (DateTime.Now > checkDt)
                    {
                        EspacoInfo.diasStr = ObjMem.msgLicencaVencida;
                    }
                    else
                    {
                        var diasDiff = Convert.ToInt32((checkDt - DateTime.Now).TotalDays);
                        EspacoInfo.diasStr = diasDiff + " dia(s) restante(s)";
                    }
                }
            }

            return new ResultadoObjDado { objeto = EspacoInfo };
        }

        /// <summary>
        /// Returns a warning text when cached usage exceeds the quota or the free share falls to
        /// perc percent or below, and an empty string otherwise. It reads prof.EspacoInfo, the byte
        /// count AtualizarParametrosProf last stored, rather than measuring storage again. It looks
        /// the professional up by the instance token.
        /// </summary>
        public string AlertarEspacoOcupado(int perc)
        {
            string erros = "";
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == token);
            long espacoOcupado = 0;
            espacoOcupado = Convert.ToInt64(prof.EspacoInfo);
            var EspacoInfo = new EspacoInfoDado();
            EspacoInfo.espacoOcupado = Decimal.ToInt64(prof.EspacoInfo);
            var EspacoAtu = prof.EspacoAtual.GetValueOrDefault() * 1073741824;
            EspacoInfo.tamanhoEspaco = Decimal.ToInt64(EspacoAtu);
            EspacoInfo.espacoLivre = EspacoInfo.tamanhoEspaco - espacoOcupado;
            // Integer percentage of the quota still free. Example: a 1073741824-byte quota with
            // 966367641 bytes used leaves 107374183 free, and 107374183*100/1073741824 gives 10,
            // so perc 10 triggers the warning. A zero quota yields 0, so any positive perc warns.
            var percL = EspacoInfo.tamanhoEspaco > 0 ? EspacoInfo.espacoLivre * 100 / EspacoInfo.tamanhoEspaco : 0;
            // Excess is checked first, so an overrun never gets the milder low-space message.
            if (EspacoInfo.espacoLivre < 0)
            {
                erros = "Espaço excedido.";
            }
            else if (percL <= perc)
            {
                erros = "Você esta ficando sem espaço.\nSeu espaco esta menor que " + perc + "%";
            }

            return erros;
        }

        /// <summary>
        /// Adds the lengths of the files directly in dInfo. When includeSubDir is true, it also
        /// adds the totals of every subfolder, recursing with the same flag. An empty folder gives
        /// 0.
        /// </summary>
        private static long GetDirectorySize(DirectoryInfo dInfo, bool includeSubDir)
        {
            var totalSize = dInfo.EnumerateFiles().Sum(file => file.Length);
            if (includeSubDir)
            {
                totalSize += dInfo.EnumerateDirectories().Sum(dir => GetDirectorySize(dir, true));
            }
            return totalSize;
        }

        /// <summary>
        /// Records a plan purchase attempt for the calling professional. Every attempt is stored
        /// with its owner and the current time. Only when Ok is set does the professional switch to
        /// the plan and take its storage size, and only then are the plan's prices and store
        /// product ids copied onto the history row.
        /// </summary>
        public ResultadoObjDado InsertHistPlanos(HistPlanos pessoaCad)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == token);
            pessoaCad.IdProfissionais = prof.IdProfissionais;
            pessoaCad.DataTransacao = DateTime.Now;
            if (pessoaCad.Ok)
            {
                // pln must exist for the submitted IdPlanos. Its Espaco becomes the new quota in
                // gigabytes that GetEspacoOcupado reads.
                var pln = ctxG.Planos.FirstOrDefault(it => it.IdPlanos == pessoaCad.IdPlanos);
                prof.IdPlanos = pessoaCad.IdPlanos;
                prof.EspacoAtual = pln.Espaco;
                prof.DataEspacoAtual = DateTime.Now;
                pessoaCad.PrecoIos = pln.PrecoIos;
                pessoaCad.PrecoAndroid = pln.PrecoAndroid;
                pessoaCad.PrecoIos = pln.PrecoIos;
                pessoaCad.PrecoIos = pln.PrecoIos;
                pessoaCad.IdProdIos = pln.IdProdIos;
                pessoaCad.IdProdAndroid = pln.IdProdAndroid;
                pessoaCad.IdProdPagSeguro = pln.IdProdPagSeguro;
                pessoaCad.IdProdGenerico = pln.IdProdGenerico;
                pessoaCad.Produto = pln.Produto;
                // Forces a full recount (atualizar true), so counters and storage reflect the new
                // plan right away instead of at the next daily refresh.
                AtualizarParametrosProf(prof.IdProfissionais, true);
            }
            ctxG.HistPlanos.Add(pessoaCad);
            // Two saves are needed. The first inserts the history row and fills its generated
            // IdHistPlanos. The second stores that key on the professional, so later lookups find
            // this purchase directly. A failure at either save returns only the exception message.
            try
            {
                ctxG.SaveChanges();
                prof.IdHistPlanos = pessoaCad.IdHistPlanos;
                ctxG.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado { erros = ex.Message };
            }
            return new ResultadoObjDado { objeto = pessoaCad };
        }

        /// <summary>
        /// Lists the plans the caller may buy, together with the store product ids and device token
        /// from the caller's current purchase. Paging treats qd.skip as a page number: skip 2 with
        /// take 10 returns rows 20 to 29 of the ordered set. totItens counts before paging.
        /// </summary>
        public ResultadoListaDado GetPlanos(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == token);
            // Inativa != true keeps plans whose flag is false or null.
            var dados = ctxG.Planos.Where(it => it.Inativa != true);
            if (prof.IdPlanos != null)
            {
                // A professional who already has a plan only sees plans with no size limit or
                // larger than the current usage in gigabytes. Example: EspacoInfo 3221225472 bytes
                // gives 3, so a 2 or 3 GB plan is hidden and a 5 GB plan is shown.
                dados = dados.Where(it => it.Espaco == null || it.Espaco > ((decimal)prof.EspacoInfo) / 1073741824);
            }
            var totItens = dados.Count();
            var listaC = dados.OrderBy(it => it.Descricao).Skip(qd.skip * qd.take).Take(qd.take).ToList();
            HistPlanos ht = null;
            // The history row linked on the professional wins. Without one, the newest successful
            // purchase is used, and with none at all the three strings stay empty.
            if (prof.IdHistPlanos != null)
            {
                ht = ctxG.HistPlanos.FirstOrDefault(it => it.IdHistPlanos == prof.IdHistPlanos);
            }
            else
            {
                var lsts = ctxG.HistPlanos.Where(it => it.IdProfissionais == prof.IdProfissionais && it.Ok).OrderByDescending(it => it.DataTransacao);
                foreach (var item in lsts)
                {
                    ht = item;
                    break;
                }
            }
            var idProdIos = "";
            var idProdAndroid = "";
            var tokenH = "";
            if (ht != null)
            {
                idProdIos = ht.IdProdIos;
                idProdAndroid = ht.IdProdAndroid;
                tokenH = ht.TokenDispositivo;
            }
            return new ResultadoListaDado
            {
                idProdIos = idProdIos,
                idProdAndroid = idProdAndroid,
                token = tokenH,
                totItens = totItens,
                listaItens = listaC
            };
        }

        /// <summary>
        /// Checks that both the Ger connection and the data connection answer a simple count. The
        /// parameter token hides the instance token, so the data context is the one for the given
        /// token. msg records progress, so after a failure it shows which step was reached. For
        /// example, it reads "Testando GerCon...OK\nTestando DadosCon..." when only the second step
        /// fails, and erros then holds the full exception text.
        /// </summary>
        public ResultadoObjDado GetTesteCon(string token)
        {
            var msg = "";
            var erros = "";
            try
            {
                msg += "Testando GerCon...";
                var ctxG = ContextoUtil.GetGerContext();
                var t6 = ctxG.EsquemasCores.Count();
                msg += "OK\n";

                msg += "Testando DadosCon...";
                var ctxDados = ContextoUtil.GetDadosContext(token);
                var t2 = ctxDados.Pessoa.Count();
                msg += "OK\n";
            }
            catch (Exception ex)
            {
                erros = ex.ToString();
            }
            return new ResultadoObjDado { objeto = msg, erros = erros };
        }

        /// <summary>
        /// Returns every colour scheme ordered by name, unpaged, with the total count.
        /// </summary>
        public ResultadoListaDado GetEsq()
        {
            var ctxG = ContextoUtil.GetGerContext();
            var totItens = ctxG.EsquemasCores.Count();
            var listaC = ctxG.EsquemasCores.OrderBy(it => it.Nome).ToList();

            return new ResultadoListaDado { totItens = totItens, listaItens = listaC };
        }

        /// <summary>
        /// Same list as GetEsq, but one page, with qd.skip used as a page index multiplied by
        /// qd.take.
        /// </summary>
        public ResultadoListaDado GetEsquemas(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var totItens = ctxG.EsquemasCores.Count();
            var listaC = ctxG.EsquemasCores.OrderBy(it => it.Nome).Skip(qd.skip * qd.take).Take(qd.take).ToList();

            return new ResultadoListaDado { totItens = totItens, listaItens = listaC };
        }

        /// <summary>
        /// Lists professionals for the management screens, optionally filtered by a name substring,
        /// one page ordered by name. Each row is flattened into a ProfGerMob with its cached
        /// counters and demo countdown. It also gets the plan description, or "Sem plano" without
        /// one, and the city name resolved from the municipality code.
        /// </summary>
        public ResultadoListaDado GetProfs(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var profsRet = new List<ProfGerMob>();
            // The plan navigation is included so the description can be read without a further
            // query per row.
            var profs = ctxG.Profissionais.Include(it => it.IdPlanosNavigation).AsQueryable();
            if (!string.IsNullOrEmpty(qd.valor))
            {
                profs = profs.Where(it => it.Nome.Contains(qd.valor));
            }
            // Counted after filtering but before paging.
            var totItens = profs.Count();
            profs = profs.OrderBy(it => it.Nome).Skip(qd.skip * qd.take).Take(qd.take);
            foreach (var item in profs.ToList())
            {
                var login = new ProfGerMob
                {
                    nome = item.Nome,
                    email = item.Email,
                    codigoMun = item.CodigoMunicipio,
                    idProfissionais = item.IdProfissionais,
                    telefone = item.Telefone,
                    bloqueado = item.Bloqueado,
                    motivoBloqueio = item.MotivoBloqueio,
                    uf = item.Uf,
                    dataUltAtu = item.DataUltAtu,
                    EspacoInfo = item.EspacoInfo,
                    ClientesInfo = item.ClientesInfo,
                    DispClientesInfo = item.DispClientesInfo,
                    DispProfsInfo = item.DispProfsInfo,
                    ProjsInfo = item.ProjsInfo,
                    PortsInfo = item.PortsInfo,
                    ObrasInfo = item.ObrasInfo,
                    token = item.Token,
                    espacoStrInfo = item.EspacoStrInfo,
                    dataCad = item.DataCad,
                    diasStr = item.TempoDemo.ToString(),
                    dataExpiraPlano = item.DataExpiraPlano
                };
                if (item.DataCad.HasValue && item.TempoDemo > 0)
                {
                    if (!item.IdPlanos.HasValue)
                    {
                        var checkDt = item.DataCad.Value.AddDays(item.TempoDemo);
                        if (DateTime.Now > checkDt)
                        {
                            login.diasFalta = ObjMem.msgLicencaVencida;
                        }
                        else
                        {
                            var diasDiff = Convert.ToInt32((checkDt - DateTime.Now).TotalDays);
                            login.diasFalta = diasDiff + " dia(s) restante(s)";
                        }
                    }
                }

                if (item.IdPlanosNavigation != null)
                {
                    login.plano = item.IdPlanosNavigation.Descricao;
                }
                else
                {
                    login.plano = "Sem plano";
                }

                // One municipality query runs per listed professional that has a code; an unknown
                // code leaves cidade unset.
                if (!string.IsNullOrEmpty(login.codigoMun))
                {
                    var mun = ctxG.Municipios.FirstOrDefault(it => it.CodigoMunicipio == login.codigoMun);
                    if (mun != null)
                    {
                        login.cidade = mun.Nome;
                    }
                }
                profsRet.Add(login);
            }
            return new ResultadoListaDado { listaItens = profsRet };
        }

        /// <summary>
        /// Returns one page of purchase history for the professional whose id is in qd.valorInt,
        /// newest first, with plan details included. listaC is still a query when returned, so it
        /// runs when the result is enumerated.
        /// </summary>
        public ResultadoListaDado GetHistPlanos(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var dados = ctxG.HistPlanos.Include(it => it.IdPlanosNavigation).Where(it => it.IdProfissionais == qd.valorInt);
            var totItens = dados.Count();
            var listaC = dados.OrderByDescending(it => it.DataTransacao).Skip(qd.skip * qd.take).Take(qd.take);

            return new ResultadoListaDado { listaItens = listaC };
        }

        /// <summary>
        /// Refreshes a professional's cached statistics and, when store validation is enabled,
        /// renews the plan expiry from the store receipt. The statistics are recomputed at most
        /// once per calendar day unless atualizar is true. GetProf and InsertHistPlanos force the
        /// recount, while GetProfConfigById and GetConfigAtu rely on the daily rule.
        /// </summary>
        public void AtualizarParametrosProf(int idProf, bool atualizar = false)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.FirstOrDefault(it => it.IdProfissionais == idProf);

            // Runs when the professional was never refreshed, was last refreshed on an earlier
            // date, or the caller forces it.
            if ((prof.DataUltAtu == null || prof.DataUltAtu.Value.Date != DateTime.Now.Date) || atualizar)
            {
                // Each counter is overwritten only when at least one matching row exists;
                // otherwise the stored value is left as it was. Client and device counts come from
                // the Ger context. Order, message and solution counts come from the professional's
                // own MH context and exclude trashed rows.
                if (ctxG.ClientesProfissionais.Any(it => it.IdProfissionais == prof.IdProfissionais))
                {
                    prof.ClientesInfo = ctxG.ClientesProfissionais.Count(it => it.IdProfissionais == prof.IdProfissionais);
                }
                if (ctxG.ProfissionaisDispositivos.Any(it => it.IdProfissionais == prof.IdProfissionais))
                {
                    prof.DispProfsInfo = ctxG.ProfissionaisDispositivos.Count(it => it.IdProfissionais == prof.IdProfissionais);
                }
                var ctxMH = ContextoUtil.GetMHContext(prof.Token);
                if (ctxMH.OrdemServico.Any(it => it.Lixo == false))
                {
                    prof.ProjsInfo = ctxMH.OrdemServico.Count(it => it.Lixo == false);
                }
                if (ctxMH.MensagemHome.Any(it => it.Lixo == false))
                {
                    prof.PortsInfo = ctxMH.MensagemHome.Count(it => it.Lixo == false);
                }
                if (ctxMH.SolucoesOrdemServico.Any(it => it.Lixo == false))
                {
                    prof.ObrasInfo = ctxMH.SolucoesOrdemServico.Count(it => it.Lixo == false);
                }

                // Passing the professional's token in valor makes GetEspacoOcupado measure this
                // professional rather than the one named by the instance token.
                var resultDado = GetEspacoOcupado(new QueryDado { valor = prof.Token });
                if (resultDado != null && resultDado.objeto != null)
                {
                    var espacoInfo = resultDado.objeto as EspacoInfoDado;
                    prof.EspacoInfo = espacoInfo.espacoOcupado;
                    prof.EspacoStrInfo = espacoInfo.espacoStr;
                }

                // This timestamp is what the date test above compares, so it is written in the
                // same save as the counters.
                prof.DataUltAtu = DateTime.Now;

                ctxG.SaveChanges();
            }

            // Expiry validation only runs for professionals with a plan whose expiry is unset or
            // falls today or earlier, so a plan that is still running makes no store call.
            if (ObjMem.validarAppleGoogle)
            {
                if (prof.IdPlanos.HasValue)
                {
                    if (!prof.DataExpiraPlano.HasValue || prof.DataExpiraPlano.Value.Date <= DateTime.Now.Date)
                    {
                        HistPlanos ht = null;
                        // Same choice of purchase as GetPlanos: the linked history row, otherwise
                        // the newest successful one.
                        if (prof.IdHistPlanos != null)
                        {
                            ht = ctxG.HistPlanos.FirstOrDefault(it => it.IdHistPlanos == prof.IdHistPlanos);
                        }
                        else
                        {
                            var lsts = ctxG.HistPlanos.Where(it => it.IdProfissionais == prof.IdProfissionais && it.Ok).OrderByDescending(it => it.DataTransacao);
                            foreach (var item in lsts)
                            {
                                ht = item;
                                break;
                            }
                        }

                        if (ht != null)
                        {
                            // SerializeObj is read as lines of "key:value". The prefix is stripped
                            // and any "\r" removed, so CRLF text parses too. If several lines
                            // carry a receipt, the last one wins.
                            List<string> linhasSer = ht.SerializeObj.Split('\n').ToList();
                            string transactionReceipt = "";
                            foreach (var item in linhasSer)
                            {
                                if (item.Contains("transactionReceipt:"))
                                {
                                    transactionReceipt = item.Replace("transactionReceipt:", "").Replace("\r", "");
                                }
                                if (item.Contains("productId:"))
                                {
                                    var productId = item.Replace("productId:", "").Replace("\r", "");
                                }
                                if (item.Contains("transactionId:"))
                                {
                                    var transactionId = item.Replace("transactionId:", "").Replace("\r", "");
                                }
                            }

                            // Only purchases marked "ios" in Info2, compared case-insensitively,
                            // are validated; other platforms leave the dates untouched.
                            if ((ht.Info2 ?? "").ToLower() == "ios")
                            {
                                var resul = ValidarAppleGoogleUtil.ValidarApple(transactionReceipt, false);
                                // A 21007 response from the first call leads to a second call with
                                // the flag set to true, and the second result replaces the first.
                                if (resul.resposta == 21007)
                                {
                                    resul = ValidarAppleGoogleUtil.ValidarApple(transactionReceipt, true);
                                }
                                // Only a 0 response copies the returned maximum date to both the
                                // professional and the history row; any other code leaves both
                                // expiry dates unchanged.
                                if (resul.resposta == 0)
                                {
                                    prof.DataExpiraPlano = resul.dataMaxima;
                                    ht.DataExpiraPlano = resul.dataMaxima;
                                }
                            }
                        }

                        // Saved whether or not a date changed; an unchanged context writes
                        // nothing.
                        ctxG.SaveChanges();
                    }

                }
            }

        }

        /// <summary>
        /// Builds the full management view of one professional by the id in qd.valorInt. The forced
        /// refresh runs first, so the counters, storage text and expiry read afterwards are
        /// current, and the professional is then reloaded with its plan. The demo, plan and city
        /// rules match GetProfs, and tokenInfo repeats the token.
        /// </summary>
        public ResultadoObjDado GetProf(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            AtualizarParametrosProf(qd.valorInt, true);
            var prof = ctxG.Profissionais.Include(it => it.IdPlanosNavigation).FirstOrDefault(it => it.IdProfissionais == qd.valorInt);

            var login = new ProfGerMob
            {
                nome = prof.Nome,
                email = prof.Email,
                codigoMun = prof.CodigoMunicipio,
                idProfissionais = prof.IdProfissionais,
                telefone = prof.Telefone,
                bloqueado = prof.Bloqueado,
                motivoBloqueio = prof.MotivoBloqueio,
                uf = prof.Uf,
                dataUltAtu = prof.DataUltAtu,
                EspacoInfo = prof.EspacoInfo,
                ClientesInfo = prof.ClientesInfo,
                DispClientesInfo = prof.DispClientesInfo,
                DispProfsInfo = prof.DispProfsInfo,
                ProjsInfo = prof.ProjsInfo,
                PortsInfo = prof.PortsInfo,
                ObrasInfo = prof.ObrasInfo,
                token = prof.Token,
                espacoStrInfo = prof.EspacoStrInfo,
                dataCad = prof.DataCad,
                diasStr = prof.TempoDemo.ToString(),
                tokenInfo = prof.Token,
                dataExpiraPlano = prof.DataExpiraPlano
            };

            if (prof.DataCad.HasValue && prof.TempoDemo > 0)
            {
                if (!prof.IdPlanos.HasValue)
                {
                    var checkDt = prof.DataCad.Value.AddDays(prof.TempoDemo);
                    if (DateTime.Now > checkDt)
                    {
                        login.diasFalta = ObjMem.msgLicencaVencida;
                    }
                    else
                    {
                        var diasDiff = Convert.ToInt32((checkDt - DateTime.Now).TotalDays);
                        login.diasFalta = diasDiff + " dia(s) restante(s)";
                    }
                }
            }

            if (prof.IdPlanosNavigation != null)
            {
                login.plano = prof.IdPlanosNavigation.Descricao;
            }
            else
            {
                login.plano = "Sem plano";
            }

            if (!string.IsNullOrEmpty(login.codigoMun))
            {
                var mun = ctxG.Municipios.FirstOrDefault(it => it.CodigoMunicipio == login.codigoMun);
                if (mun != null)
                {
                    login.cidade = mun.Nome;
                }
            }

            return new ResultadoObjDado { objeto = login };
        }

        /// <summary>
        /// Totals the cached counters and storage across all professionals, and reuses
        /// idProfissionais to carry the number of professionals. Each figure is its own aggregate
        /// query, and the byte total is also formatted into espacoStrInfo.
        /// </summary>
        public ResultadoObjDado GetProfTot(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var login = new ProfGerMob
            {
                ClientesInfo = ctxG.Profissionais.Sum(it => it.ClientesInfo),
                ProjsInfo = ctxG.Profissionais.Sum(it => it.ProjsInfo),
                PortsInfo = ctxG.Profissionais.Sum(it => it.PortsInfo),
                ObrasInfo = ctxG.Profissionais.Sum(it => it.ObrasInfo),
                EspacoInfo = ctxG.Profissionais.Sum(it => it.EspacoInfo),
                idProfissionais = ctxG.Profissionais.Count(),
            };
            login.espacoStrInfo = Util.GetEspaco(Convert.ToInt64(login.EspacoInfo));
            return new ResultadoObjDado { objeto = login };
        }

        /// <summary>
        /// Returns the public profile of the professional whose token is in qd.valor: contact data,
        /// colours, social links, address and the city resolved from the municipality code.
        /// </summary>
        public ResultadoObjDado GetProfById(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == qd.valor);
            var login = new ProfMhMob
            {
                nome = prof.Nome,
                email = prof.Email,
                corFonte = prof.CorFonte,
                corFundo = prof.CorFundo,
                corFonteMenu = prof.CorFonteMenu,
                corFundoMenu = prof.CorFundoMenu,
                biografia = prof.Biografia,
                facebook = prof.Facebook,
                instagram = prof.Instagram,
                telefone1 = prof.Telefone1,
                telefone2 = prof.Telefone2,
                cep = prof.Cep,
                logradouro = prof.Logradouro,
                complemento = prof.Complemento,
                bairro = prof.Bairro,
                numero = prof.Numero,
                codigoMun = prof.CodigoMunicipio,
                idPessoa = prof.IdPessoa,
                idProfissionais = prof.IdProfissionais,
                codId = prof.CodigoId,
            };
            if (!string.IsNullOrEmpty(login.codigoMun))
            {
                var mun = ctxG.Municipios.FirstOrDefault(it => it.CodigoMunicipio == login.codigoMun);
                if (mun != null)
                {
                    login.cidade = mun.Nome;
                }
            }
            return new ResultadoObjDado { objeto = login };
        }

        /// <summary>
        /// Builds the app configuration for the professional whose token is in qd.valor, on top of
        /// what ConfigLibMob returns. The result object must be a ConfigSiteApp, because its texts
        /// are cleared and reused. Texto1 carries the storage warning, Texto2 the expired-licence
        /// notice, and Texto3 and Texto4 stay null.
        /// </summary>
        public ResultadoObjDado GetProfConfigById(QueryDado qd)
        {
            var prof = ContextoUtil.GetGerContext().Profissionais.FirstOrDefault(it => it.Token == qd.valor);
            var configLib = new ConfigLibMob(prof.Token);

            var resultado = configLib.GetConfig(qd);
            resultado.cor1 = prof.CorFundo;
            resultado.cor2 = prof.CorFundoMenu;
            var model = resultado.objeto as ConfigSiteApp;
            model.Texto1 = null;
            model.Texto2 = null;
            model.Texto3 = null;
            model.Texto4 = null;

            // Refreshed before the alert so the cached usage it reads is at most a day old.
            // AlertarEspacoOcupado itself looks the professional up by the instance token, not by
            // qd.valor.
            AtualizarParametrosProf(prof.IdProfissionais);

            // A zero or negative AlertarEspacoPercentual disables the storage warning.
            if (prof.AlertarEspacoPercentual > 0)
            {
                var erros = AlertarEspacoOcupado(prof.AlertarEspacoPercentual);
                if (!string.IsNullOrEmpty(erros))
                {
                    model.Texto1 = erros;
                }
            }

            // Expiry is compared with the full current time, not just the date, and shown as
            // dd/MM/yyyy HH:mm.
            if (prof.DataExpiraPlano != null && prof.DataExpiraPlano < DateTime.Now)
            {
                model.Texto2 = ObjMem.msgLicencaVencida + " " + prof.DataExpiraPlano.Value.ToString("dd/MM/yyyy HH:mm");
            }

            if (prof.IdPlanos != null)
            {
                // Without a plan, TipoCompressaoImg keeps whatever ConfigLibMob set.
                model.TipoCompressaoImg = prof.IdPlanos.GetValueOrDefault();
            }
            model.TipoCompressaoVideo = 15;

            return resultado;
        }

        /// <summary>
        /// Returns the periodic status the app polls: server settings, storage and licence
        /// messages, plan codes, and new-content flags for the order in qd.valorInt. The
        /// professional comes from qd.valor, while the image queries use the MH context of the
        /// instance token. With qd.podeBuscar false the full answer is built with date-based flags.
        /// With it true the account part is skipped and any matching image sets a flag, whatever
        /// its date.
        /// </summary>
        public ResultadoObjDado GetConfigAtu(QueryDado qd)
        {
            var idOS = qd.valorInt;
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.Include(it => it.IdPlanosNavigation).FirstOrDefault(it => it.Token == qd.valor);

            var ctx = ContextoUtil.GetMHContext(token);
            var login = new ConfigAtuMob
            {
                usarEnderecoAlt = ObjMem.usaEnderecoAlt,
                enderecoAlt = ObjMem.enderecoAlt,
                tempoCheckServer = ObjMem.tempoCheckServer
            };

            // qd.totItens selects how much storage information is returned. -1 adds the bucket
            // endpoint when buckets are enabled, -2 sends only the flag, and any other value
            // leaves usarBucket at its default.
            if (qd.totItens == -1)
            {
                if (ObjMem.usarBucket)
                {
                    login.usarBucket = true;
                    login.endBucket = ObjMem.endBucketAplicativo;
                }
                else
                {
                    login.usarBucket = ObjMem.usarBucket;
                }
            }
            else if (qd.totItens == -2)
            {
                login.usarBucket = ObjMem.usarBucket;
            }

            if (!qd.podeBuscar)
            {
                login.cor1 = prof.CorFundo;
                login.cor2 = prof.CorFundoMenu;
                AtualizarParametrosProf(prof.IdProfissionais);

                if (prof.AlertarEspacoPercentual > 0)
                {
                    var erros = AlertarEspacoOcupado(prof.AlertarEspacoPercentual);
                    if (!string.IsNullOrEmpty(erros))
                    {
                        login.msg1 = erros;
                    }
                }

                if (prof.IdPlanos != null)
                {
                    login.idPlano = prof.IdPlanos.GetValueOrDefault();
                    login.dataPlano = prof.DataEspacoAtual;
                    // The store product code follows the platform in qd.valor5, compared
                    // case-insensitively; any other platform leaves codPlano unset.
                    if ((qd.valor5 ?? "").ToLower() == "android")
                    {
                        login.codPlano = prof.IdPlanosNavigation.IdProdAndroid;
                    }
                    else if ((qd.valor5 ?? "").ToLower() == "ios")
                    {
                        login.codPlano = prof.IdPlanosNavigation.IdProdIos;
                    }
                }
                login.diasSemPlano = prof.TempoDemo;

                // A finished demo sets msg2, but an expired plan below overwrites it because it is
                // assigned later.
                if (prof.TempoDemo > 0 && prof.DataCad.HasValue)
                {
                    if (prof.IdPlanos == null)
                    {
                        var checkDt = prof.DataCad.Value.AddDays(login.diasSemPlano);
                        if (DateTime.Now > checkDt)
                        {
                            login.msg2 = ObjMem.msgAcabouDemo;
                        }
                    }
                }

                if (prof.DataExpiraPlano != null)
                {
                    if (prof.DataExpiraPlano != null && prof.DataExpiraPlano < DateTime.Now)
                    {
                        login.msg2 = ObjMem.msgLicencaVencida + " " + prof.DataExpiraPlano.Value.ToString("dd/MM/yyyy HH:mm");
                    }
                }

                // qd.valor4 carries the timestamps the app last saw, extracted in order. With an
                // order id and at least seven entries, each index checks one group. Entries 0 to 3
                // are Observacao "3d"/"3dd"/"3dv", then ""/"d"/"v", then "do", then "dt". Entry 4
                // covers images with an IduSolucao, 5 covers "camp", and 6 covers approved
                // products. A flag is set when something newer than its timestamp exists.
                if (!string.IsNullOrEmpty(qd.valor4) && qd.valorInt > 0)
                {
                    var lineSave = Util.ExtraiValoresString(qd.valor4);
                    if (lineSave.Count >= 7)
                    {
                        // DateTime.Parse uses the current culture and throws FormatException for
                        // an entry it cannot read, which aborts the whole call.
                        var dtRef = DateTime.Parse(lineSave[0]);
                        // All image flags share the same base filter: same order, newer than the
                        // reference, not trashed and not invisible. Images without an IduSolucao
                        // are split by Observacao, and an image with an IduSolucao counts only for
                        // notificaObra.
                        if (ctx.ImagensOs.Any(it => it.IdOs == idOS && it.DataFoto > dtRef && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && (it.Observacao == "3d" || it.Observacao == "3dd" || it.Observacao == "3dv")))
                        {
                            login.notifica3d = true;
                        }

                        dtRef = DateTime.Parse(lineSave[1]);
                        if (ctx.ImagensOs.Any(it => it.IdOs == idOS && it.DataFoto > dtRef && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && (it.Observacao == "" || it.Observacao == "d" || it.Observacao == "v")))
                        {
                            login.notificaEspecifica = true;
                        }

                        dtRef = DateTime.Parse(lineSave[2]);
                        if (ctx.ImagensOs.Any(it => it.IdOs == idOS && it.DataFoto > dtRef && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && it.Observacao == "do"))
                        {
                            login.notificaOrca = true;
                        }

                        dtRef = DateTime.Parse(lineSave[3]);
                        if (ctx.ImagensOs.Any(it => it.IdOs == idOS && it.DataFoto > dtRef && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && it.Observacao == "dt"))
                        {
                            login.notificaMat = true;
                        }

                        dtRef = DateTime.Parse(lineSave[4]);
                        if (ctx.ImagensOs.Any(it => it.IdOs == idOS && it.DataFoto > dtRef && !it.Lixo && !it.Invisivel && (it.IduSolucao != null && it.IduSolucao != "")))
                        {
                            login.notificaObra = true;
                        }

                        dtRef = DateTime.Parse(lineSave[5]);
                        if (ctx.ImagensOs.Any(it => it.IdOs == idOS && it.DataFoto > dtRef && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && it.Observacao == "camp"))
                        {
                            login.notificaPort = true;
                        }

                        dtRef = DateTime.Parse(lineSave[6]);
                        if (ctxG.Produtos.Any(it => it.DataAprovado > dtRef && !it.Inativo && it.Aprovado))
                        {
                            login.notificaMais = true;
                        }
                    }
                    else if (lineSave.Count == 1)
                    {
                        // With a single entry, the app only asks about approved products.
                        var dtRef = DateTime.Parse(lineSave[0]);
                        if (ctxG.Produtos.Any(it => it.DataAprovado > dtRef && !it.Inativo && it.Aprovado))
                        {
                            login.notificaMais = true;
                        }
                    }
                }
                else
                {
                    // Without an order id or without valor4, at most the first entry is used, and
                    // only for the product flag.
                    var lineSave = Util.ExtraiValoresString(qd.valor4);
                    if (lineSave.Count > 0)
                    {
                        var dtRef = DateTime.Parse(lineSave[0]);
                        if (ctxG.Produtos.Any(it => it.DataAprovado > dtRef && !it.Inativo && it.Aprovado))
                        {
                            login.notificaMais = true;
                        }
                    }
                }
            }
            else
            {
                // When podeBuscar is true, the same groups are checked without a date, so a flag
                // means such an image exists at all. The "camp" and product flags are not computed
                // in this branch.
                if (ctx.ImagensOs.Any(it => it.IdOs == idOS && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && (it.Observacao == "3d" || it.Observacao == "3dd" || it.Observacao == "3dv")))
                {
                    login.notifica3d = true;
                }

                if (ctx.ImagensOs.Any(it => it.IdOs == idOS && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && (it.Observacao == "" || it.Observacao == "d" || it.Observacao == "v")))
                {
                    login.notificaEspecifica = true;
                }

                if (ctx.ImagensOs.Any(it => it.IdOs == idOS && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && it.Observacao == "do"))
                {
                    login.notificaOrca = true;
                }

                if (ctx.ImagensOs.Any(it => it.IdOs == idOS && !it.Lixo && !it.Invisivel && (it.IduSolucao == null || it.IduSolucao == "") && it.Observacao == "dt"))
                {
                    login.notificaMat = true;
                }

                if (ctx.ImagensOs.Any(it => it.IdOs == idOS && !it.Lixo && !it.Invisivel && (it.IduSolucao != null && it.IduSolucao != "")))
                {
                    login.notificaObra = true;
                }
            }

            return new ResultadoObjDado { objeto = login, cor1 = prof.CorFundo, cor2 = prof.CorFundoMenu };
        }

        /// <summary>
        /// Overwrites the editable profile fields of the professional with id
        /// pessoaCad.idProfissionais and stores its logo images. Uf changes only when the new
        /// municipality code is found; otherwise the previous Uf stays even though CodigoMunicipio
        /// changed.
        /// </summary>
        public ResultadoObjDado UpdateProf(ProfMhMob pessoaCad)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var pessoa = ctxG.Profissionais.FirstOrDefault(it => it.IdProfissionais == pessoaCad.idProfissionais);
            pessoa.CorFonte = pessoaCad.corFonte;
            pessoa.CorFonteMenu = pessoaCad.corFonteMenu;
            pessoa.CorFundo = pessoaCad.corFundo;
            pessoa.CorFundoMenu = pessoaCad.corFundoMenu;
            pessoa.NomeFonte = pessoaCad.nomeFonte;
            pessoa.Nome = pessoaCad.nome;
            pessoa.Biografia = pessoaCad.biografia;
            pessoa.Logradouro = pessoaCad.logradouro;
            pessoa.Numero = pessoaCad.numero;
            pessoa.Complemento = pessoaCad.complemento;
            pessoa.Cep = pessoaCad.cep;
            pessoa.Bairro = pessoaCad.bairro;
            pessoa.CodigoMunicipio = pessoaCad.codigoMun;
            var mun = ctxG.Municipios.FirstOrDefault(it => it.CodigoMunicipio == pessoaCad.codigoMun);
            if (mun != null)
            {
                pessoa.Uf = mun.CodigoUf;
            }
            pessoa.Telefone = pessoaCad.telefone;
            pessoa.Telefone1 = pessoaCad.telefone1;
            pessoa.Telefone2 = pessoaCad.telefone2;
            pessoa.Facebook = pessoaCad.facebook;
            pessoa.Instagram = pessoaCad.instagram;
            pessoa.Email = pessoaCad.email;
            // A logo goes to the bucket when buckets are on and to the local folder when local
            // copies are on, and both can apply. File names use the instance token, not the edited
            // professional's token.
            if (pessoaCad.img != null)
            {
                if (ObjMem.usarBucket)
                {
                    BucketS3Util.UploadFile(Util.GetPathImg(token, true) + "os" + "/logo" + token + ".png", pessoaCad.img, S3Client);
                }
                if (ObjMem.copiaLocal)
                {
                    var caminho = Util.GetPathImg(token) + "os";
                    if (!Directory.Exists(caminho))
                    {
                        Directory.CreateDirectory(caminho);
                    }
                    File.WriteAllBytes(caminho + "/logo" + token + ".png", pessoaCad.img);
                }

                // Clearing the bytes keeps the image out of the returned object, which echoes
                // pessoaCad.
                pessoaCad.img = null;
            }

            if (pessoaCad.imgPerfil != null)
            {
                if (ObjMem.usarBucket)
                {
                    BucketS3Util.UploadFile(Util.GetPathImg(token, true) + "os" + "/logoPerfil" + token + ".png", pessoaCad.imgPerfil, S3Client);
                }
                if (ObjMem.copiaLocal)
                {
                    var caminho = Util.GetPathImg(token) + "os";
                    if (!Directory.Exists(caminho))
                    {
                        Directory.CreateDirectory(caminho);
                    }
                    File.WriteAllBytes(caminho + "/logoPerfil" + token + ".png", pessoaCad.imgPerfil);
                }

                pessoaCad.imgPerfil = null;
            }

            try
            {
                ctxG.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado { erros = ex.Message };
            }
            return new ResultadoObjDado { objeto = pessoaCad };
        }

        /// <summary>
        /// Registers a device push token, passed in qd.valor2, for professionals; without one the
        /// method does nothing. qd.valorInt gives the platform: 1 is "ios", 2 is "fuchsia" and any
        /// other value is "outro". Without a professional token in qd.valor, the device is stored
        /// unbound or its date refreshed. With one, the device is bound to that professional,
        /// taking it from any previous owner.
        /// </summary>
        public ResultadoObjDado RegistrarTokenProf(QueryDado qd)
        {
            if (string.IsNullOrEmpty(qd.valor2))
            {
                return new ResultadoObjDado();
            }
            var ctxG = ContextoUtil.GetGerContext();
            if (string.IsNullOrEmpty(qd.valor))
            {
                var prof = ctxG.ProfissionaisDispositivos.FirstOrDefault(it => it.Token == qd.valor2);
                if (prof == null)
                {
                    var sist = "Android";
                    if (qd.valorInt == 1)
                    {
                        sist = "ios";
                    }
                    else if (qd.valorInt == 2)
                    {
                        sist = "fuchsia";
                    }
                    else
                    {
                        sist = "outro";
                    }

                    ctxG.ProfissionaisDispositivos.Add(new ProfissionaisDispositivos
                    {
                        DataToken = DateTime.Now,
                        Token = qd.valor2,
                        Info1 = sist
                    });
                }
                else
                {
                    prof.DataToken = DateTime.Now;
                }
                ctxG.SaveChanges();
            }
            else
            {
                var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == qd.valor);
                var tokenB = ctxG.ProfissionaisDispositivos.FirstOrDefault(it => it.Token == qd.valor2);
                if (tokenB == null)
                {
                    var sist = "Android";
                    if (qd.valorInt == 1)
                    {
                        sist = "ios";
                    }
                    else if (qd.valorInt == 2)
                    {
                        sist = "fuchsia";
                    }
                    else
                    {
                        sist = "outro";
                    }

                    ctxG.ProfissionaisDispositivos.Add(new ProfissionaisDispositivos
                    {
                        DataToken = DateTime.Now,
                        IdProfissionais = prof.IdProfissionais,
                        Token = qd.valor2,
                        Info1 = sist
                    });
                }
                else
                {
                    tokenB.IdProfissionais = prof.IdProfissionais;
                    tokenB.DataToken = DateTime.Now;
                }
                ctxG.SaveChanges();
            }

            return new ResultadoObjDado();
        }

        /// <summary>
        /// Client-side counterpart of RegistrarTokenProf. The client is identified by the email in
        /// qd.valor3 and the platform codes are the same. A single save at the end covers both
        /// branches.
        /// </summary>
        public ResultadoObjDado RegistrarTokenCli(QueryDado qd)
        {
            if (string.IsNullOrEmpty(qd.valor2))
            {
                return new ResultadoObjDado();
            }
            var ctxG = ContextoUtil.GetGerContext();
            if (string.IsNullOrEmpty(qd.valor3))
            {
                var prof = ctxG.ClientesDispositivos.FirstOrDefault(it => it.Token == qd.valor2);
                if (prof == null)
                {
                    var sist = "Android";
                    if (qd.valorInt == 1)
                    {
                        sist = "ios";
                    }
                    else if (qd.valorInt == 2)
                    {
                        sist = "fuchsia";
                    }
                    else
                    {
                        sist = "outro";
                    }

                    ctxG.ClientesDispositivos.Add(new ClientesDispositivos
                    {
                        DataToken = DateTime.Now,
                        Token = qd.valor2,
                        Info1 = sist
                    });
                }
                else
                {
                    prof.DataToken = DateTime.Now;
                }
            }
            else
            {
                // The client must exist for the given email, since its IdClientes is used in both
                // cases below.
                var prof = ctxG.Clientes.FirstOrDefault(it => it.Email == qd.valor3);
                var tokenB = ctxG.ClientesDispositivos.FirstOrDefault(it => it.Token == qd.valor2);
                if (tokenB == null)
                {
                    var sist = "Android";
                    if (qd.valorInt == 1)
                    {
                        sist = "ios";
                    }
                    else if (qd.valorInt == 2)
                    {
                        sist = "fuchsia";
                    }
                    else
                    {
                        sist = "outro";
                    }

                    ctxG.ClientesDispositivos.Add(new ClientesDispositivos
                    {
                        DataToken = DateTime.Now,
                        IdClientes = prof.IdClientes,
                        Token = qd.valor2,
                        Info1 = sist
                    });
                }
                else
                {
                    tokenB.IdClientes = prof.IdClientes;
                    tokenB.DataToken = DateTime.Now;
                }
            }
            ctxG.SaveChanges();

            return new ResultadoObjDado();
        }

        /// <summary>
        /// Returns the seven push switches and message texts of the professional whose token is in
        /// qd.valor.
        /// </summary>
        public ResultadoObjDado GetPreferencias(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == qd.valor);
            var pref = new PrefereMob
            {
                token = qd.valor,
                msgPush1 = prof.MsgPush1,
                msgPush2 = prof.MsgPush2,
                msgPush3 = prof.MsgPush3,
                msgPush4 = prof.MsgPush4,
                msgPush5 = prof.MsgPush5,
                msgPush6 = prof.MsgPush6,
                msgPush7 = prof.MsgPush7,
                push1 = prof.Push1,
                push2 = prof.Push2,
                push3 = prof.Push3,
                push4 = prof.Push4,
                push5 = prof.Push5,
                push6 = prof.Push6,
                push7 = prof.Push7,
            };

            return new ResultadoObjDado { objeto = pref };
        }

        /// <summary>
        /// Writes all seven switches and texts back to the professional named by pref.token.
        /// Nothing is merged, so values the app leaves empty are written as sent.
        /// </summary>
        public ResultadoObjDado UpdatePreferencias(PrefereMob pref)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var prof = ctxG.Profissionais.FirstOrDefault(it => it.Token == pref.token);
            prof.Push1 = pref.push1;
            prof.Push2 = pref.push2;
            prof.Push3 = pref.push3;
            prof.Push4 = pref.push4;
            prof.Push5 = pref.push5;
            prof.Push6 = pref.push6;
            prof.Push7 = pref.push7;
            prof.MsgPush1 = pref.msgPush1;
            prof.MsgPush2 = pref.msgPush2;
            prof.MsgPush3 = pref.msgPush3;
            prof.MsgPush4 = pref.msgPush4;
            prof.MsgPush5 = pref.msgPush5;
            prof.MsgPush6 = pref.msgPush6;
            prof.MsgPush7 = pref.msgPush7;
            ctxG.SaveChanges();

            return new ResultadoObjDado { objeto = pref };
        }

        /// <summary>
        /// Lists active FAQ entries, optionally filtered by a substring in title or description,
        /// one page ordered by title. qd.valor2 "adm" keeps administrator entries and "cli" or
        /// "cliente" keeps client entries; any other value applies no audience filter.
        /// </summary>
        public ResultadoListaDado GetDuvidasFrequentes(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var dados = ctxG.DuvidasFrequentes.Where(it => !it.Inativa);
            if (!string.IsNullOrEmpty(qd.valor))
            {
                dados = dados.Where(it => it.Titulo.Contains(qd.valor) || it.Descricao.Contains(qd.valor));
            }
            if (qd.valor2 == "adm")
            {
                dados = dados.Where(it => it.Adm == true);
            }
            else if (qd.valor2 == "cli" || qd.valor2 == "cliente")
            {
                dados = dados.Where(it => it.Cliente == true);
            }
            var totItens = dados.Count();
            var listaC = dados.OrderBy(it => it.Titulo).Skip(qd.skip * qd.take).Take(qd.take).ToList();

            return new ResultadoListaDado { totItens = totItens, listaItens = listaC };
        }

        public ResultadoObjDado GetDuvida(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var item = ctxG.DuvidasFrequentes.FirstOrDefault(it => it.IdDuvidasFrequentes == qd.valorInt);
            return new ResultadoObjDado { objeto = item };
        }

        /// <summary>
        /// Updates an FAQ entry, or adds a new row when the id is unknown, such as 0. The response
        /// is the submitted object, while a new row's generated key lives on novo.
        /// </summary>
        public ResultadoObjDado UpdateDuvidasFrequentes(DuvidasFrequentes pref)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var novo = ctxG.DuvidasFrequentes.FirstOrDefault(it => it.IdDuvidasFrequentes == pref.IdDuvidasFrequentes);
            if (novo == null)
            {
                novo = new DuvidasFrequentes();
                ctxG.DuvidasFrequentes.Add(novo);
            }
            novo.Titulo = pref.Titulo;
            novo.Descricao = pref.Descricao;
            novo.Inativa = pref.Inativa;
            novo.Info1 = pref.Info1;
            novo.Info2 = pref.Info2;
            novo.Adm = pref.Adm;
            novo.Cliente = pref.Cliente;
            ctxG.SaveChanges();

            return new ResultadoObjDado { objeto = pref };
        }

        /// <summary>
        /// Lists feedback, optionally filtered by subject or message text, newest first and paged.
        /// For each loaded row the author name comes from the professional. When an advertiser id
        /// is also set, the advertiser's name replaces it because it is assigned second.
        /// </summary>
        public ResultadoListaDado GetFeedBack(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var dados = ctxG.FeedBack.AsQueryable();
            if (!string.IsNullOrEmpty(qd.valor))
            {
                dados = dados.Where(it => it.Assunto.Contains(qd.valor) || it.Mensagem.Contains(qd.valor));
            }
            var totItens = dados.Count();

            foreach (var item in dados.ToList())
            {
                if (item.IdProfissionais != null)
                {
                    item.Profissional = ctxG.Profissionais.FirstOrDefault(it => it.IdProfissionais == item.IdProfissionais).Nome;
                }

                if (item.IdAnunciantes != null)
                {
                    item.Profissional = ctxG.Anunciantes.FirstOrDefault(it => it.IdAnunciantes == item.IdAnunciantes).Nome;
                }
            }

            var listaC = dados.OrderByDescending(it => it.DataFeedBack).Skip(qd.skip * qd.take).Take(qd.take).ToList();

            return new ResultadoListaDado { totItens = totItens, listaItens = listaC };
        }

        /// <summary>
        /// Loads one feedback by the id in qd.valorInt and fills the author name with the same
        /// precedence as GetFeedBack; the id must exist.
        /// </summary>
        public ResultadoObjDado GetFeed(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var item = ctxG.FeedBack.FirstOrDefault(it => it.IdFeedBack == qd.valorInt);
            if (item.IdProfissionais != null)
            {
                item.Profissional = ctxG.Profissionais.FirstOrDefault(it => it.IdProfissionais == item.IdProfissionais).Nome;
            }

            if (item.IdAnunciantes != null)
            {
                item.Profissional = ctxG.Anunciantes.FirstOrDefault(it => it.IdAnunciantes == item.IdAnunciantes).Nome;
            }
            return new ResultadoObjDado { objeto = item };
        }

        public ResultadoObjDado InsertFeedBack(FeedBack pref)
        {
            var ctxG = ContextoUtil.GetGerContext();
            ctxG.FeedBack.Add(pref);
            // Saving first assigns IdFeedBack, which the notification email then includes after
            // the message text.
            ctxG.SaveChanges();

            EmailGerUtil.EnviarFeedBack(pref.Mensagem + "\n\nID FEEDBACK:" + pref.IdFeedBack);
            return new ResultadoObjDado { objeto = pref };
        }

        /// <summary>
        /// Gathers the service orders of the client in qd.valorInt across every professional linked
        /// to that client, reading each from that professional's own MH context. An order is
        /// included when it is not trashed and the client, under its person id at that
        /// professional, is the recipient or a listed participant. Sorting and paging happen in
        /// memory after all professionals are visited. A non-empty qd.valor adds nothing, so the
        /// list comes back empty.
        /// </summary>
        public ResultadoListaDado GetMultiOS(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var cliPrincipal = ctxG.Clientes.Include(it => it.ClientesProfissionais).FirstOrDefault(it => it.IdClientes == qd.valorInt);
            var lista = new List<OSMhMob>();
            foreach (var itemCliProf in cliPrincipal.ClientesProfissionais)
            {
                var profi = ctxG.Profissionais.FirstOrDefault(it => it.IdProfissionais == itemCliProf.IdProfissionais);
                var ctxMH = ContextoUtil.GetMHContext(profi.Token);
                if (string.IsNullOrEmpty(qd.valor))
                {
                    IQueryable<OrdemServico> osL = null;
                    // Participant links are collected first, so a single order query can match
                    // either the recipient or any linked order id.
                    var pEn = ctxMH.PessoasOrdemServico.Where(it => it.IdPessoa == itemCliProf.IdPessoaProf);
                    if (pEn.Any())
                    {
                        var listaIdsOS = new List<int>();
                        foreach (var item in pEn)
                        {
                            listaIdsOS.Add(item.IdOrdemServico);
                        }
                        osL = ctxMH.OrdemServico.Where(it => (it.IdDestinatario == itemCliProf.IdPessoaProf || listaIdsOS.Contains(it.IdOrdemServico)) && !it.Lixo);
                    }
                    else
                    {
                        osL = ctxMH.OrdemServico.Where(it => it.IdDestinatario == itemCliProf.IdPessoaProf && !it.Lixo);
                    }
                    foreach (var itemOS in osL)
                    {
                        // An order without DataAbertura is dated now, so it sorts ahead of orders
                        // opened earlier.
                        lista.Add(new OSMhMob
                        {
                            dataContrato = itemOS.DataAbertura ?? DateTime.Now,
                            emp = itemOS.Descricao,
                            idOS = itemOS.IdOrdemServico,
                            tipo = itemOS.DescricaoMais,
                            visitas = itemOS.Visitas.GetValueOrDefault(),
                            visitasExtras = itemOS.VisitasExtras.GetValueOrDefault(),
                            profissional = profi.Nome,
                            tokenProf = profi.Token,
                            idCliente = itemCliProf.IdPessoaProf,
                            idProfissional = profi.IdProfissionais
                        });
                    }
                }
            }

            // Paging in memory with skip as a page index: skip 1 with take 20 returns items 20 to
            // 39 of the combined, date-ordered list.
            lista = lista.OrderByDescending(it => it.dataContrato).Skip(qd.skip * qd.take).Take(qd.take).ToList();

            return new ResultadoListaDado { listaItens = lista };
        }

        /// <summary>
        /// Lists notifications, optionally filtered by a substring in error, type, title or
        /// message, newest first and paged.
        /// </summary>
        public ResultadoListaDado GetNotificacoes(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var dados = ctxG.Notificacoes.AsQueryable();
            if (!string.IsNullOrEmpty(qd.valor))
            {
                dados = dados.Where(it => it.Erro.Contains(qd.valor) || it.Tipo.Contains(qd.valor) || it.Titulo.Contains(qd.valor) || it.Mensagem.Contains(qd.valor));
            }
            var totItens = dados.Count();
            var listaC = dados.OrderByDescending(it => it.DataNotificacao).Skip(qd.skip * qd.take).Take(qd.take).ToList();

            return new ResultadoListaDado { totItens = totItens, listaItens = listaC };
        }

        public ResultadoObjDado GetNotificacao(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var item = ctxG.Notificacoes.FirstOrDefault(it => it.IdNotificacoes == qd.valorInt);
            return new ResultadoObjDado { objeto = item };
        }

        /// <summary>
        /// Sending is delegated to NotificacoesLibMob created with the instance token; this method
        /// echoes the submitted object back.
        /// </summary>
        public ResultadoObjDado InsertNotificacao(NotificaMob pref)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var notLib = new NotificacoesLibMob(token);
            notLib.EnviarPushAnunciante(pref);
            return new ResultadoObjDado { objeto = pref };
        }

        /// <summary>
        /// Administrative plan list, filtered by description or the two info fields. With
        /// podeBuscar true only inactive plans are returned; otherwise active and inactive plans
        /// are listed alike.
        /// </summary>
        public ResultadoListaDado GetPlanosMob(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var dados = ctxG.Planos.AsQueryable();
            if (!string.IsNullOrEmpty(qd.valor))
            {
                dados = dados.Where(it => it.Descricao.Contains(qd.valor) || it.Info1.Contains(qd.valor) || it.Info2.Contains(qd.valor));
            }
            if (qd.podeBuscar)
            {
                dados = dados.Where(it => it.Inativa == true);
            }
            var totItens = dados.Count();
            var listaC = dados.OrderBy(it => it.Descricao).Skip(qd.skip * qd.take).Take(qd.take).ToList();

            return new ResultadoListaDado { totItens = totItens, listaItens = listaC };
        }

        public ResultadoObjDado GetPlanoMob(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var item = ctxG.Planos.FirstOrDefault(it => it.IdPlanos == qd.valorInt);
            return new ResultadoObjDado { objeto = item };
        }

        /// <summary>
        /// Validates a plan, then updates it or adds it. All failed checks are collected, each
        /// ending in a newline, and returned together without saving. Store prices and product ids
        /// are required only for the stores the plan is offered in. Espaco is in gigabytes, since
        /// GetEspacoOcupado scales it by 1073741824.
        /// </summary>
        public ResultadoObjDado UpdatePlanoMob(Planos pref)
        {
            var erros = "";
            if (string.IsNullOrEmpty(pref.Descricao))
            {
                erros += "Informe uma descrição\n";
            }
            if (pref.Espaco == null || pref.Espaco <= 0)
            {
                erros += "Informe o espaço do plano\n";
            }
            if (pref.LojaAndroid && pref.PrecoAndroid <= 0)
            {
                erros += "Informe o preço para Android/Google maior que zero\n";
            }
            if (pref.LojaIos && pref.PrecoIos <= 0)
            {
                erros += "Informe o preço para iOS/Apple maior que zero\n";
            }
            if (string.IsNullOrEmpty(pref.IdProdAndroid) && pref.LojaAndroid)
            {
                erros += "Informe o ID desta forma de pagamento cadastrado junto ao Android/Google\n";
            }
            if (string.IsNullOrEmpty(pref.IdProdIos) && pref.LojaIos)
            {
                erros += "Informe o ID desta forma de pagamento cadastrado junto ao iOS/Apple\n";
            }

            if (!string.IsNullOrEmpty(erros))
            {
                return new ResultadoObjDado { erros = erros };
            }

            var ctxG = ContextoUtil.GetGerContext();
            // An id that is not found, such as 0 for a new plan, adds a row; the response is the
            // submitted object.
            var novo = ctxG.Planos.FirstOrDefault(it => it.IdPlanos == pref.IdPlanos);
            if (novo == null)
            {
                novo = new Planos();
                ctxG.Planos.Add(novo);
            }
            novo.Descricao = pref.Descricao;
            novo.PrecoIos = pref.PrecoIos;
            novo.PrecoAndroid = pref.PrecoAndroid;
            novo.IdProdIos = pref.IdProdIos;
            novo.IdProdAndroid = pref.IdProdAndroid;
            novo.LojaIos = pref.LojaIos;
            novo.LojaAndroid = pref.LojaAndroid;
            novo.Info1 = pref.Info1;
            novo.Info2 = pref.Info2;
            novo.Info3 = pref.Info3;
            novo.Info4 = pref.Info4;
            novo.Espaco = pref.Espaco;
            novo.Inativa = pref.Inativa;
            ctxG.SaveChanges();

            return new ResultadoObjDado { objeto = pref };
        }

        /// <summary>
        /// Marks the advertiser plan history row whose Id equals the payment reference as paid now;
        /// an unknown reference changes nothing.
        /// </summary>
        public void PagSeguroPago(string referencia)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var novo = ctxG.PlanosAnunciantesHist.FirstOrDefault(it => it.Id == referencia);
            if (novo != null)
            {
                novo.Pago = true;
                novo.DataPago = DateTime.Now;
                ctxG.SaveChanges();
            }
        }

        /// <summary>
        /// Soft-deletes the calling professional's account. The row stays, flagged as removed with
        /// reason qd.valor and the time. The save happens before the email and any email failure is
        /// swallowed, so the removal stands and true is returned either way.
        /// </summary>
        public ResultadoObjDado DeleteProfissional(QueryDado qd)
        {
            var ctxG = ContextoUtil.GetGerContext();
            var item = ctxG.Profissionais.FirstOrDefault(it => it.Token == token);
            if (item == null)
            {
                return new ResultadoObjDado { erros = "Profissional não localizado" };
            }
            item.Removido = true;
            item.MotivoRemovido = qd.valor;
            item.DataRemovido = DateTime.Now;
            ctxG.SaveChanges();

            try
            {
                var corpo = string.Format("Conta Profissional Cancelada!\n\nID: {0}\nNOME: {1}\nEMAIL: {2}\nESPAÇO: {3}\n\n", item.IdProfissionais, item.Nome, item.Email, item.EspacoAtual);
                EmailGerUtil.EnviarContaCanceladaProf(corpo);
            }
            catch (Exception)
            {
            }
            return new ResultadoObjDado { objeto = true };
        }
    }
}
