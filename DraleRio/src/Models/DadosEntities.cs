/*
 * Defines the Entity Framework Core model for the application's database: one DbSet per entity
 * type, and an OnModelCreating that sets primary keys, a few table and column names, and the
 * foreign-key links between entity classes. The provider and connection arrive through the
 * constructor's options, so the context holds no connection settings of its own. OnModelCreating
 * first passes the builder to TesteContext.Mapear and then applies its own fluent blocks, one per
 * entity type; EF runs this once per context type and reuses the cached model. Each
 * HasOne/WithMany pair names navigation properties that must exist under the same names on both
 * entity classes.
 */
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using System.Resources;

namespace DraleRio.Models
{
    public partial class DadosEntities : DbContext
    {
        /// <summary>
        /// All configuration comes from the options, so the caller chooses the provider, connection
        /// string and logging. The generic DbContextOptions&lt;DadosEntities&gt; type ties those
        /// options to this context, so options built for a different context type cannot be passed
        /// here.
        /// </summary>
        public DadosEntities(DbContextOptions<DadosEntities> options)
            : base(options)
        {
        }

        /// <summary>
        /// Each DbSet exposes one entity type for queries and change tracking. Unless a ToTable
        /// call in OnModelCreating says otherwise, EF Core names the table after this property, so
        /// Acao maps to a table named Acao, and renaming a set here changes the table EF expects.
        /// </summary>
        public virtual DbSet<Acao> Acao { get; set; }
        public virtual DbSet<AcessoCuponsAju> AcessoCuponsAju { get; set; }
        public virtual DbSet<Animais> Animais { get; set; }
        public virtual DbSet<ArquivoContasPagar> ArquivoContasPagar { get; set; }
        public virtual DbSet<ArquivosApp> ArquivosApp { get; set; }
        public virtual DbSet<ArquivosAppFiles> ArquivosAppFiles { get; set; }
        public virtual DbSet<ArquivosNfe> ArquivosNfe { get; set; }
        public virtual DbSet<ArquivosPontoVenda> ArquivosPontoVenda { get; set; }
        public virtual DbSet<ArquivosXml> ArquivosXml { get; set; }
        /// <summary>
        /// These six Aspnet sets are sent by ToTable to underscored table names such as
        /// aspnet_Applications, so their property names do not decide the tables. They can be
        /// renamed without touching the database as long as the ToTable strings stay the same.
        /// </summary>
        public virtual DbSet<AspnetApplications> AspnetApplications { get; set; }
        public virtual DbSet<AspnetMembership> AspnetMembership { get; set; }
        public virtual DbSet<AspnetPaths> AspnetPaths { get; set; }
        public virtual DbSet<AspnetRoles> AspnetRoles { get; set; }
        public virtual DbSet<AspnetUsers> AspnetUsers { get; set; }
        /// <summary>
        /// Rows are identified by the UserId and RoleId pair, so Find on this set needs both values
        /// in the key's declared order: UserId first, then RoleId.
        /// </summary>
        public virtual DbSet<AspnetUsersInRoles> AspnetUsersInRoles { get; set; }
        public virtual DbSet<AuditoriaExterna> AuditoriaExterna { get; set; }
        public virtual DbSet<AvaliacoesFisicas> AvaliacoesFisicas { get; set; }
        public virtual DbSet<Bairros> Bairros { get; set; }
        public virtual DbSet<CategoriaPagamento> CategoriaPagamento { get; set; }
        /// <summary>
        /// OnModelCreating has no Entity block for Categorias, so its key, table and any
        /// relationships come only from conventions, attributes on the class or the earlier Mapear
        /// call.
        /// </summary>
        public virtual DbSet<Categorias> Categorias { get; set; }
        public virtual DbSet<CertificadosDigitais> CertificadosDigitais { get; set; }
        public virtual DbSet<Cest> Cest { get; set; }
        public virtual DbSet<Cfop> Cfop { get; set; }
        public virtual DbSet<Clientes> Clientes { get; set; }
        public virtual DbSet<ComposicaoProdutos> ComposicaoProdutos { get; set; }
        public virtual DbSet<ConfigTef> ConfigTef { get; set; }
        public virtual DbSet<Contador> Contador { get; set; }
        public virtual DbSet<ContasPagar> ContasPagar { get; set; }
        public virtual DbSet<Cores> Cores { get; set; }
        public virtual DbSet<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        /// <summary>
        /// IdDav is a long while the foreign keys Dav holds are int, so any code that stores or
        /// parses Dav ids must use long.
        /// </summary>
        public virtual DbSet<Dav> Dav { get; set; }
        /// <summary>
        /// Departamentos also has no block below. It appears only as the principal of
        /// ParametrosGerais, through IdDepartamentos.
        /// </summary>
        public virtual DbSet<Departamentos> Departamentos { get; set; }
        public virtual DbSet<DespesasFuncionarios> DespesasFuncionarios { get; set; }
        public virtual DbSet<DespesasVeiculos> DespesasVeiculos { get; set; }
        public virtual DbSet<DestinoNfe> DestinoNfe { get; set; }
        public virtual DbSet<DetalhesReducaoZ> DetalhesReducaoZ { get; set; }
        /// <summary>
        /// Twenty-eight blocks below link to Devices through IdDevicesNavigation, and none sets an
        /// explicit OnDelete. Each link therefore follows EF's default for its key: ClientSetNull
        /// when IdDevices is nullable, as on Dav and Devolucoes, and Cascade when it is not.
        /// </summary>
        public virtual DbSet<Devices> Devices { get; set; }
        public virtual DbSet<Devolucoes> Devolucoes { get; set; }
        public virtual DbSet<DevolucoesProdutos> DevolucoesProdutos { get; set; }
        public virtual DbSet<DevolucoesProdutosSeriais> DevolucoesProdutosSeriais { get; set; }
        public virtual DbSet<Dfe> Dfe { get; set; }
        public virtual DbSet<DicasHome> DicasHome { get; set; }
        public virtual DbSet<DinheiroCupomControle> DinheiroCupomControle { get; set; }
        public virtual DbSet<DocumentosEmitidosEcf> DocumentosEmitidosEcf { get; set; }
        public virtual DbSet<DuplicatasNfe> DuplicatasNfe { get; set; }
        public virtual DbSet<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
        public virtual DbSet<Ecf> Ecf { get; set; }
        public virtual DbSet<EmpresaSinc> EmpresaSinc { get; set; }
        public virtual DbSet<Empresas> Empresas { get; set; }
        public virtual DbSet<Enderecos> Enderecos { get; set; }
        public virtual DbSet<EntradaSaida> EntradaSaida { get; set; }
        public virtual DbSet<EstadoCivil> EstadoCivil { get; set; }
        public virtual DbSet<EventosAnimais> EventosAnimais { get; set; }
        public virtual DbSet<Fabricantes> Fabricantes { get; set; }
        public virtual DbSet<FinalidadeProdutos> FinalidadeProdutos { get; set; }
        public virtual DbSet<FormaPagamento> FormaPagamento { get; set; }
        /// <summary>
        /// Fornecedores has no block below, and ProdutosFornecedores has one that sets only a key,
        /// so no relationship between the two is mapped in this method.
        /// </summary>
        public virtual DbSet<Fornecedores> Fornecedores { get; set; }
        public virtual DbSet<Funcionarios> Funcionarios { get; set; }
        public virtual DbSet<GarantiasProd> GarantiasProd { get; set; }
        public virtual DbSet<GrupoFormaPagamento> GrupoFormaPagamento { get; set; }
        public virtual DbSet<GruposPessoa> GruposPessoa { get; set; }
        public virtual DbSet<ImagensAnimais> ImagensAnimais { get; set; }
        public virtual DbSet<ImpNaoFiscais> ImpNaoFiscais { get; set; }
        public virtual DbSet<InfoSoftware> InfoSoftware { get; set; }
        public virtual DbSet<InsumosPessoa> InsumosPessoa { get; set; }
        public virtual DbSet<ItensCupomFiscal> ItensCupomFiscal { get; set; }
        public virtual DbSet<ItensDav> ItensDav { get; set; }
        public virtual DbSet<ItensDespesasFuncionarios> ItensDespesasFuncionarios { get; set; }
        public virtual DbSet<ItensDinheiroCupomControle> ItensDinheiroCupomControle { get; set; }
        public virtual DbSet<ItensEntradaSaida> ItensEntradaSaida { get; set; }
        public virtual DbSet<ItensNfe> ItensNfe { get; set; }
        public virtual DbSet<ItensPreVenda> ItensPreVenda { get; set; }
        public virtual DbSet<ItensTransferencia> ItensTransferencia { get; set; }
        public virtual DbSet<MaloteMovimentos> MaloteMovimentos { get; set; }
        public virtual DbSet<Marcas> Marcas { get; set; }
        public virtual DbSet<MensagemHome> MensagemHome { get; set; }
        public virtual DbSet<ModalidadeBaseCalculoIcms> ModalidadeBaseCalculoIcms { get; set; }
        public virtual DbSet<Modelos> Modelos { get; set; }
        public virtual DbSet<Modulo> Modulo { get; set; }
        public virtual DbSet<MotivoDesoneracaoIcms> MotivoDesoneracaoIcms { get; set; }
        public virtual DbSet<MovimentoContaPessoa> MovimentoContaPessoa { get; set; }
        public virtual DbSet<MovimentoInsumosPessoa> MovimentoInsumosPessoa { get; set; }
        public virtual DbSet<Municipios> Municipios { get; set; }
        public virtual DbSet<NaturezaOperacaoNfe> NaturezaOperacaoNfe { get; set; }
        public virtual DbSet<Ncm> Ncm { get; set; }
        /// <summary>
        /// Nfe is the principal for eight blocks below, all linked through an IdNfe key:
        /// ArquivosNfe, ArquivosXml, Dfe, DuplicatasNfe, ItensNfe, PagamentosNfce, TransmiteNfe and
        /// VolumesNfe.
        /// </summary>
        public virtual DbSet<Nfe> Nfe { get; set; }
        public virtual DbSet<Nfeimportadas> Nfeimportadas { get; set; }
        public virtual DbSet<OrdemServico> OrdemServico { get; set; }
        public virtual DbSet<OrdemServicoGenerica> OrdemServicoGenerica { get; set; }
        public virtual DbSet<OrigemIcms> OrigemIcms { get; set; }
        public virtual DbSet<PagamentosCupomFiscal> PagamentosCupomFiscal { get; set; }
        public virtual DbSet<PagamentosNfce> PagamentosNfce { get; set; }
        public virtual DbSet<Paises> Paises { get; set; }
        public virtual DbSet<ParametrizacaoPreco> ParametrizacaoPreco { get; set; }
        public virtual DbSet<ParametrosGerais> ParametrosGerais { get; set; }
        /// <summary>
        /// Pessoa is the principal for several pairs of links that come from the same dependent.
        /// Its inverse collections therefore carry the dependent and key name, such as
        /// DavIdClientesNavigation and DevolucoesIdOperadorNavigation.
        /// </summary>
        public virtual DbSet<Pessoa> Pessoa { get; set; }
        public virtual DbSet<PessoaConta> PessoaConta { get; set; }
        public virtual DbSet<PessoaFisica> PessoaFisica { get; set; }
        public virtual DbSet<PessoaImagens> PessoaImagens { get; set; }
        public virtual DbSet<PessoaJuridica> PessoaJuridica { get; set; }
        public virtual DbSet<PontoVenda> PontoVenda { get; set; }
        public virtual DbSet<PreVendas> PreVendas { get; set; }
        public virtual DbSet<Produtos> Produtos { get; set; }
        public virtual DbSet<ProdutosBase> ProdutosBase { get; set; }
        /// <summary>
        /// ProdutosEstoque, ProdutosFornecedorIpi, ProdutosIcms, ProdutosInfo, ProdutosIpi,
        /// ProdutosIssqn and ProdutosVideos get no block below, so their keys and links come from
        /// outside this method.
        /// </summary>
        public virtual DbSet<ProdutosEstoque> ProdutosEstoque { get; set; }
        public virtual DbSet<ProdutosFornecedorIpi> ProdutosFornecedorIpi { get; set; }
        public virtual DbSet<ProdutosFornecedores> ProdutosFornecedores { get; set; }
        public virtual DbSet<ProdutosHistMudanca> ProdutosHistMudanca { get; set; }
        public virtual DbSet<ProdutosIcms> ProdutosIcms { get; set; }
        public virtual DbSet<ProdutosImagens> ProdutosImagens { get; set; }
        public virtual DbSet<ProdutosInfo> ProdutosInfo { get; set; }
        public virtual DbSet<ProdutosIpi> ProdutosIpi { get; set; }
        public virtual DbSet<ProdutosIssqn> ProdutosIssqn { get; set; }
        public virtual DbSet<ProdutosOrdemServico> ProdutosOrdemServico { get; set; }
        public virtual DbSet<ProdutosOrdemServicoGenerica> ProdutosOrdemServicoGenerica { get; set; }
        public virtual DbSet<ProdutosSeriais> ProdutosSeriais { get; set; }
        public virtual DbSet<ProdutosVideos> ProdutosVideos { get; set; }
        public virtual DbSet<Racas> Racas { get; set; }
        public virtual DbSet<RegimeTributario> RegimeTributario { get; set; }
        public virtual DbSet<RegimeTributarioProd> RegimeTributarioProd { get; set; }
        public virtual DbSet<RelacaoReducoesZ> RelacaoReducoesZ { get; set; }
        public virtual DbSet<ServicosOrdemServico> ServicosOrdemServico { get; set; }
        public virtual DbSet<ServicosOrdemServicoGenerica> ServicosOrdemServicoGenerica { get; set; }
        public virtual DbSet<Setores> Setores { get; set; }
        public virtual DbSet<Sexo> Sexo { get; set; }
        /// <summary>
        /// Situacao is the only set whose key is marked ValueGeneratedNever below, so the id of a
        /// new Situacao row must be assigned in code.
        /// </summary>
        public virtual DbSet<Situacao> Situacao { get; set; }
        public virtual DbSet<SituacaoTributariaEcf> SituacaoTributariaEcf { get; set; }
        /// <summary>
        /// SituacaoTributariaIcms, SituacoesProdutos, TributacaoIssqn and UnidadeMedida likewise
        /// have no Entity block in this method.
        /// </summary>
        public virtual DbSet<SituacaoTributariaIcms> SituacaoTributariaIcms { get; set; }
        public virtual DbSet<SituacaoTributariaIpi> SituacaoTributariaIpi { get; set; }
        public virtual DbSet<SituacoesItens> SituacoesItens { get; set; }
        public virtual DbSet<SituacoesProdutos> SituacoesProdutos { get; set; }
        public virtual DbSet<SolucoesOrdemServico> SolucoesOrdemServico { get; set; }
        public virtual DbSet<SolucoesOrdemServicoGenerica> SolucoesOrdemServicoGenerica { get; set; }
        public virtual DbSet<StatusDuplicata> StatusDuplicata { get; set; }
        public virtual DbSet<Tamanhos> Tamanhos { get; set; }
        public virtual DbSet<TipoContaCliente> TipoContaCliente { get; set; }
        public virtual DbSet<TipoDav> TipoDav { get; set; }
        public virtual DbSet<TipoDespesaVeiculo> TipoDespesaVeiculo { get; set; }
        public virtual DbSet<TipoDevolucoes> TipoDevolucoes { get; set; }
        public virtual DbSet<TipoDuplicata> TipoDuplicata { get; set; }
        public virtual DbSet<TipoEventosAnimais> TipoEventosAnimais { get; set; }
        public virtual DbSet<TipoIe> TipoIe { get; set; }
        public virtual DbSet<TipoProduto> TipoProduto { get; set; }
        public virtual DbSet<Transferencias> Transferencias { get; set; }
        public virtual DbSet<TransmiteAuditoriaExterna> TransmiteAuditoriaExterna { get; set; }
        public virtual DbSet<TransmiteNfe> TransmiteNfe { get; set; }
        public virtual DbSet<Transportadoras> Transportadoras { get; set; }
        public virtual DbSet<TributacaoIssqn> TributacaoIssqn { get; set; }
        /// <summary>
        /// ToTable maps Uf to the table UF rather than to a table named after this property.
        /// </summary>
        public virtual DbSet<Uf> Uf { get; set; }
        public virtual DbSet<UnidadeMedida> UnidadeMedida { get; set; }
        public virtual DbSet<Veiculos> Veiculos { get; set; }
        public virtual DbSet<VolumesNfe> VolumesNfe { get; set; }

