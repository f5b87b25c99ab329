/*
 * Checks a Pessoa and, when present, its PessoaFisica and PessoaJuridica parts, and returns every
 * message as one string that is empty when all checks pass. Validar builds a ValidationContext for
 * each part and calls the matching static Valida_ method, appending whatever message it returns.
 * Those methods use a data context made from the token to read the default ParametrosGerais row
 * and existing records. From these they decide which fields are required and whether a CPF, CNPJ
 * or phone is already used by another record. Besides checking, they rewrite fields of the objects
 * in place, such as the CEP, dates and texts passed through Util.ConverteStringCultural.
 */
using System;
using System.Linq.Dynamic.Core;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using JalneVik.Helpers;

namespace JalneVik.Validations
{
    public class PessoaValidation
    {
        string token;
        public PessoaValidation(string token)
        {
        }

        /// <summary>
        /// The Pessoa check runs first, then the physical and legal person parts if set. Each
        /// message already has its final newline removed, so consecutive messages are appended with
        /// nothing between them.
        /// </summary>
        public static string Validar(Pessoa p, string token)
        {
            string errosStr = "";
            ValidationResult result = null;
            result = Valida_Pessoa(null, new ValidationContext(p), token);
            if (result != null && !String.IsNullOrEmpty(result.ErrorMessage)) { errosStr += result.ErrorMessage; }
            if (p.PessoaFisica is object)
            {
                result = Valida_PessoaFisica(null, new ValidationContext(p.PessoaFisica), token);
                if (result != null && !String.IsNullOrEmpty(result.ErrorMessage)) { errosStr += result.ErrorMessage; }
            }
            if (p.PessoaJuridica is object)
            {
                result = Valida_PessoaJuridica(null, new ValidationContext(p.PessoaJuridica), token);
                if (result != null && !String.IsNullOrEmpty(result.ErrorMessage)) { errosStr += result.ErrorMessage; }
            }
            return errosStr;
        }

