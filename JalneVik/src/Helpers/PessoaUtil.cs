/*
 * Checks a person before insert or update. Both methods set DataUltUpdate to the current time and
 * reject a person that has both PessoaFisica and PessoaJuridica set.
 */
using DraleRio.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace JalneVik.Helpers
{
    public class PessoaUtil
    {
        private string token;
        public PessoaUtil(string token)
        {
            
        }

        public static void Insert(Pessoa pessoa, string token)
        {
            DadosEntities ObjectContext = ContextoUtil.GetDadosContext(token);
            // The timestamp is set before the check, so a person that is rejected still keeps the
            // new DataUltUpdate value.
            pessoa.DataUltUpdate = DateTime.Now;
            
            if (pessoa.PessoaFisica != null && pessoa.PessoaJuridica != null)
            {
                throw new ValidationException("pessoa nao pode ser fisica e juridica");
            }
        }

        public static void Update(Pessoa currentPessoa, string token)
        {
            DadosEntities ObjectContext = ContextoUtil.GetDadosContext(token);
            currentPessoa.DataUltUpdate = DateTime.Now;

            if (currentPessoa.PessoaFisica != null && currentPessoa.PessoaJuridica != null)
            {
                throw new ValidationException("pessoa nao pode ser fisica e juridica");
            }
        }
    }
}
