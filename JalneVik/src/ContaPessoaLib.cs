/*
 * Reads and creates per-person account records and lists per-person supply balances through an EF
 * Core context obtained from a token. GetContaPessoa parses the person id and relies on
 * ObtemPessoaConta. That method returns the open account (null DataFechamento) and creates one
 * with zeroed totals when none exists, so a read can insert a row. GetInsumosPessoaByIdCliente
 * builds optional filters on a query with eagerly loaded person data and returns it ordered by
 * opening date, newest first.
 */
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Linq;

namespace JalneVik
{
    public class ContaPessoaLib
    {
        string token;
        DadosEntities ObjectContext;
        BrameTia.PessoaModels.PessoaContext PessoaContext;

        public ContaPessoaLib(string token)
        {
            // The token is kept because ObtemPessoaConta opens a second context with it.
            this.token = token;
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        public ResultadoListaDado GetContaPessoa(QueryDado queryDado)
        {
            int idPessoa = 0;
            // A non-numeric value is rejected before the lookup.
            if (!int.TryParse(queryDado.valor, out idPessoa))
            {
                return JsonUtil.GetErros(new Exception("Conta Pessoa não localizada"));
            }
            // May insert a new open account as a side effect.
            var pessoaConta = ObtemPessoaConta(idPessoa);
            // This is null only if the read-back after an insert finds nothing.
            if (pessoaConta == null)
            {
                return JsonUtil.GetErros(new Exception("Conta Pessoa não localizada"));
            }
            // Returns a query filtered to that one account rather than the entity itself.
            return JsonUtil.GetResultado(ObjectContext.PessoaConta.Where(it => it.IdPessoaConta == pessoaConta.IdPessoaConta));
        }

        public PessoaConta ObtemPessoaConta(int idPessoa)
        {
            // An open account is one whose DataFechamento is null; if several exist,
            // FirstOrDefault picks one with no defined order.
            var pessoaConta = ObjectContext.PessoaConta.Where(it => it.IdPessoa == idPessoa && it.DataFechamento == null).FirstOrDefault();
            if (pessoaConta == null)
            {
                pessoaConta = new PessoaConta();
                // The new row is saved through a separate context made with the same token. It is
                // then read back through ObjectContext, so the returned entity comes from the
                // context the other methods query.
                DadosEntities context = ContextoUtil.GetDadosContext(token);
                context.PessoaConta.Add(pessoaConta);
                // DateTime.Now stores the server's local time, not UTC.
                pessoaConta.DataAbertura = DateTime.Now;
                pessoaConta.IdPessoa = idPessoa;
                pessoaConta.Saldo = 0;
                pessoaConta.TotalCreditos = 0;
                pessoaConta.TotalDebitos = 0;
                context.SaveChanges();
                pessoaConta = ObjectContext.PessoaConta.Where(it => it.IdPessoa == idPessoa && it.DataFechamento == null).FirstOrDefault();
            }
            return pessoaConta;
        }

        public ResultadoListaDado GetInsumosPessoaByIdCliente(int idCliente, int tipo, int tipoPessoa, QueryDado queryDado)
        {
            var insumosPessoa = ObjectContext.InsumosPessoa
                .Include(it => it.IdPessoaNavigation)
                .Include(it => it.IdPessoaNavigation.Funcionarios)
                .Include(it => it.IdPessoaNavigation.Fornecedores)
                .Include(it => it.IdPessoaNavigation.Clientes)
                .Include(it => it.MovimentoInsumosPessoa)
                .AsQueryable();

            // Zero or a negative idCliente applies no person filter.
            if (idCliente > 0)
            {
                insumosPessoa = insumosPessoa.Where(it => it.IdPessoa == idCliente);
            }

            // Tipo picks a filter over Saldo and SaldoCredito, and any other value leaves balances
            // unfiltered; a row with Saldo 5 and SaldoCredito -2 passes 1, 3 and 4 but not 2.
            if (tipo == 1)
            {
                //CREDITOS
                insumosPessoa = insumosPessoa.Where(it => it.Saldo != 0 || it.SaldoCredito != 0);
            }
            else if (tipo == 2)
            {
                //ZERADOS
                insumosPessoa = insumosPessoa.Where(it => it.Saldo == 0 && it.SaldoCredito == 0);
            }
            else if (tipo == 3)
            {
                //NEGATIVOS
                insumosPessoa = insumosPessoa.Where(it => it.Saldo < 0 || it.SaldoCredito < 0);
            }
            else if (tipo == 4)
            {
                //POSITIVOS
                insumosPessoa = insumosPessoa.Where(it => it.Saldo > 0 || it.SaldoCredito > 0);
            }

            // TipoPessoa filters by the role rows linked to the person; values outside 1 to 5
            // apply no filter.
            if (tipoPessoa == 1)
            {
                insumosPessoa = insumosPessoa.Where(it => it.IdPessoaNavigation.Funcionarios != null);
            }
            else if (tipoPessoa == 2)
            {
                insumosPessoa = insumosPessoa.Where(it => it.IdPessoaNavigation.Fornecedores != null);
            }
            else if (tipoPessoa == 3)
            {
                // Keeps people with neither an employee nor a supplier link, plus anyone with a
                // client link even if they also have one of the other roles.
                insumosPessoa = insumosPessoa.Where(it => (it.IdPessoaNavigation.Fornecedores == null && it.IdPessoaNavigation.Funcionarios == null) || it.IdPessoaNavigation.Clientes != null);
            }
            else if (tipoPessoa == 4)
            {
                // The null check comes first so the cast reads Vendedor only for people linked as
                // employees, keeping those flagged as sellers.
                insumosPessoa = insumosPessoa.Where(it => it.IdPessoaNavigation.Funcionarios != null && (bool)it.IdPessoaNavigation.Funcionarios.Vendedor);
            }
            else if (tipoPessoa == 5)
            {
                insumosPessoa = insumosPessoa.Where(it => it.IdPessoaNavigation.RecebeMerchan == true);
            }

            // The ordering is applied after all filters, so it holds for every combination of tipo
            // and tipoPessoa.
            insumosPessoa = insumosPessoa.OrderByDescending(it => it.DataAbertura);

            return JsonUtil.GetResultado(insumosPessoa);
        }
    }
}
