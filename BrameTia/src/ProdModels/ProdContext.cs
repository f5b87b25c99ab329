/*
 * Builds the Entity Framework Core model for a SQL Server schema of products, their per-product
 * detail rows, lookup tables and people. The DbSet properties give one query root per mapped
 * table, and OnModelCreating adds what the naming conventions cannot infer: keys the caller must
 * supply, T-SQL column defaults, named indexes and foreign-key constraints, and which navigation
 * pairs with which inverse. Several detail tables share their key with the row they hang off, so
 * that key doubles as a one-to-one foreign key. Provider and connection settings come only through
 * the options passed to the constructor.
 */
using Microsoft.EntityFrameworkCore;

namespace BrameTia.ProdModels
{
    /// <summary>
    /// A context instance tracks the entities it loads and writes their changes on SaveChanges;
    /// like any DbContext it is not safe to use from several threads at once, so each unit of work
    /// should get its own instance.
    /// </summary>
    public class ProdContext : DbContext
    {
        /// <summary>
        /// Each DbSet is the query root for one mapped table; because they are virtual, a derived
        /// context such as a test double can override them.
        /// </summary>
        public virtual DbSet<CategoriaPagamento> CategoriaPagamento { get; set; }
        public virtual DbSet<Categorias> Categorias { get; set; }
        public virtual DbSet<ComposicaoProdutos> ComposicaoProdutos { get; set; }
        public virtual DbSet<Departamentos> Departamentos { get; set; }
        public virtual DbSet<Fornecedores> Fornecedores { get; set; }
        public virtual DbSet<Pessoa> Pessoa { get; set; }
        public virtual DbSet<Produtos> Produtos { get; set; }
        public virtual DbSet<ProdutosBase> ProdutosBase { get; set; }
        public virtual DbSet<ProdutosEstoque> ProdutosEstoque { get; set; }
        public virtual DbSet<ProdutosFornecedorIpi> ProdutosFornecedorIpi { get; set; }
        public virtual DbSet<ProdutosIcms> ProdutosIcms { get; set; }
        public virtual DbSet<ProdutosInfo> ProdutosInfo { get; set; }
        public virtual DbSet<ProdutosIpi> ProdutosIpi { get; set; }
        public virtual DbSet<ProdutosIssqn> ProdutosIssqn { get; set; }
        public virtual DbSet<ProdutosSeriais> ProdutosSeriais { get; set; }
        public virtual DbSet<ProdutosVideos> ProdutosVideos { get; set; }
        public virtual DbSet<SituacaoTributariaIcms> SituacaoTributariaIcms { get; set; }
        public virtual DbSet<SituacoesProdutos> SituacoesProdutos { get; set; }
        public virtual DbSet<TipoProduto> TipoProduto { get; set; }
        public virtual DbSet<TributacaoIssqn> TributacaoIssqn { get; set; }
        public virtual DbSet<UnidadeMedida> UnidadeMedida { get; set; }

        /// <summary>
        /// The class does not override OnConfiguring, so the options must already name the database
        /// provider and connection, typically supplied by dependency injection through
        /// AddDbContext&lt;ProdContext&gt;.
        /// </summary>
        public ProdContext(DbContextOptions<ProdContext> options)
            : base(options)
        {
        }

        /// <summary>
        /// EF Core runs this once per context type when it first builds the model and caches the
        /// result for later instances, so nothing here may depend on per-instance state.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CategoriaPagamento>(entity =>
            {
                // ValueGeneratedNever turns off the key generation EF Core would otherwise assume
                // for a single numeric key, so the caller must set IdCategoriasPagamento before
                // inserting; leaving it at 0 inserts a row keyed 0, and a second such insert fails
                // on the duplicate key.
                entity.Property(e => e.IdCategoriasPagamento).ValueGeneratedNever();

                // HasDefaultValueSql sets the column default in the schema, and EF Core also omits
                // the property from the INSERT while it still holds its type's default value, then
                // reads back what the database stored. A non-nullable DescontoMaximo of 0 is
                // therefore sent as nothing and stored as the SQL default 0.
                entity.Property(e => e.DescontoMaximo).HasDefaultValueSql("((0))");

                entity.Property(e => e.DescontoMedio).HasDefaultValueSql("((0))");

                entity.Property(e => e.DescontoMinimo).HasDefaultValueSql("((0))");
                
                entity.Property(e => e.MaxParcelamento).HasDefaultValueSql("((0))");
              
                entity.Property(e => e.ValorParcelaMinima).HasDefaultValueSql("((0))");
            });