        /// <summary>
        /// EF calls this once per context type when it first builds the model and then reuses the
        /// cached result, so edits here take effect only when the model is built again in a new
        /// process. The blocks describe keys and links only and never seed or change data.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Mapear receives the builder before any block below. Where both configure the same
            // key, column or relationship, the setting applied later in this method is the one
            // that stays in the model.
            TesteContext.Mapear(modelBuilder);

            modelBuilder.Entity<Acao>(entity =>
            {
                // Keys in this model are named Id followed by the type name, a form EF's key
                // convention does not recognise, so the blocks state the key with HasKey. Without
                // that, or an equivalent setting elsewhere, EF finds no key and rejects the type.
                entity.HasKey(e => e.IdAcao);

                // C# does not allow a member to share its enclosing type's name, so the acao
                // column is held in Acao1 and bound to its real name here. Without this line, EF
                // would look for a column named Acao1.
                entity.Property(e => e.Acao1).HasColumnName("acao");
            });

            // AcessoCuponsAju gets only a key here, and PontoVenda refers to it through
            // IdAcessoCuponsAju.
            modelBuilder.Entity<AcessoCuponsAju>(entity =>
            {
                entity.HasKey(e => e.IdAcessoCuponsAju);
            });

            modelBuilder.Entity<Animais>(entity =>
            {
                entity.HasKey(e => e.IdAnimais);

                // ClientSetNull makes EF set IdPessoa to null on the Animais rows it is tracking
                // when their principal is deleted, and it adds no cascade to the database. If
                // IdPessoa cannot hold null, SaveChanges fails instead. Untracked rows that still
                // refer to the principal are left for any database foreign-key constraint to
                // reject. Every ClientSetNull below works the same way.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.Animais)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                // With no OnDelete, EF picks the behavior from the key's nullability:
                // ClientSetNull if IdRacas is nullable, and Cascade if it is not. In the Cascade
                // case, deleting a Racas row also deletes its Animais.
                entity.HasOne(d => d.IdRacasNavigation)
                    .WithMany(p => p.Animais)
                    .HasForeignKey(d => d.IdRacas);
            });

