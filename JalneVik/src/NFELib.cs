/*
 * Answers two questions about stored invoices through one context opened from the token. It gives
 * the next number for a model, series and issuer, and says whether any invoice has status 600.
 */
using System.Collections.Generic;
using BravaRen.PostModels;
using JalneVik.Helpers;
using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System.Linq;
using Newtonsoft.Json;
using DraleRio.MyModels;
using Microsoft.EntityFrameworkCore;

namespace JalneVik
{
    public class NFELib
    {
        string token;

        DadosEntities ObjectContext;

        public NFELib(string token)
        {
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }
        public ResultadoListaDado GetProximoNumeroNFESevico(string modelo, int serie,int idEmitente)
        {
            var lista = new ListaDado();
            lista.Id = 1;
            lista.ValorTotal = serie;


            // The result is wrapped as a single row with id 1, the series in ValorTotal and the
            // number in Valor.
            lista.Valor = GetProximoNumeroNFE(modelo, serie, idEmitente);
            return JsonUtil.GetResultado(new List<ListaDado>() { lista });
        }

        public int GetProximoNumeroNFE(string modelo, int serie, int idEmitente)
        {
            int ret = 0;
            try { 
                // Highest stored number plus one; when Max throws, as it does when no invoice
                // matches, the catch leaves ret at 0 and the next number is 1.
                ret = ObjectContext
                    .Nfe
                    .Where(it => it.Modelo == modelo && it.Serie == serie && it.IdPessoaEmitente == idEmitente)
                    .Select(it => it.Numero)
                    .Max();
            }catch{}

            return ret + 1;
        }

        public ResultadoListaDado GetTemNFEByContingencia()
        {
            List<ListaDado> lista = null;
            if (GetTemNFEByContingenciaAct())
            {
                lista = new List<ListaDado>();
                lista.Add(new ListaDado());
            }
            // The list stays null when nothing is found, so callers tell the cases apart by
            // whether a row comes back.
            return JsonUtil.GetResultado(lista);
        }

        public bool GetTemNFEByContingenciaAct()
        {
            return ObjectContext.Nfe.Any(it => it.IdStatusNfe == 600);
        }
    }
}