        /// <summary>
        /// Only active records (IdSituacao 1) are checked or normalized; any other situation
        /// returns success at once and leaves the object untouched. Errors are collected as
        /// newline-ended lines rather than stopping at the first one.
        /// </summary>
        public static ValidationResult Valida_Pessoa(object property, ValidationContext context, string token)
        {
            Pessoa PessoaObj = context.ObjectInstance as Pessoa;
            string errosStr = "";
            if (PessoaObj.IdSituacao != 1)
            {
                return ValidationResult.Success;
            }
            DadosEntities dbDados = ContextoUtil.GetDadosContext(token); 
            // The default parameter row switches optional requirements on. When there is none, the
            // full address is required, and the cell phone, email, phone and phone-uniqueness
            // checks are all skipped.
            ParametrosGerais parametrosGerais = dbDados.ParametrosGerais.FirstOrDefault(it => it.Padrao == true);
            // The full address is required unless the parameters allow omitting it and the person
            // has no Empresas link. In that case street and number may be left out, but only
            // together.
            if (parametrosGerais is null || !parametrosGerais.NaoPedeEnderecoPessoa || PessoaObj.Empresas is object)
            {
                if (String.IsNullOrEmpty(PessoaObj.Logradouro))
                {
                    errosStr += "Endereço/Logradouro é obrigatório" + "\n";
                }
                if (String.IsNullOrEmpty(PessoaObj.Numero))
                {
                    errosStr += "Número do endereço é obrigatório" + "\n";
                }
                if (String.IsNullOrEmpty(PessoaObj.Bairro))
                {
                    errosStr += "Bairro do endereço é obrigatório" + "\n";
                }
                if (!String.IsNullOrEmpty(PessoaObj.Cep))
                {
                    // This tests the raw text, so a formatted CEP such as 12345-678 (9 characters)
                    // is flagged here even though its eight digits pass the later check.
                    if (PessoaObj.Cep.Length != 8) { errosStr += "Informe um CEP com 8 digitos ou se preferir não informe um CEP\n"; }
                }
                if (String.IsNullOrEmpty(PessoaObj.CodigoUf))
                {
                    errosStr += "Informe o UF/Estado do endereço" + "\n";
                }
                if (String.IsNullOrEmpty(PessoaObj.CodigoMunicipio))
                {
                    errosStr += "Informe o Município/Cidade do endereço" + "\n";
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(PessoaObj.Logradouro))
                {
                    if (String.IsNullOrEmpty(PessoaObj.Numero)) { errosStr += "Número do endereço é obrigatório pois foi informado o endereço/logradouro\n"; }
                }

                if (!String.IsNullOrEmpty(PessoaObj.Numero))
                {
                    if (String.IsNullOrEmpty(PessoaObj.Logradouro)) { errosStr += "Endereço/Logradouro é obrigatório pois foi informado o número do endereço\n"; }
                }
            }
            if (parametrosGerais is object && parametrosGerais.PedeCelularPessoa)
            {
                if (String.IsNullOrEmpty(PessoaObj.Celular))
                {
                    errosStr += "Celular é obrigatório" + "\n";
                }
            }
            if (parametrosGerais is object && parametrosGerais.PedeEmailPessoa)
            {
                if (String.IsNullOrEmpty(PessoaObj.Email))
                {
                    errosStr += "EMail é obrigatório" + "\n";
                }
            }
            if (parametrosGerais is object)
            {
                if (parametrosGerais.PedeTelefonePessoa.HasValue)
                {
                    if (parametrosGerais.PedeTelefonePessoa.Value)
                    {
                        if (String.IsNullOrEmpty(PessoaObj.Telefone))
                        {
                            errosStr += "Telefone principal é obrigatório" + "\n";
                        }
                    }
                }
            }
            // An IdTipoIe of 1 requires a state registration number; other types do not.
            if (PessoaObj.IdTipoIe.HasValue)
            {
                if (PessoaObj.IdTipoIe.Value == 1)
                {
                    if (!PessoaObj.InscricaoEstadual.HasValue)
                    {
                        errosStr += "Informe a inscrição estadual ou escolha outro tipo de inscrição" + "\n";
                    }
                }
            }
            // Phone uniqueness is enforced only when documents are not required and the person has
            // no PessoaJuridica. The record's own IdPessoa is excluded, so saving an existing
            // record does not report itself.
            if (parametrosGerais is object && parametrosGerais.NaoPedeDocPessoa && PessoaObj.PessoaJuridica is null)
            {
                //valida se não existe nenhum cadastro com mesmo telefone
                if (!String.IsNullOrEmpty(PessoaObj.Telefone))
                {
                    Pessoa pessoa = dbDados.Pessoa.FirstOrDefault(it => it.Telefone == PessoaObj.Telefone
                                                                    && it.IdPessoa != PessoaObj.IdPessoa);
                    if (pessoa is object)
                    {
                        errosStr += "Telefone já cadastrado para:\n\n" + pessoa.Nome + "\n";
                    }
                }
            }
            if (!String.IsNullOrEmpty(PessoaObj.Email))
            {
                System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex(@"^[A-Za-z0-9]"
                                       + @"(([_\.\-]?[a-zA-Z0-9]+)*)@"
                                       + @"([A-Za-z0-9]+)"
                                       + @"(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
                if (!rg.IsMatch(PessoaObj.Email))
                {
                    errosStr += "EMail não esta em um formato correto" + "\n";
                }
            }
            // The CEP is reduced to its digits. Fewer than eight is an error; otherwise the
            // digit-only value replaces the stored one, which also happens when it is empty.
            string sCep = Util.ExtraiNumeros(PessoaObj.Cep);
            if (!String.IsNullOrEmpty(sCep) && sCep.Length < 8)
            {
                errosStr += "Informe um CEP com 8 digitos numéricos" + "\n";
            }
            else
            {
                PessoaObj.Cep = sCep;
            }
            // A longer value has already been stored digit-only above but is still reported here.
            if (!String.IsNullOrEmpty(sCep) && sCep.Length > 8)
            {
                errosStr += "O CEP é composto de 8 digitos numéricos" + "\n";
            }
            if (PessoaObj.LimiteCredito < 0)
            {
                errosStr += "Informe um limite maior ou igual a zero" + "\n";
            }
            // A positive credit limit needs a due day, and any due day given must be 1 to 31.
            if (PessoaObj.LimiteCredito > 0)
            {
                if (!PessoaObj.DiaVencimento.HasValue) { errosStr += "Dia de Vencimento precisa ser informado" + "\n"; }
            }
            if (PessoaObj.DiaVencimento.HasValue)
            {
                if (PessoaObj.DiaVencimento.Value <= 0 || PessoaObj.DiaVencimento.Value > 31)
                {
                    errosStr += "Informe um dia de vencimento entre 1 e 31" + "\n";
                }
            }
            // Every record reaching this point is active, so any motive note is cleared.
            if (PessoaObj.IdSituacao == 1 && !String.IsNullOrEmpty(PessoaObj.ObsMotivo))
            {
                PessoaObj.ObsMotivo = "";
            }
            // An IdPessoa of 0 marks a new record, which receives the current time as its
            // registration time.
            if (PessoaObj.IdPessoa == 0) { PessoaObj.DataCadastro = System.DateTime.Now; }
            // Names and address texts are normalized even when errors were found, so the caller's
            // object changes either way.
            PessoaObj.Nome = Util.ConverteStringCultural(PessoaObj.Nome);
            if (!String.IsNullOrEmpty(PessoaObj.Logradouro)) { PessoaObj.Logradouro = Util.ConverteStringCultural(PessoaObj.Logradouro); }
            if (!String.IsNullOrEmpty(PessoaObj.Complemento)) { PessoaObj.Complemento = Util.ConverteStringCultural(PessoaObj.Complemento); }
            if (!String.IsNullOrEmpty(PessoaObj.PontoReferencia)) { PessoaObj.PontoReferencia = Util.ConverteStringCultural(PessoaObj.PontoReferencia); }
            if (!String.IsNullOrEmpty(PessoaObj.Bairro)) { PessoaObj.Bairro = Util.ConverteStringCultural(PessoaObj.Bairro); }
            if (errosStr != "")
            {
                // Drops the final newline so the message does not end with an empty line.
                errosStr = errosStr.Substring(0, errosStr.Length - 1);
                return new ValidationResult(errosStr);
            }
            return ValidationResult.Success;
        }

        public static ValidationResult Valida_PessoaFisica(object property, ValidationContext context, string token)
        {
            PessoaFisica PessoaFisicaObj = context.ObjectInstance as PessoaFisica;
            string errosStr = "";
            // A null or zero CPF skips the duplicate search. The record's own IdPessoaFisica is
            // excluded, so an update does not match itself.
            if ((PessoaFisicaObj.Cpf ?? 0) != 0)
            {
                PessoaFisica pessoaFisica = ContextoUtil.GetDadosContext(token).PessoaFisica.Include(it => it.IdPessoaFisicaNavigation)
                    .FirstOrDefault(it => it.Cpf == PessoaFisicaObj.Cpf && it.IdPessoaFisica != PessoaFisicaObj.IdPessoaFisica);
                if (pessoaFisica is object)
                {
                    errosStr += "CPF já cadastrado para:\n\n" + pessoaFisica.IdPessoaFisicaNavigation.Nome + "\n";
                }
            }
            // On a duplicate CPF the method returns before the birth day and month are filled.
            if (errosStr != "")
            {
                errosStr = errosStr.Substring(0, errosStr.Length - 1);
                return new ValidationResult(errosStr);
            }
            // Day and month are copied out of DataNascimento; a birth on the 25th of the third
            // month stores 25 and 3.
            if (PessoaFisicaObj.DataNascimento.HasValue)
            {
                PessoaFisicaObj.DiaNascimento = PessoaFisicaObj.DataNascimento.Value.Day;
                PessoaFisicaObj.MesNascimento = PessoaFisicaObj.DataNascimento.Value.Month;
            }
            return ValidationResult.Success;

        }

        public static ValidationResult Valida_PessoaJuridica(object property, ValidationContext context, string token)
        {
            PessoaJuridica PessoaJuridicaObj = context.ObjectInstance as PessoaJuridica;
            string errosStr = "";
            // These two texts are normalized before any check, so they change even when the CNPJ
            // is rejected.
            PessoaJuridicaObj.PessoaContato = Util.ConverteStringCultural(PessoaJuridicaObj.PessoaContato);
            PessoaJuridicaObj.NomeFantasia = Util.ConverteStringCultural(PessoaJuridicaObj.NomeFantasia);
            // As with the CPF, a null or zero CNPJ is not searched, and the record's own
            // IdPessoaJuridica is excluded from the match.
            if ((PessoaJuridicaObj.Cnpj ?? 0) != 0)
            {
                PessoaJuridica pessoaJuridica = ContextoUtil.GetDadosContext(token).PessoaJuridica.Include(it => it.IdPessoaJuridicaNavigation)
                    .FirstOrDefault(it => it.Cnpj == PessoaJuridicaObj.Cnpj && it.IdPessoaJuridica != PessoaJuridicaObj.IdPessoaJuridica);
                if (pessoaJuridica is object)
                {
                    errosStr += "CNPJ já cadastrado para:\n\n" + pessoaJuridica.IdPessoaJuridicaNavigation.Nome + "\n";
                }
            }
            if (errosStr != "")
            {
                errosStr = errosStr.Substring(0, errosStr.Length - 1);
                return new ValidationResult(errosStr);
            }
            return ValidationResult.Success;

        }
    }
}
