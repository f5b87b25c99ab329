/*
 * Checks a product and its related base, IPI and supplier IPI records before saving, and returns
 * the combined error text. It also fills in or clears some fields along the way. Validar is the
 * entry point: it wraps each object that is present in a ValidationContext and calls the matching
 * validator, which reads the object back from ObjectInstance. Each validator writes one message
 * per failed rule, each ending in a newline, drops the final newline, and returns
 * ValidationResult.Success when nothing failed. The base-product checks query the data context
 * obtained from the token for default parameters, duplicate codes and duplicate EANs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using JalneVik.Helpers;

namespace JalneVik.Validations
{
    public class ProdutosValidation
    {

        private string token;
        public ProdutosValidation(string token)
        {
        }

        /// <summary>
        /// Runs the product check first, then each related check only when its navigation object is
        /// set, so a missing base or IPI record is skipped rather than reported. Returns an empty
        /// string when everything passes, because ValidationResult.Success is null and the null
        /// checks below ignore it.
        /// </summary>
        public static string Validar(Produtos p, string token)

        {
            string msg = "";

            ValidationResult valida = null;

            valida = ValidarProduto(null, new ValidationContext(p),token);
            if (valida != null && !string.IsNullOrEmpty(valida.ErrorMessage))
            {
                msg = msg + valida.ErrorMessage;
            }

            if (p.IdProdutosBaseNavigation != null)
            {
                valida = ValidarProdutoBase(null, new ValidationContext(p.IdProdutosBaseNavigation), token);
                if (valida != null && !string.IsNullOrEmpty(valida.ErrorMessage))
                {
                    msg = msg + valida.ErrorMessage;
                }
            }

            if (p.ProdutosIpi != null)
            {
                valida = ValidarProdutosIPI(null, new ValidationContext(p.ProdutosIpi));
                if (valida != null && !string.IsNullOrEmpty(valida.ErrorMessage))
                {
                    msg = msg + valida.ErrorMessage;
                }
            }

            if (p.ProdutosFornecedorIpi != null)
            {
                valida = ValidarProdutosFornecedorIPI(null, new ValidationContext(p.ProdutosFornecedorIpi));
                if (valida != null && !string.IsNullOrEmpty(valida.ErrorMessage))
                {
                    msg = msg + valida.ErrorMessage;
                }
            }

            return msg;

        }

        /// <summary>
        /// Checks the Produtos held in context.ObjectInstance and collects one line per broken
        /// rule. It also changes the instance: a new product (IdProdutos 0) gets DataCadastro set
        /// to now, and a missing situation is set to Ativo. Both changes happen whether or not the
        /// checks later fail.
        /// </summary>
        public static ValidationResult ValidarProduto(object property, ValidationContext context, string token )
        {
   
            var dd = ContextoUtil.GetDadosContext(token);

            DraleRio.Models.Produtos pr = context.ObjectInstance as DraleRio.Models.Produtos;
            string msg = "";

            if (pr.IdProdutos == 0)
            {
                pr.DataCadastro = DateTime.Now;
            }

            if (!pr.IdSituacoesProduto.HasValue)

                pr.IdSituacoesProduto = (int)Enums.Sit_IdSituacoesProduto.Ativo;
       

            // A type id of zero or below counts as not chosen. The value, margin, tax-rate and
            // warranty checks below only reject negatives, so zero is accepted for all of them.
            if (pr.IdTipoProduto <= 0)

                msg += "Tipo do Produto é obrigatório" + "\n";

            
            if (string.IsNullOrEmpty(pr.CodigoSituacaoTributariaEcf))
                msg += "Selecione a situação tributária para o ECF" + "\n";

            if (pr.ValorVenda < 0)

                msg += "Valor Venda não pode ser negativo" + "\n";

            if (pr.ValorAtacado < 0)

                msg += "Valor Atacado não pode ser negativo" + "\n";

            if (pr.ValorPromocional < 0)

                msg += "Valor Promocional não pode ser negativo" + "\n";

            if (pr.MargemVenda < 0)

                msg += "Margem Venda não pode ser negativo" + "\n";

            if (pr.MargemAtacado < 0)

                msg += "Margem Atacado não pode ser negativo" + "\n";

            if (pr.MargemPromocao < 0)

                msg += "Margem Promocional não pode ser negativo" + "\n";

            if (pr.ValorCustoSemIpi < 0)

                msg += "Custo bruto não pode ser negativo" + "\n";


            if (pr.ValorCusto < 0)

                msg += "Valor Custo não pode ser negativo" + "\n";

            if (pr.ValorOutrasDespesas < 0)

                msg += "Valor Outras Despesas não pode ser negativo" + "\n";

            if (pr.AliquotaPis < 0)

                msg += "Alíquota PIS não pode ser negativo" + "\n";

          
            if (pr.AliquotaCofins < 0)
                msg += "Alíquota COFINS não pode ser negativo" + "\n";


            if (pr.Garantia < 0)
                msg += "Garantia não pode ser negativo" + "\n";

           





            //  Finaliza formatando as mensagens, caso existam, ou retornando ok.

            if (msg != "")
            {
                // Removes the trailing newline of the last message. For example, two failures
                // "Tipo do Produto é obrigatório\nGarantia não pode ser negativo\n" become text
                // ending at "negativo", with one newline between the two messages.
                msg = msg.Substring(0, msg.Length - 1);
                return new ValidationResult(msg);
            }
            return ValidationResult.Success;

        }

        /// <summary>
        /// Checks a ProdutosBase from context.ObjectInstance against required fields, lengths and
        /// uniqueness rules. Some rules depend on the default ParametrosGerais row (Padrao true);
        /// when there is no such row, those parameter-driven checks are skipped.
        /// </summary>
        public static ValidationResult ValidarProdutoBase(object property, ValidationContext context, string token)
        {
            var dd = ContextoUtil.GetDadosContext(token);

            DraleRio.Models.ProdutosBase prod = context.ObjectInstance as DraleRio.Models.ProdutosBase;

            string msg = "";


            ParametrosGerais parg = dd.ParametrosGerais.FirstOrDefault(it => it.Padrao == true);

            // Uniqueness of the internal code and of the supplier code is checked only for new
            // records, meaning an id of zero or below. If GeraCodigoUnico returns a code other
            // than the one entered, that code is taken. ExisteCodigoFornecedor returns the name of
            // the company that holds the supplier code, or null when the code is free.
            if (prod.IdProdutosBase <= 0)

            {
                ProdutosUtil ut = new ProdutosUtil(token);


                if (ut.GeraCodigoUnico(prod.Codigo, prod.IdProdutosBase, prod.IdPontoVenda, dd) != prod.Codigo)
                    msg += "Codigo do produto já existente" + "\n" + "(Verificado em todas as empresas do grupo)" + "\n";


                string emppp = ut.ExisteCodigoFornecedor(prod.IdFornecedores.GetValueOrDefault(), prod.CodigoFornecedor, dd);

                if (emppp != null)

                    msg += "Codigo de produto do fornecedor já cadastrado para este fornecedor na empresa " + emppp + "\n" + "(Verificado em todas as empresas do grupo)" + "\n";

            }

            if (string.IsNullOrEmpty(prod.Codigo))

                msg += "Código é obrigatório" + "\n";

            // Descriptions over 120 characters are rejected, and the else keeps an empty
            // description from also getting a length message. The three unit codes below follow
            // the same pattern, with a limit of 6 characters.
            if (string.IsNullOrEmpty(prod.Descricao))
                msg += "Descrição é obrigatória" + "\n";

            else if (!string.IsNullOrEmpty(prod.Descricao) && prod.Descricao.Length > 120)

                msg += "Tamanho Máximo Atingido na Descrição" + "\n";

            if (string.IsNullOrEmpty(prod.Iat))
                msg += "IAT é obrigatória" + "\n";

            if (string.IsNullOrEmpty(prod.Ippt))
                msg += "IPPT é obrigatória" + "\n";

            if (!string.IsNullOrEmpty(prod.CodigoEan) && prod.CodigoEan.Length > 20)

                msg += "Código EAN pode ter no máximo 20 posições" + "\n";


            // NCM is optional here but must have exactly 8 characters when given, so "1234567"
            // fails. Whether NCM is required at all depends on PedirNcmprod below.
            if (!string.IsNullOrEmpty(prod.CodigoNcm) && prod.CodigoNcm.Length != 8)

                msg += "Tamanho Código NCM precisa ser 8 digitos" + "\n";

            if (string.IsNullOrEmpty(prod.CodigoUnidade))
                msg += "Tamanho Código Unidade precisa ser informada" + "\n";

            else if (!string.IsNullOrEmpty(prod.CodigoUnidade) && prod.CodigoUnidade.Length > 6)

                msg += "Tamanho Código Unidade precisa ter no máximo 6 digitos" + "\n";


            if (string.IsNullOrEmpty(prod.UnidadeEstoque))
                msg += "Tamanho Código Unidade Estoque precisa ser informada" + "\n";

            else if (!string.IsNullOrEmpty(prod.UnidadeEstoque) && prod.UnidadeEstoque.Length > 6)

                msg += "Tamanho Código Unidade Estoque precisa ter no máximo 6 digitos" + "\n";


            if (string.IsNullOrEmpty(prod.CodigoUnidadeTributada))
                msg += "Tamanho Código Unidade Tributada precisa ser informada" + "\n";

            else if (!string.IsNullOrEmpty(prod.CodigoUnidadeTributada) && prod.CodigoUnidadeTributada.Length > 6)

                msg += "Tamanho Código Unidade Tributada precisa ter no máximo 6 digitos" + "\n";




            if (prod.QuantidadeUnidadeEstoque < 0)
                msg += "Informe uma quantidade unidade estoque maior ou igual a zero" + "\n";



            // When the parameters demand unique EANs, this looks for another base product with the
            // same EAN. It excludes this record by id, so editing a product does not clash with
            // itself. The supplier navigation chain is loaded so the message can name the
            // supplier.
            if (parg != null && parg.UnicoEan && (!string.IsNullOrEmpty(prod.CodigoEan)))

            {

                ProdutosBase temm = dd.ProdutosBase.Include(it => it.IdFornecedoresNavigation)
                    .Include(it => it.IdFornecedoresNavigation.IdFornecedoresNavigation)
                    .FirstOrDefault(it => it.CodigoEan == prod.CodigoEan && it.IdProdutosBase != prod.IdProdutosBase);

                if (temm != null)
                {
                    msg += "Codigo de Barras EAN já cadastrado para" + "\n" + temm.Codigo + " - " + temm.Descricao + "\n";

                    if (temm.IdFornecedoresNavigation != null)
                        msg += "Fornecedor:" + temm.IdFornecedores + " - " + temm.IdFornecedoresNavigation.IdFornecedoresNavigation.Nome + "\n";


                }


            }

          
            // The supplier is required unless Ippt is "P"; both null and 0 count as missing.
            if ((prod.Ippt != "P") && (prod.IdFornecedores == 0 || prod.IdFornecedores == null))
                msg += "Informe o Fornecedor" + "\n";


            if (parg != null && parg.UsaProdPdv && prod.IdPontoVenda == null)
                msg += "Informe o Ponto de Venda deste produto\n";




            if (parg != null && parg.PedirNcmprod && string.IsNullOrEmpty(prod.CodigoNcm))
            {
                msg += "Informe o código NCM do produto, para poder emitir as notas eletrônicas corretamente\n";


            }

            // Once a supplier is set, the supplier's own code and description for the product
            // become required.
            if (prod.IdFornecedores != 0 && prod.IdFornecedores != null)
            {

                if (string.IsNullOrEmpty(prod.CodigoFornecedor))

                    msg += "Informe o Codigo de Produto do Fornecedor\n";

                if (string.IsNullOrEmpty(prod.DescricaoFornecedor))

                    msg += "Informe a Descrição de Produto do Fornecedor\n";


            }

            // Descricao and DescricaoFornecedor pass through Util.ConverteStringCultural only
            // after all checks. The checks above therefore see the text as entered, and the
            // conversion runs even when errors are returned.
            prod.Descricao = Util.ConverteStringCultural(prod.Descricao);
            prod.DescricaoFornecedor = Util.ConverteStringCultural(prod.DescricaoFornecedor);

            if (msg != "")
            {
                msg = msg.Substring(0, msg.Length - 1);
                return new ValidationResult(msg);
            }
            return ValidationResult.Success;
        }




        /// <summary>
        /// When the IPI tax situation id is -1, clears the classification, producer CNPJ, legal
        /// framework code, control seal and rate. No rule adds a message, so the result is always
        /// Success and the method's only effect is the field clearing.
        /// </summary>
        public static ValidationResult ValidarProdutosIPI(object property, ValidationContext context)
        {
            DraleRio.Models.ProdutosIpi pr = context.ObjectInstance as DraleRio.Models.ProdutosIpi;
            string msg = "";

            if (pr.IdSituacaoTributariaIpi == -1)
            {
                pr.ClasseEnquadramento = pr.CnpjProdutor = pr.CodigoEnquadramentoLegal = pr.CodigoSeloControle = null;
                pr.Aliquota = null;
            }

           
            if (msg != "")
            {
                msg = msg.Substring(0, msg.Length - 1);
                return new ValidationResult(msg);
            }
            return ValidationResult.Success;

        }

        /// <summary>
        /// Applies the same clearing as ValidarProdutosIPI to the supplier-side IPI record, and
        /// likewise always returns Success.
        /// </summary>
        public static ValidationResult ValidarProdutosFornecedorIPI(object property, ValidationContext context)
        {
            DraleRio.Models.ProdutosFornecedorIpi pr = context.ObjectInstance as DraleRio.Models.ProdutosFornecedorIpi;
            string msg = "";

            if (pr.IdSituacaoTributariaIpi == -1)
            {
                pr.ClasseEnquadramento = pr.CnpjProdutor = pr.CodigoEnquadramentoLegal = pr.CodigoSeloControle = null;
                pr.Aliquota = null;
            }

            if (msg != "")
            {
                msg = msg.Substring(0, msg.Length - 1);
                return new ValidationResult(msg);
            }
            return ValidationResult.Success;

        }



    }
}
