/*
 * Reads and edits shopping carts and their items through the Ger Entity Framework context and
 * copies each entity into a mobile DTO. Each method opens its own context from ContextoUtil, so no
 * tracked state is shared between calls. GetCarrinhos pages every cart, or only those of one
 * advertiser. GetCarrinhoApp finds one cart by advertiser and client token, and
 * GetItensCarrinhoApp lists the items of one cart. UpdateCarrinhoApp adds, changes or deletes one
 * item, creating the cart first when needed, and then recomputes the cart totals.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.GerModels;
using DraleRio.MobModels.OSMh.Ger;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalneVik.Mobile.Ger
{
    public class CarrinhoGerLibMob
    {
        private string token;
        public CarrinhoGerLibMob(String token)
        {
            this.token = token;
        }
        public ResultadoListaDado GetCarrinhos(QueryDado qd)
        {
            GerContext ctx = ContextoUtil.GetGerContext();
            List<CarrinhoGerMob> lt = new List<CarrinhoGerMob>();
            var items = ctx.Carrinhos.AsQueryable();
            if (qd.valorInt > 0)
            {
                items = items.Where(it => it.IdAnunciantes == qd.valorInt);
            }
            int count = items.Count();
            // The count is taken before this line, so totItens is the full filtered total rather
            // than the page size. skip is a page index: with skip 2 and take 10, rows 21 to 30 of
            // the newest-first order are returned.
            items = items.OrderByDescending(it => it.DataCarrinho).Skip(qd.skip * qd.take).Take(qd.take);
            foreach (Carrinhos pes in items)
            {
                CarrinhoGerMob pessoa = new CarrinhoGerMob();
                pessoa.idCarrinhos = pes.IdCarrinhos;
                pessoa.dataCarrinho = pes.DataCarrinho;
                pessoa.dataFinalizado = pes.DataFinalizado;
                pessoa.finalizado = pes.Finalizado;
                pessoa.totItens = pes.TotItens;
                pessoa.total = pes.Total;
                pessoa.desconto = pes.Desconto;
                pessoa.idAnunciantes = pes.IdAnunciantes;
                pessoa.nome = pes.Nome;
                pessoa.telefone = pes.Telefone;
                pessoa.email = pes.Email;
                pessoa.info1 = pes.Info1;
                pessoa.info2 = pes.Info2;
                pessoa.integraWelreRen = pes.IntegraSiNet;
                pessoa.idu = pes.Idu;
                pessoa.numero = pes.Numero;
                pessoa.inativo = pes.Inativo;
                pessoa.tokenCliente = pes.TokenCliente;
                lt.Add(pessoa);
            }
            return new ResultadoListaDado { totItens = count, listaItens = lt };
        }

        public ResultadoObjDado GetCarrinhoApp(QueryDado qd)
        {
            // A cart matches only when both the advertiser id in valorInt and the client token in
            // valor match; the first match is used.
            Carrinhos pes = ContextoUtil.GetGerContext().Carrinhos.FirstOrDefault(it =>it.IdAnunciantes == qd.valorInt && it.TokenCliente == qd.valor);
            if (pes == null)
            {
                // When nothing matches, the result has no objeto set, so callers must check for an
                // empty object rather than expect an error.
                return new ResultadoObjDado();
            }
            CarrinhoGerMob pessoa = new CarrinhoGerMob();
            pessoa.idCarrinhos = pes.IdCarrinhos;
            pessoa.dataCarrinho = pes.DataCarrinho;
            pessoa.dataFinalizado = pes.DataFinalizado;
            pessoa.finalizado = pes.Finalizado;
            pessoa.totItens = pes.TotItens;
            pessoa.total = pes.Total;
            pessoa.desconto = pes.Desconto;
            pessoa.idAnunciantes = pes.IdAnunciantes;
            pessoa.nome = pes.Nome;
            pessoa.telefone = pes.Telefone;
            pessoa.email = pes.Email;
            pessoa.info1 = pes.Info1;
            pessoa.info2 = pes.Info2;
            pessoa.integraWelreRen = pes.IntegraSiNet;
            pessoa.idu = pes.Idu;
            pessoa.numero = pes.Numero;
            pessoa.inativo = pes.Inativo;
            pessoa.tokenCliente = pes.TokenCliente;
            return new ResultadoObjDado { objeto = pessoa };
        }
        public ResultadoListaDado GetItensCarrinhoApp(QueryDado qd)
        {
            List<ItensCarrinhoGerMob> lt = new List<ItensCarrinhoGerMob>();
            // totItens below is the number of item rows, not the sum of their quantities.
            foreach (ItensCarrinho pes in ContextoUtil.GetGerContext().ItensCarrinho.Where(it => it.IdCarrinhos == qd.valorInt))
            {
                ItensCarrinhoGerMob pessoa = new ItensCarrinhoGerMob();
                pessoa.idItensCarrinho = pes.IdItensCarrinho;
                pessoa.idCarrinhos = pes.IdCarrinhos;
                pessoa.idProdutos = pes.IdProdutos;
                pessoa.codigo = pes.Codigo;
                pessoa.descricao = pes.Descricao;
                pessoa.valor = pes.Valor;
                pessoa.quantidade = pes.Quantidade;
                pessoa.valorAntigo = pes.ValorAntigo;
                pessoa.dataIncluido = pes.DataIncluido;
                pessoa.dataAtualizado = pes.DataAtualizado;
                lt.Add(pessoa);
            }
            return new ResultadoListaDado { totItens = lt.Count, listaItens = lt };
        }

        public ResultadoObjDado UpdateCarrinhoApp(ItensCarrinhoGerMob pessoaCad)
        {
            GerContext ctx = ContextoUtil.GetGerContext();
            Carrinhos carr;
            // An idCarrinhos of 0 means no cart exists yet. The new cart takes its advertiser from
            // the product being added. It is saved at once so its generated IdCarrinhos can be
            // written back to pessoaCad and used by the item.
            if (pessoaCad.idCarrinhos == 0)
            {
                carr= new Carrinhos();
                carr.DataCarrinho = DateTime.Now;
                var prod = ctx.Produtos.FirstOrDefault(it => it.IdProdutos == pessoaCad.idProdutos);
                carr.IdAnunciantes = prod.IdAnunciantes;
                carr.Idu = Util.GetIDU();
                ctx.Carrinhos.Add(carr);
                ctx.SaveChanges();
                pessoaCad.idCarrinhos = carr.IdCarrinhos;
            }
            else
            {
                carr = ctx.Carrinhos.FirstOrDefault(it => it.IdCarrinhos == pessoaCad.idCarrinhos);
            }
            ItensCarrinho ic = null;
            // An idItensCarrinho of 0 adds a new item; any other value edits the stored item with
            // that id.
            if (pessoaCad.idItensCarrinho == 0)
            {
                ic = new ItensCarrinho();
                ic.DataIncluido = DateTime.Now;
                ctx.ItensCarrinho.Add(ic);
            }
            else
            {
                ic = ctx.ItensCarrinho.FirstOrDefault(it => it.IdItensCarrinho == pessoaCad.idItensCarrinho);
            }
            ic.IdCarrinhos = pessoaCad.idCarrinhos;
            ic.IdProdutos = pessoaCad.idProdutos;
            ic.Codigo = pessoaCad.codigo;
            ic.Descricao = pessoaCad.descricao;
            ic.Valor = pessoaCad.valor;
            ic.Quantidade = pessoaCad.quantidade;
            ic.ValorAntigo = pessoaCad.valorAntigo;
            // The incoming dataIncluido replaces the DateTime.Now value set above for new items.
            ic.DataIncluido = pessoaCad.dataIncluido;
            ic.DataAtualizado = pessoaCad.dataAtualizado;
            // A quantity of zero or less deletes the row, whether it was just added or already
            // stored.
            if (ic.Quantidade <= 0)
            {
                ctx.ItensCarrinho.Remove(ic);
            }
            try
            {
                ctx.SaveChanges();
            }
            catch (Exception ex)
            {
                // A save failure returns only the exception message in erros. The cart created
                // above stays saved.
                return new ResultadoObjDado { erros = ex.Message };
            }
            // The generated item id is copied back so the caller can send it with later edits of
            // the same item.
            pessoaCad.idItensCarrinho = ic.IdItensCarrinho;


            // The cart is loaded again with its items so the totals reflect the change just saved.
            carr = ctx.Carrinhos.Include(it=>it.ItensCarrinho).FirstOrDefault(it => it.IdCarrinhos == pessoaCad.idCarrinhos);
            // Total adds each item's Valor and TotItens adds each Quantity. For example, items
            // with Valor 10 and quantity 2 and with Valor 5 and quantity 3 give Total 15 and
            // TotItens 5.
            carr.Total = carr.ItensCarrinho.Sum(it => it.Valor);
            carr.TotItens = carr.ItensCarrinho.Sum(it => it.Quantidade);
            try
            {
                ctx.SaveChanges();
            }
            catch (Exception ex)
            {
                return new ResultadoObjDado { erros = ex.Message };
            }
            // The returned object is the caller's DTO, now holding the cart and item ids.
            return new ResultadoObjDado { objeto = pessoaCad};
        }
    }
}
