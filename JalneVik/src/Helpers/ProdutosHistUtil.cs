/*
 * Keeps a change history for products. Each method with a body builds a ProdutosHistMudanca row
 * from a product or stock entity and adds it through a DadosEntities context obtained with the
 * stored token. The update methods load the stored row with the same id and compare it field by
 * field with the in-memory entity. They write a row only when some compared field differs, while
 * the creation method always writes one. The Produtos methods then pass the product to
 * NCMUtil.AtualizaIBPTProd. In every method with a body, any exception is caught and dropped, so
 * the caller gets no error and no row may have been written.
 */
using DraleRio.Models;
using System;
using System.Linq;
namespace JalneVik.Helpers
{
    public class ProdutosHistUtil
    {
        /// <summary>
        /// Set once by the constructor and passed to ContextoUtil.GetDadosContext and to every
        /// NCMUtil built here, so each context and helper in this class uses the same token.
        /// </summary>
        private String token;
        public ProdutosHistUtil(String token)
        {
            this.token = token;

        }
        /// <summary>
        /// Writes a history row when prices, margins, base description, costs or IPI rate differ
        /// from the stored product. It finds differences only while the stored row still holds the
        /// old values, so it has to run before the caller saves currentProdutos.
        /// </summary>
        public void GerarHistoricoProd(Produtos currentProdutos)
        {
            // Set by any compared field that differs; if it stays false, nothing is written and
            // NCMUtil is not called.
            bool temMudanca = false;
            try
            {
                DadosEntities dataContext = ContextoUtil.GetDadosContext(token);
                // Loads the stored version of the product by id so its values can serve as the
                // before state in the comparisons below.
                Produtos prodTemp = dataContext.Produtos.FirstOrDefault(it => it.IdProdutos == currentProdutos.IdProdutos);

                // For the three prices, a difference also copies the stored price into the
                // matching Anterior field of currentProdutos, so the caller's entity carries the
                // previous price when it is saved later. For example, stored ValorVenda 10 and
                // current 12 set ValorVendaAnterior to 10.
                if (prodTemp.ValorVenda != currentProdutos.ValorVenda)
                {
                    currentProdutos.ValorVendaAnterior = prodTemp.ValorVenda;
                    temMudanca = true;
                }
                if (prodTemp.ValorAtacado != currentProdutos.ValorAtacado)
                {
                    currentProdutos.ValorAtacadoAnterior = prodTemp.ValorAtacado;
                    temMudanca = true;
                }
                if (prodTemp.ValorPromocional != currentProdutos.ValorPromocional)
                {
                    currentProdutos.ValorPromocionalAnterior = prodTemp.ValorPromocional;
                    temMudanca = true;
                }


                // Margins and costs only mark a change; they have no Anterior field to fill.
                if (prodTemp.MargemVenda != currentProdutos.MargemVenda)
                {
                    temMudanca = true;
                }
                if (prodTemp.MargemAtacado != currentProdutos.MargemAtacado)
                {
                    temMudanca = true;
                }
                if (prodTemp.MargemPromocao != currentProdutos.MargemPromocao)
                {
                    temMudanca = true;
                }



                // Stays empty unless the base description changed, and it is checked only when
                // both sides have the navigation loaded. An unloaded navigation on either side is
                // never treated as a change.
                String descProdChanged = "";
                if (prodTemp.IdProdutosBaseNavigation != null && currentProdutos.IdProdutosBaseNavigation != null)
                {
                    if (prodTemp.IdProdutosBaseNavigation.Descricao != currentProdutos.IdProdutosBaseNavigation.Descricao)
                    {
                        descProdChanged = currentProdutos.IdProdutosBaseNavigation.Descricao;
                        temMudanca = true;
                    }
                }

                if (prodTemp.ValorCusto != currentProdutos.ValorCusto)
                {
                    temMudanca = true;
                }
                if (prodTemp.ValorCustoSemIpi != currentProdutos.ValorCustoSemIpi)
                {
                    temMudanca = true;
                }
                if (prodTemp.ValorOutrasDespesas != currentProdutos.ValorOutrasDespesas)
                {
                    temMudanca = true;
                }
                // Receives the current rate, not the stored one, and below serves only as a
                // non-null marker that the IPI rate changed between two loaded records.
                decimal? aliqAnterior = null;
                if (prodTemp.ProdutosFornecedorIpi != null && currentProdutos.ProdutosFornecedorIpi != null)
                {
                    if (prodTemp.ProdutosFornecedorIpi.Aliquota != currentProdutos.ProdutosFornecedorIpi.Aliquota)
                    {
                        aliqAnterior = currentProdutos.ProdutosFornecedorIpi.Aliquota;
                        temMudanca = true;

                    }
                }




                // The row is a snapshot of the current prices, margins and costs, not only the
                // fields that changed.
                if (temMudanca)
                {
                    ProdutosHistMudanca iProdutosHistMudanca = new ProdutosHistMudanca();

                    // Local server time, not UTC.
                    iProdutosHistMudanca.DataMudanca = DateTime.Now;
                    iProdutosHistMudanca.IdProdutos = currentProdutos.IdProdutos;
                    iProdutosHistMudanca.Descricao = "Modificação produto";
                    iProdutosHistMudanca.MargemAtacado = currentProdutos.MargemAtacado;
                    iProdutosHistMudanca.MargemPromocao = currentProdutos.MargemPromocao;
                    iProdutosHistMudanca.MargemVenda = currentProdutos.MargemVenda;
                    iProdutosHistMudanca.ValorAtacado = currentProdutos.ValorAtacado;
                    iProdutosHistMudanca.ValorPromocional = currentProdutos.ValorPromocional;
                    iProdutosHistMudanca.ValorVenda = currentProdutos.ValorVenda;

                    // DescricaoProduto is filled only when the description was detected as changed
                    // above; otherwise it keeps the default of a new ProdutosHistMudanca.
                    if (String.IsNullOrEmpty(descProdChanged) == false)
                    {
                        iProdutosHistMudanca.DescricaoProduto = descProdChanged;
                    }

                    iProdutosHistMudanca.Custo = currentProdutos.ValorCusto;
                    iProdutosHistMudanca.CustoSemIpi = currentProdutos.ValorCustoSemIpi;
                    iProdutosHistMudanca.OutrasDespesas = currentProdutos.ValorOutrasDespesas;

                    // AliquotaIpi is recorded only when the rate change was detected; otherwise
                    // the row leaves it at its default.
                    if (aliqAnterior != null && currentProdutos.ProdutosFornecedorIpi != null)
                    {
                        iProdutosHistMudanca.AliquotaIpi = currentProdutos.ProdutosFornecedorIpi.Aliquota;
                    }
                    dataContext.ProdutosHistMudanca.Add(iProdutosHistMudanca);
                    // Saves only the history row in this context; the product itself is saved by
                    // the caller.
                    dataContext.SaveChanges();

                    // Runs only after a successful save. An exception here is swallowed too, but
                    // the history row is already stored.
                    NCMUtil nCMUtil = new NCMUtil(token);
                    nCMUtil.AtualizaIBPTProd(currentProdutos.IdProdutos, currentProdutos);



                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Same comparison and snapshot as the overload without motivo, with two differences:
        /// motivo replaces the default description when it is given, and EstoqueN and Comissao also
        /// count as changes.
        /// </summary>
        public void GerarHistoricoProd(Produtos currentProdutos, String motivo)
        {
            bool temMudanca = false;
            try
            {
                DadosEntities dataContext = ContextoUtil.GetDadosContext(token);
                Produtos prodTemp = dataContext.Produtos.FirstOrDefault(it => it.IdProdutos == currentProdutos.IdProdutos);
                // As in the other overload, a price difference copies the stored price into the
                // matching Anterior field of currentProdutos.
                if (prodTemp.ValorVenda != currentProdutos.ValorVenda)
                {
                    currentProdutos.ValorVendaAnterior = prodTemp.ValorVenda;
                    temMudanca = true;
                }
                if (prodTemp.ValorAtacado != currentProdutos.ValorAtacado)
                {
                    currentProdutos.ValorAtacadoAnterior = prodTemp.ValorAtacado;
                    temMudanca = true;
                }
                if (prodTemp.ValorPromocional != currentProdutos.ValorPromocional)
                {
                    currentProdutos.ValorPromocionalAnterior = prodTemp.ValorPromocional;
                    temMudanca = true;
                }


                if (prodTemp.MargemVenda != currentProdutos.MargemVenda)
                {
                    temMudanca = true;
                }
                if (prodTemp.MargemAtacado != currentProdutos.MargemAtacado)
                {
                    temMudanca = true;
                }
                if (prodTemp.MargemPromocao != currentProdutos.MargemPromocao)
                {
                    temMudanca = true;
                }



                String descProdChanged = "";
                if (prodTemp.IdProdutosBaseNavigation != null && currentProdutos.IdProdutosBaseNavigation != null)
                {
                    if (prodTemp.IdProdutosBaseNavigation.Descricao != currentProdutos.IdProdutosBaseNavigation.Descricao)
                    {
                        descProdChanged = currentProdutos.IdProdutosBaseNavigation.Descricao;
                        temMudanca = true;
                    }
                }

                if (prodTemp.ValorCusto != currentProdutos.ValorCusto)
                {
                    temMudanca = true;
                }
                if (prodTemp.ValorCustoSemIpi != currentProdutos.ValorCustoSemIpi)
                {
                    temMudanca = true;
                }
                if (prodTemp.ValorOutrasDespesas != currentProdutos.ValorOutrasDespesas)
                {
                    temMudanca = true;
                }
                // A change to EstoqueN or Comissao alone still produces a row, and that row holds
                // the same price, margin and cost snapshot because neither value is copied into
                // it.
                if (prodTemp.EstoqueN != currentProdutos.EstoqueN)
                {
                    temMudanca = true;
                }
                if (prodTemp.Comissao != currentProdutos.Comissao)
                {
                    temMudanca = true;
                }
                // Holds the current rate and marks an IPI change only when both IPI records are
                // loaded.
                decimal? aliqAnterior = null;
                if (prodTemp.ProdutosFornecedorIpi != null && currentProdutos.ProdutosFornecedorIpi != null)
                {
                    if (prodTemp.ProdutosFornecedorIpi.Aliquota != currentProdutos.ProdutosFornecedorIpi.Aliquota)
                    {
                        aliqAnterior = currentProdutos.ProdutosFornecedorIpi.Aliquota;
                        temMudanca = true;
                    }
                }




                if (temMudanca)
                {
                    ProdutosHistMudanca iProdutosHistMudanca = new ProdutosHistMudanca();

                    iProdutosHistMudanca.DataMudanca = DateTime.Now;
                    iProdutosHistMudanca.IdProdutos = currentProdutos.IdProdutos;
                    // A null or empty motivo falls back to the default modification text.
                    if (String.IsNullOrEmpty(motivo))
                    {
                        iProdutosHistMudanca.Descricao = "Modificação produto";
                    }
                    else
                    {
                        iProdutosHistMudanca.Descricao = motivo;
                    }
                    iProdutosHistMudanca.MargemAtacado = currentProdutos.MargemAtacado;
                    iProdutosHistMudanca.MargemPromocao = currentProdutos.MargemPromocao;
                    iProdutosHistMudanca.MargemVenda = currentProdutos.MargemVenda;
                    iProdutosHistMudanca.ValorAtacado = currentProdutos.ValorAtacado;
                    iProdutosHistMudanca.ValorPromocional = currentProdutos.ValorPromocional;
                    iProdutosHistMudanca.ValorVenda = currentProdutos.ValorVenda;

                    if (String.IsNullOrEmpty(descProdChanged) == false)
                    {
                        iProdutosHistMudanca.DescricaoProduto = descProdChanged;
                    }

                    iProdutosHistMudanca.Custo = currentProdutos.ValorCusto;
                    iProdutosHistMudanca.CustoSemIpi = currentProdutos.ValorCustoSemIpi;
                    iProdutosHistMudanca.OutrasDespesas = currentProdutos.ValorOutrasDespesas;

                    if (aliqAnterior != null && currentProdutos.ProdutosFornecedorIpi != null)
                    {
                        iProdutosHistMudanca.AliquotaIpi = currentProdutos.ProdutosFornecedorIpi.Aliquota;
                    }
                    dataContext.ProdutosHistMudanca.Add(iProdutosHistMudanca);
                    // Saves only the history row added to this context.
                    dataContext.SaveChanges();

                    NCMUtil nCMUtil = new NCMUtil(token);
                    nCMUtil.AtualizaIBPTProd(currentProdutos.IdProdutos, currentProdutos);



                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Records the first history row for a product and does no comparison. When contexto is
        /// given, the row is only added to it so it commits with the caller's own SaveChanges. When
        /// contexto is null, the method opens its own context and saves it.
        /// </summary>
        public void GerarHistoricoNovoProd(Produtos currentProdutos, String motivo, DadosEntities contexto = null)
        {
            bool salvarContexto = false;
            try
            {
                // salvarContexto records that the context was created here, so only then does this
                // method call SaveChanges.
                if (contexto == null)
                {
                    contexto = ContextoUtil.GetDadosContext(token);
                    salvarContexto = true;
                }


                ProdutosHistMudanca iProdutosHistMudanca = new ProdutosHistMudanca();

                iProdutosHistMudanca.DataMudanca = DateTime.Now;
                iProdutosHistMudanca.IdProdutos = currentProdutos.IdProdutos;
                // A null or empty motivo falls back to the creation text.
                if (String.IsNullOrEmpty(motivo))
                {
                    iProdutosHistMudanca.Descricao = "Criação produto";
                }
                else
                {
                    iProdutosHistMudanca.Descricao = motivo;
                }
                iProdutosHistMudanca.MargemAtacado = currentProdutos.MargemAtacado;
                iProdutosHistMudanca.MargemPromocao = currentProdutos.MargemPromocao;
                iProdutosHistMudanca.MargemVenda = currentProdutos.MargemVenda;
                iProdutosHistMudanca.ValorAtacado = currentProdutos.ValorAtacado;
                iProdutosHistMudanca.ValorPromocional = currentProdutos.ValorPromocional;
                iProdutosHistMudanca.ValorVenda = currentProdutos.ValorVenda;
                // There is no earlier stock, so the before values are zero and each movement
                // equals the full quantity. For example, a starting Estoque of 5 gives
                // EstoqueAntes 0, EstoqueQuant 5 and Estoque 5.
                if (currentProdutos.ProdutosEstoque != null)
                {
                    iProdutosHistMudanca.EstoqueAntes = 0;
                    iProdutosHistMudanca.EstoqueReservadoAntes = 0;
                    iProdutosHistMudanca.EstoqueFiscalAntes = 0;


                    iProdutosHistMudanca.EstoqueQuant = currentProdutos.ProdutosEstoque.Estoque;
                    iProdutosHistMudanca.EstoqueReservadoQuant = currentProdutos.ProdutosEstoque.EstoqueReservado;
                    iProdutosHistMudanca.EstoqueFiscalQuant = currentProdutos.ProdutosEstoque.EstoqueFiscal;

                    iProdutosHistMudanca.Estoque = currentProdutos.ProdutosEstoque.Estoque;
                    iProdutosHistMudanca.EstoqueReservado = currentProdutos.ProdutosEstoque.EstoqueReservado;
                    iProdutosHistMudanca.EstoqueFiscal = currentProdutos.ProdutosEstoque.EstoqueFiscal;
                }
                // The base description is copied whenever the navigation is loaded, with no change
                // test.
                if (currentProdutos.IdProdutosBaseNavigation != null)
                {
                    iProdutosHistMudanca.DescricaoProduto = currentProdutos.IdProdutosBaseNavigation.Descricao;
                }

                iProdutosHistMudanca.Custo = currentProdutos.ValorCusto;
                iProdutosHistMudanca.CustoSemIpi = currentProdutos.ValorCustoSemIpi;
                iProdutosHistMudanca.OutrasDespesas = currentProdutos.ValorOutrasDespesas;

                if (currentProdutos.ProdutosFornecedorIpi != null)
                {
                    // The IPI rate is copied whenever an IPI record is attached.
                    iProdutosHistMudanca.AliquotaIpi = currentProdutos.ProdutosFornecedorIpi.Aliquota;
                }
                contexto.ProdutosHistMudanca.Add(iProdutosHistMudanca);
                if (salvarContexto)
                {
                    contexto.SaveChanges();
                }
                // Called even when contexto was supplied and not yet saved, so it runs before the
                // history row is committed.
                NCMUtil nCMUtil = new NCMUtil(token);
                nCMUtil.AtualizaIBPTProd(currentProdutos.IdProdutos, currentProdutos);

            }
            catch
            {

            }
        }
        public void GerarHistoricoProdBase(ProdutosBase currentProdutos)
        {
        }
        /// <summary>
        /// Records a manual stock adjustment when Estoque or EstoqueReservado differs from the
        /// stored row. A change to EstoqueFiscal alone does not trigger it, though the row records
        /// fiscal values too.
        /// </summary>
        public void GerarHistoricoProdEstoque(ProdutosEstoque currentProdutos)
        {

            // Multiplier used below to turn negative differences into their absolute value.
            int qSinal = -1;

            bool temMudanca = false;
            try
            {
                DadosEntities dataContext = ContextoUtil.GetDadosContext(token);
                // Loads the stored stock row by id, whose quantities become the before values.
                ProdutosEstoque prodTemp = dataContext.ProdutosEstoque.FirstOrDefault(it => it.IdProdutosEstoque == currentProdutos.IdProdutosEstoque);
                if (prodTemp.Estoque != currentProdutos.Estoque)
                {
                    temMudanca = true;
                }
                if (prodTemp.EstoqueReservado != currentProdutos.EstoqueReservado)
                {
                    temMudanca = true;
                }







                // The row stores the before values, the after values and the size of each
                // movement.
                if (temMudanca)
                {
                    ProdutosHistMudanca iProdutosHistMudanca = new ProdutosHistMudanca();

                    iProdutosHistMudanca.DataMudanca = DateTime.Now;
                    iProdutosHistMudanca.IdProdutos = currentProdutos.IdProdutosEstoque;
                    iProdutosHistMudanca.Descricao = "ALTERAÇÃO MANUAL ESTOQUE";

                    if (prodTemp != null)
                    {
                        // The stored quantities become the Antes fields, so each movement can be
                        // derived from the two values in the same row.
                        iProdutosHistMudanca.EstoqueAntes = prodTemp.Estoque;
                        iProdutosHistMudanca.EstoqueReservadoAntes = prodTemp.EstoqueReservado;
                        iProdutosHistMudanca.EstoqueFiscalAntes = prodTemp.EstoqueFiscal;
                    }
                    iProdutosHistMudanca.Estoque = currentProdutos.Estoque;
                    iProdutosHistMudanca.EstoqueReservado = currentProdutos.EstoqueReservado;
                    iProdutosHistMudanca.EstoqueFiscal = currentProdutos.EstoqueFiscal;
                    // Movement size is the absolute difference, so its direction is not kept. For
                    // example, Estoque 10 before and 7 after gives 7 − 10 = −3, and multiplying by
                    // −1 gives EstoqueQuant 3. Going from 7 to 10 also gives 3.
                    iProdutosHistMudanca.EstoqueQuant = iProdutosHistMudanca.Estoque - iProdutosHistMudanca.EstoqueAntes;
                    if (iProdutosHistMudanca.EstoqueQuant < 0)
                    {
                        iProdutosHistMudanca.EstoqueQuant = iProdutosHistMudanca.EstoqueQuant * qSinal;
                    }
                    // Same absolute difference for the reserved quantity.
                    iProdutosHistMudanca.EstoqueReservadoQuant = iProdutosHistMudanca.EstoqueReservado - iProdutosHistMudanca.EstoqueReservadoAntes;
                    if (iProdutosHistMudanca.EstoqueReservadoQuant < 0)
                    {
                        iProdutosHistMudanca.EstoqueReservadoQuant = iProdutosHistMudanca.EstoqueReservadoQuant * qSinal;
                    }
                    // Same absolute difference for the fiscal quantity. It is still computed when
                    // only the other two quantities changed.
                    iProdutosHistMudanca.EstoqueFiscalQuant = iProdutosHistMudanca.EstoqueFiscal - iProdutosHistMudanca.EstoqueFiscalAntes;
                    if (iProdutosHistMudanca.EstoqueFiscalQuant < 0)
                    {
                        iProdutosHistMudanca.EstoqueFiscalQuant = iProdutosHistMudanca.EstoqueFiscalQuant * qSinal;
                    }



                    dataContext.ProdutosHistMudanca.Add(iProdutosHistMudanca);
                    // Saves only the history row. The stock entity is saved by the caller, so this
                    // method must run before the new quantities are stored, or the comparison
                    // finds no change.
                    dataContext.SaveChanges();
                }
            }
            catch
            {

            }


        }

    }
}