            modelBuilder.Entity<Categorias>(entity =>
            {
                // N'Black' is a T-SQL Unicode string literal; a category inserted with CorFonte
                // left null gets that text, and CorFundo below gets N'White'.
                entity.Property(e => e.CorFonte).HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo).HasDefaultValueSql("(N'White')");
            });

            modelBuilder.Entity<ComposicaoProdutos>(entity =>
            {
                // With a default of 1, a composition row inserted without a quantity stores 1. If
                // Quantidade is a non-nullable number, explicitly setting it to 0 looks unset to
                // EF Core, so the row still stores 1.
                entity.Property(e => e.Quantidade).HasDefaultValueSql("((1))");

                entity.Property(e => e.ValorAtacado).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorCusto).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorPromocional).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorUnitario).HasDefaultValueSql("((0))");

                // ClientSetNull sets IdProdutosOrigem to null on tracked dependents when their
                // principal is deleted, and creates the constraint without a cascade. Rows not
                // loaded into the context keep their value, and the database then rejects the
                // delete while they still reference the principal.
                entity.HasOne(d => d.IdProdutosOrigemNavigation)
                    .WithMany(p => p.ComposicaoProdutos)
                    .HasForeignKey(d => d.IdProdutosOrigem)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ComposicaoProdutos_Produtos");
            });

            modelBuilder.Entity<Departamentos>(entity =>
            {
                entity.Property(e => e.CorFonte).HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo).HasDefaultValueSql("(N'White')");
            });

            modelBuilder.Entity<Fornecedores>(entity =>
            {
                // IdFornecedores is both this row's key and its foreign key to the one-to-one
                // principal below. It is never generated here, so it must equal the principal's
                // key, either set directly or filled in by EF Core from IdFornecedoresNavigation
                // during SaveChanges.
                entity.Property(e => e.IdFornecedores).ValueGeneratedNever();

                entity.HasOne(d => d.IdFornecedoresNavigation)
                    .WithOne(p => p.Fornecedores)
                    .HasForeignKey<Fornecedores>(d => d.IdFornecedores)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Fornecedores_Pessoa");
            });

            modelBuilder.Entity<Pessoa>(entity =>
            {
                // HasName gives the index its exact database name, so the model and the existing
                // schema agree on what the index is called.
                entity.HasIndex(e => e.DataUltUpdate)
                    .HasName("NonClusteredIndex-20160823-082333");

                // IdPessoa is also the foreign key of the one-to-one self-reference below. By
                // convention EF Core would not generate a key that is also a foreign key, so
                // ValueGeneratedOnAdd is set to keep expecting the database to supply it on
                // insert.
                entity.Property(e => e.IdPessoa).ValueGeneratedOnAdd();

                entity.Property(e => e.AcreDescAutomatico).HasDefaultValueSql("((0))");

                // Unset IdSituacao stores 1; no relationship is configured for it in this model,
                // so nothing here checks that the value exists elsewhere.
                entity.Property(e => e.IdSituacao).HasDefaultValueSql("((1))");

                entity.Property(e => e.LimiteCredito).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorUltSinaliza).HasDefaultValueSql("((0))");

                // This one-to-one links Pessoa rows to each other through IdPessoa itself, with
                // InverseIdPessoaNavigation as the other side. Both ends share the same column, so
                // the dependent row's key equals the key of the principal row it points at.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithOne(p => p.InverseIdPessoaNavigation)
                    .HasForeignKey<Pessoa>(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Pessoa_Pessoa2");

                // Without OnDelete this relationship uses EF Core's default: cascade if
                // IdResponsavel is required, ClientSetNull if it is nullable. The same holds for
                // every relationship below that does not call OnDelete.
                entity.HasOne(d => d.IdResponsavelNavigation)
                    .WithMany(p => p.InverseIdResponsavelNavigation)
                    .HasForeignKey(d => d.IdResponsavel)
                    .HasConstraintName("FK_Pessoa_Pessoa1");

                // Pessoa has three references to its own type. Each one is paired explicitly with
                // its own inverse collection, because with several relationships between the same
                // two types EF Core cannot work out the pairing and refuses to build the model.
                entity.HasOne(d => d.IdVendedorNavigation)
                    .WithMany(p => p.InverseIdVendedorNavigation)
                    .HasForeignKey(d => d.IdVendedor)
                    .HasConstraintName("FK_Pessoa_Pessoa");
            });

            modelBuilder.Entity<Produtos>(entity =>
            {
                // These three named indexes cover DataUltUpdate, IdProdutosBase and
                // IdSituacoesProduto, the last two also being foreign-key columns configured
                // below.
                entity.HasIndex(e => e.DataUltUpdate)
                    .HasName("NonClusteredIndex-20160522-052547");

                entity.HasIndex(e => e.IdProdutosBase)
                    .HasName("NonClusteredIndex-20160522-052441");

                entity.HasIndex(e => e.IdSituacoesProduto)
                    .HasName("NonClusteredIndex-20160522-054834");

                // As with Pessoa, IdProdutos is also the foreign key of a one-to-one
                // self-reference, so ValueGeneratedOnAdd keeps it database-generated despite that.
                entity.Property(e => e.IdProdutos).ValueGeneratedOnAdd();

                entity.Property(e => e.AliquotaCofins).HasDefaultValueSql("((0))");

                entity.Property(e => e.AliquotaIcmsissqn).HasDefaultValueSql("((0))");

                entity.Property(e => e.AliquotaPis).HasDefaultValueSql("((0))");

                entity.Property(e => e.AliquotaPiscofins).HasDefaultValueSql("((0))");

                entity.Property(e => e.CodigoSituacaoTributariaEcf).HasDefaultValueSql("((0))");

                // Defaults of 1 here and on GerarEtiqueta, HashValido, PublicaSite and
                // VendidoSeparadamente work as described for Quantidade. If these are non-nullable
                // bool properties, a new product set to false is stored as true, because false is
                // the type default EF Core leaves out of the INSERT.
                entity.Property(e => e.Comercializavel).HasDefaultValueSql("((1))");

                entity.Property(e => e.Comissao).HasDefaultValueSql("((0))");

                entity.Property(e => e.CustoFixo).HasDefaultValueSql("((0))");

                entity.Property(e => e.CustoUltNotaEntrada).HasDefaultValueSql("((0))");

                entity.Property(e => e.DescontoMaximo).HasDefaultValueSql("((0))");

                entity.Property(e => e.DiasFrete).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueFiscalN).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueImobilizadoN).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueMaximo).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueMinimo).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueN).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueReservadoN).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueUsoConsumoN).HasDefaultValueSql("((0))");

                entity.Property(e => e.Garantia).HasDefaultValueSql("((0))");

                entity.Property(e => e.GerarEtiqueta).HasDefaultValueSql("((1))");

                entity.Property(e => e.HashValido).HasDefaultValueSql("((1))");

                // IdFinalidadeProdutos defaults to 1 but has no relationship in this model.
                entity.Property(e => e.IdFinalidadeProdutos).HasDefaultValueSql("((1))");

                // This default, and the one on IdTipoProduto below, also feeds a foreign key
                // configured further down. A new product that leaves it unset points at the
                // referenced row with key 1, which must exist or the insert breaks the constraint.
                entity.Property(e => e.IdSituacoesProduto).HasDefaultValueSql("((1))");

                entity.Property(e => e.IdTipoProduto).HasDefaultValueSql("((1))");

                entity.Property(e => e.IndicePrecoMinimo).HasDefaultValueSql("((0))");

                entity.Property(e => e.MargemAtacado).HasDefaultValueSql("((0))");

                entity.Property(e => e.MargemAtacadoPorCento).HasDefaultValueSql("((0))");

                entity.Property(e => e.MargemPromocao).HasDefaultValueSql("((0))");

                entity.Property(e => e.MargemPromocaoPorCento).HasDefaultValueSql("((0))");

                entity.Property(e => e.MargemVenda).HasDefaultValueSql("((0))");

                entity.Property(e => e.MargemVendaPorCento).HasDefaultValueSql("((0))");

                entity.Property(e => e.PrecoB).HasDefaultValueSql("((0))");

                entity.Property(e => e.PrecoF).HasDefaultValueSql("((0))");

                entity.Property(e => e.PrecoG).HasDefaultValueSql("((0))");

                entity.Property(e => e.PrecoGg).HasDefaultValueSql("((0))");

                entity.Property(e => e.PrecoM).HasDefaultValueSql("((0))");

                entity.Property(e => e.PrecoMini).HasDefaultValueSql("((0))");

                entity.Property(e => e.PrecoP).HasDefaultValueSql("((0))");

                entity.Property(e => e.PublicaSite).HasDefaultValueSql("((1))");

                entity.Property(e => e.ValorAtacado).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorAtacadoAnterior).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorCusto).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorCustoMedio).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorCustoSemIpi).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorDescontoRef).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorFrete).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorOutrasDespesas).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorPromocional).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorPromocionalAnterior).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorSeguroOutros).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorVenda).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorVendaAnterior).HasDefaultValueSql("((0))");

                entity.Property(e => e.VendidoSeparadamente).HasDefaultValueSql("((1))");

                // Each HasOne/WithMany pair maps a reference on Produtos to a collection on the
                // other entity, using the named FK constraint. The relationships that call
                // OnDelete(ClientSetNull) never cascade a delete into Produtos rows.
                entity.HasOne(d => d.IdCategoriasNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdCategorias)
                    .HasConstraintName("FK_Produtos_Categorias");

                entity.HasOne(d => d.IdCategoriasPagamentoNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdCategoriasPagamento)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Produtos_CategoriaPagamento");

                // IdComposicaoProdutos points from a product to a composition row, while
                // ComposicaoProdutos.IdProdutosOrigem above points from a composition row back to
                // its origin; the two foreign keys are configured separately.
                entity.HasOne(d => d.IdComposicaoProdutosNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdComposicaoProdutos)
                    .HasConstraintName("FK_Produtos_ComposicaoProdutos");

                entity.HasOne(d => d.IdDepartamentosNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdDepartamentos)
                    .HasConstraintName("FK_Produtos_Departamentos");

                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdPessoa)
                    .HasConstraintName("FK_Produtos_Pessoa");

                // One-to-one from Produtos to itself on IdProdutos, shared-key like the Pessoa
                // case; InverseIdProdutosNavigation is the other end.
                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithOne(p => p.InverseIdProdutosNavigation)
                    .HasForeignKey<Produtos>(d => d.IdProdutos)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Produtos_Produtos1");

                entity.HasOne(d => d.IdProdutosBaseNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdProdutosBase)
                    .HasConstraintName("FK_Produtos_ProdutosBase");

                entity.HasOne(d => d.IdSituacoesProdutoNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdSituacoesProduto)
                    .HasConstraintName("FK_Produtos_SituacoesProdutos");

                entity.HasOne(d => d.IdTipoProdutoNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdTipoProduto)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Produtos_TipoProduto");
            });

            modelBuilder.Entity<ProdutosBase>(entity =>
            {
                // Named indexes cover Codigo, CodigoFornecedor, Descricao and IdFornecedores, so
                // lookups by code, supplier code, description or supplier use an index.
                entity.HasIndex(e => e.Codigo)
                    .HasName("NonClusteredIndex-20160522-052740");

                entity.HasIndex(e => e.CodigoFornecedor)
                    .HasName("NonClusteredIndex-20160823-082520");

                entity.HasIndex(e => e.Descricao)
                    .HasName("NonClusteredIndex-20160823-082832");

                entity.HasIndex(e => e.IdFornecedores)
                    .HasName("NonClusteredIndex-20160522-052659");

                // Both decimal-place counts default to 3 when not supplied; this only sets stored
                // values and does not change the precision of any column.
                entity.Property(e => e.CasasDecimaisQuantidade).HasDefaultValueSql("((3))");

                entity.Property(e => e.CasasDecimaisValor).HasDefaultValueSql("((3))");

                // CodigoUnidade, CodigoUnidadeTributada and UnidadeEstoque all default to N'UN'.
                // CodigoUnidade and UnidadeEstoque are foreign keys below, so an insert that
                // leaves them unset only passes the constraints if N'UN' exists as a key in the
                // referenced unit table.
                entity.Property(e => e.CodigoUnidade).HasDefaultValueSql("(N'UN')");

                entity.Property(e => e.CodigoUnidadeTributada).HasDefaultValueSql("(N'UN')");

                entity.Property(e => e.HashValido).HasDefaultValueSql("((1))");

                // Unset Iat and Ippt columns take the single-letter codes shown.
                entity.Property(e => e.Iat).HasDefaultValueSql("(N'A')");

                entity.Property(e => e.Ippt).HasDefaultValueSql("(N'T')");

                // Both quantity-per-unit values default to 1, while TipoQuantidadeUnidade defaults
                // to 0.
                entity.Property(e => e.QuantidadeUnidadeEntrada).HasDefaultValueSql("((1))");

                entity.Property(e => e.QuantidadeUnidadeEstoque).HasDefaultValueSql("((1))");

                entity.Property(e => e.TipoQuantidadeUnidade).HasDefaultValueSql("((0))");

                entity.Property(e => e.UnidadeEstoque).HasDefaultValueSql("(N'UN')");

                // Two references to the same unit type, through CodigoUnidade and UnidadeEstoque.
                // Each is tied to its own inverse collection so EF Core keeps them as separate
                // relationships.
                entity.HasOne(d => d.CodigoUnidadeNavigation)
                    .WithMany(p => p.ProdutosBaseCodigoUnidadeNavigation)
                    .HasForeignKey(d => d.CodigoUnidade)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosBase_UnidadeMedida1");

                entity.HasOne(d => d.IdFornecedoresNavigation)
                    .WithMany(p => p.ProdutosBase)
                    .HasForeignKey(d => d.IdFornecedores)
                    .HasConstraintName("FK_ProdutosBase_Fornecedores");

                entity.HasOne(d => d.UnidadeEstoqueNavigation)
                    .WithMany(p => p.ProdutosBaseUnidadeEstoqueNavigation)
                    .HasForeignKey(d => d.UnidadeEstoque)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosBase_UnidadeMedida2");
            });

            modelBuilder.Entity<ProdutosEstoque>(entity =>
            {
                // IdProdutosEstoque is the key and also the one-to-one foreign key configured
                // below, so a stock row must carry the same id as its product. It is never
                // generated, so the caller sets it or EF Core copies it from
                // IdProdutosEstoqueNavigation.
                entity.Property(e => e.IdProdutosEstoque).ValueGeneratedNever();

                // Each stock quantity and its ...Antes counterpart default to 0 when not supplied.
                entity.Property(e => e.Estoque).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueAntes).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueFiscal).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueFiscalAntes).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueImobilizado).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueImobilizadoAntes).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueReservado).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueReservadoAntes).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueUsoConsumo).HasDefaultValueSql("((0))");

                entity.Property(e => e.EstoqueUsoConsumoAntes).HasDefaultValueSql("((0))");

                // The principal side exposes this row as a single ProdutosEstoque reference, so at
                // most one stock row exists per principal.
                entity.HasOne(d => d.IdProdutosEstoqueNavigation)
                    .WithOne(p => p.ProdutosEstoque)
                    .HasForeignKey<ProdutosEstoque>(d => d.IdProdutosEstoque)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosEstoque_Produtos");
            });

            modelBuilder.Entity<ProdutosFornecedorIpi>(entity =>
            {
                // ProdutosFornecedorIpi follows the same shared-key one-to-one pattern: the id
                // must match the principal's key and is not generated.
                entity.Property(e => e.IdProdutosFornecedorIpi).ValueGeneratedNever();

                entity.HasOne(d => d.IdProdutosFornecedorIpiNavigation)
                    .WithOne(p => p.ProdutosFornecedorIpi)
                    .HasForeignKey<ProdutosFornecedorIpi>(d => d.IdProdutosFornecedorIpi)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosFornecedorIPI_Produtos");
            });

            modelBuilder.Entity<ProdutosIcms>(entity =>
            {
                // ProdutosIcms also shares its key with its one-to-one principal; in addition it
                // carries a required-style link to a tax-situation row through
                // CodigoSituacaoTributariaIcms.
                entity.Property(e => e.IdProdutosIcms).ValueGeneratedNever();

                // ClientSetNull here means deleting a situation row does not cascade to
                // ProdutosIcms rows; the database refuses the delete while untracked rows still
                // use that code.
                entity.HasOne(d => d.CodigoSituacaoTributariaIcmsNavigation)
                    .WithMany(p => p.ProdutosIcms)
                    .HasForeignKey(d => d.CodigoSituacaoTributariaIcms)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosICMS_SituacaoTributariaICMS");

                entity.HasOne(d => d.IdProdutosIcmsNavigation)
                    .WithOne(p => p.ProdutosIcms)
                    .HasForeignKey<ProdutosIcms>(d => d.IdProdutosIcms)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosICMS_Produtos");
            });

            modelBuilder.Entity<ProdutosInfo>(entity =>
            {
                // The key is supplied by the caller and equals the key of the principal reached
                // through IdProdutosInfoNavigation, configured below.
                entity.Property(e => e.IdProdutosInfo).ValueGeneratedNever();

                // Altura, Largura and Peso default to 0 when not supplied.
                entity.Property(e => e.Altura).HasDefaultValueSql("((0))");

                entity.Property(e => e.Largura).HasDefaultValueSql("((0))");

                entity.Property(e => e.Peso).HasDefaultValueSql("((0))");

                // Categorias and Departamentos each also keep a ProdutosInfo collection, separate
                // from their Produtos collections configured above.
                entity.HasOne(d => d.IdCategoriasNavigation)
                    .WithMany(p => p.ProdutosInfo)
                    .HasForeignKey(d => d.IdCategorias)
                    .HasConstraintName("FK_ProdutosINFO_Categorias");

                entity.HasOne(d => d.IdDepartamentosNavigation)
                    .WithMany(p => p.ProdutosInfo)
                    .HasForeignKey(d => d.IdDepartamentos)
                    .HasConstraintName("FK_ProdutosINFO_Departamentos");

                entity.HasOne(d => d.IdProdutosInfoNavigation)
                    .WithOne(p => p.ProdutosInfo)
                    .HasForeignKey<ProdutosInfo>(d => d.IdProdutosInfo)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosINFO_ProdutosBase");
            });

            modelBuilder.Entity<ProdutosIpi>(entity =>
            {
                // ProdutosIpi repeats the shared-key one-to-one pattern with no other
                // configuration.
                entity.Property(e => e.IdProdutosIpi).ValueGeneratedNever();

                entity.HasOne(d => d.IdProdutosIpiNavigation)
                    .WithOne(p => p.ProdutosIpi)
                    .HasForeignKey<ProdutosIpi>(d => d.IdProdutosIpi)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosIPI_Produtos1");
            });

            modelBuilder.Entity<ProdutosIssqn>(entity =>
            {
                // ProdutosIssqn shares its key with its one-to-one principal; Aliquota defaults to
                // 0 and CodigoTributacaoIssqn links to a tax code row.
                entity.Property(e => e.IdProdutosIssqn).ValueGeneratedNever();

                entity.Property(e => e.Aliquota).HasDefaultValueSql("((0))");

                // No OnDelete is given, so whether deleting a TributacaoIssqn row cascades depends
                // on whether CodigoTributacaoIssqn is required, as noted for Pessoa.
                entity.HasOne(d => d.CodigoTributacaoIssqnNavigation)
                    .WithMany(p => p.ProdutosIssqn)
                    .HasForeignKey(d => d.CodigoTributacaoIssqn)
                    .HasConstraintName("FK_ProdutosISSQN_TributacaoISSQN");

                entity.HasOne(d => d.IdProdutosIssqnNavigation)
                    .WithOne(p => p.ProdutosIssqn)
                    .HasForeignKey<ProdutosIssqn>(d => d.IdProdutosIssqn)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosISSQN_Produtos1");
            });

            modelBuilder.Entity<ProdutosSeriais>(entity =>
            {
                // A serial inserted without Disponivel stores 1, with the same type-default rule
                // as the other 1 defaults.
                entity.Property(e => e.Disponivel).HasDefaultValueSql("((1))");

                // Unlike the detail tables above, serials are one-to-many: many ProdutosSeriais
                // rows can point at the same principal through IdProdutos, which is an ordinary
                // foreign key rather than the row's key.
                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.ProdutosSeriais)
                    .HasForeignKey(d => d.IdProdutos)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosSeriais_Produtos");
            });

            modelBuilder.Entity<ProdutosVideos>(entity =>
            {
                // Videos are likewise one-to-many, hanging off IdProdutosBase and collected in
                // ProdutosVideos on the principal.
                entity.HasOne(d => d.IdProdutosBaseNavigation)
                    .WithMany(p => p.ProdutosVideos)
                    .HasForeignKey(d => d.IdProdutosBase)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ProdutosVideos_ProdutosBase");
            });

            modelBuilder.Entity<SituacaoTributariaIcms>(entity =>
            {
                // Tax-situation codes are natural keys: ValueGeneratedNever means every row is
                // inserted with an explicit code.
                entity.Property(e => e.CodigoSituacaoTributariaIcms).ValueGeneratedNever();
            });

            modelBuilder.Entity<SituacoesProdutos>(entity =>
            {
                // Situation ids are supplied by the caller, which matters because Produtos
                // defaults IdSituacoesProduto to 1 and relies on a row with that id.
                entity.Property(e => e.IdSituacoesProdutos).ValueGeneratedNever();

                entity.Property(e => e.CorFonte).HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo).HasDefaultValueSql("(N'White')");
            });

            modelBuilder.Entity<TipoProduto>(entity =>
            {
                // Type ids are also supplied explicitly; Produtos defaults IdTipoProduto to 1 in
                // the same way.
                entity.Property(e => e.IdTipoProduto).ValueGeneratedNever();

                entity.Property(e => e.CorFonte).HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo).HasDefaultValueSql("(N'White')");
            });

            modelBuilder.Entity<TributacaoIssqn>(entity =>
            {
                // ISSQN tax codes are inserted with explicit values, like the ICMS situation
                // codes.
                entity.Property(e => e.CodigoTributacaoIssqn).ValueGeneratedNever();
            });

            modelBuilder.Entity<UnidadeMedida>(entity =>
            {
                // Unit codes are never generated, so the unit rows referenced by the ProdutosBase
                // defaults have to be inserted with those exact codes.
                entity.Property(e => e.CodigoUnidade).ValueGeneratedNever();
            });
        }
    }
}
