/*
 * Reads and writes the single application configuration row through a database context opened from
 * the token. GetConfig returns the first row found, or a result flagged with comErros if the query
 * throws. UpdateConfig validates the company name and the default e-mail first, and if either
 * check fails it returns the collected messages without touching the database. Otherwise it copies
 * the submitted fields onto the first existing row, or onto a new row added when the table is
 * empty, and saves.
 */
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BrameTia.NordeVik;
using System;
using System.Linq;
using JalneVik.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Text.RegularExpressions;

namespace JalneVik.Mobile.Config
{
    public class ConfigLibMob
    {
        private string token;
        private string pathImg;
        private DadosEntities ObjectContext;
        public ConfigLibMob(string token)
        {
            this.token = token;
            // The context is created once per instance, so every call on this object shares it.
            ObjectContext = ContextoUtil.GetMHContext(token);
        }

        public ResultadoObjDado GetConfig(QueryDado qd)
        {
            try
            {
                // No ordering is applied, so if several rows exist the database decides which one
                // comes back; with an empty table objeto is null and comErros is not set.
                var config = ObjectContext.ConfigSiteApp.FirstOrDefault();

                return new ResultadoObjDado { objeto = config };
            }
            catch (Exception)
            {
                return new ResultadoObjDado { comErros = true };
            }
        }

        public ResultadoObjDado UpdateConfig(ConfigSiteApp pessoaCad)
        {
            // Messages accumulate here, each ending in a newline, so both checks can be reported
            // in one response.
            string erros = "";

            if (string.IsNullOrEmpty(pessoaCad.Texto1))
            {
                erros += "Informe o nome da empresa.\n";
            }

            // The address must start with an alphanumeric character and end in a letters-only
            // suffix of 2 or more. A null EmailPadrao is reported as not valid.
            Regex regex = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            if (!regex.IsMatch(pessoaCad.EmailPadrao ?? string.Empty))
            {
                erros += "E-mail padrão não esta em um formato válido.\n";
            }

            // Returning before the lookup means an invalid submission never adds or changes a row.
            if (!string.IsNullOrEmpty(erros))
                return new ResultadoObjDado { erros = erros };

            ConfigSiteApp config = null;

            // When the table is empty a new entity is added to the context, so SaveChanges inserts
            // it instead of updating an existing row.
            if (ObjectContext.ConfigSiteApp.Any())
                config = ObjectContext.ConfigSiteApp.FirstOrDefault();
            else
            {
                config = new ConfigSiteApp();
                ObjectContext.ConfigSiteApp.Add(config);
            }

            // Every listed field is overwritten, even with nulls from the submission; fields not
            // listed keep their stored values.
            config.EmailPadrao = pessoaCad.EmailPadrao;
            config.SmsPadrao = pessoaCad.SmsPadrao;
            config.Take = pessoaCad.Take;
            config.TipoCompressaoImg = pessoaCad.TipoCompressaoImg;
            config.TipoCompressaoVideo = pessoaCad.TipoCompressaoVideo;
            config.CodigoMun = pessoaCad.CodigoMun;
            config.Municipio = pessoaCad.Municipio;
            config.SendSms = pessoaCad.SendSms;
            config.SendSms2 = pessoaCad.SendSms2;
            config.SendSms3 = pessoaCad.SendSms3;
            config.SendSms4 = pessoaCad.SendSms4;
            config.SendSms5 = pessoaCad.SendSms5;
            config.Texto1 = pessoaCad.Texto1;
            config.Texto2 = pessoaCad.Texto2;
            config.Texto3 = pessoaCad.Texto3;
            config.Texto4 = pessoaCad.Texto4;
            config.Info1 = pessoaCad.Info1;
            config.Info2 = pessoaCad.Info2;
            config.Info3 = pessoaCad.Info3;

            try
            {
                ObjectContext.SaveChanges();
            }
            catch (Exception e)
            {
                // Save failures are reported as the exception message in erros instead of being
                // thrown.
                return new ResultadoObjDado { erros = e.Message };
            }
            // The result carries the submitted instance, not the tracked row that was saved.
            return new ResultadoObjDado { objeto = pessoaCad };
        }
    }
}
