/*
 * Defines the Entity Framework Core context that maps thirty entity classes onto a relational
 * database using SQL Server column types such as money, datetime and text. Callers create it with
 * options that carry the provider and connection, query or change rows through the DbSet
 * properties, then persist with SaveChanges. OnModelCreating supplies the mapping that every query
 * and save relies on: primary keys, camelCase column names behind PascalCase properties, column
 * types and lengths, database defaults, and foreign keys with named constraints and delete rules.
 * EF Core builds this model once per context type and reuses it, so a change here must match the
 * existing schema.
 */
using Microsoft.EntityFrameworkCore;

namespace BrameTia.GerModels
{
    /// <summary>
    /// Each instance tracks the entities it loads or is given, and turns their changes into INSERT,
    /// UPDATE and DELETE statements when SaveChanges runs. As with any DbContext, one instance
    /// serves one unit of work on one thread at a time and is not shared across concurrent
    /// requests.
    /// </summary>
    public class GerContext : DbContext
    {
        /// <summary>
        /// Creates a context without options, so this constructor passes no provider or connection
        /// to the base class. Without configuration supplied some other way, the first query or
        /// save fails because no database provider is set.
        /// </summary>
        public GerContext()
        {
        }

        /// <summary>
        /// Used when the options are built outside, typically by dependency injection. The generic
        /// parameter binds the options to this context type, so options built for a different
        /// context cannot be passed in. Provider, connection string and logging all arrive through
        /// these options.
        /// </summary>
        public GerContext(DbContextOptions<GerContext> options)
            : base(options)
        {
        }

        /// <summary>
        /// Each set is the query root and change-tracking entry for one entity. By convention the
        /// table name is taken from the property name, so renaming a set renames the table it maps
        /// to unless ToTable pins the name, as the Uf block does. The sets are virtual so a derived
        /// type can override them.
        /// </summary>
        public virtual DbSet<AlteracoesEspaco> AlteracoesEspaco { get; set; }
        public virtual DbSet<Anunciantes> Anunciantes { get; set; }
        public virtual DbSet<Carrinhos> Carrinhos { get; set; }
        public virtual DbSet<Clicks> Clicks { get; set; }
        public virtual DbSet<Clientes> Clientes { get; set; }
        /// <summary>
        /// Device rows owned by a Clientes row through idClientes. NotificacoesDestinatarios rows
        /// point back at them, so one device row can be the target of many delivery rows.
        /// </summary>
        public virtual DbSet<ClientesDispositivos> ClientesDispositivos { get; set; }
        /// <summary>
        /// Clientes and Profissionais are joined through rows of this entity, so linking a client
        /// to a professional means adding a row here with both ids. Clientes also has its own
        /// single idProfissionais link, which is a separate column and is not kept in step with
        /// these rows.
        /// </summary>
        public virtual DbSet<ClientesProfissionais> ClientesProfissionais { get; set; }
        public virtual DbSet<DuvidasFrequentes> DuvidasFrequentes { get; set; }
        public virtual DbSet<EmailsEnviados> EmailsEnviados { get; set; }
        public virtual DbSet<EsquemasCores> EsquemasCores { get; set; }
        public virtual DbSet<FeedBack> FeedBack { get; set; }
        public virtual DbSet<HistPlanos> HistPlanos { get; set; }
        public virtual DbSet<HotClientes> HotClientes { get; set; }
        public virtual DbSet<ItensCarrinho> ItensCarrinho { get; set; }
        public virtual DbSet<LogErros> LogErros { get; set; }
        public virtual DbSet<LoginWeb> LoginWeb { get; set; }
        public virtual DbSet<Municipios> Municipios { get; set; }
        public virtual DbSet<Notificacoes> Notificacoes { get; set; }
        public virtual DbSet<NotificacoesDestinatarios> NotificacoesDestinatarios { get; set; }
        public virtual DbSet<Paises> Paises { get; set; }
        public virtual DbSet<Planos> Planos { get; set; }
        public virtual DbSet<PlanosAnunciantes> PlanosAnunciantes { get; set; }
        public virtual DbSet<PlanosAnunciantesHist> PlanosAnunciantesHist { get; set; }
        public virtual DbSet<Produtos> Produtos { get; set; }
        public virtual DbSet<ProdutosImg> ProdutosImg { get; set; }
        /// <summary>
        /// Nine entities reference this one through idProfissionais: AlteracoesEspaco, Clicks,
        /// Clientes, ClientesProfissionais, FeedBack, HistPlanos, LogErros, Notificacoes and
        /// ProfissionaisDispositivos. A delete here therefore depends on how each of those
        /// relationships handles deletes.
        /// </summary>
        public virtual DbSet<Profissionais> Profissionais { get; set; }
        public virtual DbSet<ProfissionaisDispositivos> ProfissionaisDispositivos { get; set; }
        public virtual DbSet<TipoAnunciantes> TipoAnunciantes { get; set; }
        public virtual DbSet<TipoProduto> TipoProduto { get; set; }
        /// <summary>
        /// Mapped to the table UF by the explicit ToTable call in its block, not by this property
        /// name.
        /// </summary>
        public virtual DbSet<Uf> Uf { get; set; }

        /// <summary>
        /// Runs when EF Core first builds the model for this context type. The result is cached and
        /// shared by later instances, so nothing here may depend on per-instance state. Each entity
        /// block sets the key, maps properties to column names, fixes the types and lengths the
        /// database already uses, and declares foreign keys. A property not mentioned in a block
        /// still maps by convention, to a column with the property's own name.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Stores a model annotation only. It configures no table, column or key, and queries
            // and saves behave the same without it.
            modelBuilder.HasAnnotation("ProductVersion", "2.2.0-rtm-35687");

            // Each row pairs an EspacoAtual amount with the time DataEspacoAtual and links to one
            // Profissionais row through idProfissionais.
            modelBuilder.Entity<AlteracoesEspaco>(entity =>
            {
                // Single-column key. If the key is an integer, EF Core's convention treats it as
                // database-generated: inserts leave it unset and SaveChanges reads the new value
                // back. The other blocks with integer-named keys follow the same rule.
                entity.HasKey(e => e.IdAlteracoesEspaco);

                entity.Property(e => e.IdAlteracoesEspaco).HasColumnName("idAlteracoesEspaco");

                // The datetime type stores time in steps of about three milliseconds, so
                // 10:00:00.001 is saved as 10:00:00.000. A DateTime still at its default value
                // lies below datetime's range and cannot be saved.
                entity.Property(e => e.DataEspacoAtual)
                    .HasColumnName("dataEspacoAtual")
                    .HasColumnType("datetime");

                // decimal(20, 10) keeps ten digits before the point and ten after it.
                // 1234567890.0123456789 fits, but 12345678901 overflows and the save fails.
                // Profissionais.EspacoAtual uses decimal(30, 10), so a value that fits there can
                // be too large for this column.
                entity.Property(e => e.EspacoAtual)
                    .HasColumnName("espacoAtual")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                // With ClientSetNull, deleting a Profissionais row makes EF set IdProfissionais to
                // null on the AlteracoesEspaco rows it is tracking, and the database constraint
                // gets no cascade. Rows not loaded into the context still reference the
                // professional, so the database rejects the delete while they exist. If
                // IdProfissionais cannot hold null, saving the nulled key also fails.
                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.AlteracoesEspaco)
                    .HasForeignKey(d => d.IdProfissionais)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_AlteracoesEspaco_Profissionais");
            });

