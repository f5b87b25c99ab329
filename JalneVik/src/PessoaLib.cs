/*
 * Serves person records for lookup and maintenance calls, and returns every answer as a
 * ResultadoListaDado built by JsonUtil. Reads go through a PessoaContext that each read method
 * creates on first use from the stored token. Writes and the birthday lookups use the
 * DadosEntities context opened in the constructor, so one instance keeps both contexts and their
 * tracked entities between calls. The list methods build an IQueryable with the same set of
 * Includes and narrow it by search text, role and status. They then count it, optionally apply a
 * dynamic sort and a skip/take page, and pass it to JsonUtil. GetAtualizaAniversarios fills the
 * day and month columns that GetPessoaByAniversario filters on, and GetRemoveSinalizaPessoa clears
 * the flag that GetByFiltroCad selects with idParam 9.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.PessoaModels;
using BrameTia.ProdModels;
using DraleRio.Models;
using JalneVik.Helpers;
using BravaRen.PostModels;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace JalneVik
{
    public class PessoaLib
    {
        /// <summary>
        /// Kept so the PessoaContext can be created on the first read that needs it; it is also
        /// passed on to ContextoUtil.AtualizarLista.
        /// </summary>
        private string token;
        /// <summary>
        /// Opened in the constructor and used by the birthday query, AtualizarLista, the birthday
        /// refresh, the Sinaliza clearing and the empresa removal; entities it tracks stay attached
        /// across calls on the same instance.
        /// </summary>
        private DadosEntities ObjectContext;
        /// <summary>
        /// Stays null until a read method needs it; every such method checks and creates it first,
        /// so the methods can be called in any order.
        /// </summary>
        private PessoaContext PessoaContext;
        private ProdContext ProdContext;

        /// <summary>
        /// Opens only the DadosEntities context now; the PessoaContext is deferred to the first
        /// read that uses it.
        /// </summary>
        public PessoaLib(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        /// <summary>
        /// Lists active persons (IdSituacao 1) with a PessoaFisica row and stored birth day and
        /// month; queryDado.valor picks which role filter and date filter are added.
        /// </summary>
        public ResultadoListaDado GetPessoaByAniversario(QueryDado queryDado)
        {
            var tipoFiltro = 0;
            // A missing or non-numeric valor leaves tipoFiltro at 0, so it takes the client
            // branch; any number other than 0, 1 or 2 adds no branch, and every active person with
            // a stored birth day and month is returned regardless of date.
            Int32.TryParse(queryDado.valor, out tipoFiltro);            

            // Depends on DiaNascimento and MesNascimento being filled, which
            // GetAtualizaAniversarios does from DataNascimento.
            var query = ObjectContext.Pessoa.Include(it => it.IdSituacaoNavigation)
                .Include(it => it.CodigoMunicipioNavigation)
                .Include(it => it.CodigoPaisNavigation)
                .Include(it => it.PessoaFisica)
                .Include(it => it.PessoaJuridica)
                .Include(it => it.Clientes)
                .Include(it => it.Fornecedores)
                .Include(it => it.Transportadoras)
                .Include(it => it.Funcionarios)
                .Include(it => it.Empresas)
                .Include(it => it.Contador)
                .Include(it => it.PessoaConta)
                .Where(it => it.PessoaFisica != null && it.PessoaFisica.DiaNascimento != null && it.PessoaFisica.MesNascimento != null && it.IdSituacao == 1);
            // Tomorrow comes from AddDays, so month and year rollover are handled: on 31 December
            // diaAmanha is 1 and mesAmanha is 1, and on 28 February of a non-leap year tomorrow is
            // day 1 of month 3.
            DateTime dt, dt2;
            dt = DateTime.Now.Date;
            dt2 = DateTime.Now.Date.AddDays(1);

            // Plain int locals are what the query closes over, so EF Core sends them as parameters
            // instead of translating DateTime members.
            var diaHj = dt.Day;
            var diaAmanha = dt2.Day;
            var mesHj = dt.Month;
            var mesAmanha = dt2.Month;

            //cliente
            if (tipoFiltro == 0) //cliente
            {
                // Clients here means persons without a Fornecedores row; the condition does not
                // look at Clientes itself.
                query = query.Where(it => ((it.PessoaFisica.DiaNascimento == diaHj && it.PessoaFisica.MesNascimento == mesHj) ||
                                   (it.PessoaFisica.DiaNascimento == diaAmanha && it.PessoaFisica.MesNascimento == mesAmanha)) &&
                                  (it.Fornecedores == null));

            }
            else if (tipoFiltro == 1) //funcionario
            {
                // Same today-or-tomorrow test, restricted to persons that have a Funcionarios row.
                query = query.Where(it => ((it.PessoaFisica.DiaNascimento == diaHj && it.PessoaFisica.MesNascimento == mesHj) ||
                                  (it.PessoaFisica.DiaNascimento == diaAmanha && it.PessoaFisica.MesNascimento == mesAmanha)) &&
                                 (it.Funcionarios != null));
            }
            else if (tipoFiltro == 2)
            {
                // Same date test, keeping persons that are neither employee nor supplier.
                query = query.Where(it => ((it.PessoaFisica.DiaNascimento == diaHj && it.PessoaFisica.MesNascimento == mesHj) ||
                                  (it.PessoaFisica.DiaNascimento == diaAmanha && it.PessoaFisica.MesNascimento == mesAmanha)) &&
                                 (it.Funcionarios == null && it.Fornecedores == null));
            }
            return JsonUtil.GetResultado(query, 0);
        }

        /// <summary>
        /// Returns one page of persons changed since data, with totItens set to the count before
        /// paging so a client can walk through the whole set.
        /// </summary>
        public ResultadoListaDado GetPessoaSinc(DateTime data, DateTime dataAgoraRef, QueryDado queryDado)
        {            
            var query = GetPessoaSincAct(data, dataAgoraRef);
            // Count runs as its own query before any sort or Skip/Take, so totItens is the unpaged
            // total.
            var totItens = query.Count();
            if (queryDado != null)
            {
                // The sort text is orderby followed by orderbyAD, and it is used only when
                // ProdutosLib.OrdenacaoValida accepts it for the element type; otherwise the
                // IdPessoa order from GetPessoaSincAct is kept.
                if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    var orderBy = queryDado.orderby + queryDado.orderbyAD;
                    // System.Linq.Dynamic.Core parses the string into an ordering that replaces
                    // the earlier IdPessoa order.
                    query = query.OrderBy(orderBy);
                }
                // Paging comes after the sort so pages follow the final order; AsNoTracking keeps
                // the page out of the change tracker. With a null queryDado the whole set is
                // returned, unpaged and tracked.
                query = query.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();                
            }
            var result = JsonUtil.GetResultado(query, 0);
            result.totItens = totItens;
            return result;
        }

        /// <summary>
        /// Builds the sync query on PessoaContext. With DateTime.MinValue as data it returns every
        /// person; otherwise it returns only persons where the person or a related row was changed
        /// after the adjusted data.
        /// </summary>
        public IQueryable<BrameTia.PessoaModels.Pessoa> GetPessoaSincAct(DateTime data, DateTime dataAgoraRef)
        {
            if (PessoaContext == null)
            {
                PessoaContext = ContextoUtil.GetPessoaContext(token);
            }            
            // DateTime.MinValue acts as the "no reference date" marker that selects the full-table
            // branch below.
            if (data != DateTime.MinValue)
            {
                // A data in the future is clamped to the current server time before the shift.
                if (data>DateTime.Now)
                {
                    data = DateTime.Now;
                }

                // The gap between dataAgoraRef and the server's DateTime.Now, in minutes plus one,
                // is subtracted from data whichever way the two differ. For example, dataAgoraRef
                // 10 minutes ahead gives tempoPassado 11 and moves data back 11 minutes, and 4
                // minutes behind moves it back 5. Exactly equal values take neither branch.
                if (dataAgoraRef > DateTime.Now)
                {
                    // Convert.ToInt32 rounds the fractional minutes to the nearest integer, with
                    // ties to even, before the extra minute is added.
                    var tempoPassado = Convert.ToInt32((dataAgoraRef - DateTime.Now).TotalMinutes);
                    tempoPassado = tempoPassado + 1;
                    try
                    {
                        // AddMinutes throws when the result would fall before DateTime.MinValue;
                        // the empty catch then leaves data unshifted.
                        data = data.AddMinutes(-(tempoPassado));
                    }
                    catch (Exception ex)
                    { }
                }
                else if (dataAgoraRef < DateTime.Now)
                {
                    var tempoPassado = Convert.ToInt32((DateTime.Now - dataAgoraRef).TotalMinutes);
                    tempoPassado = tempoPassado + 1;
                    try
                    {
                        data = data.AddMinutes(-(tempoPassado));
                    }
                    catch (Exception ex)
                    { }
                }

                // A person qualifies if its own DataUltUpdate, or that of any present
                // PessoaFisica, PessoaJuridica or role row, is null or later than data. A change
                // in any one related row therefore resends the whole person with all its includes,
                // including PessoaProdutos. The IdPessoa order gives Skip/Take a stable sequence
                // when no other sort is chosen.
                var query = PessoaContext.Pessoa.Include(it => it.IdSituacaoNavigation)
                    .Include(it => it.CodigoMunicipioNavigation)
                    .Include(it => it.CodigoPaisNavigation)
                    .Include(it => it.PessoaFisica)
                    .Include(it => it.PessoaJuridica)
                    .Include(it => it.Clientes)
                    .Include(it => it.Fornecedores)
                    .Include(it => it.Transportadoras)
                    .Include(it => it.Funcionarios)
                    .Include(it => it.Empresas)
                    .Include(it => it.Contador)
                    .Include(it => it.PessoaConta)
                    .Include(it => it.PessoaProdutos)
                    .Where(it => it.DataUltUpdate == null || it.DataUltUpdate > data || (it.PessoaFisica != null && (it.PessoaFisica.DataUltUpdate == null || it.PessoaFisica.DataUltUpdate > data)) ||
                               (it.PessoaJuridica != null && (it.PessoaJuridica.DataUltUpdate == null || it.PessoaJuridica.DataUltUpdate > data)) ||
                               (it.Clientes != null && (it.Clientes.DataUltUpdate == null || it.Clientes.DataUltUpdate > data)) ||
                               (it.Empresas != null && (it.Empresas.DataUltUpdate == null || it.Empresas.DataUltUpdate > data)) ||
                               (it.Funcionarios != null && (it.Funcionarios.DataUltUpdate == null || it.Funcionarios.DataUltUpdate > data)) ||
                               (it.Transportadoras != null && (it.Transportadoras.DataUltUpdate == null || it.Transportadoras.DataUltUpdate > data)) ||
                               (it.Fornecedores != null && (it.Fornecedores.DataUltUpdate == null || it.Fornecedores.DataUltUpdate > data)) ||
                               (it.Contador != null && (it.Contador.DataUltUpdate == null || it.Contador.DataUltUpdate > data)))
                    .OrderBy(it => it.IdPessoa);
                return query;
            }
            else
            {
                // With no reference date, every person is returned in IdPessoa order with the same
                // includes.
                var query = PessoaContext.Pessoa.Include(it => it.IdSituacaoNavigation)
                    .Include(it => it.CodigoMunicipioNavigation)
                    .Include(it => it.CodigoPaisNavigation)
                    .Include(it => it.PessoaFisica)
                    .Include(it => it.PessoaJuridica)
                    .Include(it => it.Clientes)
                    .Include(it => it.Fornecedores)
                    .Include(it => it.Transportadoras)
                    .Include(it => it.Funcionarios)
                    .Include(it => it.Empresas)
                    .Include(it => it.Contador)
                    .Include(it => it.PessoaConta)
                    .Include(it => it.PessoaProdutos)
                    .OrderBy(it => it.IdPessoa);
                return query;
            }
        }

        //tipoBusca=0 - busca apenas nome/codigo [default]
        //tipoBusca=1 - busca apenas cpf/cnpj
        //tipoBusca=2 - busca apenas telefone/celular/email
        public ResultadoListaDado GetPessoasByFiltroCadNew(int idParam, string valor, bool lixeira, int tipoBusca, int idSituacao, int idGrupo, int tipoPessoa, QueryDado queryDado)
        {
            // Filtering is left to GetByFiltroCad, then the count, optional validated sort and
            // paging follow the same order as in GetPessoaSinc; the default order is by Nome.
            var query = GetByFiltroCad(idParam, valor, lixeira, tipoBusca, idSituacao, idGrupo, tipoPessoa);
            var totItens = query.Count();
            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    var orderBy = queryDado.orderby + queryDado.orderbyAD;
                    query = query.OrderBy(orderBy);
                }
                // Skip and Take use queryDado values directly, so paging always applies whenever
                // queryDado is present.
                query = query.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
            }
            var result = JsonUtil.GetResultado(query, 0);
            result.totItens = totItens;
            return result;
        }

        /// <summary>
        /// Same count, sort and page sequence over GetByFiltro; a null queryDado returns every
        /// match in name order.
        /// </summary>
        public ResultadoListaDado GetPessoasByFiltro(int idParam, string valor, bool lixeira, int tipoBusca, QueryDado queryDado)
        {
            var query = GetByFiltro(idParam, valor, lixeira, tipoBusca);
            var totItens = query.Count();
            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    var orderBy = queryDado.orderby + queryDado.orderbyAD;
                    query = query.OrderBy(orderBy);
                }
                query = query.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
            }
            var result = JsonUtil.GetResultado(query, 0);
            result.totItens = totItens;
            return result;
        }

        /// <summary>
        /// Builds the simpler search: valor is matched according to tipoBusca, then the result is
        /// narrowed by role through idParam and by the trash status 500.
        /// </summary>
        public IQueryable<BrameTia.PessoaModels.Pessoa> GetByFiltro(int idParam, string valor, bool lixeira, int tipoBusca)
        {
            //tipoBusca=0 - busca apenas nome/codigo [default]
            //tipoBusca=1 - busca apenas cpf/cnpj
            //tipoBusca=2 - busca apenas telefone/celular/email
            if (PessoaContext == null)
            {
                PessoaContext = ContextoUtil.GetPessoaContext(token);
            }
            IQueryable<BrameTia.PessoaModels.Pessoa> query = PessoaContext.Pessoa.Include(it => it.IdSituacaoNavigation)
                .Include(it => it.CodigoMunicipioNavigation)
                .Include(it => it.CodigoPaisNavigation)
                .Include(it => it.PessoaFisica)
                .Include(it => it.PessoaJuridica)
                .Include(it => it.Clientes)
                .Include(it => it.Fornecedores)
                .Include(it => it.Transportadoras)
                .Include(it => it.Funcionarios)
                .Include(it => it.Empresas)
                .Include(it => it.Contador)
                .Include(it => it.PessoaConta);
            
            // The raw valor must parse as a whole long for the id and CPF/CNPJ comparisons. Text
            // such as a name, or a null valor, fails TryParse and valorInt2 becomes -1, so those
            // comparisons only match a stored -1.
            var valorInt2 = (long)-1;
            if (!Int64.TryParse(valor, out valorInt2))
            {
                valorInt2 = -1;
            }

            // Matches an exact CartaoAcesso, an exact IdPessoa, or a substring of Nome or of the
            // legal-person NomeFantasia; valor is used as given, without the null-to-empty step of
            // GetByFiltroCad.
            if (tipoBusca == 0)
            {
                query = query.Where(it => it.CartaoAcesso == valor ||
                it.IdPessoa == valorInt2 ||
                it.Nome.Contains(valor) ||
                it.PessoaJuridica.NomeFantasia.Contains(valor));
            }
            else if (tipoBusca == 1)
            {
                // Only a full numeric CPF or CNPJ equal to the parsed value matches.
                query = query.Where(it => it.PessoaFisica.Cpf == valorInt2 || it.PessoaJuridica.Cnpj == valorInt2);
            }
            else if (tipoBusca == 2)
            {
                // Substring search across the contact channels: messenger, facebook, both phones,
                // mobile and email.
                query = query.Where(it => it.Messenger.Contains(valor) ||
                it.Facebook.Contains(valor) ||
                it.Celular.Contains(valor) ||
                it.Telefone.Contains(valor) ||
                it.Telefone2.Contains(valor) ||
                it.Email.Contains(valor));
            }
            else
            {
                // Any tipoBusca other than 0, 1 or 2 falls back to the access card or a name
                // substring.
                query = query.Where(it => it.CartaoAcesso == valor ||
                                     it.Nome.Contains(valor));
            }

            // Values of idParam outside the listed cases, such as 0 or 8, add no role filter.
            switch (idParam)
            {
                case 1: //clientes
                    query = query.Where(it => it.Clientes != null);
                    break;
                case 2: //funcionarios
                    query = query.Where(it => it.Funcionarios != null);
                    break;
                case 3: //fornecedores
                    query = query.Where(it => it.Fornecedores != null);
                    break;
                case 4: // empresas
                    query = query.Where(it => it.Empresas != null);
                    break;
                case 5: // transportadoras
                    query = query.Where(it => it.Transportadoras != null);
                    break;
                case 6: // contadores
                    query = query.Where(it => it.Contador != null);
                    break;
                case 7: //vendedores
                    // Vendors are employees whose Funcionarios row has Vendedor set to true.
                    query = query.Where(it => it.Funcionarios != null && it.Funcionarios.Vendedor == true);
                    break;
                case 9: // fornecedores e empresas
                    // Here 9 means either empresa or fornecedor, while GetByFiltroCad uses 9 for
                    // the Sinaliza flag, so the same idParam selects different persons in the two
                    // methods.
                    query = query.Where(it => it.Empresas != null || it.Fornecedores != null);
                    break;
            }

            // IdSituacao 500 marks trashed persons: lixeira true returns only those, and false
            // excludes them.
            if (lixeira)
            {
                query = query.Where(it => it.IdSituacao == 500);
            }
            else
            {
                query = query.Where(it => it.IdSituacao != 500);
            }

            // Name order is the default; a caller's accepted queryDado.orderby replaces it.
            query = query.OrderBy(it => it.Nome);

            return query;
        }

        /// <summary>
        /// Registration search with wider text matching than GetByFiltro, plus filters for
        /// situação, group and person type; status is chosen through idSituacao.
        /// </summary>
        public IQueryable<BrameTia.PessoaModels.Pessoa> GetByFiltroCad(int idParam, string valor, bool lixeira, int tipoBusca, int idSituacao, int idGrupo = 0, int tipoPessoa = 0)
        {
            //tipoBusca=0 - busca apenas nome/codigo [default]
            //tipoBusca=1 - busca apenas cpf/cnpj
            //tipoBusca=2 - busca apenas telefone/celular/email
            if (valor == null)
            {
                // Null becomes empty so Util.ExtraiNumeros and the Contains tests always receive a
                // string.
                valor = "";
            }
            if (PessoaContext == null)
            {
                PessoaContext = ContextoUtil.GetPessoaContext(token);
            }
            IQueryable<BrameTia.PessoaModels.Pessoa> query = PessoaContext.Pessoa.Include(it => it.IdSituacaoNavigation)
                .Include(it => it.CodigoMunicipioNavigation)
                .Include(it => it.CodigoPaisNavigation)
                .Include(it => it.PessoaFisica)
                .Include(it => it.PessoaJuridica)
                .Include(it => it.Clientes)
                .Include(it => it.Fornecedores)
                .Include(it => it.Transportadoras)
                .Include(it => it.Funcionarios)
                .Include(it => it.Empresas)
                .Include(it => it.Contador)
                .Include(it => it.PessoaConta);

            var valorInt2 = (long)-1;
            // Here valor passes through Util.ExtraiNumeros before parsing, which GetByFiltro does
            // not do; if the result does not parse, valorInt2 is -1.
            if (!Int64.TryParse(Util.ExtraiNumeros(valor), out valorInt2))
            {
                valorInt2 = -1;
            }

            if (tipoBusca == 0)
            {
                // tipoBusca 0 combines every search: id, name, fantasy name, CPF/CNPJ, contact
                // channels, nickname and address parts, and one match is enough.
                query = query.Where(it =>it.IdPessoa == valorInt2 ||
                it.Nome.Contains(valor) ||
                it.PessoaJuridica.NomeFantasia.Contains(valor) ||
                it.PessoaFisica.Cpf == valorInt2 ||
                it.PessoaJuridica.Cnpj == valorInt2 ||
                it.Messenger.Contains(valor) ||
                it.Facebook.Contains(valor) ||
                it.Celular.Contains(valor) ||
                it.Telefone.Contains(valor) ||
                it.Telefone2.Contains(valor) ||
                it.Apelido.Contains(valor) ||
                it.Email.Contains(valor) ||
                it.Logradouro.Contains(valor) ||
                it.PontoReferencia.Contains(valor) ||
                it.Complemento.Contains(valor) ||
                it.Numero.Contains(valor));
            }
            else if (tipoBusca == 1)
            {
                // CPF or CNPJ equality only, against the parsed number.
                query = query.Where(it => it.PessoaFisica.Cpf == valorInt2 || it.PessoaJuridica.Cnpj == valorInt2);
            }
            else
            {
                // Every tipoBusca other than 0 and 1, including 2, searches the contact fields.
                query = query.Where(it => it.Messenger.Contains(valor) ||
                it.Facebook.Contains(valor) ||
                it.Celular.Contains(valor) ||
                it.Telefone.Contains(valor) ||
                it.Telefone2.Contains(valor) ||
                it.Email.Contains(valor));
            }

            switch (idParam)
            {
                case 1: //clientes
                    // A person counts as a client if it has a Clientes row or has none of the five
                    // other role rows, so persons with no role row at all are listed as clients.
                    query = query.Where(it => it.Clientes != null || (it.Funcionarios == null &&
                        it.Fornecedores == null && it.Transportadoras == null && it.Contador == null
                        && it.Empresas == null));                        
                    break;
                case 2: //funcionarios
                    // ExFunc != true keeps employees whose ExFunc is false or null; case 10 takes
                    // the opposite set among persons with a Funcionarios row.
                    query = query.Where(it => it.Funcionarios != null && it.ExFunc != true);
                    break;
                case 3: //fornecedores
                    query = query.Where(it => it.Fornecedores != null);
                    break;
                case 4: // empresas
                    query = query.Where(it => it.Empresas != null);
                    break;
                case 5: // transportadoras
                    query = query.Where(it => it.Transportadoras != null);
                    break;
                case 6: // contadores
                    query = query.Where(it => it.Contador != null);
                    break;
                case 7: //vendedores
                    query = query.Where(it => it.Funcionarios != null && it.Funcionarios.Vendedor == true);
                    break;
                case 8:
                    // Selects persons whose RecebeMerchan flag is true.
                    query = query.Where(it => it.RecebeMerchan == true);
                    break;

                case 9:
                    // Selects persons flagged with Sinaliza, which GetRemoveSinalizaPessoa resets
                    // to false.
                    query = query.Where(it => it.Sinaliza == true);
                    break;
                case 10:
                    query = query.Where(it => it.Funcionarios != null && it.ExFunc == true);
                    break;
            }

            // -1 means any situação; any other value, including 500 for trashed persons, must
            // match exactly.
            if (idSituacao != -1)
            {
                query = query.Where(it => it.IdSituacao == idSituacao);
            }

            // A zero or negative group id skips the group filter.
            if (idGrupo > 0)
            {
                query = query.Where(it => it.IdGruposPessoa == idGrupo);
            }

            if (tipoPessoa > 0)
            {
                // 1 keeps natural persons and 2 keeps legal persons; any other positive value adds
                // nothing.
                if (tipoPessoa == 1)
                {
                    query = query.Where(it => it.PessoaFisica != null);
                }
                else if (tipoPessoa == 2)
                {
                    query = query.Where(it => it.PessoaJuridica != null);
                }
            }

            // Sorted by name so an unpaged or unsorted caller still gets a predictable order.
            query = query.OrderBy(it => it.Nome);

            return query;
        }

        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            try
            {
                // The validation, insert and update methods are looked up by name through CoreUtil
                // and passed, with ObjectContext and the DraleRio.Models.Pessoa type, to
                // ContextoUtil.AtualizarLista.
                var metodoValidar = CoreUtil.GetMetodoValidar("PessoaValidation");
                var metodoInsert = CoreUtil.GetMetodoInsert("Helpers.PessoaUtil");
                var metodoUpdate = CoreUtil.GetMetodoUpdate("Helpers.PessoaUtil");
                var lt = ContextoUtil.AtualizarLista(lista, typeof(DraleRio.Models.Pessoa), ObjectContext, token, metodoValidar, metodoInsert, metodoUpdate);
                var result = JsonUtil.GetResultado(lt, 0);
                return result;
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ePost)
            {
                // ValidationException is caught before Exception so validation failures return in
                // the validation error format, not the generic one.
                return JsonUtil.GetErrosValidacao(ePost);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        /// <summary>
        /// Backfills DiaNascimento and MesNascimento from DataNascimento and sets the role flags
        /// for every natural person with a birth date, then saves once.
        /// </summary>
        public ResultadoListaDado GetAtualizaAniversarios()
        {
            try
            {
                var query = ObjectContext.Pessoa.Include(it => it.IdSituacaoNavigation)
                .Include(it => it.CodigoMunicipioNavigation)
                .Include(it => it.CodigoPaisNavigation)
                .Include(it => it.PessoaFisica)
                .Include(it => it.PessoaJuridica)
                .Include(it => it.Clientes)
                .Include(it => it.Fornecedores)
                .Include(it => it.Transportadoras)
                .Include(it => it.Funcionarios)
                .Include(it => it.Empresas)
                .Include(it => it.Contador)
                .Include(it => it.PessoaConta);
                DateTime? dtIn = null;
                // Comparing against a null DateTime? keeps only rows whose DataNascimento has a
                // value, so the .Value reads below cannot fail.
                foreach (var pessoa in query.Where(it => it.PessoaFisica != null && it.PessoaFisica.DataNascimento != dtIn))
                {
                    // Example: DataNascimento 1990-03-07 gives DiaNascimento 7 and MesNascimento
                    // 3, the columns GetPessoaByAniversario compares.
                    pessoa.PessoaFisica.DiaNascimento = pessoa.PessoaFisica.DataNascimento.Value.Day;
                    pessoa.PessoaFisica.MesNascimento = pessoa.PessoaFisica.DataNascimento.Value.Month;

                    // Flags are only ever set to true here; a person whose role row is gone keeps
                    // its earlier flag.
                    if (pessoa.Funcionarios != null)
                    {
                        pessoa.Func = true;
                    }
                    if (pessoa.Fornecedores != null)
                    {
                        pessoa.Forn = true;
                    }
                    if (pessoa.Transportadoras != null)
                    {
                        pessoa.Transp = true;
                    }
                    if (pessoa.Contador != null)
                    {
                        pessoa.Cont = true;
                    }
                    if (pessoa.Empresas != null)
                    {
                        pessoa.EmpEmit = true;
                    }
                }
                // A single SaveChanges after the loop writes every change tracked during
                // iteration; any exception becomes an error result.
                ObjectContext.SaveChanges();

                return JsonUtil.GetResultado(null, 0);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ePost)
            {
                return JsonUtil.GetErrosValidacao(ePost);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        public ResultadoListaDado GetRemoveSinalizaPessoa(QueryDado queryDado)
        {
            try
            {
                // Ids come from queryDado.valor through Util.ExtraiValoresInt; clearing Sinaliza
                // removes these persons from GetByFiltroCad idParam 9.
                List<int> listaIds = Util.ExtraiValoresInt(queryDado.valor);
                // listaIds.Contains is translated to an IN list; ids with no matching person are
                // skipped, and an empty list changes nothing.
                foreach (var pessoa in ObjectContext.Pessoa.Where(it => listaIds.Contains(it.IdPessoa)))
                {
                    pessoa.Sinaliza = false;
                }
                // One save persists all the cleared flags together.
                ObjectContext.SaveChanges();
                return JsonUtil.GetResultado(null, 0);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ePost)
            {
                return JsonUtil.GetErrosValidacao(ePost);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        public ResultadoListaDado GetPessoaById(QueryDado queryDado)
        {
            if (PessoaContext == null)
            {
                PessoaContext = ContextoUtil.GetPessoaContext(token);
            }
            // A missing or non-numeric valor leaves id at 0, so the query then looks for IdPessoa
            // 0.
            var id = 0;
            Int32.TryParse(queryDado.valor, out id);

            var query = PessoaContext.Pessoa.Include(it => it.IdSituacaoNavigation)
                .Include(it => it.CodigoMunicipioNavigation)
                .Include(it => it.CodigoPaisNavigation)
                .Include(it => it.PessoaFisica)
                .Include(it => it.PessoaJuridica)
                .Include(it => it.Clientes)
                .Include(it => it.Fornecedores)
                .Include(it => it.Transportadoras)
                .Include(it => it.Funcionarios)
                .Include(it => it.Empresas)
                .Include(it => it.Contador)
                .Include(it => it.PessoaConta).Where(it => it.IdPessoa == id);

            // The query is built before the try, so only exceptions raised inside
            // JsonUtil.GetResultado are turned into error results.
            try
            {
                return JsonUtil.GetResultado(query, 0);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ePost)
            {
                return JsonUtil.GetErrosValidacao(ePost);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        public ResultadoListaDado GetPessoaByCPF(QueryDado queryDado)
        {
            if (PessoaContext == null)
            {
                PessoaContext = ContextoUtil.GetPessoaContext(token);
            }
            // TryParse writes 0 on failure and overwrites the -1, so unparsable input and a
            // literal 0 both return the empty result below without a query.
            var cpf = (long)-1;
            Int64.TryParse(Util.ExtraiNumeros(queryDado.valor), out cpf);
            if (cpf == 0)
            {
                return JsonUtil.GetResultado(null, 0);
            }
            // Uses fewer includes than the other reads: there is no situação, municipality or
            // country navigation.
            var query = PessoaContext.Pessoa.Include(it => it.PessoaFisica)
                .Include(it => it.PessoaJuridica)
                .Include(it => it.Clientes)
                .Include(it => it.Fornecedores)
                .Include(it => it.Transportadoras)
                .Include(it => it.Funcionarios)
                .Include(it => it.Empresas)
                .Include(it => it.Contador)
                .Include(it => it.PessoaConta).Where(it => it.PessoaFisica.Cpf == cpf);

            try
            {
                 return JsonUtil.GetResultado(query, 0);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ePost)
            {
                return JsonUtil.GetErrosValidacao(ePost);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        public ResultadoListaDado GetPessoaByCNPJ(QueryDado queryDado)
        {
            if (PessoaContext == null)
            {
                PessoaContext = ContextoUtil.GetPessoaContext(token);
            }
            // Same parse rule as GetPessoaByCPF: a failed parse or 0 returns an empty result
            // before querying.
            var cnpj = (long)-1;
            Int64.TryParse(Util.ExtraiNumeros(queryDado.valor), out cnpj);
            if (cnpj == 0)
            {
                return JsonUtil.GetResultado(null, 0);
            }
            // Matches on the legal-person CNPJ, with the same reduced include set as the CPF
            // lookup.
            var query = PessoaContext.Pessoa.Include(it => it.PessoaFisica)
                .Include(it => it.PessoaJuridica)
                .Include(it => it.Clientes)
                .Include(it => it.Fornecedores)
                .Include(it => it.Transportadoras)
                .Include(it => it.Funcionarios)
                .Include(it => it.Empresas)
                .Include(it => it.Contador)
                .Include(it => it.PessoaConta).Where(it => it.PessoaJuridica.Cnpj == cnpj);

            try
            {
                return JsonUtil.GetResultado(query, 0);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ePost)
            {
                return JsonUtil.GetErrosValidacao(ePost);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        public ResultadoListaDado GetDelEmpresa(QueryDado queryDado)
        {
            
            var idPessoa = (long)-1;
            // As in the CPF lookup, a failed parse or a 0 gives the empty result with no database
            // work.
            Int64.TryParse(Util.ExtraiNumeros(queryDado.valor), out idPessoa);
            if (idPessoa == 0)
            {
                return JsonUtil.GetResultado(null, 0);
            }

            try
            {
                // The parsed number is matched against IdEmpresa, and only that Empresas row is
                // removed; the Pessoa and its other role rows stay.
                var idempresa = ObjectContext.Empresas.FirstOrDefault(it => it.IdEmpresa == idPessoa);
                if (idempresa != null)
                {
                    ObjectContext.Empresas.Remove(idempresa);
                    ObjectContext.SaveChanges();
                }
                // An id with no Empresas row still returns the same plain success result as a real
                // deletion.
                return JsonUtil.GetResultado(null, 0);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ePost)
            {
                return JsonUtil.GetErrosValidacao(ePost);
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }
    }
}
