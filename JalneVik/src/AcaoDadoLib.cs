/*
 * Runs bulk actions posted by a client against one data context: deleting products, people or Nfe
 * records by id, and merging pairs of products. AtualizarLista reads each posted action, branches
 * on its numeric type and calls SaveChanges once per action, so actions earlier in the list stay
 * saved even if a later one throws. RemoverProduto and RemoverPessoa only mark an already loaded
 * entity and its dependents for deletion on the shared context. They rely on the caller having
 * included those navigations and on the caller saving. Any exception becomes an error result
 * instead of being rethrown.
 */
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using DraleRio.MyModels;
using JalneVik.Helpers;
using BraroRel.ResultModels;
using BravaRen.PostModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik
{
    /// <summary>
    /// Classe responsável por execução de ações em multiplos registros
    /// </summary>
    public class AcaoDadoLib
    {
        /// <summary>
        /// Kept after construction because the merge branch creates a ProdutosHistUtil with the
        /// same token.
        /// </summary>
        private string token;
        /// <summary>
        /// Single context shared by every method of the instance; removals made by the helpers are
        /// only tracked here until AtualizarLista calls SaveChanges.
        /// </summary>
        private DadosEntities db;
        public AcaoDadoLib(string token)
        {
            this.token = token;
            // The context is built once per instance from the token, so all actions of one
            // AtualizarLista call share the same change tracker.
            db = ContextoUtil.GetDadosContext(token);
        }

        /// <summary>
        /// Método que executa a ação na lista
        /// </summary>
        /// <param name="listaPost"></param>
        /// <returns></returns>
        public ResultadoListaDado AtualizarLista(List<PostDado> listaPost)
        {
            // The try wraps the whole loop: an exception in any action stops the remaining ones
            // and returns JsonUtil.GetErros, while actions saved in earlier iterations are not
            // rolled back here.
            try
            {
                foreach (var aip in listaPost)
                {
                    // The posted object arrives as JSON and is read into an AcaoDado, as
                    // ContextoUtil.AtualizarLista reads its objects.
                    AcaoDado acao = Newtonsoft.Json.JsonConvert.DeserializeObject<AcaoDado>(aip.objeto.ToString());
                    // The ids are extracted for every action type, including the merge, which
                    // ignores them and parses conteudo as lines of id pairs instead.
                    var listaIds = Util.ExtraiValoresInt(acao.conteudo);

                    //exclusao de produtos
                    if (acao.tipo == 1)
                    {
                        // Every navigation that RemoverProduto removes is eagerly loaded here;
                        // without these Include calls those references would not be loaded and its
                        // null checks would skip the dependent rows.
                        foreach (var item in db.Produtos
                            .Include(it => it.IdProdutosBaseNavigation)
                                .ThenInclude(it => it.ProdutosInfo)
                            .Include(it => it.ProdutosEstoque)
                            .Include(it => it.ProdutosIcms)
                            .Include(it => it.ProdutosIpi)
                            .Include(it => it.ProdutosFornecedorIpi)
                            .Include(it => it.ProdutosIssqn)
                            .Where(it => listaIds.Contains(it.IdProdutos)).ToList()
                        )
                        {
                            // Only marks the product graph for deletion; nothing reaches the
                            // database until SaveChanges at the end of this action.
                            RemoverProduto(item);
                        }
                    }
                    //exclusao de pessoa
                    else if (acao.tipo == 2)
                    {
                        // Loads the role records and certificates that RemoverPessoa deletes
                        // before the person itself; accounts are queried inside RemoverPessoa
                        // instead.
                        foreach (var item in db.Pessoa
                            .Include(it => it.PessoaFisica)
                            .Include(it => it.PessoaJuridica)
                            .Include(it => it.Clientes)
                            .Include(it => it.Funcionarios)
                            .Include(it => it.Fornecedores)
                            .Include(it => it.Transportadoras)
                            .Include(it => it.Contador)
                            .Include(it => it.Empresas)
                            .Include(it => it.CertificadosDigitais)
                            .Where(it => listaIds.Contains(it.IdPessoa)).ToList()
                        )
                        {
                            RemoverPessoa(item);
                        }
                    }
                    //mescla de produtos
                    else if (acao.tipo == 3)
                    {
                        // Each non-empty line of conteudo holds "idOrigem;idDestino", e.g. "10;20"
                        // merges product 10 into product 20; empty lines, such as the one after a
                        // trailing newline, are skipped.
                        var linhas = acao.conteudo.Split('\n');
                        foreach (var lin in linhas)
                        {
                            if (!string.IsNullOrEmpty(lin))
                            {
                                var ids = lin.Split(';');
                                // A line without a ';' makes ids[1] throw, and non-numeric text
                                // makes Convert.ToInt32 throw; either ends the whole call through
                                // the catch before this action is saved.
                                int idOrigem = Convert.ToInt32(ids[0]);
                                int idDestino = Convert.ToInt32(ids[1]);

                                // Both products are loaded with the same includes so the copies
                                // below can reach the base, stock and tax records; if either id is
                                // not found, FirstOrDefault returns null and the first dereference
                                // below throws into the catch.
                                var origem = db.Produtos
                                    .Include(it => it.IdProdutosBaseNavigation)
                                        .ThenInclude(it => it.ProdutosInfo)
                                    .Include(it => it.ProdutosEstoque)
                                    .Include(it => it.ProdutosIcms)
                                    .Include(it => it.ProdutosIpi)
                                    .Include(it => it.ProdutosFornecedorIpi)
                                    .Include(it => it.ProdutosIssqn)
                                    .Where(it => it.IdProdutos == idOrigem)
                                    .FirstOrDefault();

                                var destino = db.Produtos
                                    .Include(it => it.IdProdutosBaseNavigation)
                                        .ThenInclude(it => it.ProdutosInfo)
                                    .Include(it => it.ProdutosEstoque)
                                    .Include(it => it.ProdutosIcms)
                                    .Include(it => it.ProdutosIpi)
                                    .Include(it => it.ProdutosFornecedorIpi)
                                    .Include(it => it.ProdutosIssqn)
                                    .Where(it => it.IdProdutos == idDestino)
                                    .FirstOrDefault();

                                // Identification, supplier, unit and NCM data of the base record
                                // are overwritten on the destination with the origin's values.
                                destino.IdProdutosBaseNavigation.CodigoEan = origem.IdProdutosBaseNavigation.CodigoEan;
                                destino.IdProdutosBaseNavigation.CodigoEantributado = origem.IdProdutosBaseNavigation.CodigoEantributado;
                                destino.IdProdutosBaseNavigation.IdFornecedores = origem.IdProdutosBaseNavigation.IdFornecedores;
                                destino.IdProdutosBaseNavigation.CodigoFornecedor = origem.IdProdutosBaseNavigation.CodigoFornecedor;
                                destino.IdProdutosBaseNavigation.DescricaoFornecedor = origem.IdProdutosBaseNavigation.DescricaoFornecedor;
                                destino.IdProdutosBaseNavigation.CodigoUnidade = origem.IdProdutosBaseNavigation.CodigoUnidade;
                                destino.IdProdutosBaseNavigation.CodigoUnidadeTributada = origem.IdProdutosBaseNavigation.CodigoUnidadeTributada;
                                destino.IdProdutosBaseNavigation.UnidadeEstoque = origem.IdProdutosBaseNavigation.UnidadeEstoque;
                                destino.IdProdutosBaseNavigation.CodigoNcm = origem.IdProdutosBaseNavigation.CodigoNcm;
                                destino.CustoUltNotaEntrada = origem.CustoUltNotaEntrada;
                                destino.ValorCusto = origem.ValorCusto;
                                destino.ValorCustoAtual = origem.ValorCustoAtual;
                                destino.ValorCustoSemIpi = origem.ValorCustoSemIpi;
                                destino.ValorFrete = origem.ValorFrete;
                                destino.ValorSeguroOutros = origem.ValorSeguroOutros;
                                destino.ImpostoIbpt = origem.ImpostoIbpt;
                                // Stock is summed rather than copied, e.g. origin 5 and
                                // destination 3 leave the destination with 8; the origin is zeroed
                                // further down.
                                destino.ProdutosEstoque.Estoque += origem.ProdutosEstoque.Estoque;
                                destino.ProdutosEstoque.EstoqueFiscal += origem.ProdutosEstoque.EstoqueFiscal;
                                // ICMS fields are copied without a null check, so both products
                                // are expected to have a ProdutosIcms record.
                                destino.ProdutosIcms.CodigoSituacaoTributariaIcms = origem.ProdutosIcms.CodigoSituacaoTributariaIcms;
                                destino.ProdutosIcms.IdOrigemIcms = origem.ProdutosIcms.IdOrigemIcms;
                                destino.ProdutosIcms.CalculoCredito = origem.ProdutosIcms.CalculoCredito;
                                destino.ProdutosIcms.CodigoModalidadeBaseCalculoIcms = origem.ProdutosIcms.CodigoModalidadeBaseCalculoIcms;
                                destino.ProdutosIcms.ReducaoBaseCalculo = origem.ProdutosIcms.ReducaoBaseCalculo;
                                destino.ProdutosIcms.Aliquota = origem.ProdutosIcms.Aliquota;
                                destino.ProdutosIcms.CodigoModalidadeBaseCalculoIcmsst = origem.ProdutosIcms.CodigoModalidadeBaseCalculoIcmsst;
                                destino.ProdutosIcms.ReducaoBaseCalculoSt = origem.ProdutosIcms.ReducaoBaseCalculoSt;
                                destino.ProdutosIcms.MargemValorAdicIcmsst = origem.ProdutosIcms.MargemValorAdicIcmsst;
                                destino.ProdutosIcms.AliquotaSt = origem.ProdutosIcms.AliquotaSt;
                                destino.ProdutosIcms.AliquotaAplicadaCalcCred = origem.ProdutosIcms.AliquotaAplicadaCalcCred;
                                destino.ProdutosIcms.CodigoMotivoDesoneracao = origem.ProdutosIcms.CodigoMotivoDesoneracao;
                                destino.ProdutosIcms.BaseCalculoOperacaoPropria = origem.ProdutosIcms.BaseCalculoOperacaoPropria;
                                destino.ProdutosIcms.CodigoUf = origem.ProdutosIcms.CodigoUf;
                                destino.ProdutosIcms.Descricao = origem.ProdutosIcms.Descricao;
                                destino.ProdutosIcms.Obs = origem.ProdutosIcms.Obs;
                                destino.ProdutosIcms.CodigoRegimeTributarioProd = origem.ProdutosIcms.CodigoRegimeTributarioProd;
                                destino.ProdutosIcms.DataUltUpdate = origem.ProdutosIcms.DataUltUpdate;
                                destino.ProdutosIcms.ValorUnitarioSt = origem.ProdutosIcms.ValorUnitarioSt;

                                // IPI data is copied only when the origin has it; a missing
                                // destination record is created so the values have a target, and
                                // the destination's record is left untouched when the origin has
                                // none.
                                if(origem.ProdutosIpi != null)
                                {
                                    if (destino.ProdutosIpi == null)
                                        destino.ProdutosIpi = new ProdutosIpi();

                                    destino.ProdutosIpi.IdSituacaoTributariaIpi = origem.ProdutosIpi.IdSituacaoTributariaIpi;
                                    destino.ProdutosIpi.CodigoEnquadramentoLegal = origem.ProdutosIpi.CodigoEnquadramentoLegal;
                                    destino.ProdutosIpi.ClasseEnquadramento = origem.ProdutosIpi.ClasseEnquadramento;
                                    destino.ProdutosIpi.CnpjProdutor = origem.ProdutosIpi.CnpjProdutor;
                                    destino.ProdutosIpi.Aliquota = origem.ProdutosIpi.Aliquota;
                                    destino.ProdutosIpi.CodigoSeloControle = origem.ProdutosIpi.CodigoSeloControle;
                                    destino.ProdutosIpi.DataUltUpdate = origem.ProdutosIpi.DataUltUpdate;

                                }

                                // Same rule as the IPI block above, applied to the supplier IPI
                                // record.
                                if(origem.ProdutosFornecedorIpi != null)
                                {
                                    if (destino.ProdutosFornecedorIpi == null)
                                        destino.ProdutosFornecedorIpi = new ProdutosFornecedorIpi();

                                    destino.ProdutosFornecedorIpi.IdSituacaoTributariaIpi = origem.ProdutosFornecedorIpi.IdSituacaoTributariaIpi;
                                    destino.ProdutosFornecedorIpi.CodigoEnquadramentoLegal = origem.ProdutosFornecedorIpi.CodigoEnquadramentoLegal;
                                    destino.ProdutosFornecedorIpi.ClasseEnquadramento = origem.ProdutosFornecedorIpi.ClasseEnquadramento;
                                    destino.ProdutosFornecedorIpi.CnpjProdutor = origem.ProdutosFornecedorIpi.CnpjProdutor;
                                    destino.ProdutosFornecedorIpi.Aliquota = origem.ProdutosFornecedorIpi.Aliquota;
                                    destino.ProdutosFornecedorIpi.CodigoSeloControle = origem.ProdutosFornecedorIpi.CodigoSeloControle;
                                    destino.ProdutosFornecedorIpi.DataUltUpdate = origem.ProdutosFornecedorIpi.DataUltUpdate;
                                }

                                // The destination's history entry is generated after all copies,
                                // with the origin's code in its text.
                                destino.DataUltUpdate = DateTime.Now;
                                ProdutosHistUtil phu = new ProdutosHistUtil(token);
                                phu.GerarHistoricoProd(destino, "MESCLAGEM DE PRODUTO ORIGEM: " + origem.IdProdutosBaseNavigation.Codigo);

                                //regras da origem
                                origem.IdSituacoesProduto = 500;
                                // The origin is kept as a row rather than deleted; its supplier
                                // code is moved into the supplier description before being
                                // replaced by the fixed value, and this order matters because
                                // swapping the two lines would store the fixed value in both
                                // fields.
                                origem.IdProdutosBaseNavigation.DescricaoFornecedor = origem.IdProdutosBaseNavigation.CodigoFornecedor;
                                origem.IdProdutosBaseNavigation.CodigoFornecedor = "-1000";
                                origem.DataUltUpdate = DateTime.Now;
                                // Records the merge link, e.g. origin code "A1" and destination
                                // "B2" give "A1 => B2".
                                origem.DescricaoAlternativa = origem.IdProdutosBaseNavigation.Codigo + " => " + destino.IdProdutosBaseNavigation.Codigo;
                                // Zeroing after the sum above means the stock moves to the
                                // destination rather than being counted twice.
                                origem.ProdutosEstoque.Estoque = 0;
                                origem.ProdutosEstoque.EstoqueFiscal = 0;

                                // The origin's history is generated after its fields are changed,
                                // with the destination's code in the text.
                                phu.GerarHistoricoProd(origem, "PRODUTO EXCLUIDO NA MESCLAGEM DE PRODUTO DESTINO: " + destino.IdProdutosBaseNavigation.Codigo);


                            }

                        }
                    }
                    //exclusao de nfe
                    else if (acao.tipo == 4)
                    {
                        // Every child collection removed below is included here, except Dfe and
                        // Nfeimportadas, which are queried from the context by id.
                        foreach (var item in db.Nfe.Include(it => it.ItensNfe)
                            .Include(it => it.VolumesNfe)
                            .Include(it => it.DuplicatasNfe)
                            .Include(it => it.TransmiteNfe)
                            .Include(it => it.PagamentosNfce)
                            .Include(it => it.ArquivosNfe)
                            .Include(it => it.ArquivosXml)
                            .Where(it => listaIds.Contains(it.IdNfe)).ToList())
                        {

                            //removendo dependencias
                            foreach (var itemTrans in item.ItensNfe.ToList())
                            {
                                // The product link is cleared before the item is marked for
                                // removal; the product itself is not touched.
                                itemTrans.IdProdutos = null;
                                db.ItensNfe.Remove(itemTrans);
                            }

                            // As in the other loops, iterating over a ToList copy keeps the loop
                            // independent of any change the removals make to the navigation
                            // collection.
                            foreach (var itemTrans in item.VolumesNfe.ToList())
                            {

                                db.VolumesNfe.Remove(itemTrans);
                            }

                            foreach (var itemTrans in item.DuplicatasNfe.ToList())
                            {

                                db.DuplicatasNfe.Remove(itemTrans);
                            }

                            foreach (var itemTrans in item.TransmiteNfe.ToList())
                            {
                                // Dfe rows linked to a transmission are marked before the
                                // transmission itself, so they go in the same SaveChanges as their
                                // parent.
                                foreach (var itemTrans2 in db.Dfe.Where(it => it.IdTransmiteNfe == itemTrans.IdTransmiteNfe).ToList())
                                {
                                    db.Dfe.Remove(itemTrans2);
                                }

                                db.TransmiteNfe.Remove(itemTrans);
                            }

                            foreach (var itemTrans in item.PagamentosNfce.ToList())
                            {

                                db.PagamentosNfce.Remove(itemTrans);
                            }

                            foreach (var itemTrans in item.ArquivosNfe.Where(it => it.IdNfe == item.IdNfe).ToList())
                            {

                                db.ArquivosNfe.Remove(itemTrans);
                            }

                            foreach (var itemTrans in item.ArquivosXml.Where(it => it.IdNfe == item.IdNfe).ToList())
                            {

                                db.ArquivosXml.Remove(itemTrans);
                            }

                            // Nfeimportadas and Dfe rows tied directly to the Nfe are not part of
                            // the included graph, so they are found by querying the context with
                            // the Nfe id.
                            foreach (var itemTrans in db.Nfeimportadas.Where(it => it.IdNfe  == item.IdNfe).ToList())
                            {

                                db.Nfeimportadas.Remove(itemTrans);
                            }

                            foreach (var itemTrans in db.Dfe.Where(it => it.IdNfe == item.IdNfe).ToList())
                            {

                                db.Dfe.Remove(itemTrans);
                            }

                            // The parent is removed last, after every dependent listed above has
                            // been marked.
                            db.Nfe.Remove(item);
                        }
                    }
                    //finalizacao
                    db.SaveChanges();
                }

                // An empty listaPost also reaches this success result without touching the
                // database.
                return JsonUtil.GetResultado(null, 0);
            }
            catch (Exception e)
            {
                // Exceptions are converted into an error result, so callers must inspect the
                // returned ResultadoListaDado instead of relying on an exception.
                return JsonUtil.GetErros(e);
            }
        }

        /// <summary>
        /// Método que remove dependencias de pessoa
        /// </summary>
        /// <param name="item"></param>
        public void RemoverPessoa(Pessoa item)
        {

            // Each role record is removed only when loaded; a navigation the caller did not
            // include reads as null and is skipped by this method.
            if (item.PessoaFisica != null)
            {
                db.PessoaFisica.Remove(item.PessoaFisica);
            }
            if (item.PessoaJuridica != null)
            {
                db.PessoaJuridica.Remove(item.PessoaJuridica);
            }
            if (item.Clientes != null)
            {
                db.Clientes.Remove(item.Clientes);
            }

            if (item.Funcionarios != null)
            {
                db.Funcionarios.Remove(item.Funcionarios);
            }

            if (item.Fornecedores != null)
            {
                db.Fornecedores.Remove(item.Fornecedores);
            }

            if (item.Transportadoras != null)
            {
                db.Transportadoras.Remove(item.Transportadoras);
            }

            if (item.Empresas != null)
            {
                db.Empresas.Remove(item.Empresas);
            }
            if (item.Contador != null)
            {
                db.Contador.Remove(item.Contador);
            }

            // CertificadosDigitais is enumerated without a null check, so the caller has to
            // include or initialize this collection.
            foreach (var registro in item.CertificadosDigitais.ToList())
                db.CertificadosDigitais.Remove(registro);

            // Accounts are queried here with their movements, and each movement is marked before
            // its account, so the person's accounts are handled even though the caller did not
            // include them.
            foreach (var registro in db.PessoaConta.Include(it => it.MovimentoContaPessoa).Where(it => it.IdPessoa == item.IdPessoa).ToList())
            {
                foreach (var registro2 in registro.MovimentoContaPessoa.ToList()) {
                    db.MovimentoContaPessoa.Remove(registro2);
                }

                db.PessoaConta.Remove(registro);
            }


            // Only marks the person; the caller's SaveChanges sends all these deletions together.
            db.Pessoa.Remove(item);

        }

        /// <summary>
        /// Counterpart of RemoverPessoa for a product: marks the base record, its info, stock and
        /// tax records, supplier links and change history for deletion, then the product itself,
        /// and saves nothing here.
        /// </summary>
        private void RemoverProduto(Produtos item)
        {
            // The info record hangs off the base record and is marked before it.
            if (item.IdProdutosBaseNavigation.ProdutosInfo != null)
            {
                db.ProdutosInfo.Remove(item.IdProdutosBaseNavigation.ProdutosInfo);
            }
            if (item.IdProdutosBaseNavigation != null)
            {
                db.ProdutosBase.Remove(item.IdProdutosBaseNavigation);
            }
            if (item.ProdutosEstoque != null)
            {
                db.ProdutosEstoque.Remove(item.ProdutosEstoque);
            }
            if (item.ProdutosIcms != null)
            {
                db.ProdutosIcms.Remove(item.ProdutosIcms);
            }
            if (item.ProdutosIssqn != null)
            {
                db.ProdutosIssqn.Remove(item.ProdutosIssqn);
            }
            if (item.ProdutosFornecedorIpi != null)
            {
                db.ProdutosFornecedorIpi.Remove(item.ProdutosFornecedorIpi);
            }
            if (item.ProdutosIpi != null)
            {
                db.ProdutosIpi.Remove(item.ProdutosIpi);
            }

            // Supplier links and change-history rows are not included by the caller, so they are
            // queried from the context by product id.
            foreach (var registro in db.ProdutosFornecedores.Where(it => it.IdProdutos == item.IdProdutos).ToList())
                db.ProdutosFornecedores.Remove(registro);

            foreach (var registro in db.ProdutosHistMudanca.Where(it => it.IdProdutos == item.IdProdutos).ToList())
                db.ProdutosHistMudanca.Remove(registro);

            // Removed last, after every dependent has been marked.
            db.Produtos.Remove(item);
        }
    }
}