            // Holds address, contact, approval and visibility columns for each Anunciantes row,
            // plus a link to TipoAnunciantes. It is the principal side for Carrinhos, Clicks,
            // FeedBack, PlanosAnunciantesHist and Produtos.
            modelBuilder.Entity<Anunciantes>(entity =>
            {
                entity.HasKey(e => e.IdAnunciantes);

                entity.Property(e => e.IdAnunciantes).HasColumnName("idAnunciantes");

                entity.Property(e => e.Adm).HasColumnName("adm");

                // IsRequired makes the column NOT NULL, and the database default 1 fills it
                // whenever EF leaves the column out. On insert, EF omits a property that still
                // holds its CLR default, so a new row whose AdmApp holds the CLR default is stored
                // as 1. An update sends the assigned value as it is.
                entity.Property(e => e.AdmApp)
                    .IsRequired()
                    .HasColumnName("admApp")
                    .HasDefaultValueSql("((1))");

                // This column can be left null and has a database default of 0. A new row with
                // Aprovado at its CLR default is inserted without the column, and EF reads the
                // stored 0 back after SaveChanges.
                entity.Property(e => e.Aprovado)
                    .HasColumnName("aprovado")
                    .HasDefaultValueSql("((0))");

                entity.Property(e => e.Bairro)
                    .HasColumnName("bairro")
                    .HasMaxLength(60);

                entity.Property(e => e.Cep)
                    .HasColumnName("cep")
                    .HasMaxLength(50);

                entity.Property(e => e.Classificacao).HasColumnName("classificacao");

                entity.Property(e => e.CliApp)
                    .IsRequired()
                    .HasColumnName("cliApp")
                    .HasDefaultValueSql("((1))");

                // Click1 and Click2 are plain columns. Nothing in this mapping ties them to the
                // Clicks rows that reference this advertiser through the relationship declared on
                // Clicks.
                entity.Property(e => e.Click1).HasColumnName("click1");

                entity.Property(e => e.Click2).HasColumnName("click2");

                // Has the same width (7) as the Municipios key, but no relationship is declared
                // for it. EF therefore neither checks the value against Municipios nor offers a
                // navigation, and any join to Municipios has to be written in the query.
                entity.Property(e => e.CodigoMunicipio)
                    .HasColumnName("codigoMunicipio")
                    .HasMaxLength(7);

                entity.Property(e => e.Complemento)
                    .HasColumnName("complemento")
                    .HasMaxLength(60);

                entity.Property(e => e.DataAprovado)
                    .HasColumnName("dataAprovado")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataCad)
                    .HasColumnName("dataCad")
                    .HasColumnType("datetime");

                entity.Property(e => e.Descricao).HasColumnName("descricao");

                entity.Property(e => e.Doc)
                    .HasColumnName("doc")
                    .HasMaxLength(50);

                // NOT NULL and capped at 200 characters, so a new Anunciantes row with a null
                // Email fails on SaveChanges. The Email columns of Carrinhos and Clientes carry no
                // IsRequired and accept null.
                entity.Property(e => e.Email)
                    .IsRequired()
                    .HasColumnName("email")
                    .HasMaxLength(200);

                entity.Property(e => e.Facebook)
                    .HasColumnName("facebook")
                    .HasMaxLength(200);

                entity.Property(e => e.Gerencia).HasColumnName("gerencia");

                entity.Property(e => e.IdTipoAnunciantes).HasColumnName("idTipoAnunciantes");

                // Idu is a 50-character column separate from the key idAnunciantes. Columns named
                // idu also appear on Carrinhos, Produtos and ProdutosImg, and no relationship
                // connects any of them.
                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.Ie)
                    .HasColumnName("ie")
                    .HasMaxLength(50);

                entity.Property(e => e.Inativo).HasColumnName("inativo");

                entity.Property(e => e.Instagram)
                    .HasColumnName("instagram")
                    .HasMaxLength(200);

                entity.Property(e => e.Logradouro)
                    .HasColumnName("logradouro")
                    .HasMaxLength(60);

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(200);

                entity.Property(e => e.Numero)
                    .HasColumnName("numero")
                    .HasMaxLength(60);

                entity.Property(e => e.Prioridade).HasColumnName("prioridade");

                entity.Property(e => e.SenhaAcesso)
                    .HasColumnName("senhaAcesso")
                    .HasMaxLength(50);

                entity.Property(e => e.Site)
                    .HasColumnName("site")
                    .HasMaxLength(200);

                entity.Property(e => e.Telefone)
                    .HasColumnName("telefone")
                    .HasMaxLength(200);

                entity.Property(e => e.Visu).HasColumnName("visu");

