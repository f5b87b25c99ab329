/*
 * Maps a set of person-related tables to EF Core entities and configures their keys, column
 * defaults and relationships. Pessoa is the hub: Clientes, Contador, Empresas, Fornecedores,
 * Funcionarios, PessoaFisica, PessoaJuridica and Transportadoras each reuse a Pessoa key as their
 * own primary key in a one-to-one link. PessoaConta and PessoaProdutos hold many rows per Pessoa.
 * Pessoa in turn references Municipios, Paises, Situacao and other Pessoa rows. Defaults are SQL
 * expressions that the database applies when an insert leaves the column out.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace BrameTia.PessoaModels
{
    public class PessoaContext : DbContext
    {
        /// <summary>
        /// The sets are virtual so that a subclass or test double can override them; each one
        /// exposes the table configured for its entity in OnModelCreating.
        /// </summary>
        public virtual DbSet<Clientes> Clientes { get; set; }
        public virtual DbSet<Contador> Contador { get; set; }
        public virtual DbSet<Empresas> Empresas { get; set; }
        public virtual DbSet<Fornecedores> Fornecedores { get; set; }
        public virtual DbSet<Funcionarios> Funcionarios { get; set; }
        public virtual DbSet<Municipios> Municipios { get; set; }
        public virtual DbSet<Paises> Paises { get; set; }
        public virtual DbSet<Pessoa> Pessoa { get; set; }
        public virtual DbSet<PessoaConta> PessoaConta { get; set; }
        public virtual DbSet<PessoaFisica> PessoaFisica { get; set; }
        public virtual DbSet<PessoaJuridica> PessoaJuridica { get; set; }
        public virtual DbSet<PessoaProdutos> PessoaProdutos { get; set; }
        public virtual DbSet<Situacao> Situacao { get; set; }
        public virtual DbSet<Transportadoras> Transportadoras { get; set; }

        /// <summary>
        /// No OnConfiguring is defined, so the provider and connection string come only from these
        /// options, typically supplied by dependency injection.
        /// </summary>
        public PessoaContext(DbContextOptions<PessoaContext> options)
            : base(options)
        {
        }

        /// <summary>
        /// EF Core runs this once per model build, and the resulting model is cached; changes here
        /// take effect for new contexts only after the model is rebuilt.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Clientes>(entity =>
            {
                // With ValueGeneratedNever the caller must assign IdClientes before saving,
                // because it is a copy of an existing Pessoa key rather than a database-generated
                // number.
                entity.Property(e => e.IdClientes).ValueGeneratedNever();

                // The generic HasForeignKey<Clientes> makes Clientes the dependent side, so its
                // primary key doubles as the foreign key and a client with IdClientes 42 belongs
                // to the Pessoa with IdPessoa 42.
                entity.HasOne(d => d.IdClientesNavigation)
                    .WithOne(p => p.Clientes)
                    .HasForeignKey<Clientes>(d => d.IdClientes)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Clientes_Pessoa");
            });

            modelBuilder.Entity<Contador>(entity =>
            {
                entity.Property(e => e.IdContador).ValueGeneratedNever();

                entity.HasOne(d => d.IdContadorNavigation)
                    .WithOne(p => p.Contador)
                    .HasForeignKey<Contador>(d => d.IdContador)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Contador_Pessoa");
            });

            modelBuilder.Entity<Empresas>(entity =>
            {
                entity.Property(e => e.IdEmpresa).ValueGeneratedNever();

                // EF omits a column from the INSERT when the property holds its type's default
                // value, letting the database default apply.
                entity.Property(e => e.AcreDescAutomatico).HasDefaultValueSql("((0))");

                // Because the database default here is 1, a value equal to the property type's
                // default (such as 0, false or null) is left out of the INSERT and stored as 1,
                // not as the assigned value.
                entity.Property(e => e.AsyncAdiciona).HasDefaultValueSql("((1))");

                entity.Property(e => e.AsyncCarrega).HasDefaultValueSql("((1))");

                entity.Property(e => e.AtualizacaoDicionarios).HasDefaultValueSql("((0))");

                entity.Property(e => e.BuscaProdAdm).HasDefaultValueSql("((0))");

                entity.Property(e => e.BuscaProdPadrao).HasDefaultValueSql("((0))");

                entity.Property(e => e.BuscaProdPadraoAdm).HasDefaultValueSql("((0))");

                entity.Property(e => e.BuscaProdPdv).HasDefaultValueSql("((0))");

                entity.Property(e => e.CobrancasFolha).HasDefaultValueSql("((3))");

                entity.Property(e => e.CodigoNumericoNfe).HasDefaultValueSql("((12231284))");

                entity.Property(e => e.ContingenciaNfceFalhaCom).HasDefaultValueSql("((1))");

                entity.Property(e => e.CupomXvendas).HasDefaultValueSql("((0))");

                entity.Property(e => e.DiasNfoffline).HasDefaultValueSql("((50))");

                entity.Property(e => e.DiasVencimentoDav).HasDefaultValueSql("((2))");

                entity.Property(e => e.MaxOsdia).HasDefaultValueSql("((6))");

                entity.Property(e => e.PrazoOs).HasDefaultValueSql("((3))");

                entity.Property(e => e.SerieNfce).HasDefaultValueSql("((1))");

                entity.Property(e => e.SerieNfe).HasDefaultValueSql("((1))");

                entity.Property(e => e.SerieNfse).HasDefaultValueSql("((1))");

                entity.Property(e => e.SerieNotaManual).HasDefaultValueSql("((1))");

                // Defaults in the N'...' form are Unicode string literals in SQL Server syntax, so
                // these columns receive the text V when no value is sent.
                entity.Property(e => e.TabelaProdutosEtiquetas).HasDefaultValueSql("(N'V')");

                entity.Property(e => e.TabelaProdutosPadrao).HasDefaultValueSql("(N'V')");

                entity.Property(e => e.TipoAmbienteNfe).HasDefaultValueSql("((1))");

                entity.Property(e => e.TipoDevolucaoPadrao).HasDefaultValueSql("((1))");

                entity.Property(e => e.VersaoXmlnfe).HasDefaultValueSql("((2.0))");

                entity.Property(e => e.ViasContingenciaNfe65).HasDefaultValueSql("((2))");

                // Empresas shares its key with Pessoa like the other role tables, and it is also
                // the principal for Funcionarios.
                entity.HasOne(d => d.IdEmpresaNavigation)
                    .WithOne(p => p.Empresas)
                    .HasForeignKey<Empresas>(d => d.IdEmpresa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Empresas_Pessoa");
            });

            modelBuilder.Entity<Fornecedores>(entity =>
            {
                entity.Property(e => e.IdFornecedores).ValueGeneratedNever();

                entity.HasOne(d => d.IdFornecedoresNavigation)
                    .WithOne(p => p.Fornecedores)
                    .HasForeignKey<Fornecedores>(d => d.IdFornecedores)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Fornecedores_Pessoa");
            });

            modelBuilder.Entity<Funcionarios>(entity =>
            {
                entity.Property(e => e.IdFuncionarios).ValueGeneratedNever();

                // No OnDelete is set here, so the delete behaviour follows EF Core's convention
                // for this foreign key's nullability.
                entity.HasOne(d => d.IdEmpresasNavigation)
                    .WithMany(p => p.Funcionarios)
                    .HasForeignKey(d => d.IdEmpresas)
                    .HasConstraintName("FK_Funcionarios_Empresas");

                // A Funcionarios row therefore has two links: its own key points to its Pessoa,
                // and IdEmpresas points to the employing Empresas row.
                entity.HasOne(d => d.IdFuncionariosNavigation)
                    .WithOne(p => p.Funcionarios)
                    .HasForeignKey<Funcionarios>(d => d.IdFuncionarios)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Funcionarios_Pessoa");
            });

            modelBuilder.Entity<Municipios>(entity =>
            {
                // Municipio and country codes are supplied by the application, so inserts must
                // carry the code explicitly.
                entity.Property(e => e.CodigoMunicipio).ValueGeneratedNever();
            });

            modelBuilder.Entity<Paises>(entity =>
            {
                entity.Property(e => e.CodigoPais).ValueGeneratedNever();
            });

            modelBuilder.Entity<Pessoa>(entity =>
            {
                // A non-clustered index on DataUltUpdate speeds queries that filter or sort Pessoa
                // by that column.
                entity.HasIndex(e => e.DataUltUpdate)
                    .HasName("NonClusteredIndex-20160823-082333");

                // IdPessoa is generated by the database on insert; the role tables above copy that
                // value after the Pessoa row is saved.
                entity.Property(e => e.IdPessoa).ValueGeneratedOnAdd();

                entity.Property(e => e.AcreDescAutomatico).HasDefaultValueSql("((0))");

                // A Pessoa inserted without a situation gets IdSituacao 1, which the
                // FK_Pessoa_Situacao constraint requires to exist in Situacao; Situacao keys are
                // assigned by the application, so that row must be seeded.
                entity.Property(e => e.IdSituacao).HasDefaultValueSql("((1))");

                entity.Property(e => e.LimiteCredito).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorUltSinaliza).HasDefaultValueSql("((0))");

                entity.HasOne(d => d.CodigoMunicipioNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.CodigoMunicipio)
                    .HasConstraintName("FK_Pessoa_municipios");

                entity.HasOne(d => d.CodigoPaisNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.CodigoPais)
                    .HasConstraintName("FK_Pessoa_Paises");

                // This maps IdPessoa as both the generated key and a one-to-one foreign key to
                // another Pessoa row, with InverseIdPessoaNavigation on the principal side.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithOne(p => p.InverseIdPessoaNavigation)
                    .HasForeignKey<Pessoa>(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Pessoa_Pessoa2");

                // IdResponsavel and IdVendedor are self-references: many Pessoa rows can point to
                // the same responsible or seller Pessoa, collected in the Inverse navigations.
                entity.HasOne(d => d.IdResponsavelNavigation)
                    .WithMany(p => p.InverseIdResponsavelNavigation)
                    .HasForeignKey(d => d.IdResponsavel)
                    .HasConstraintName("FK_Pessoa_Pessoa1");

                entity.HasOne(d => d.IdSituacaoNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.IdSituacao)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Pessoa_Situacao");

                entity.HasOne(d => d.IdVendedorNavigation)
                    .WithMany(p => p.InverseIdVendedorNavigation)
                    .HasForeignKey(d => d.IdVendedor)
                    .HasConstraintName("FK_Pessoa_Pessoa");
            });

            modelBuilder.Entity<PessoaConta>(entity =>
            {
                // Saldo and the credit and debit totals default to 0 when an insert leaves them
                // out.
                entity.Property(e => e.Saldo).HasDefaultValueSql("((0))");

                entity.Property(e => e.TotalCreditos).HasDefaultValueSql("((0))");

                entity.Property(e => e.TotalDebitos).HasDefaultValueSql("((0))");

                // Unlike the role tables, PessoaConta has its own key and many accounts can point
                // to the same Pessoa through IdPessoa.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.PessoaConta)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoaConta_Pessoa");
            });

            modelBuilder.Entity<PessoaFisica>(entity =>
            {
                entity.Property(e => e.IdPessoaFisica).ValueGeneratedNever();

                // PessoaFisica and PessoaJuridica follow the same shared-key pattern as Clientes,
                // so each requires an existing Pessoa with the same Id.
                entity.HasOne(d => d.IdPessoaFisicaNavigation)
                    .WithOne(p => p.PessoaFisica)
                    .HasForeignKey<PessoaFisica>(d => d.IdPessoaFisica)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoaFisica_Pessoa");
            });

            modelBuilder.Entity<PessoaJuridica>(entity =>
            {
                entity.Property(e => e.IdPessoaJuridica).ValueGeneratedNever();

                entity.HasOne(d => d.IdPessoaJuridicaNavigation)
                    .WithOne(p => p.PessoaJuridica)
                    .HasForeignKey<PessoaJuridica>(d => d.IdPessoaJuridica)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoaJuridica_Pessoa");
            });

            modelBuilder.Entity<PessoaProdutos>(entity =>
            {
                // The three price columns start at 0 in the database when the insert omits them.
                entity.Property(e => e.ValorAtacado).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorPromocional).HasDefaultValueSql("((0))");

                entity.Property(e => e.ValorVenda).HasDefaultValueSql("((0))");

                // Each PessoaProdutos row links one Pessoa to a product entry; a Pessoa can have
                // many of them.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.PessoaProdutos)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoaProdutos_Pessoa");
            });

            modelBuilder.Entity<Situacao>(entity =>
            {
                // Situacao keys are not generated, which is why the default IdSituacao of 1 on
                // Pessoa depends on a row inserted with that explicit key.
                entity.Property(e => e.IdSituacao).ValueGeneratedNever();

                // Font and background colours default to the strings Black and White when no value
                // is sent.
                entity.Property(e => e.CorFonte).HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo).HasDefaultValueSql("(N'White')");
            });

            modelBuilder.Entity<Transportadoras>(entity =>
            {
                entity.Property(e => e.IdTransportadoras).ValueGeneratedNever();

                // Transportadoras is the last role table keyed by a Pessoa Id; deleting that
                // Pessoa in the database is blocked while this row exists.
                entity.HasOne(d => d.IdTransportadorasNavigation)
                    .WithOne(p => p.Transportadoras)
                    .HasForeignKey<Transportadoras>(d => d.IdTransportadoras)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Transportadoras_Pessoa");
            });
        }
    }
}