            modelBuilder.Entity<ArquivoContasPagar>(entity =>
            {
                // The key property is IdArquivoEstoque rather than a name built from
                // ArquivoContasPagar, so code that looks rows up by key must use that property.
                entity.HasKey(e => e.IdArquivoEstoque);

                entity.HasOne(d => d.IdContasPagarNavigation)
                    .WithMany(p => p.ArquivoContasPagar)
                    .HasForeignKey(d => d.IdContasPagar)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ArquivosApp>(entity =>
            {
                entity.HasKey(e => e.IdArquivosApp);
            });

            modelBuilder.Entity<ArquivosAppFiles>(entity =>
            {
                entity.HasKey(e => e.IdArquivosAppFiles);

                // Each ArquivosAppFiles row refers to one ArquivosApp row through IdArquivosApp.
                // Deleting the parent through EF never removes its files.
                entity.HasOne(d => d.IdArquivosAppNavigation)
                    .WithMany(p => p.ArquivosAppFiles)
                    .HasForeignKey(d => d.IdArquivosApp)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ArquivosNfe>(entity =>
            {
                entity.HasKey(e => e.IdArquivosNfe);

                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.ArquivosNfe)
                    .HasForeignKey(d => d.IdNfe)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ArquivosPontoVenda>(entity =>
            {
                entity.HasKey(e => e.IdArquivosPontoVenda);

                // ArquivosPontoVenda rows attach to a PontoVenda through IdPontoVenda with
                // ClientSetNull, and PontoVenda in turn hangs from Ecf.
                entity.HasOne(d => d.IdPontoVendaNavigation)
                    .WithMany(p => p.ArquivosPontoVenda)
                    .HasForeignKey(d => d.IdPontoVenda)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ArquivosXml>(entity =>
            {
                entity.HasKey(e => e.IdArquivosXml);

                // An ArquivosXml row can be tied to an Nfe, to a TransmiteNfe, or to both, through
                // two independent keys. Neither link sets OnDelete, so each takes EF's default for
                // its key type.
                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.ArquivosXml)
                    .HasForeignKey(d => d.IdNfe);

                entity.HasOne(d => d.IdTransmiteNfeNavigation)
                    .WithMany(p => p.ArquivosXml)
                    .HasForeignKey(d => d.IdTransmiteNfe);
            });

            modelBuilder.Entity<AspnetApplications>(entity =>
            {
                entity.HasKey(e => e.ApplicationId);

                // ToTable pins this entity to aspnet_Applications; without it, EF would expect a
                // table named AspnetApplications after the DbSet.
                entity.ToTable("aspnet_Applications");
            });

            modelBuilder.Entity<AspnetMembership>(entity =>
            {
                entity.HasKey(e => e.UserId);

                entity.ToTable("aspnet_Membership");

                // Each aspnet block hangs its rows from an application through ApplicationId with
                // ClientSetNull. Deleting an application therefore never removes its memberships,
                // paths, roles or users; those have to be dealt with first.
                entity.HasOne(d => d.Application)
                    .WithMany(p => p.AspnetMembership)
                    .HasForeignKey(d => d.ApplicationId)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                // This is a one-to-one on a shared key: UserId is both the primary key and the
                // foreign key to AspnetUsers. A user therefore has at most one membership row, and
                // that row carries the user's own id rather than a generated one.
                entity.HasOne(d => d.User)
                    .WithOne(p => p.AspnetMembership)
                    .HasForeignKey<AspnetMembership>(d => d.UserId)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<AspnetPaths>(entity =>
            {
                entity.HasKey(e => e.PathId);

                entity.ToTable("aspnet_Paths");

                entity.HasOne(d => d.Application)
                    .WithMany(p => p.AspnetPaths)
                    .HasForeignKey(d => d.ApplicationId)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<AspnetRoles>(entity =>
            {
                entity.HasKey(e => e.RoleId);

                entity.ToTable("aspnet_Roles");

                entity.HasOne(d => d.Application)
                    .WithMany(p => p.AspnetRoles)
                    .HasForeignKey(d => d.ApplicationId)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<AspnetUsers>(entity =>
            {
                entity.HasKey(e => e.UserId);

                entity.ToTable("aspnet_Users");

                // AspnetUsers is the principal for AspnetMembership one-to-one and for
                // AspnetUsersInRoles one-to-many, both through UserId.
                entity.HasOne(d => d.Application)
                    .WithMany(p => p.AspnetUsers)
                    .HasForeignKey(d => d.ApplicationId)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<AspnetUsersInRoles>(entity =>
            {
                // The composite key makes each user-role pair unique. Tracking or inserting the
                // same UserId and RoleId twice is refused by the change tracker or by the primary
                // key in the database.
                entity.HasKey(e => new { e.UserId, e.RoleId });

                entity.ToTable("aspnet_UsersInRoles");

                // UserId and RoleId are part of the key, and EF cannot change or null key values,
                // so ClientSetNull cannot detach these rows. If a link row is tracked for a role
                // or user being deleted, SaveChanges fails until the link row is removed.
                entity.HasOne(d => d.Role)
                    .WithMany(p => p.AspnetUsersInRoles)
                    .HasForeignKey(d => d.RoleId)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.User)
                    .WithMany(p => p.AspnetUsersInRoles)
                    .HasForeignKey(d => d.UserId)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<AuditoriaExterna>(entity =>
            {
                entity.HasKey(e => e.IdAuditoriaExterna);
            });

            modelBuilder.Entity<AvaliacoesFisicas>(entity =>
            {
                entity.HasKey(e => e.IdAvaliacoesFisicas);

                // Each of the three AvaliacoesFisicas links gets its own inverse collection named
                // after its key, so EF can pair each navigation with its key even if they share a
                // principal type. IdCordenador has no OnDelete, unlike the other two links.
                entity.HasOne(d => d.IdCordenadorNavigation)
                    .WithMany(p => p.AvaliacoesFisicasIdCordenadorNavigation)
                    .HasForeignKey(d => d.IdCordenador);

                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.AvaliacoesFisicasIdPessoaNavigation)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdProfessorNavigation)
                    .WithMany(p => p.AvaliacoesFisicasIdProfessorNavigation)
                    .HasForeignKey(d => d.IdProfessor)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Bairros>(entity =>
            {
                entity.HasKey(e => e.IdBairros);
            });

            modelBuilder.Entity<CategoriaPagamento>(entity =>
            {
                // The key is IdCategoriasPagamento, spelled with Categorias, and Produtos refers
                // to it through a property of the same name.
                entity.HasKey(e => e.IdCategoriasPagamento);
            });

            modelBuilder.Entity<CertificadosDigitais>(entity =>
            {
                entity.HasKey(e => e.IdCertificadosDigitais);

                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.CertificadosDigitais)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Cest>(entity =>
            {
                entity.HasKey(e => e.IdCest);

                // This is the same name clash as Acao: the cest column lives in Cest1.
                entity.Property(e => e.Cest1).HasColumnName("cest");
            });

            modelBuilder.Entity<Cfop>(entity =>
            {
                // Cfop is keyed by CodigoCfop, and NaturezaOperacaoNfe links to it through its own
                // CodigoCfop property, so the code value itself joins the two tables.
                entity.HasKey(e => e.CodigoCfop);
            });

            modelBuilder.Entity<Clientes>(entity =>
            {
                entity.HasKey(e => e.IdClientes);

                // This is a shared-key one-to-one: IdClientes is both the key and the foreign key
                // to its principal, so EF does not generate it. The value must equal the
                // principal's key, and each principal has at most one Clientes row.
                entity.HasOne(d => d.IdClientesNavigation)
                    .WithOne(p => p.Clientes)
                    .HasForeignKey<Clientes>(d => d.IdClientes)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ComposicaoProdutos>(entity =>
            {
                // ComposicaoProdutos gets only a key here, but it is the principal for Produtos
                // through IdComposicaoProdutos.
                entity.HasKey(e => e.IdComposicaoProdutos);
            });

            modelBuilder.Entity<ConfigTef>(entity =>
            {
                // ConfigTef is the principal for FormaPagamento. Dav also holds an IdConfigTef,
                // but no relationship for it is mapped here.
                entity.HasKey(e => e.IdConfigTef);
            });

            modelBuilder.Entity<Contador>(entity =>
            {
                entity.HasKey(e => e.IdContador);

                // Contador uses the same shared-key pattern as Clientes, with IdContador serving
                // as both key and foreign key.
                entity.HasOne(d => d.IdContadorNavigation)
                    .WithOne(p => p.Contador)
                    .HasForeignKey<Contador>(d => d.IdContador)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ContasPagar>(entity =>
            {
                // ContasPagar gets only a key here, and ArquivoContasPagar rows attach to it
                // through IdContasPagar.
                entity.HasKey(e => e.IdContasPagar);
            });

            modelBuilder.Entity<Cores>(entity =>
            {
                entity.HasKey(e => e.IdCores);
            });

            modelBuilder.Entity<CupomFiscalVenda>(entity =>
            {
                entity.HasKey(e => e.IdCupomFiscalVenda);

                entity.HasOne(d => d.IdClientesNavigation)
                    .WithMany(p => p.CupomFiscalVenda)
                    .HasForeignKey(d => d.IdClientes);

                entity.HasOne(d => d.IdDestinoNfeNavigation)
                    .WithMany(p => p.CupomFiscalVenda)
                    .HasForeignKey(d => d.IdDestinoNfe);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.CupomFiscalVenda)
                    .HasForeignKey(d => d.IdDevices);

                // A CupomFiscalVenda row may point at a Devolucoes row here, while
                // DevolucoesProdutos separately points at CupomFiscalVenda. The two entities
                // therefore reference each other through two different keys.
                entity.HasOne(d => d.IdDevolucoesNavigation)
                    .WithMany(p => p.CupomFiscalVenda)
                    .HasForeignKey(d => d.IdDevolucoes);

                // IdSituacoesItens is the only CupomFiscalVenda link given an explicit
                // ClientSetNull. IdClientes, IdDestinoNfe, IdDevices, IdDevolucoes and IdVendedor
                // fall back to EF's default for their key's nullability.
                entity.HasOne(d => d.IdSituacoesItensNavigation)
                    .WithMany(p => p.CupomFiscalVenda)
                    .HasForeignKey(d => d.IdSituacoesItens)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdVendedorNavigation)
                    .WithMany(p => p.CupomFiscalVenda)
                    .HasForeignKey(d => d.IdVendedor);
            });

            modelBuilder.Entity<Dav>(entity =>
            {
                entity.HasKey(e => e.IdDav);

                // IdClientes and IdParceiro both refer to Pessoa, so Pessoa has two inverse
                // collections, DavIdClientesNavigation and DavIdParceiroNavigation. With one
                // shared collection, EF could not tell which key filled it.
                entity.HasOne(d => d.IdClientesNavigation)
                    .WithMany(p => p.DavIdClientesNavigation)
                    .HasForeignKey(d => d.IdClientes);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.Dav)
                    .HasForeignKey(d => d.IdDevices);

                // Ecf is the principal here and again for DespesasVeiculos, Devolucoes,
                // DocumentosEmitidosEcf and PontoVenda.
                entity.HasOne(d => d.IdEcfNavigation)
                    .WithMany(p => p.Dav)
                    .HasForeignKey(d => d.IdEcf);

                entity.HasOne(d => d.IdFormaPagamentoNavigation)
                    .WithMany(p => p.Dav)
                    .HasForeignKey(d => d.IdFormaPagamento);

                entity.HasOne(d => d.IdParceiroNavigation)
                    .WithMany(p => p.DavIdParceiroNavigation)
                    .HasForeignKey(d => d.IdParceiro);

                // On Dav, IdSituacoesItens is a non-nullable int, so this link is required, and
                // ClientSetNull replaces EF's cascade default. Deleting a SituacoesItens row that
                // Dav rows still use therefore fails instead of deleting those rows.
                entity.HasOne(d => d.IdSituacoesItensNavigation)
                    .WithMany(p => p.Dav)
                    .HasForeignKey(d => d.IdSituacoesItens)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdTipoDavNavigation)
                    .WithMany(p => p.Dav)
                    .HasForeignKey(d => d.IdTipoDav);

                // IdVendedor refers to Funcionarios, whose own key is shared with its principal.
                entity.HasOne(d => d.IdVendedorNavigation)
                    .WithMany(p => p.Dav)
                    .HasForeignKey(d => d.IdVendedor);
            });

            modelBuilder.Entity<DespesasFuncionarios>(entity =>
            {
                entity.HasKey(e => e.IdDespesasFuncionarios);

                // On DespesasFuncionarios, both IdCliente (a Pessoa) and IdSituacoesItens are
                // non-nullable ints, so both links are required. Neither principal can be deleted
                // through EF while tracked expense rows still use it.
                entity.HasOne(d => d.IdClienteNavigation)
                    .WithMany(p => p.DespesasFuncionarios)
                    .HasForeignKey(d => d.IdCliente)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdSituacoesItensNavigation)
                    .WithMany(p => p.DespesasFuncionarios)
                    .HasForeignKey(d => d.IdSituacoesItens)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<DespesasVeiculos>(entity =>
            {
                entity.HasKey(e => e.IdDespesasVeiculos);

                // Only IdVeiculos and IdSituacoesItens are non-nullable on DespesasVeiculos, and
                // they get ClientSetNull. IdEcf, IdMotorista and IdTipoDespesaVeiculo are
                // nullable, so deleting those principals just nulls the key on tracked rows.
                entity.HasOne(d => d.IdEcfNavigation)
                    .WithMany(p => p.DespesasVeiculos)
                    .HasForeignKey(d => d.IdEcf);

                entity.HasOne(d => d.IdMotoristaNavigation)
                    .WithMany(p => p.DespesasVeiculos)
                    .HasForeignKey(d => d.IdMotorista);

                entity.HasOne(d => d.IdSituacoesItensNavigation)
                    .WithMany(p => p.DespesasVeiculos)
                    .HasForeignKey(d => d.IdSituacoesItens)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdTipoDespesaVeiculoNavigation)
                    .WithMany(p => p.DespesasVeiculos)
                    .HasForeignKey(d => d.IdTipoDespesaVeiculo);

                entity.HasOne(d => d.IdVeiculosNavigation)
                    .WithMany(p => p.DespesasVeiculos)
                    .HasForeignKey(d => d.IdVeiculos)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<DestinoNfe>(entity =>
            {
                // DestinoNfe gets only a key here, yet CupomFiscalVenda, NaturezaOperacaoNfe and
                // Nfe all link to it through IdDestinoNfe.
                entity.HasKey(e => e.IdDestinoNfe);
            });

            modelBuilder.Entity<DetalhesReducaoZ>(entity =>
            {
                entity.HasKey(e => e.IdDetalhesReducaoZ);

                // IdRelacaoReducoesZ is a non-nullable int, so every detail row belongs to one
                // RelacaoReducoesZ. Deleting a header whose details are tracked fails at
                // SaveChanges, because ClientSetNull cannot null a required key.
                entity.HasOne(d => d.IdRelacaoReducoesZNavigation)
                    .WithMany(p => p.DetalhesReducaoZ)
                    .HasForeignKey(d => d.IdRelacaoReducoesZ)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Devices>(entity =>
            {
                // Only the key is set for Devices itself; each of its twenty-eight dependents
                // configures its own link in its own block.
                entity.HasKey(e => e.IdDevices);
            });

            modelBuilder.Entity<Devolucoes>(entity =>
            {
                entity.HasKey(e => e.IdDevolucoes);

                // Three Devolucoes keys, IdCliente, IdFuncionario and IdOperador, all point at
                // Pessoa. Each has its own inverse collection, named Devolucoes followed by the
                // navigation name.
                entity.HasOne(d => d.IdClienteNavigation)
                    .WithMany(p => p.DevolucoesIdClienteNavigation)
                    .HasForeignKey(d => d.IdCliente);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.Devolucoes)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdEcfNavigation)
                    .WithMany(p => p.Devolucoes)
                    .HasForeignKey(d => d.IdEcf);

                entity.HasOne(d => d.IdFuncionarioNavigation)
                    .WithMany(p => p.DevolucoesIdFuncionarioNavigation)
                    .HasForeignKey(d => d.IdFuncionario);

                entity.HasOne(d => d.IdOperadorNavigation)
                    .WithMany(p => p.DevolucoesIdOperadorNavigation)
                    .HasForeignKey(d => d.IdOperador);

                entity.HasOne(d => d.IdSituacoesItensNavigation)
                    .WithMany(p => p.Devolucoes)
                    .HasForeignKey(d => d.IdSituacoesItens)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                // IdSituacoesItens and IdTipoDevolucoes are the two non-nullable keys on
                // Devolucoes, and they are the only ones given ClientSetNull.
                entity.HasOne(d => d.IdTipoDevolucoesNavigation)
                    .WithMany(p => p.Devolucoes)
                    .HasForeignKey(d => d.IdTipoDevolucoes)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<DevolucoesProdutos>(entity =>
            {
                entity.HasKey(e => e.IdDevolucoesProdutos);

                // IdCupomFiscalVenda is nullable, so a DevolucoesProdutos line may exist with no
                // CupomFiscalVenda. IdDevolucoes and IdProdutos are non-nullable and carry
                // ClientSetNull.
                entity.HasOne(d => d.IdCupomFiscalVendaNavigation)
                    .WithMany(p => p.DevolucoesProdutos)
                    .HasForeignKey(d => d.IdCupomFiscalVenda);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.DevolucoesProdutos)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdDevolucoesNavigation)
                    .WithMany(p => p.DevolucoesProdutos)
                    .HasForeignKey(d => d.IdDevolucoes)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.DevolucoesProdutos)
                    .HasForeignKey(d => d.IdProdutos)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<DevolucoesProdutosSeriais>(entity =>
            {
                entity.HasKey(e => e.IdDevolucoesProdutosSeriais);

                // A DevolucoesProdutosSeriais row needs both its DevolucoesProdutos row and its
                // ProdutosSeriais row, since both keys are non-nullable. IdProdutos is an extra,
                // nullable link to the product.
                entity.HasOne(d => d.IdDevolucoesProdutosNavigation)
                    .WithMany(p => p.DevolucoesProdutosSeriais)
                    .HasForeignKey(d => d.IdDevolucoesProdutos)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.DevolucoesProdutosSeriais)
                    .HasForeignKey(d => d.IdProdutos);

                entity.HasOne(d => d.IdProdutosSeriaisNavigation)
                    .WithMany(p => p.DevolucoesProdutosSeriais)
                    .HasForeignKey(d => d.IdProdutosSeriais)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Dfe>(entity =>
            {
                entity.HasKey(e => e.IdDfe);

                // All three Dfe keys are nullable ints, so a Dfe row can be stored before it is
                // matched to an Empresas, Nfe or TransmiteNfe row.
                entity.HasOne(d => d.IdEmpresaNavigation)
                    .WithMany(p => p.Dfe)
                    .HasForeignKey(d => d.IdEmpresa);

                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.Dfe)
                    .HasForeignKey(d => d.IdNfe);

                entity.HasOne(d => d.IdTransmiteNfeNavigation)
                    .WithMany(p => p.Dfe)
                    .HasForeignKey(d => d.IdTransmiteNfe);
            });

            modelBuilder.Entity<DicasHome>(entity =>
            {
                entity.HasKey(e => e.IdDicasHome);
            });

            modelBuilder.Entity<DinheiroCupomControle>(entity =>
            {
                // Only a key is set here; ItensDinheiroCupomControle rows attach through
                // IdDinheiroCupomControle with ClientSetNull.
                entity.HasKey(e => e.IdDinheiroCupomControle);
            });

            modelBuilder.Entity<DocumentosEmitidosEcf>(entity =>
            {
                entity.HasKey(e => e.IdDocumentosEmitidosEcf);

                // IdEcf is a non-nullable int on DocumentosEmitidosEcf, so every document row must
                // belong to an existing Ecf.
                entity.HasOne(d => d.IdEcfNavigation)
                    .WithMany(p => p.DocumentosEmitidosEcf)
                    .HasForeignKey(d => d.IdEcf)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<DuplicatasNfe>(entity =>
            {
                entity.HasKey(e => e.IdDuplicatasNfe);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.DuplicatasNfe)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.DuplicatasNfe)
                    .HasForeignKey(d => d.IdNfe);

                // The DuplicatasNfe foreign keys are all nullable and none sets OnDelete, so
                // deleting any of these principals nulls the matching key on tracked rows.
                // IdStatusDuplicata is a byte, and EF requires a foreign key's type to match the
                // principal key, so StatusDuplicata's key is limited to the range 0 to 255.
                entity.HasOne(d => d.IdStatusDuplicataNavigation)
                    .WithMany(p => p.DuplicatasNfe)
                    .HasForeignKey(d => d.IdStatusDuplicata);

                entity.HasOne(d => d.IdTipoDuplicataNavigation)
                    .WithMany(p => p.DuplicatasNfe)
                    .HasForeignKey(d => d.IdTipoDuplicata);

                entity.HasOne(d => d.IdVeiculosNavigation)
                    .WithMany(p => p.DuplicatasNfe)
                    .HasForeignKey(d => d.IdVeiculos);
            });

            modelBuilder.Entity<DuplicatasRecebimento>(entity =>
            {
                entity.HasKey(e => e.IdDuplicatasRecebimento);

                entity.HasOne(d => d.IdCupomFiscalVendaNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdCupomFiscalVenda);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdMaloteMovimentosNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdMaloteMovimentos);

                // A DuplicatasRecebimento row may point at an OrdemServico and an
                // OrdemServicoGenerica through separate nullable keys, and the two links are
                // mapped independently.
                entity.HasOne(d => d.IdOrdemServicoGenericaNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdOrdemServicoGenerica);

                entity.HasOne(d => d.IdOrdemServicoNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdOrdemServico);

                // IdPessoa and IdStatusDuplicata are the non-nullable keys on
                // DuplicatasRecebimento, and they are the two links carrying an explicit
                // ClientSetNull.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdStatusDuplicataNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdStatusDuplicata)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdTipoDuplicataNavigation)
                    .WithMany(p => p.DuplicatasRecebimento)
                    .HasForeignKey(d => d.IdTipoDuplicata);
            });

            modelBuilder.Entity<Ecf>(entity =>
            {
                entity.HasKey(e => e.IdEcf);
            });

            modelBuilder.Entity<EmpresaSinc>(entity =>
            {
                entity.HasKey(e => e.IdEmpresaSinc);
            });

            modelBuilder.Entity<Empresas>(entity =>
            {
                entity.HasKey(e => e.IdEmpresa);

                // Empresas uses the shared-key one-to-one again: IdEmpresa is both key and foreign
                // key, so an Empresas row takes its principal's id.
                entity.HasOne(d => d.IdEmpresaNavigation)
                    .WithOne(p => p.Empresas)
                    .HasForeignKey<Empresas>(d => d.IdEmpresa)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Enderecos>(entity =>
            {
                entity.HasKey(e => e.IdEnderecos);
            });

            modelBuilder.Entity<EntradaSaida>(entity =>
            {
                entity.HasKey(e => e.IdEntradaSaida);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.EntradaSaida)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<EstadoCivil>(entity =>
            {
                // EstadoCivil is keyed by a Codigo property. Like ModalidadeBaseCalculoIcms,
                // MotivoDesoneracaoIcms, RegimeTributario, RegimeTributarioProd, Sexo and
                // SituacaoTributariaEcf, it takes part in no relationship configured in this
                // method.
                entity.HasKey(e => e.CodigoEstadoCivil);
            });

            modelBuilder.Entity<EventosAnimais>(entity =>
            {
                entity.HasKey(e => e.IdEventosAnimais);

                entity.HasOne(d => d.IdAnimaisNavigation)
                    .WithMany(p => p.EventosAnimais)
                    .HasForeignKey(d => d.IdAnimais)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Fabricantes>(entity =>
            {
                entity.HasKey(e => e.IdFabricantes);
            });

            modelBuilder.Entity<FinalidadeProdutos>(entity =>
            {
                entity.HasKey(e => e.IdFinalidadeProdutos);
            });

            modelBuilder.Entity<FormaPagamento>(entity =>
            {
                entity.HasKey(e => e.IdFormaPagamento);

                // FormaPagamento links to ConfigTef, GrupoFormaPagamento and TipoContaCliente with
                // no OnDelete, so each link follows EF's default for its key.
                entity.HasOne(d => d.IdConfigTefNavigation)
                    .WithMany(p => p.FormaPagamento)
                    .HasForeignKey(d => d.IdConfigTef);

                entity.HasOne(d => d.IdGrupoFormaPagamentoNavigation)
                    .WithMany(p => p.FormaPagamento)
                    .HasForeignKey(d => d.IdGrupoFormaPagamento);

                entity.HasOne(d => d.IdTipoContaClienteNavigation)
                    .WithMany(p => p.FormaPagamento)
                    .HasForeignKey(d => d.IdTipoContaCliente);
            });

            modelBuilder.Entity<Funcionarios>(entity =>
            {
                entity.HasKey(e => e.IdFuncionarios);

                // Funcionarios uses the shared-key pattern too, so a Funcionarios row exists only
                // alongside its principal and carries the same id.
                entity.HasOne(d => d.IdFuncionariosNavigation)
                    .WithOne(p => p.Funcionarios)
                    .HasForeignKey<Funcionarios>(d => d.IdFuncionarios)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<GarantiasProd>(entity =>
            {
                entity.HasKey(e => e.IdGarantiasProd);
            });

            modelBuilder.Entity<GrupoFormaPagamento>(entity =>
            {
                entity.HasKey(e => e.IdGrupoFormaPagamento);
            });

            modelBuilder.Entity<GruposPessoa>(entity =>
            {
                entity.HasKey(e => e.IdGruposPessoa);
            });

            modelBuilder.Entity<ImagensAnimais>(entity =>
            {
                entity.HasKey(e => e.IdImagensAnimais);

                entity.HasOne(d => d.IdAnimaisNavigation)
                    .WithMany(p => p.ImagensAnimais)
                    .HasForeignKey(d => d.IdAnimais)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ImpNaoFiscais>(entity =>
            {
                entity.HasKey(e => e.IdImpNaoFiscais);
            });

            modelBuilder.Entity<InfoSoftware>(entity =>
            {
                entity.HasKey(e => e.IdInfoSoftware);
            });

            modelBuilder.Entity<InsumosPessoa>(entity =>
            {
                entity.HasKey(e => e.IdInsumosPessoa);

                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.InsumosPessoa)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ItensCupomFiscal>(entity =>
            {
                entity.HasKey(e => e.IdItensCupomFiscal);

                // ItensCupomFiscal rows belong to a CupomFiscalVenda through IdCupomFiscalVenda
                // with ClientSetNull, so deleting a CupomFiscalVenda row never removes its items
                // through EF.
                entity.HasOne(d => d.IdCupomFiscalVendaNavigation)
                    .WithMany(p => p.ItensCupomFiscal)
                    .HasForeignKey(d => d.IdCupomFiscalVenda)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ItensCupomFiscal)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<ItensDav>(entity =>
            {
                entity.HasKey(e => e.IdItensDav);

                // ItensDav follows the same pattern under Dav: there is no cascade from the header
                // to its items.
                entity.HasOne(d => d.IdDavNavigation)
                    .WithMany(p => p.ItensDav)
                    .HasForeignKey(d => d.IdDav)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ItensDav)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<ItensDespesasFuncionarios>(entity =>
            {
                entity.HasKey(e => e.IdItensDespesasFuncionarios);

                entity.HasOne(d => d.IdDespesasFuncionariosNavigation)
                    .WithMany(p => p.ItensDespesasFuncionarios)
                    .HasForeignKey(d => d.IdDespesasFuncionarios)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ItensDinheiroCupomControle>(entity =>
            {
                entity.HasKey(e => e.IdItensDinheiroCupomControle);

                entity.HasOne(d => d.IdDinheiroCupomControleNavigation)
                    .WithMany(p => p.ItensDinheiroCupomControle)
                    .HasForeignKey(d => d.IdDinheiroCupomControle)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ItensEntradaSaida>(entity =>
            {
                entity.HasKey(e => e.IdItensEntradaSaida);

                // ItensEntradaSaida links only to Devices, as does EntradaSaida, so no
                // item-to-header relationship is mapped between them.
                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ItensEntradaSaida)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<ItensNfe>(entity =>
            {
                entity.HasKey(e => e.IdItensNfe);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ItensNfe)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.ItensNfe)
                    .HasForeignKey(d => d.IdNfe)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ItensPreVenda>(entity =>
            {
                entity.HasKey(e => e.IdItensPreVenda);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ItensPreVenda)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<ItensTransferencia>(entity =>
            {
                entity.HasKey(e => e.IdItensTransferencia);

                // ItensTransferencia and Transferencias each link only to Devices here, so no
                // relationship ties items to their transfer in this method.
                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ItensTransferencia)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<MaloteMovimentos>(entity =>
            {
                entity.HasKey(e => e.IdMaloteMovimentos);

                // MaloteMovimentos can point back at a DespesasVeiculos row, and
                // DuplicatasRecebimento can point at a MaloteMovimentos row. Together these form a
                // chain from DuplicatasRecebimento to DespesasVeiculos.
                entity.HasOne(d => d.IdDespesasVeiculosNavigation)
                    .WithMany(p => p.MaloteMovimentos)
                    .HasForeignKey(d => d.IdDespesasVeiculos);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.MaloteMovimentos)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<Marcas>(entity =>
            {
                entity.HasKey(e => e.IdMarcas);
            });

            modelBuilder.Entity<MensagemHome>(entity =>
            {
                entity.HasKey(e => e.IdMensagemHome);
            });

            modelBuilder.Entity<ModalidadeBaseCalculoIcms>(entity =>
            {
                entity.HasKey(e => e.CodigoModalidadeBaseCalculoIcms);
            });

            modelBuilder.Entity<Modelos>(entity =>
            {
                entity.HasKey(e => e.IdModelos);
            });

            modelBuilder.Entity<Modulo>(entity =>
            {
                entity.HasKey(e => e.IdModulo);
            });

            modelBuilder.Entity<MotivoDesoneracaoIcms>(entity =>
            {
                entity.HasKey(e => e.CodigoMotivoDesoneracao);
            });

            modelBuilder.Entity<MovimentoContaPessoa>(entity =>
            {
                entity.HasKey(e => e.IdMovimentoContaPessoa);

                // A MovimentoContaPessoa row belongs to a PessoaConta through IdPessoaConta,
                // configured with ClientSetNull, and may also point at a Devolucoes row.
                entity.HasOne(d => d.IdDevolucoesNavigation)
                    .WithMany(p => p.MovimentoContaPessoa)
                    .HasForeignKey(d => d.IdDevolucoes);

                entity.HasOne(d => d.IdPessoaContaNavigation)
                    .WithMany(p => p.MovimentoContaPessoa)
                    .HasForeignKey(d => d.IdPessoaConta)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<MovimentoInsumosPessoa>(entity =>
            {
                entity.HasKey(e => e.IdMovimentoInsumosPessoa);

                // MovimentoInsumosPessoa rows attach to an InsumosPessoa row, which in turn
                // attaches to its principal through IdPessoa; both links use ClientSetNull.
                entity.HasOne(d => d.IdInsumosPessoaNavigation)
                    .WithMany(p => p.MovimentoInsumosPessoa)
                    .HasForeignKey(d => d.IdInsumosPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Municipios>(entity =>
            {
                // Municipios is keyed by CodigoMunicipio, and Pessoa links to it through its own
                // CodigoMunicipio. Paises and CodigoPais follow the same code-keyed pattern.
                entity.HasKey(e => e.CodigoMunicipio);
            });

            modelBuilder.Entity<NaturezaOperacaoNfe>(entity =>
            {
                entity.HasKey(e => e.IdNaturezaOperacaoNfe);

                // NaturezaOperacaoNfe joins three lookups: Cfop by code, and DestinoNfe and
                // TipoContaCliente by id. None of the three links sets an OnDelete.
                entity.HasOne(d => d.CodigoCfopNavigation)
                    .WithMany(p => p.NaturezaOperacaoNfe)
                    .HasForeignKey(d => d.CodigoCfop);

                entity.HasOne(d => d.IdDestinoNfeNavigation)
                    .WithMany(p => p.NaturezaOperacaoNfe)
                    .HasForeignKey(d => d.IdDestinoNfe);

                entity.HasOne(d => d.IdTipoContaClienteNavigation)
                    .WithMany(p => p.NaturezaOperacaoNfe)
                    .HasForeignKey(d => d.IdTipoContaCliente);
            });

            modelBuilder.Entity<Ncm>(entity =>
            {
                // Ncm is keyed by CodigoNcm and is the principal for ProdutosBase through that
                // code.
                entity.HasKey(e => e.CodigoNcm);
            });

            modelBuilder.Entity<Nfe>(entity =>
            {
                // Nfe itself links out only to DestinoNfe and Devices. All its other relationships
                // are configured from the dependent side, in their own blocks.
                entity.HasKey(e => e.IdNfe);

                entity.HasOne(d => d.IdDestinoNfeNavigation)
                    .WithMany(p => p.Nfe)
                    .HasForeignKey(d => d.IdDestinoNfe);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.Nfe)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<Nfeimportadas>(entity =>
            {
                entity.HasKey(e => e.IdNfeimportadas);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.Nfeimportadas)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<OrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdOrdemServico);

                // OrdemServico and OrdemServicoGenerica below have the same three links, to
                // Animais, Devices and Devolucoes, each configured separately.
                entity.HasOne(d => d.IdAnimaisNavigation)
                    .WithMany(p => p.OrdemServico)
                    .HasForeignKey(d => d.IdAnimais);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.OrdemServico)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdDevolucoesNavigation)
                    .WithMany(p => p.OrdemServico)
                    .HasForeignKey(d => d.IdDevolucoes);
            });

            modelBuilder.Entity<OrdemServicoGenerica>(entity =>
            {
                entity.HasKey(e => e.IdOrdemServicoGenerica);

                entity.HasOne(d => d.IdAnimaisNavigation)
                    .WithMany(p => p.OrdemServicoGenerica)
                    .HasForeignKey(d => d.IdAnimais);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.OrdemServicoGenerica)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdDevolucoesNavigation)
                    .WithMany(p => p.OrdemServicoGenerica)
                    .HasForeignKey(d => d.IdDevolucoes);
            });

            modelBuilder.Entity<OrigemIcms>(entity =>
            {
                entity.HasKey(e => e.IdOrigemIcms);
            });

            modelBuilder.Entity<PagamentosCupomFiscal>(entity =>
            {
                // PagamentosCupomFiscal rows hang from CupomFiscalVenda with ClientSetNull, like
                // ItensCupomFiscal, so neither items nor payments are removed along with the
                // CupomFiscalVenda row.
                entity.HasKey(e => e.IdPagamentosCupomFiscal);

                entity.HasOne(d => d.IdCupomFiscalVendaNavigation)
                    .WithMany(p => p.PagamentosCupomFiscal)
                    .HasForeignKey(d => d.IdCupomFiscalVenda)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<PagamentosNfce>(entity =>
            {
                entity.HasKey(e => e.IdPagamentosNfce);

                // PagamentosNfce rows attach to the Nfe entity through IdNfe, not to a separate
                // entity of their own.
                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.PagamentosNfce)
                    .HasForeignKey(d => d.IdNfe)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Paises>(entity =>
            {
                entity.HasKey(e => e.CodigoPais);
            });

            modelBuilder.Entity<ParametrizacaoPreco>(entity =>
            {
                entity.HasKey(e => e.IdParametrizacaoPreco);
            });

            modelBuilder.Entity<ParametrosGerais>(entity =>
            {
                entity.HasKey(e => e.IdParametrosGerais);

                // This is the only relationship Departamentos takes part in within this method;
                // its Produtos and ProdutosInfo collections get no mapping here.
                entity.HasOne(d => d.IdDepartamentosNavigation)
                    .WithMany(p => p.ParametrosGerais)
                    .HasForeignKey(d => d.IdDepartamentos);
            });

            modelBuilder.Entity<Pessoa>(entity =>
            {
                // No HasKey appears for Pessoa, Produtos or ProdutosBase, so their keys must come
                // from conventions, attributes or Mapear. EF rejects an entity type with no key
                // unless it is marked keyless.
                entity.HasOne(d => d.CodigoMunicipioNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.CodigoMunicipio);

                entity.HasOne(d => d.CodigoPaisNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.CodigoPais);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.IdDevices);

                // Situacao's key is ValueGeneratedNever, so a Pessoa's IdSituacao must match an id
                // the application inserted itself.
                entity.HasOne(d => d.IdSituacaoNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.IdSituacao)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<PessoaConta>(entity =>
            {
                // PessoaConta rows belong to a principal through IdPessoa and are themselves the
                // principal for MovimentoContaPessoa.
                entity.HasKey(e => e.IdPessoaConta);

                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.PessoaConta)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<PessoaFisica>(entity =>
            {
                entity.HasKey(e => e.IdPessoaFisica);

                // PessoaFisica, and PessoaJuridica below, both use the shared-key pattern against
                // their principals, so each row takes its principal's id.
                entity.HasOne(d => d.IdPessoaFisicaNavigation)
                    .WithOne(p => p.PessoaFisica)
                    .HasForeignKey<PessoaFisica>(d => d.IdPessoaFisica)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<PessoaImagens>(entity =>
            {
                entity.HasKey(e => e.IdPessoaImagens);
            });

            modelBuilder.Entity<PessoaJuridica>(entity =>
            {
                entity.HasKey(e => e.IdPessoaJuridica);

                entity.HasOne(d => d.IdPessoaJuridicaNavigation)
                    .WithOne(p => p.PessoaJuridica)
                    .HasForeignKey<PessoaJuridica>(d => d.IdPessoaJuridica)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<PontoVenda>(entity =>
            {
                entity.HasKey(e => e.IdPontoVenda);

                entity.HasOne(d => d.IdAcessoCuponsAjuNavigation)
                    .WithMany(p => p.PontoVenda)
                    .HasForeignKey(d => d.IdAcessoCuponsAju);

                entity.HasOne(d => d.IdEcfNavigation)
                    .WithMany(p => p.PontoVenda)
                    .HasForeignKey(d => d.IdEcf)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<PreVendas>(entity =>
            {
                entity.HasKey(e => e.IdPreVendas);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.PreVendas)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdDevolucoesNavigation)
                    .WithMany(p => p.PreVendas)
                    .HasForeignKey(d => d.IdDevolucoes);
            });

            modelBuilder.Entity<Produtos>(entity =>
            {
                // Produtos has four links. IdCategoriasPagamento and IdTipoProduto carry
                // ClientSetNull, while IdComposicaoProdutos and IdDevices fall back to EF's
                // default for their key type.
                entity.HasOne(d => d.IdCategoriasPagamentoNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdCategoriasPagamento)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.IdComposicaoProdutosNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdComposicaoProdutos);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdDevices);

                entity.HasOne(d => d.IdTipoProdutoNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdTipoProduto)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<ProdutosBase>(entity =>
            {
                // ProdutosBase links to Ncm by the CodigoNcm code, the same code-keyed pattern as
                // Pessoa to Municipios.
                entity.HasOne(d => d.CodigoNcmNavigation)
                    .WithMany(p => p.ProdutosBase)
                    .HasForeignKey(d => d.CodigoNcm);
            });

            modelBuilder.Entity<ProdutosFornecedores>(entity =>
            {
                entity.HasKey(e => e.IdProdutosFornecedores);
            });

            modelBuilder.Entity<ProdutosHistMudanca>(entity =>
            {
                entity.HasKey(e => e.IdProdutosHistMudanca);

                // A ProdutosHistMudanca row may point at a Devolucoes row and at a Produtos row,
                // and neither link sets OnDelete.
                entity.HasOne(d => d.IdDevolucoesNavigation)
                    .WithMany(p => p.ProdutosHistMudanca)
                    .HasForeignKey(d => d.IdDevolucoes);

                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.ProdutosHistMudanca)
                    .HasForeignKey(d => d.IdProdutos);
            });

            modelBuilder.Entity<ProdutosImagens>(entity =>
            {
                entity.HasKey(e => e.IdProdutosImagens);
            });

            modelBuilder.Entity<ProdutosOrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdProdutosOrdemServico);

                // The ProdutosOrdemServico, ServicosOrdemServico and SolucoesOrdemServico blocks,
                // and their Generica counterparts, link only to Devices here. None of them is tied
                // to OrdemServico or OrdemServicoGenerica in this method.
                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ProdutosOrdemServico)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<ProdutosOrdemServicoGenerica>(entity =>
            {
                entity.HasKey(e => e.IdProdutosOrdemServicoGenerica);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ProdutosOrdemServicoGenerica)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<ProdutosSeriais>(entity =>
            {
                entity.HasKey(e => e.IdProdutosSeriais);

                // DevolucoesProdutos connects to serial numbers in two ways: ProdutosSeriais rows
                // point at it through IdDevolucoesProdutos here, and DevolucoesProdutosSeriais
                // rows join the two tables. EF does not keep the two paths in step, so updating
                // one does not update the other.
                entity.HasOne(d => d.IdDevolucoesProdutosNavigation)
                    .WithMany(p => p.ProdutosSeriais)
                    .HasForeignKey(d => d.IdDevolucoesProdutos);

                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.ProdutosSeriais)
                    .HasForeignKey(d => d.IdProdutos)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Racas>(entity =>
            {
                // Racas is the principal for Animais through IdRacas, the link whose delete
                // behavior is left to EF's default.
                entity.HasKey(e => e.IdRacas);
            });

            modelBuilder.Entity<RegimeTributario>(entity =>
            {
                entity.HasKey(e => e.CodigoRegimeTributario);
            });

            modelBuilder.Entity<RegimeTributarioProd>(entity =>
            {
                entity.HasKey(e => e.CodigoRegimeTributarioProd);
            });

            modelBuilder.Entity<RelacaoReducoesZ>(entity =>
            {
                entity.HasKey(e => e.IdRelacaoReducoesZ);
            });

            modelBuilder.Entity<ServicosOrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdServicosOrdemServico);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ServicosOrdemServico)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<ServicosOrdemServicoGenerica>(entity =>
            {
                entity.HasKey(e => e.IdServicosOrdemServicoGenerica);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.ServicosOrdemServicoGenerica)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<Setores>(entity =>
            {
                entity.HasKey(e => e.IdSetores);
            });

            modelBuilder.Entity<Sexo>(entity =>
            {
                entity.HasKey(e => e.CodigoSexo);
            });

            modelBuilder.Entity<Situacao>(entity =>
            {
                entity.HasKey(e => e.IdSituacao);

                // EF would otherwise treat a single numeric key as generated on insert. With
                // ValueGeneratedNever, the value set on the object is inserted as is, so two new
                // Situacao objects left at the default key value clash in the change tracker and
                // the second Add fails.
                entity.Property(e => e.IdSituacao).ValueGeneratedNever();
            });

            modelBuilder.Entity<SituacaoTributariaEcf>(entity =>
            {
                entity.HasKey(e => e.CodigoSituacaoTributariaEcf);
            });

            modelBuilder.Entity<SituacaoTributariaIpi>(entity =>
            {
                entity.HasKey(e => e.IdSituacaoTributariaIpi);
            });

            modelBuilder.Entity<SituacoesItens>(entity =>
            {
                // SituacoesItens gets only a key here, but it is the principal for
                // CupomFiscalVenda, Dav, DespesasFuncionarios, DespesasVeiculos and Devolucoes,
                // all through IdSituacoesItens with ClientSetNull.
                entity.HasKey(e => e.IdSituacoesItens);
            });

            modelBuilder.Entity<SolucoesOrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdSolucoesOrdemServico);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.SolucoesOrdemServico)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<SolucoesOrdemServicoGenerica>(entity =>
            {
                entity.HasKey(e => e.IdSolucoesOrdemServicoGenerica);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.SolucoesOrdemServicoGenerica)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<StatusDuplicata>(entity =>
            {
                // This key is referenced through IdStatusDuplicata by both DuplicatasNfe and
                // DuplicatasRecebimento, each using a byte, so the key is a byte as well.
                entity.HasKey(e => e.IdStatusDuplicata);
            });

            modelBuilder.Entity<Tamanhos>(entity =>
            {
                entity.HasKey(e => e.IdTamanhos);
            });

            modelBuilder.Entity<TipoContaCliente>(entity =>
            {
                // TipoContaCliente is the principal for FormaPagamento and NaturezaOperacaoNfe.
                // Dav's IdTipoContaPessoa is not mapped to it here.
                entity.HasKey(e => e.IdTipoContaCliente);
            });

            modelBuilder.Entity<TipoDav>(entity =>
            {
                entity.HasKey(e => e.IdTipoDav);
            });

            modelBuilder.Entity<TipoDespesaVeiculo>(entity =>
            {
                entity.HasKey(e => e.IdTipoDespesaVeiculo);
            });

            modelBuilder.Entity<TipoDevolucoes>(entity =>
            {
                entity.HasKey(e => e.IdTipoDevolucoes);
            });

            modelBuilder.Entity<TipoDuplicata>(entity =>
            {
                // Like StatusDuplicata, TipoDuplicata is shared by DuplicatasNfe and
                // DuplicatasRecebimento; in both it is a nullable IdTipoDuplicata with no
                // OnDelete.
                entity.HasKey(e => e.IdTipoDuplicata);
            });

            modelBuilder.Entity<TipoEventosAnimais>(entity =>
            {
                entity.HasKey(e => e.IdTipoEventosAnimais);
            });

            modelBuilder.Entity<TipoIe>(entity =>
            {
                entity.HasKey(e => e.IdTipoIe);
            });

            modelBuilder.Entity<TipoProduto>(entity =>
            {
                entity.HasKey(e => e.IdTipoProduto);
            });

            modelBuilder.Entity<Transferencias>(entity =>
            {
                entity.HasKey(e => e.IdTransferencias);

                entity.HasOne(d => d.IdDevicesNavigation)
                    .WithMany(p => p.Transferencias)
                    .HasForeignKey(d => d.IdDevices);
            });

            modelBuilder.Entity<TransmiteAuditoriaExterna>(entity =>
            {
                entity.HasKey(e => e.IdTransmiteAuditoriaExterna);

                // Each TransmiteAuditoriaExterna row refers to an AuditoriaExterna row through
                // IdAuditoriaExterna with ClientSetNull.
                entity.HasOne(d => d.IdAuditoriaExternaNavigation)
                    .WithMany(p => p.TransmiteAuditoriaExterna)
                    .HasForeignKey(d => d.IdAuditoriaExterna)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<TransmiteNfe>(entity =>
            {
                entity.HasKey(e => e.IdTransmiteNfe);

                // TransmiteNfe is a dependent of Nfe here, and it is the principal for ArquivosXml
                // and Dfe through IdTransmiteNfe.
                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.TransmiteNfe)
                    .HasForeignKey(d => d.IdNfe);
            });

            modelBuilder.Entity<Transportadoras>(entity =>
            {
                entity.HasKey(e => e.IdTransportadoras);

                // Transportadoras uses the shared-key one-to-one, so IdTransportadoras equals its
                // principal's key.
                entity.HasOne(d => d.IdTransportadorasNavigation)
                    .WithOne(p => p.Transportadoras)
                    .HasForeignKey<Transportadoras>(d => d.IdTransportadoras)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<Uf>(entity =>
            {
                entity.HasKey(e => e.CodigoUf);

                // Without this, EF would look for a table named Uf after the DbSet; the mapping
                // sends it to UF instead.
                entity.ToTable("UF");
            });

            modelBuilder.Entity<Veiculos>(entity =>
            {
                // Veiculos is the principal for DespesasVeiculos, with ClientSetNull, and for
                // DuplicatasNfe, with the default behavior.
                entity.HasKey(e => e.IdVeiculos);
            });

            modelBuilder.Entity<VolumesNfe>(entity =>
            {
                entity.HasKey(e => e.IdVolumesNfe);

                // VolumesNfe completes the set of Nfe dependents that use ClientSetNull, alongside
                // ArquivosNfe, ItensNfe and PagamentosNfce.
                entity.HasOne(d => d.IdNfeNavigation)
                    .WithMany(p => p.VolumesNfe)
                    .HasForeignKey(d => d.IdNfe)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });
        }
    }
}