                // No OnDelete is set, so EF's default applies. If IdTipoAnunciantes is nullable
                // the behavior is ClientSetNull; if it is required, deleting a TipoAnunciantes row
                // cascades to its Anunciantes rows. The same default governs each later
                // relationship that names no delete behavior.
                entity.HasOne(d => d.IdTipoAnunciantesNavigation)
                    .WithMany(p => p.Anunciantes)
                    .HasForeignKey(d => d.IdTipoAnunciantes)
                    .HasConstraintName("FK_Anunciantes_TipoAnunciantes");
            });

            // Header row whose lines live in ItensCarrinho. It holds totals, a discount, contact
            // fields and finalization columns, and references an Anunciantes row.
            modelBuilder.Entity<Carrinhos>(entity =>
            {
                entity.HasKey(e => e.IdCarrinhos);

                entity.Property(e => e.IdCarrinhos).HasColumnName("idCarrinhos");

                entity.Property(e => e.DataCarrinho)
                    .HasColumnName("dataCarrinho")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataFinalizado)
                    .HasColumnName("dataFinalizado")
                    .HasColumnType("datetime");

                // money keeps four decimal places, so a Desconto of 10.12345 comes back as
                // 10.1235. Total uses the same type.
                entity.Property(e => e.Desconto)
                    .HasColumnName("desconto")
                    .HasColumnType("money");

                entity.Property(e => e.Email)
                    .HasColumnName("email")
                    .HasMaxLength(200);

                entity.Property(e => e.Finalizado).HasColumnName("finalizado");

                entity.Property(e => e.IdAnunciantes).HasColumnName("idAnunciantes");

                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.Inativo).HasColumnName("inativo");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1")
                    .HasMaxLength(200);

                entity.Property(e => e.Info2)
                    .HasColumnName("info2")
                    .HasMaxLength(200);

                entity.Property(e => e.IntegraSiNet).HasColumnName("integraSiNet");

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(200);

                entity.Property(e => e.Numero)
                    .HasColumnName("numero")
                    .HasMaxLength(50);

                entity.Property(e => e.Telefone)
                    .HasColumnName("telefone")
                    .HasMaxLength(200);

                // Allows up to 300 characters, the same width as the Token columns of
                // ClientesDispositivos and ProfissionaisDispositivos.
                entity.Property(e => e.TokenCliente)
                    .HasColumnName("tokenCliente")
                    .HasMaxLength(300);

                // TotItens uses decimal(20, 10) while Total and Desconto use money. 1.23456 is
                // stored exactly in TotItens but becomes 1.2346 in Total.
                entity.Property(e => e.TotItens)
                    .HasColumnName("totItens")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Total)
                    .HasColumnName("total")
                    .HasColumnType("money");

                // With no OnDelete, the default rule described for TipoAnunciantes applies.
                // ItensCarrinho rows depend on this header through ClientSetNull, so the database
                // refuses to delete a cart while any of its lines remain.
                entity.HasOne(d => d.IdAnunciantesNavigation)
                    .WithMany(p => p.Carrinhos)
                    .HasForeignKey(d => d.IdAnunciantes)
                    .HasConstraintName("FK_Carrinhos_Anunciantes");
            });

            // Each row records one click at DataClick and can reference an Anunciantes, a
            // Clientes, a Produtos and a Profissionais row at once. The four foreign keys are
            // independent of each other, and the mapping does not require any particular one to be
            // set.
            modelBuilder.Entity<Clicks>(entity =>
            {
                entity.HasKey(e => e.IdClicks);

                entity.Property(e => e.IdClicks).HasColumnName("idClicks");

                entity.Property(e => e.DataClick)
                    .HasColumnName("dataClick")
                    .HasColumnType("datetime");

                entity.Property(e => e.IdAnunciantes).HasColumnName("idAnunciantes");

                entity.Property(e => e.IdClientes).HasColumnName("idClientes");

                entity.Property(e => e.IdProdutos).HasColumnName("idProdutos");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                // None of the four relationships sets OnDelete, so each follows EF's default for
                // its key's nullability. With nullable keys, deleting a referenced row nulls the
                // key on tracked Clicks, and the database refuses the delete while clicks that are
                // not loaded still point at that row.
                entity.HasOne(d => d.IdAnunciantesNavigation)
                    .WithMany(p => p.Clicks)
                    .HasForeignKey(d => d.IdAnunciantes)
                    .HasConstraintName("FK_Clicks_Anunciantes");

                entity.HasOne(d => d.IdClientesNavigation)
                    .WithMany(p => p.Clicks)
                    .HasForeignKey(d => d.IdClientes)
                    .HasConstraintName("FK_Clicks_Clientes");

                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.Clicks)
                    .HasForeignKey(d => d.IdProdutos)
                    .HasConstraintName("FK_Clicks_Produtos");

                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.Clicks)
                    .HasForeignKey(d => d.IdProfissionais)
                    .HasConstraintName("FK_Clicks_Profissionais");
            });

            // The client account row: usuario, email, telefone and senhaAcesso columns, a block
            // flag with its reason, and one optional idProfissionais link. ClientesDispositivos,
            // ClientesProfissionais, Clicks and FeedBack reference it.
            modelBuilder.Entity<Clientes>(entity =>
            {
                entity.HasKey(e => e.IdClientes);

                entity.Property(e => e.IdClientes).HasColumnName("idClientes");

                entity.Property(e => e.Bloqueio).HasColumnName("bloqueio");

                // Unlike the datetime-typed columns elsewhere, DataCad has no explicit column
                // type, so it maps by the provider's default for its CLR type. For a DateTime on
                // SQL Server that default is datetime2, which has a wider range and finer
                // precision than datetime.
                entity.Property(e => e.DataCad).HasColumnName("dataCad");

                entity.Property(e => e.Email)
                    .HasColumnName("email")
                    .HasMaxLength(200);

                // IdPessoa is a plain column with no relationship declared. Profissionais has a
                // column of the same name, which is also unlinked.
                entity.Property(e => e.IdPessoa).HasColumnName("idPessoa");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                entity.Property(e => e.MotivoBloqueio).HasColumnName("motivoBloqueio");

                entity.Property(e => e.SenhaAcesso)
                    .HasColumnName("senhaAcesso")
                    .HasMaxLength(50);

                entity.Property(e => e.Telefone)
                    .HasColumnName("telefone")
                    .HasMaxLength(200);

                entity.Property(e => e.Usuario)
                    .HasColumnName("usuario")
                    .HasMaxLength(200);

                // Gives each client at most one Profissionais row through IdProfissionais,
                // alongside any links through ClientesProfissionais. This mapping does not keep
                // the two kinds of link consistent with each other.
                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.Clientes)
                    .HasForeignKey(d => d.IdProfissionais)
                    .HasConstraintName("FK_Clientes_Profissionais");
            });

            // Each row stores a Token of up to 300 characters, its DataToken, an Inativa column
            // and three 50-character Info columns for one Clientes row. NotificacoesDestinatarios
            // rows point back at it.
            modelBuilder.Entity<ClientesDispositivos>(entity =>
            {
                entity.HasKey(e => e.IdClientesDispositivos);

                entity.Property(e => e.IdClientesDispositivos).HasColumnName("idClientesDispositivos");

                entity.Property(e => e.DataToken)
                    .HasColumnName("dataToken")
                    .HasColumnType("datetime");

                entity.Property(e => e.IdClientes).HasColumnName("idClientes");

                entity.Property(e => e.Inativa).HasColumnName("inativa");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1")
                    .HasMaxLength(50);

                entity.Property(e => e.Info2)
                    .HasColumnName("info2")
                    .HasMaxLength(50);

                entity.Property(e => e.Info3)
                    .HasColumnName("info3")
                    .HasMaxLength(50);

                entity.Property(e => e.Token)
                    .HasColumnName("token")
                    .HasMaxLength(300);

                entity.HasOne(d => d.IdClientesNavigation)
                    .WithMany(p => p.ClientesDispositivos)
                    .HasForeignKey(d => d.IdClientes)
                    .HasConstraintName("FK_ClientesDispositivos_Clientes");
            });

            // Link row between Clientes and Profissionais. Its IdPessoaProf column has no
            // relationship declared here.
            modelBuilder.Entity<ClientesProfissionais>(entity =>
            {
                entity.HasKey(e => e.IdClientesProfissionais);

                entity.Property(e => e.IdClientesProfissionais).HasColumnName("idClientesProfissionais");

                entity.Property(e => e.IdClientes).HasColumnName("idClientes");

                entity.Property(e => e.IdPessoaProf).HasColumnName("idPessoaProf");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                // Both sides use ClientSetNull. Deleting a client or a professional nulls the link
                // key on tracked link rows, while link rows that are not loaded make the database
                // refuse the delete. Link rows are therefore removed or loaded before either side
                // is deleted.
                entity.HasOne(d => d.IdClientesNavigation)
                    .WithMany(p => p.ClientesProfissionais)
                    .HasForeignKey(d => d.IdClientes)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ClientesProfissionais_Clientes");

                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.ClientesProfissionais)
                    .HasForeignKey(d => d.IdProfissionais)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ClientesProfissionais_Profissionais");
            });

            // Has no foreign keys. Titulo is the only column in this block with a length cap
            // (200), so Descricao, Info1 and Info2 map without a length limit.
            modelBuilder.Entity<DuvidasFrequentes>(entity =>
            {
                entity.HasKey(e => e.IdDuvidasFrequentes);

                entity.Property(e => e.IdDuvidasFrequentes).HasColumnName("idDuvidasFrequentes");

                entity.Property(e => e.Adm).HasColumnName("adm");

                entity.Property(e => e.Cliente).HasColumnName("cliente");

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao");

                entity.Property(e => e.Inativa).HasColumnName("inativa");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1");

                entity.Property(e => e.Info2)
                    .HasColumnName("info2");

                entity.Property(e => e.Titulo)
                    .HasColumnName("titulo")
                    .HasMaxLength(200);
            });

            // Each row stores a message's De, Para, Assunto, Mensagem and Tipo along with
            // DataEnvio. No relationship ties De or Para to any account row, so they are plain
            // text.
            modelBuilder.Entity<EmailsEnviados>(entity =>
            {
                entity.HasKey(e => e.IdEmailsEnviados);

                entity.Property(e => e.IdEmailsEnviados).HasColumnName("idEmailsEnviados");

                // Assunto has no length cap here, while FeedBack.Assunto is capped at 200
                // characters.
                entity.Property(e => e.Assunto)
                    .HasColumnName("assunto");

                entity.Property(e => e.DataEnvio)
                    .HasColumnName("dataEnvio")
                    .HasColumnType("datetime");

                entity.Property(e => e.De)
                    .HasColumnName("de")
                    .HasMaxLength(200);

                entity.Property(e => e.Mensagem).HasColumnName("mensagem");

                entity.Property(e => e.Para)
                    .HasColumnName("para")
                    .HasMaxLength(200);

                entity.Property(e => e.Tipo)
                    .HasColumnName("tipo")
                    .HasMaxLength(200);
            });

            // Has the same colour and font columns, with the same lengths, as Profissionais, plus
            // an extra Cor column. No relationship links the two entities, so EF never copies
            // values between them.
            modelBuilder.Entity<EsquemasCores>(entity =>
            {
                entity.HasKey(e => e.IdEsquemasCores);

                entity.Property(e => e.IdEsquemasCores).HasColumnName("idEsquemasCores");

                entity.Property(e => e.Cor)
                    .HasColumnName("cor")
                    .HasMaxLength(50);

                entity.Property(e => e.CorFonte)
                    .HasColumnName("corFonte")
                    .HasMaxLength(50);

                entity.Property(e => e.CorFonteMenu)
                    .HasColumnName("corFonteMenu")
                    .HasMaxLength(50);

                entity.Property(e => e.CorFundo)
                    .HasColumnName("corFundo")
                    .HasMaxLength(50);

                entity.Property(e => e.CorFundoMenu)
                    .HasColumnName("corFundoMenu")
                    .HasMaxLength(50);

                entity.Property(e => e.CorSite)
                    .HasColumnName("corSite")
                    .HasMaxLength(50);

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(200);

                entity.Property(e => e.NomeFonte)
                    .HasColumnName("nomeFonte")
                    .HasMaxLength(200);
            });

            // Each row keeps text copies of the Anunciante, Cliente and Profissional names (200
            // characters each) alongside foreign keys to the same three tables. Because the names
            // are separate columns, they still hold their text if a link is cleared.
            modelBuilder.Entity<FeedBack>(entity =>
            {
                entity.HasKey(e => e.IdFeedBack);

                entity.Property(e => e.IdFeedBack).HasColumnName("idFeedBack");

                entity.Property(e => e.Anunciante)
                    .HasColumnName("anunciante")
                    .HasMaxLength(200);

                entity.Property(e => e.Assunto)
                    .HasColumnName("assunto")
                    .HasMaxLength(200);

                entity.Property(e => e.Cliente)
                    .HasColumnName("cliente")
                    .HasMaxLength(200);

                entity.Property(e => e.DataFeedBack)
                    .HasColumnName("dataFeedBack")
                    .HasColumnType("datetime");

                entity.Property(e => e.IdAnunciantes).HasColumnName("idAnunciantes");

                entity.Property(e => e.IdClientes).HasColumnName("idClientes");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                entity.Property(e => e.Mensagem).HasColumnName("mensagem");

                entity.Property(e => e.Profissional)
                    .HasColumnName("profissional")
                    .HasMaxLength(200);

                entity.Property(e => e.Resolvido).HasColumnName("resolvido");

                // Resposta is capped at 200 characters, while Mensagem in this block has no length
                // set.
                entity.Property(e => e.Resposta)
                    .HasColumnName("resposta")
                    .HasMaxLength(200);

                entity.HasOne(d => d.IdAnunciantesNavigation)
                    .WithMany(p => p.FeedBack)
                    .HasForeignKey(d => d.IdAnunciantes)
                    .HasConstraintName("FK_FeedBack_Anunciantes");

                entity.HasOne(d => d.IdClientesNavigation)
                    .WithMany(p => p.FeedBack)
                    .HasForeignKey(d => d.IdClientes)
                    .HasConstraintName("FK_FeedBack_Clientes");

                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.FeedBack)
                    .HasForeignKey(d => d.IdProfissionais)
                    .HasConstraintName("FK_FeedBack_Profissionais");
            });

            // Repeats the IdProd and Preco column sets of Planos with the same lengths and types,
            // so each row can hold those values independently of later edits to Planos. It
            // references one Planos and one Profissionais row, and Profissionais points back at
            // one of these rows through its IdHistPlanos column.
            modelBuilder.Entity<HistPlanos>(entity =>
            {
                entity.HasKey(e => e.IdHistPlanos);

                entity.Property(e => e.IdHistPlanos).HasColumnName("idHistPlanos");

                entity.Property(e => e.DataExpiraPlano)
                    .HasColumnName("dataExpiraPlano")
                    .HasColumnType("datetime");

                // No explicit column type here, while PlanosAnunciantesHist.DataTransacao is
                // datetime. The two columns can therefore differ in range and precision.
                entity.Property(e => e.DataTransacao).HasColumnName("dataTransacao");

                entity.Property(e => e.IdPlanos).HasColumnName("idPlanos");

                entity.Property(e => e.IdProdAndroid)
                    .HasColumnName("idProdAndroid")
                    .HasMaxLength(200);

                entity.Property(e => e.IdProdGenerico)
                    .HasColumnName("idProdGenerico")
                    .HasMaxLength(200);

                entity.Property(e => e.IdProdIos)
                    .HasColumnName("idProdIos")
                    .HasMaxLength(200);

                entity.Property(e => e.IdProdPagSeguro)
                    .HasColumnName("idProdPagSeguro")
                    .HasMaxLength(200);

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1")
                    .HasMaxLength(200);

                entity.Property(e => e.Info2)
                    .HasColumnName("info2")
                    .HasMaxLength(200);

                entity.Property(e => e.Info3)
                    .HasColumnName("info3")
                    .HasMaxLength(200);

                entity.Property(e => e.Info4)
                    .HasColumnName("info4")
                    .HasMaxLength(200);

                entity.Property(e => e.Ok).HasColumnName("ok");

                entity.Property(e => e.PrecoAndroid)
                    .HasColumnName("precoAndroid")
                    .HasColumnType("money");

                entity.Property(e => e.PrecoGenerico)
                    .HasColumnName("precoGenerico")
                    .HasColumnType("money");

                entity.Property(e => e.PrecoIos)
                    .HasColumnName("precoIos")
                    .HasColumnType("money");

                entity.Property(e => e.PrecoPagSeguro)
                    .HasColumnName("precoPagSeguro")
                    .HasColumnType("money");

                entity.Property(e => e.Produto).HasColumnName("produto");

                // No type or length is set, so for a string property this maps to nvarchar(max) on
                // SQL Server, with no length limit.
                entity.Property(e => e.SerializeObj).HasColumnName("serializeObj");

                entity.Property(e => e.TokenDispositivo)
                    .HasColumnName("tokenDispositivo")
                    .HasMaxLength(200);

                entity.Property(e => e.Valor)
                    .HasColumnName("valor")
                    .HasColumnType("money");

                entity.HasOne(d => d.IdPlanosNavigation)
                    .WithMany(p => p.HistPlanos)
                    .HasForeignKey(d => d.IdPlanos)
                    .HasConstraintName("FK_HistPlanos_Planos");

                // HistPlanos points at Profissionais here, and Profissionais points back at one
                // HistPlanos row through IdHistPlanos, forming a cycle. When a new professional
                // and a new history row are inserted together with both keys set, EF cannot order
                // the two inserts. One link is therefore saved first and the other assigned in a
                // second SaveChanges.
                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.HistPlanos)
                    .HasForeignKey(d => d.IdProfissionais)
                    .HasConstraintName("FK_HistPlanos_Profissionais");
            });

            // Has no foreign keys, so nothing ties its Email to any Clientes or Profissionais row.
            // Its text columns, including Nome, Email and Ocupacao, carry no length caps.
            modelBuilder.Entity<HotClientes>(entity =>
            {
                entity.HasKey(e => e.IdHotClientes);

                entity.Property(e => e.IdHotClientes).HasColumnName("idHotClientes");

                entity.Property(e => e.DataCad)
                    .HasColumnName("dataCad")
                    .HasColumnType("datetime");

                entity.Property(e => e.Email)
                    .HasColumnName("email");

                entity.Property(e => e.EmailAviso1).HasColumnName("emailAviso1");

                entity.Property(e => e.EmailAviso2).HasColumnName("emailAviso2");

                entity.Property(e => e.EmailAviso3).HasColumnName("emailAviso3");

                entity.Property(e => e.EmailAviso4).HasColumnName("emailAviso4");

                entity.Property(e => e.EmailCad).HasColumnName("emailCad");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1");

                entity.Property(e => e.Info2)
                    .HasColumnName("info2");

                entity.Property(e => e.Info3)
                    .HasColumnName("info3");

                entity.Property(e => e.Info4)
                    .HasColumnName("info4");

                entity.Property(e => e.Nome).HasColumnName("nome");

                entity.Property(e => e.Ocupacao).HasColumnName("ocupacao");
            });

            // Each cart line references one Carrinhos row and one Produtos row, and keeps its own
            // Codigo, Descricao, Valor and ValorAntigo columns. A line's copies of these values do
            // not change when Produtos is edited.
            modelBuilder.Entity<ItensCarrinho>(entity =>
            {
                // The key constraint is named PK_Table_1 in the database. The name matters only
                // for migrations and error messages, and it has to match the existing constraint.
                entity.HasKey(e => e.IdItensCarrinho)
                    .HasName("PK_Table_1");

                entity.Property(e => e.IdItensCarrinho).HasColumnName("idItensCarrinho");

                entity.Property(e => e.Codigo)
                    .HasColumnName("codigo")
                    .HasMaxLength(60);

                entity.Property(e => e.DataAtualizado)
                    .HasColumnName("dataAtualizado")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataIncluido)
                    .HasColumnName("dataIncluido")
                    .HasColumnType("datetime");

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.IdCarrinhos).HasColumnName("idCarrinhos");

                entity.Property(e => e.IdProdutos).HasColumnName("idProdutos");

                // Quantidade keeps ten decimal places, while Valor and ValorAntigo are money with
                // four. For example, 0.3333333333 × 3.00 gives 0.9999999999, which becomes 1.0000
                // if written to a money column.
                entity.Property(e => e.Quantidade)
                    .HasColumnName("quantidade")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Valor)
                    .HasColumnName("valor")
                    .HasColumnType("money");

                entity.Property(e => e.ValorAntigo)
                    .HasColumnName("valorAntigo")
                    .HasColumnType("money");

                // Both links use ClientSetNull. Deleting a Carrinhos or Produtos row nulls the key
                // on tracked lines, and any line in the database that still names the row makes
                // the database reject the delete.
                entity.HasOne(d => d.IdCarrinhosNavigation)
                    .WithMany(p => p.ItensCarrinho)
                    .HasForeignKey(d => d.IdCarrinhos)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ItensCarrinho_Carrinhos");

                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.ItensCarrinho)
                    .HasForeignKey(d => d.IdProdutos)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ItensCarrinho_Produtos");
            });

            // Detalhes, Erro, HostName, RequestHost, StackTrace and Uri use the text type and have
            // no length cap. Origem and Plataforma are capped at 50 characters and Usuario at 200.
            // The link to Profissionais uses EF's default delete rule.
            modelBuilder.Entity<LogErros>(entity =>
            {
                entity.HasKey(e => e.IdLogErros);

                entity.Property(e => e.IdLogErros).HasColumnName("idLogErros");

                entity.Property(e => e.DataErro)
                    .HasColumnName("dataErro")
                    .HasColumnType("datetime");

                // text holds single-byte characters from the database's code page. Characters
                // outside that code page are replaced when the value is saved, unlike in the
                // nvarchar columns elsewhere.
                entity.Property(e => e.Detalhes)
                    .HasColumnName("detalhes")
                    .HasColumnType("text");

                entity.Property(e => e.Erro)
                    .HasColumnName("erro")
                    .HasColumnType("text");

                entity.Property(e => e.HostName)
                    .HasColumnName("hostName")
                    .HasColumnType("text");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                entity.Property(e => e.Origem)
                    .HasColumnName("origem")
                    .HasMaxLength(50);

                entity.Property(e => e.Plataforma)
                    .HasColumnName("plataforma")
                    .HasMaxLength(50);

                entity.Property(e => e.RequestHost)
                    .HasColumnName("requestHost")
                    .HasColumnType("text");

                entity.Property(e => e.StackTrace)
                    .HasColumnName("stackTrace")
                    .HasColumnType("text");

                entity.Property(e => e.Tratado).HasColumnName("tratado");

                entity.Property(e => e.Uri)
                    .HasColumnName("uri")
                    .HasColumnType("text");

                entity.Property(e => e.Usuario)
                    .HasColumnName("usuario")
                    .HasMaxLength(200);

                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.LogErros)
                    .HasForeignKey(d => d.IdProfissionais)
                    .HasConstraintName("FK_LogErros_Profissionais");
            });

            // Pairs a Codigo and a Token (200 characters each) with a DataLogin time and an Ok
            // column. No relationship ties these rows to Profissionais, whose LoginWeb column is a
            // separate field.
            modelBuilder.Entity<LoginWeb>(entity =>
            {
                entity.HasKey(e => e.IdLoginWeb);

                entity.Property(e => e.IdLoginWeb).HasColumnName("idLoginWeb");

                entity.Property(e => e.Codigo)
                    .HasColumnName("codigo")
                    .HasMaxLength(200);

                entity.Property(e => e.DataLogin)
                    .HasColumnName("dataLogin")
                    .HasColumnType("datetime");

                entity.Property(e => e.Ok).HasColumnName("ok");

                entity.Property(e => e.Token)
                    .HasColumnName("token")
                    .HasMaxLength(200);
            });

            // Keyed by a string code that the application supplies. Each row names its Uf row
            // through CodigoUf.
            modelBuilder.Entity<Municipios>(entity =>
            {
                // Names the key constraint PK_municipios, matching the existing database.
                entity.HasKey(e => e.CodigoMunicipio)
                    .HasName("PK_municipios");

                // ValueGeneratedNever tells EF to send the key as given and never to expect the
                // database to create it. A Municipios row without a CodigoMunicipio therefore
                // fails to insert, and the column rejects codes longer than 7 characters.
                entity.Property(e => e.CodigoMunicipio)
                    .HasColumnName("codigoMunicipio")
                    .HasMaxLength(7)
                    .ValueGeneratedNever();

                entity.Property(e => e.CodigoUf)
                    .HasColumnName("codigoUF")
                    .HasMaxLength(2);

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(60);

                // Uf's key is a 2-character code, the same width as CodigoUf here. CodigoUf is not
                // marked required, and as a string it can hold null, so the relationship is
                // optional and EF's default delete behavior for it is ClientSetNull.
                entity.HasOne(d => d.CodigoUfNavigation)
                    .WithMany(p => p.Municipios)
                    .HasForeignKey(d => d.CodigoUf)
                    .HasConstraintName("FK_municipios_uf");
            });

            // Each row holds Titulo, Mensagem, Tipo and Destino with DataNotificacao and
            // references one Profissionais row. Outcomes for each target are kept in
            // NotificacoesDestinatarios.
            modelBuilder.Entity<Notificacoes>(entity =>
            {
                entity.HasKey(e => e.IdNotificacoes);

                entity.Property(e => e.IdNotificacoes).HasColumnName("idNotificacoes");

                entity.Property(e => e.ClienteErro).HasColumnName("clienteErro");

                entity.Property(e => e.DataNotificacao)
                    .HasColumnName("dataNotificacao")
                    .HasColumnType("datetime");

                entity.Property(e => e.Destino)
                    .HasColumnName("destino")
                    .HasMaxLength(50);

                entity.Property(e => e.Erro).HasColumnName("erro");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                entity.Property(e => e.Mensagem).HasColumnName("mensagem");

                // NOT NULL with a database default of 1. As with AdmApp on Anunciantes, EF leaves
                // the column out on insert while the property holds its CLR default, so such a row
                // is stored with 1. Erro and ClienteErro have no defaults.
                entity.Property(e => e.Ok)
                    .IsRequired()
                    .HasColumnName("ok")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.Tipo)
                    .HasColumnName("tipo")
                    .HasMaxLength(200);

                entity.Property(e => e.Titulo).HasColumnName("titulo");

                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.Notificacoes)
                    .HasForeignKey(d => d.IdProfissionais)
                    .HasConstraintName("FK_Notificacoes_Profissionais");
            });

            // Each row references one Notificacoes row and has foreign keys to a client device and
            // to a professional device. It also stores the Token used, an Ok column with default 1
            // and up to 200 characters of Erro. The mapping does not require exactly one of the
            // two device keys to be set.
            modelBuilder.Entity<NotificacoesDestinatarios>(entity =>
            {
                entity.HasKey(e => e.IdNotificacoesDestinatarios);

                entity.Property(e => e.IdNotificacoesDestinatarios).HasColumnName("idNotificacoesDestinatarios");

                entity.Property(e => e.Erro)
                    .HasColumnName("erro")
                    .HasMaxLength(200);

                entity.Property(e => e.IdClientesDispositivos).HasColumnName("idClientesDispositivos");

                entity.Property(e => e.IdNotificacoes).HasColumnName("idNotificacoes");

                entity.Property(e => e.IdProfissionaisDispositivos).HasColumnName("idProfissionaisDispositivos");

                entity.Property(e => e.Ok)
                    .IsRequired()
                    .HasColumnName("ok")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.Token)
                    .HasColumnName("token")
                    .HasMaxLength(200);

                entity.HasOne(d => d.IdClientesDispositivosNavigation)
                    .WithMany(p => p.NotificacoesDestinatarios)
                    .HasForeignKey(d => d.IdClientesDispositivos)
                    .HasConstraintName("FK_NotificacoesDestinatarios_ClientesDispositivos");

                // Of the three links, only this one uses ClientSetNull. The database rejects
                // deleting a notification while its delivery rows exist and are not loaded, so
                // delivery rows go first. The two device links follow EF's default for their key
                // types.
                entity.HasOne(d => d.IdNotificacoesNavigation)
                    .WithMany(p => p.NotificacoesDestinatarios)
                    .HasForeignKey(d => d.IdNotificacoes)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_NotificacoesDestinatarios_Notificacoes");

                entity.HasOne(d => d.IdProfissionaisDispositivosNavigation)
                    .WithMany(p => p.NotificacoesDestinatarios)
                    .HasForeignKey(d => d.IdProfissionaisDispositivos)
                    .HasConstraintName("FK_NotificacoesDestinatarios_ProfissionaisDispositivos");
            });

            // Keyed by a code of up to 5 characters supplied by the application, under the
            // constraint name PK_paises. Uf rows reference it through CodigoPais.
            modelBuilder.Entity<Paises>(entity =>
            {
                entity.HasKey(e => e.CodigoPais)
                    .HasName("PK_paises");

                entity.Property(e => e.CodigoPais)
                    .HasColumnName("codigoPais")
                    .HasMaxLength(5)
                    .ValueGeneratedNever();

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(60);
            });

            // Each plan has a required Descricao, an Espaco amount and four parallel column sets
            // of IdProd, Preco and Loja columns. HistPlanos and Profissionais reference it.
            modelBuilder.Entity<Planos>(entity =>
            {
                entity.HasKey(e => e.IdPlanos);

                entity.Property(e => e.IdPlanos).HasColumnName("idPlanos");

                entity.Property(e => e.Descricao)
                    .IsRequired()
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                // decimal(30, 10) leaves 20 digits before the point, like
                // Profissionais.EspacoAtual and EspacoOcupado. AlteracoesEspaco.EspacoAtual and
                // Profissionais.EspacoInfo allow only 10.
                entity.Property(e => e.Espaco)
                    .HasColumnName("espaco")
                    .HasColumnType("decimal(30, 10)");

                entity.Property(e => e.IdProdAndroid)
                    .HasColumnName("idProdAndroid")
                    .HasMaxLength(200);

                entity.Property(e => e.IdProdGenerico)
                    .HasColumnName("idProdGenerico")
                    .HasMaxLength(200);

                entity.Property(e => e.IdProdIos)
                    .HasColumnName("idProdIos")
                    .HasMaxLength(200);

                entity.Property(e => e.IdProdPagSeguro)
                    .HasColumnName("idProdPagSeguro")
                    .HasMaxLength(200);

                entity.Property(e => e.Inativa).HasColumnName("inativa");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1")
                    .HasMaxLength(200);

                entity.Property(e => e.Info2)
                    .HasColumnName("info2")
                    .HasMaxLength(200);

                entity.Property(e => e.Info3)
                    .HasColumnName("info3")
                    .HasMaxLength(200);

                entity.Property(e => e.Info4)
                    .HasColumnName("info4")
                    .HasMaxLength(200);

                // Each Loja column pairs with the IdProd and Preco columns of the same suffix. The
                // mapping does not require a price or an id when a Loja column is set.
                entity.Property(e => e.LojaAndroid).HasColumnName("lojaAndroid");

                entity.Property(e => e.LojaGenerico).HasColumnName("lojaGenerico");

                entity.Property(e => e.LojaIos).HasColumnName("lojaIos");

                entity.Property(e => e.LojaPagSeguro).HasColumnName("lojaPagSeguro");

                entity.Property(e => e.PrecoAndroid)
                    .HasColumnName("precoAndroid")
                    .HasColumnType("money");

                entity.Property(e => e.PrecoGenerico)
                    .HasColumnName("precoGenerico")
                    .HasColumnType("money");

                entity.Property(e => e.PrecoIos)
                    .HasColumnName("precoIos")
                    .HasColumnType("money");

                entity.Property(e => e.PrecoPagSeguro)
                    .HasColumnName("precoPagSeguro")
                    .HasColumnType("money");

                entity.Property(e => e.Produto).HasColumnName("produto");
            });

            // A plan list separate from Planos, with Valor, DiasValidade and QtdProdutos for each
            // plan. PlanosAnunciantesHist rows reference it and repeat several of its columns with
            // the same types and lengths.
            modelBuilder.Entity<PlanosAnunciantes>(entity =>
            {
                entity.HasKey(e => e.IdPlanosAnunciantes);

                entity.Property(e => e.IdPlanosAnunciantes).HasColumnName("idPlanosAnunciantes");

                // NOT NULL with a database default of 1. A new row with Ativo at its CLR default
                // is inserted without the column and stored as 1.
                entity.Property(e => e.Ativo)
                    .IsRequired()
                    .HasColumnName("ativo")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.CodigoPagSeguro)
                    .HasColumnName("codigoPagSeguro")
                    .HasMaxLength(60);

                entity.Property(e => e.Descricao)
                    .IsRequired()
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.DescricaoPagSeguro)
                    .HasColumnName("descricaoPagSeguro")
                    .HasMaxLength(200);

                entity.Property(e => e.Detalhamento)
                    .HasColumnName("detalhamento")
                    .HasMaxLength(200);

                entity.Property(e => e.DiasValidade).HasColumnName("diasValidade");

                entity.Property(e => e.QtdProdutos).HasColumnName("qtdProdutos");

                // Database default of 1. A new row that leaves QuantPagSeguro at its CLR default
                // is stored with 1. PlanosAnunciantesHist repeats the same column and default.
                entity.Property(e => e.QuantPagSeguro)
                    .HasColumnName("quantPagSeguro")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.Valor)
                    .HasColumnName("valor")
                    .HasColumnType("money");
            });

            // Each row references one Anunciantes and one PlanosAnunciantes row, and carries its
            // own copies of the plan's Valor, DiasValidade and QtdProdutos, along with Pago,
            // DataPago, NotaEmitida and DataTransacao.
            modelBuilder.Entity<PlanosAnunciantesHist>(entity =>
            {
                entity.HasKey(e => e.IdPlanosAnunciantesHist);

                entity.Property(e => e.IdPlanosAnunciantesHist).HasColumnName("idPlanosAnunciantesHist");

                entity.Property(e => e.CodigoPagSeguro)
                    .HasColumnName("codigoPagSeguro")
                    .HasMaxLength(60);

                entity.Property(e => e.DataPago)
                    .HasColumnName("dataPago")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataTransacao)
                    .HasColumnName("dataTransacao")
                    .HasColumnType("datetime");

                entity.Property(e => e.DescricaoPagSeguro)
                    .HasColumnName("descricaoPagSeguro")
                    .HasMaxLength(200);

                entity.Property(e => e.DiasValidade).HasColumnName("diasValidade");

                // Id is an ordinary 200-character column, not the key. The key is
                // IdPlanosAnunciantesHist, set explicitly above, so EF does not treat Id as the
                // identifier by convention.
                entity.Property(e => e.Id)
                    .HasColumnName("id")
                    .HasMaxLength(200);

                entity.Property(e => e.IdAnunciantes).HasColumnName("idAnunciantes");

                entity.Property(e => e.IdPlanosAnunciantes).HasColumnName("idPlanosAnunciantes");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1")
                    .HasMaxLength(200);

                entity.Property(e => e.Info2)
                    .HasColumnName("info2")
                    .HasMaxLength(200);

                entity.Property(e => e.Info3)
                    .HasColumnName("info3")
                    .HasMaxLength(200);

                entity.Property(e => e.NotaEmitida).HasColumnName("notaEmitida");

                entity.Property(e => e.Pago).HasColumnName("pago");

                entity.Property(e => e.QtdProdutos).HasColumnName("qtdProdutos");

                entity.Property(e => e.QuantPagSeguro)
                    .HasColumnName("quantPagSeguro")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.Valor)
                    .HasColumnName("valor")
                    .HasColumnType("money");

                // Both links use ClientSetNull. An Anunciantes or PlanosAnunciantes row cannot be
                // deleted while history rows that are not loaded still reference it.
                entity.HasOne(d => d.IdAnunciantesNavigation)
                    .WithMany(p => p.PlanosAnunciantesHist)
                    .HasForeignKey(d => d.IdAnunciantes)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PlanosAnunciantesHist_Anunciantes");

                entity.HasOne(d => d.IdPlanosAnunciantesNavigation)
                    .WithMany(p => p.PlanosAnunciantesHist)
                    .HasForeignKey(d => d.IdPlanosAnunciantes)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PlanosAnunciantesHist_PlanosAnunciantes");
            });

            // Each row belongs to an Anunciantes row through ClientSetNull and may name a
            // TipoProduto. ItensCarrinho, Clicks and ProdutosImg rows reference it.
            modelBuilder.Entity<Produtos>(entity =>
            {
                entity.HasKey(e => e.IdProdutos);

                entity.Property(e => e.IdProdutos).HasColumnName("idProdutos");

                // AbaterEstoque is a plain column. Nothing in the mapping changes Estoque when
                // cart lines are saved, so Estoque changes only when code assigns it.
                entity.Property(e => e.AbaterEstoque).HasColumnName("abaterEstoque");

                // AdmApp and CliApp follow the Anunciantes pattern: NOT NULL with a default of 1,
                // and left out on insert while they hold the CLR default.
                entity.Property(e => e.AdmApp)
                    .IsRequired()
                    .HasColumnName("admApp")
                    .HasDefaultValueSql("((1))");

                // Unlike Anunciantes.Aprovado, this column has no database default, so a new
                // product stores whatever value the entity holds.
                entity.Property(e => e.Aprovado).HasColumnName("aprovado");

                entity.Property(e => e.CliApp)
                    .IsRequired()
                    .HasColumnName("cliApp")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.Click1).HasColumnName("click1");

                entity.Property(e => e.Click2).HasColumnName("click2");

                entity.Property(e => e.Codigo)
                    .HasColumnName("codigo")
                    .HasMaxLength(60);

                entity.Property(e => e.DataAprovado)
                    .HasColumnName("dataAprovado")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataCad)
                    .HasColumnName("dataCad")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataValidade)
                    .HasColumnName("dataValidade")
                    .HasColumnType("datetime");

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                // DescricaoLonga has no length cap, while Descricao is limited to 200 characters.
                entity.Property(e => e.DescricaoLonga).HasColumnName("descricaoLonga");

                // Estoque keeps ten decimal places, so fractional quantities such as 2.75 are
                // stored exactly. Up to ten digits are allowed before the point.
                entity.Property(e => e.Estoque)
                    .HasColumnName("estoque")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.IdAnunciantes).HasColumnName("idAnunciantes");

                entity.Property(e => e.IdTipoProduto).HasColumnName("idTipoProduto");

                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.Inativo).HasColumnName("inativo");

                entity.Property(e => e.Info1).HasColumnName("info1");

                entity.Property(e => e.Info2).HasColumnName("info2");

                entity.Property(e => e.LinkLoja)
                    .HasColumnName("linkLoja")
                    .HasMaxLength(200);

                entity.Property(e => e.QrCode)
                    .HasColumnName("qrCode")
                    .HasMaxLength(50);

                entity.Property(e => e.Valor)
                    .HasColumnName("valor")
                    .HasColumnType("money");

                entity.Property(e => e.ValorAntigo)
                    .HasColumnName("valorAntigo")
                    .HasColumnType("money");

                entity.Property(e => e.Visu).HasColumnName("visu");

                // With ClientSetNull, the database refuses to delete an advertiser while any of
                // its products remain. The TipoProduto link below uses EF's default delete rule.
                entity.HasOne(d => d.IdAnunciantesNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdAnunciantes)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Produtos_Anunciantes");

                entity.HasOne(d => d.IdTipoProdutoNavigation)
                    .WithMany(p => p.Produtos)
                    .HasForeignKey(d => d.IdTipoProduto)
                    .HasConstraintName("FK_Produtos_TipoProduto");
            });

            // Each row stores a Path of up to 200 characters and is linked to Produtos through
            // IdProdutos.
            modelBuilder.Entity<ProdutosImg>(entity =>
            {
                entity.HasKey(e => e.IdProdutosImg);

                entity.Property(e => e.IdProdutosImg).HasColumnName("idProdutosImg");

                entity.Property(e => e.IdProdutos).HasColumnName("idProdutos");

                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                // IduProduto has the same 50-character width as Produtos.Idu but is not a foreign
                // key. EF keeps only IdProdutos in step with the navigation, so the two columns
                // can hold values that disagree.
                entity.Property(e => e.IduProduto)
                    .HasColumnName("iduProduto")
                    .HasMaxLength(50);

                entity.Property(e => e.Path)
                    .HasColumnName("path")
                    .HasMaxLength(200);

                entity.HasOne(d => d.IdProdutosNavigation)
                    .WithMany(p => p.ProdutosImg)
                    .HasForeignKey(d => d.IdProdutos)
                    .HasConstraintName("FK_ProdutosImg_Produtos");
            });

            // The largest row in the model: address and contact columns, colour and font settings,
            // Espaco amounts and plan links, seven Push/MsgPush pairs, block and removal columns,
            // and a required Token. Nine entities reference it through idProfissionais.
            modelBuilder.Entity<Profissionais>(entity =>
            {
                entity.HasKey(e => e.IdProfissionais);

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                // Database default of 10. A new professional whose AlertarEspacoPercentual holds
                // its CLR default is stored with 10, and EF reads that value back after
                // SaveChanges.
                entity.Property(e => e.AlertarEspacoPercentual)
                    .HasColumnName("alertarEspacoPercentual")
                    .HasDefaultValueSql("((10))");

                entity.Property(e => e.AppMh).HasColumnName("appMh");

                entity.Property(e => e.Bairro)
                    .HasColumnName("bairro")
                    .HasMaxLength(60);

                entity.Property(e => e.Biografia).HasColumnName("biografia");

                entity.Property(e => e.Bloqueado).HasColumnName("bloqueado");

                entity.Property(e => e.Cep)
                    .HasColumnName("cep")
                    .HasMaxLength(50);

                entity.Property(e => e.ClientesInfo).HasColumnName("clientesInfo");

                entity.Property(e => e.CodigoId)
                    .HasColumnName("codigoId")
                    .HasMaxLength(50);

                entity.Property(e => e.CodigoMunicipio)
                    .HasColumnName("codigoMunicipio")
                    .HasMaxLength(7);

                entity.Property(e => e.Complemento)
                    .HasColumnName("complemento")
                    .HasMaxLength(60);

                entity.Property(e => e.CorFonte)
                    .HasColumnName("corFonte")
                    .HasMaxLength(50);

                entity.Property(e => e.CorFonteMenu)
                    .HasColumnName("corFonteMenu")
                    .HasMaxLength(50);

                entity.Property(e => e.CorFundo)
                    .HasColumnName("corFundo")
                    .HasMaxLength(50);

                entity.Property(e => e.CorFundoMenu)
                    .HasColumnName("corFundoMenu")
                    .HasMaxLength(50);

                entity.Property(e => e.CorSite)
                    .HasColumnName("corSite")
                    .HasMaxLength(50);

                entity.Property(e => e.DataCad)
                    .HasColumnName("dataCad")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataEspacoAtual)
                    .HasColumnName("dataEspacoAtual")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExpiraPlano)
                    .HasColumnName("dataExpiraPlano")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRemovido)
                    .HasColumnName("dataRemovido")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataUltAtu)
                    .HasColumnName("dataUltAtu")
                    .HasColumnType("datetime");

                // NOT NULL and capped at 200 characters, so a new professional with a null Email
                // fails on save.
                entity.Property(e => e.Email)
                    .IsRequired()
                    .HasColumnName("email")
                    .HasMaxLength(200);

                // EspacoAtual and EspacoOcupado allow 20 digits before the point, while EspacoInfo
                // allows 10. 12345678901 fits the first two but fails in EspacoInfo or in
                // AlteracoesEspaco.EspacoAtual.
                entity.Property(e => e.EspacoAtual)
                    .HasColumnName("espacoAtual")
                    .HasColumnType("decimal(30, 10)");

                entity.Property(e => e.EspacoInfo)
                    .HasColumnName("espacoInfo")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.EspacoOcupado)
                    .HasColumnName("espacoOcupado")
                    .HasColumnType("decimal(30, 10)");

                entity.Property(e => e.EspacoStrInfo)
                    .HasColumnName("espacoStrInfo")
                    .HasMaxLength(200);

                entity.Property(e => e.Facebook)
                    .HasColumnName("facebook")
                    .HasMaxLength(200);

                // Points at one HistPlanos row, separately from the HistPlanos rows that point
                // back here through their IdProfissionais. See the cycle noted on the HistPlanos
                // relationship.
                entity.Property(e => e.IdHistPlanos).HasColumnName("idHistPlanos");

                entity.Property(e => e.IdPessoa).HasColumnName("idPessoa");

                entity.Property(e => e.IdPlanos).HasColumnName("idPlanos");

                entity.Property(e => e.Instagram)
                    .HasColumnName("instagram")
                    .HasMaxLength(200);

                // A plain column on this row. It is not a relationship to the LoginWeb entity,
                // which has no foreign keys.
                entity.Property(e => e.LoginWeb).HasColumnName("loginWeb");

                entity.Property(e => e.Logradouro)
                    .HasColumnName("logradouro")
                    .HasMaxLength(60);

                entity.Property(e => e.MotivoBloqueio).HasColumnName("motivoBloqueio");

                entity.Property(e => e.MotivoRemovido).HasColumnName("motivoRemovido");

                // Seven MsgPush columns of 200 characters each sit beside seven Push columns. The
                // mapping pairs them only by number and puts no constraint between a Push column
                // and its message.
                entity.Property(e => e.MsgPush1)
                    .HasColumnName("msgPush1")
                    .HasMaxLength(200);

                entity.Property(e => e.MsgPush2)
                    .HasColumnName("msgPush2")
                    .HasMaxLength(200);

                entity.Property(e => e.MsgPush3)
                    .HasColumnName("msgPush3")
                    .HasMaxLength(200);

                entity.Property(e => e.MsgPush4)
                    .HasColumnName("msgPush4")
                    .HasMaxLength(200);

                entity.Property(e => e.MsgPush5)
                    .HasColumnName("msgPush5")
                    .HasMaxLength(200);

                entity.Property(e => e.MsgPush6)
                    .HasColumnName("msgPush6")
                    .HasMaxLength(200);

                entity.Property(e => e.MsgPush7)
                    .HasColumnName("msgPush7")
                    .HasMaxLength(200);

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(200);

                entity.Property(e => e.NomeFonte)
                    .HasColumnName("nomeFonte")
                    .HasMaxLength(200);

                entity.Property(e => e.Numero)
                    .HasColumnName("numero")
                    .HasMaxLength(60);

                entity.Property(e => e.Push1).HasColumnName("push1");

                entity.Property(e => e.Push2).HasColumnName("push2");

                entity.Property(e => e.Push3).HasColumnName("push3");

                entity.Property(e => e.Push4).HasColumnName("push4");

                entity.Property(e => e.Push5).HasColumnName("push5");

                entity.Property(e => e.Push6).HasColumnName("push6");

                entity.Property(e => e.Push7).HasColumnName("push7");

                // Removido, DataRemovido and MotivoRemovido are plain columns. Setting them does
                // not delete the row or touch its dependents, which only a real delete affects.
                entity.Property(e => e.Removido).HasColumnName("removido");

                entity.Property(e => e.SenhaAcesso)
                    .HasColumnName("senhaAcesso")
                    .HasMaxLength(50);

                entity.Property(e => e.StringConexaoBanco).HasColumnName("stringConexaoBanco");

                entity.Property(e => e.Telefone)
                    .HasColumnName("telefone")
                    .HasMaxLength(200);

                entity.Property(e => e.Telefone1)
                    .HasColumnName("telefone1")
                    .HasMaxLength(200);

                entity.Property(e => e.Telefone2)
                    .HasColumnName("telefone2")
                    .HasMaxLength(200);

                entity.Property(e => e.TempoDemo).HasColumnName("tempoDemo");

                // NOT NULL and capped at 50 characters, so a new professional without a Token
                // fails on save. The device tables' Token columns allow up to 300 characters.
                entity.Property(e => e.Token)
                    .IsRequired()
                    .HasColumnName("token")
                    .HasMaxLength(50);

                // A 2-character column with the same width as the Uf key, but no relationship is
                // declared. EF neither validates nor navigates it.
                entity.Property(e => e.Uf)
                    .HasColumnName("uf")
                    .HasMaxLength(2);

                // NOT NULL with a default of 1. Left at its CLR default on insert, it is stored as
                // 1.
                entity.Property(e => e.ValidarEspacoAtual)
                    .IsRequired()
                    .HasColumnName("validarEspacoAtual")
                    .HasDefaultValueSql("((1))");

                // Together with HistPlanos.IdProfissionais, this forms the two-way cycle that
                // forces the two rows to be saved in separate steps when both are new.
                entity.HasOne(d => d.IdHistPlanosNavigation)
                    .WithMany(p => p.Profissionais)
                    .HasForeignKey(d => d.IdHistPlanos)
                    .HasConstraintName("FK_Profissionais_HistPlanos");

                // Links to the current Planos row. With no OnDelete, EF's default for IdPlanos'
                // nullability applies.
                entity.HasOne(d => d.IdPlanosNavigation)
                    .WithMany(p => p.Profissionais)
                    .HasForeignKey(d => d.IdPlanos)
                    .HasConstraintName("FK_Profissionais_Planos");
            });

            // Has the same column set as ClientesDispositivos, with Token at 300 and Info1–3 at 50
            // characters, but belongs to a Profissionais row. NotificacoesDestinatarios rows point
            // back at it.
            modelBuilder.Entity<ProfissionaisDispositivos>(entity =>
            {
                entity.HasKey(e => e.IdProfissionaisDispositivos);

                entity.Property(e => e.IdProfissionaisDispositivos).HasColumnName("idProfissionaisDispositivos");

                entity.Property(e => e.DataToken)
                    .HasColumnName("dataToken")
                    .HasColumnType("datetime");

                entity.Property(e => e.IdProfissionais).HasColumnName("idProfissionais");

                entity.Property(e => e.Inativa).HasColumnName("inativa");

                entity.Property(e => e.Info1)
                    .HasColumnName("info1")
                    .HasMaxLength(50);

                entity.Property(e => e.Info2)
                    .HasColumnName("info2")
                    .HasMaxLength(50);

                entity.Property(e => e.Info3)
                    .HasColumnName("info3")
                    .HasMaxLength(50);

                entity.Property(e => e.Token)
                    .HasColumnName("token")
                    .HasMaxLength(300);

                entity.HasOne(d => d.IdProfissionaisNavigation)
                    .WithMany(p => p.ProfissionaisDispositivos)
                    .HasForeignKey(d => d.IdProfissionais)
                    .HasConstraintName("FK_ProfissionaisDispositivos_Profissionais");
            });

            // Referenced by Anunciantes. Descricao is NOT NULL, so a new type without a
            // description fails on save.
            modelBuilder.Entity<TipoAnunciantes>(entity =>
            {
                entity.HasKey(e => e.IdTipoAnunciantes);

                entity.Property(e => e.IdTipoAnunciantes).HasColumnName("idTipoAnunciantes");

                entity.Property(e => e.Descricao)
                    .IsRequired()
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.Inativo).HasColumnName("inativo");
            });

            // Referenced by Produtos. Unlike TipoAnunciantes, its Descricao is not marked
            // required, so a new row may leave it null.
            modelBuilder.Entity<TipoProduto>(entity =>
            {
                entity.HasKey(e => e.IdTipoProduto);

                entity.Property(e => e.IdTipoProduto).HasColumnName("idTipoProduto");

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.Inativo).HasColumnName("inativo");
            });

            // Keyed by a 2-character code supplied by the application. Municipios rows reference
            // it, and it references Paises.
            modelBuilder.Entity<Uf>(entity =>
            {
                // Names the key constraint PK_uf, matching the existing database.
                entity.HasKey(e => e.CodigoUf)
                    .HasName("PK_uf");

                // Pins the table name to UF. Without this line, the convention would take the name
                // from the DbSet property Uf.
                entity.ToTable("UF");

                // ValueGeneratedNever makes the caller supply the code. An insert without it
                // fails, and the column rejects codes longer than 2 characters.
                entity.Property(e => e.CodigoUf)
                    .HasColumnName("codigoUF")
                    .HasMaxLength(2)
                    .ValueGeneratedNever();

                // AliquotaInterestadual, AliquotaInterna and Fcp share decimal(20, 10), so values
                // such as 12.5 or 0.0000000001 are kept exactly, while an eleventh decimal place
                // is not stored.
                entity.Property(e => e.AliquotaInterestadual)
                    .HasColumnName("aliquotaInterestadual")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.AliquotaInterna)
                    .HasColumnName("aliquotaInterna")
                    .HasColumnType("decimal(20, 10)");

                // Codigo is a separate 5-character column, not the key. Municipios joins on
                // CodigoUf, not on this value.
                entity.Property(e => e.Codigo)
                    .HasColumnName("codigo")
                    .HasMaxLength(5);

                entity.Property(e => e.CodigoPais)
                    .HasColumnName("codigoPais")
                    .HasMaxLength(5);

                entity.Property(e => e.Fcp)
                    .HasColumnName("fcp")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(60);

                // CodigoPais is a string that is not marked required, so this relationship is
                // optional. EF's default delete behavior for it is ClientSetNull, which nulls the
                // key on tracked Uf rows when a Paises row is deleted.
                entity.HasOne(d => d.CodigoPaisNavigation)
                    .WithMany(p => p.Uf)
                    .HasForeignKey(d => d.CodigoPais)
                    .HasConstraintName("FK_uf_paises");
            });
        }
    }
}
