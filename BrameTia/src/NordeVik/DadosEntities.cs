/*
 * Maps a set of entity classes onto a relational schema through Entity Framework Core. Each class
 * gets a DbSet for queries and changes, and OnModelCreating gives it its key, column names, SQL
 * types, lengths, database defaults, indexes and foreign keys. EF Core builds the model from
 * OnModelCreating once per context type and reuses it for later instances, so every query and
 * SaveChanges through these DbSets follows the mappings below. OrdemServico and Pessoa are the
 * hubs: ImagensOs, PessoasOrdemServico and SolucoesOrdemServico point at both, and several other
 * entities point at Pessoa. Pessoa also refers to itself and to Municipios, Uf and Situacao.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace BrameTia.NordeVik
{
    /// <summary>
    /// Each instance tracks the entities it loads or attaches and writes their changes on
    /// SaveChanges. A DbContext instance is not thread-safe, so concurrent work needs separate
    /// instances.
    /// </summary>
    public class DadosEntities : DbContext
    {
        /// <summary>
        /// This constructor passes no options to DbContext, so this class itself sets no database
        /// provider for instances created this way.
        /// </summary>
        public DadosEntities()
        {
        }

        /// <summary>
        /// Used when options are built outside, for example by AddDbContext&lt;DadosEntities&gt;.
        /// The generic DbContextOptions&lt;DadosEntities&gt; ties the options to this context type,
        /// so options built for another context cannot be passed here.
        /// </summary>
        public DadosEntities(DbContextOptions<DadosEntities> options)
            : base(options)
        {
        }

        /// <summary>
        /// The sets are virtual so a derived class or a mocking library can override them. Each
        /// set's property name also becomes the default table name for its entity, except where
        /// ToTable below sets another name.
        /// </summary>
        public virtual DbSet<ConfigSiteApp> ConfigSiteApp { get; set; }
        public virtual DbSet<EmaisEnviados> EmaisEnviados { get; set; }
        public virtual DbSet<ImagensOs> ImagensOs { get; set; }
        public virtual DbSet<LogErrosAlertas> LogErrosAlertas { get; set; }
        public virtual DbSet<MensagemHome> MensagemHome { get; set; }
        public virtual DbSet<Municipios> Municipios { get; set; }
        public virtual DbSet<OrdemServico> OrdemServico { get; set; }
        public virtual DbSet<Pessoa> Pessoa { get; set; }
        public virtual DbSet<PessoaDispositivos> PessoaDispositivos { get; set; }
        public virtual DbSet<PessoaFisica> PessoaFisica { get; set; }
        public virtual DbSet<PessoaJuridica> PessoaJuridica { get; set; }
        public virtual DbSet<PessoasOrdemServico> PessoasOrdemServico { get; set; }
        public virtual DbSet<Situacao> Situacao { get; set; }
        public virtual DbSet<SolucoesOrdemServico> SolucoesOrdemServico { get; set; }
        public virtual DbSet<StatusOrdemServico> StatusOrdemServico { get; set; }
        public virtual DbSet<Suporte> Suporte { get; set; }
        public virtual DbSet<Uf> Uf { get; set; }

        /// <summary>
        /// Each Entity&lt;T&gt; block configures one entity independently, so the blocks can be
        /// reordered. A relationship may name an entity before its own block appears, because the
        /// builder adds entity types as it meets them. Relationships are configured from the
        /// dependent side: HasOne names the principal, WithMany or WithOne names the principal's
        /// navigation back, and HasForeignKey names the dependent's column.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigSiteApp>(entity =>
            {
                // HasKey is needed because EF Core's key convention only recognises a property
                // called Id or <TypeName>Id, such as ConfigSiteAppId. A name like IdConfigSiteApp
                // matches neither, so without this call the model fails to build for lack of a
                // primary key. Every block below declares its key the same way for the same
                // reason.
                entity.HasKey(e => e.IdConfigSiteApp);

                // Column names are camelCase while the properties are PascalCase, so each property
                // needs an explicit HasColumnName. Removing one makes EF query a column named
                // after the property itself.
                entity.Property(e => e.IdConfigSiteApp).HasColumnName("idConfigSiteApp");

                // IsRequired makes the column NOT NULL, but the database default still applies:
                // when a new row's CodigoMun is null, the CLR default for a string, EF leaves the
                // column out of the INSERT. The server then fills in the default expression and EF
                // reads the stored value back. The 7-character limit matches
                // Municipios.CodigoMunicipio, although no relationship to Municipios is configured
                // for this column.
                entity.Property(e => e.CodigoMun)
                    .IsRequired()
                    .HasColumnName("codigoMun")
                    .HasMaxLength(7)
                    .HasDefaultValueSql("((2800308))");

                // HasMaxLength shapes the column type and parameter size, but EF does not check
                // the length before saving. A longer string reaches the database, which decides
                // whether to reject it.
                entity.Property(e => e.EmailPadrao)
                    .HasColumnName("emailPadrao")
                    .HasMaxLength(200);

                entity.Property(e => e.Info1).HasColumnName("info1");

                entity.Property(e => e.Info2).HasColumnName("info2");

                entity.Property(e => e.Info3).HasColumnName("info3");

                // decimal(20, 10) keeps 20 digits in total, with 10 after the point, which leaves
                // 10 digits before it. A value such as 12.123456789012 loses its last two
                // fractional digits, and any value from 10000000000 upwards does not fit. Latitude
                // and Longitude share this type with every decimal column below.
                entity.Property(e => e.Latitude)
                    .HasColumnName("latitude")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Longitude)
                    .HasColumnName("longitude")
                    .HasColumnType("decimal(20, 10)");

                // Same pattern as CodigoMun: a null Municipio on insert is omitted, and the
                // database supplies the shown literal. The N prefix marks the literal as Unicode
                // in T-SQL, and the whole expression is sent to the server as written.
                entity.Property(e => e.Municipio)
                    .IsRequired()
                    .HasColumnName("municipio")
                    .HasMaxLength(60)
                    .HasDefaultValueSql("(N'Aracaju')");

                entity.Property(e => e.SendSms).HasColumnName("sendSMS");

                entity.Property(e => e.SendSms2).HasColumnName("sendSMS2");

                entity.Property(e => e.SendSms3).HasColumnName("sendSMS3");

                entity.Property(e => e.SendSms4).HasColumnName("sendSMS4");

                entity.Property(e => e.SendSms5).HasColumnName("sendSMS5");

                entity.Property(e => e.SmsPadrao)
                    .HasColumnName("smsPadrao")
                    .HasMaxLength(200);

                // When a new row's Take holds its CLR default, EF omits the column and the
                // database stores 50. An insert that leaves Take unset therefore reads back with
                // Take equal to 50.
                entity.Property(e => e.Take)
                    .HasColumnName("take")
                    .HasDefaultValueSql("((50))");

                entity.Property(e => e.Texto1).HasColumnName("texto1");

                entity.Property(e => e.Texto2).HasColumnName("texto2");

                entity.Property(e => e.Texto3).HasColumnName("texto3");

                entity.Property(e => e.Texto4).HasColumnName("texto4");

                entity.Property(e => e.TipoCompressaoImg).HasColumnName("tipoCompressaoImg");

                entity.Property(e => e.TipoCompressaoVideo).HasColumnName("tipoCompressaoVideo");
            });

            // Configures EmaisEnviados with the same explicit key and camelCase column naming. It
            // has no relationships, so its rows stand alone and deleting other entities never
            // affects them.
            modelBuilder.Entity<EmaisEnviados>(entity =>
            {
                entity.HasKey(e => e.IdEmaisEnviados);

                entity.Property(e => e.IdEmaisEnviados).HasColumnName("idEmaisEnviados");

                entity.Property(e => e.Assunto).HasColumnName("assunto");

                entity.Property(e => e.ComAnexo).HasColumnName("comAnexo");

                // SQL Server datetime has a narrower range and coarser precision than .NET
                // DateTime. Times are rounded to steps of about 3 milliseconds, so a DateTime
                // written and read back may differ slightly, and DateTime.MinValue cannot be
                // stored. Every datetime column in this model behaves this way.
                entity.Property(e => e.DataEnvio)
                    .HasColumnName("dataEnvio")
                    .HasColumnType("datetime");

                // De allows only 20 characters while Para allows 200, so the same address text can
                // fit in Para and still be too long for De.
                entity.Property(e => e.De)
                    .HasColumnName("de")
                    .HasMaxLength(20);

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.Erro).HasColumnName("erro");

                entity.Property(e => e.Mensagem).HasColumnName("mensagem");

                // Ok defaults to 1 on the server. An insert that leaves Ok at its CLR default is
                // sent without the column, and the stored value becomes 1 rather than the value
                // held in memory.
                entity.Property(e => e.Ok)
                    .IsRequired()
                    .HasColumnName("ok")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.Para)
                    .HasColumnName("para")
                    .HasMaxLength(200);
            });

            // Configures images that can belong to a Pessoa through IdAnalista and to an
            // OrdemServico through IdOs. The Idu and IdOsgenerica columns are plain values with no
            // relationship configured, so the database does not check them against any table.
            modelBuilder.Entity<ImagensOs>(entity =>
            {
                entity.HasKey(e => e.IdImagensOs);

                // Without ToTable the table name would come from the DbSet property, ImagensOs.
                // This call maps the entity to ImagensOS, whose casing differs.
                entity.ToTable("ImagensOS");

                entity.Property(e => e.IdImagensOs).HasColumnName("idImagensOS");

                entity.Property(e => e.TamanhoMinhatura).HasColumnName("tamanhoMinhatura");

                entity.Property(e => e.Tamanho).HasColumnName("tamanho");

                entity.Property(e => e.DataFoto)
                    .HasColumnName("dataFoto")
                    .HasColumnType("datetime");

                entity.Property(e => e.Descricao).HasColumnName("descricao");

                entity.Property(e => e.Foto).HasColumnName("foto");

                entity.Property(e => e.IdAnalista).HasColumnName("idAnalista");

                entity.Property(e => e.IdOs).HasColumnName("idOS");

                entity.Property(e => e.IdOsgenerica).HasColumnName("idOSGenerica");

                // The Idu-style columns are strings of at most 50 characters. They are mapped only
                // as values, so nothing here links IduOs or IduSolucao to the matching
                // OrdemServico or SolucoesOrdemServico rows.
                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.IduOs)
                    .HasColumnName("iduOS")
                    .HasMaxLength(50);

                entity.Property(e => e.IduOsgenerica)
                    .HasColumnName("iduOSGenerica")
                    .HasMaxLength(50);

                entity.Property(e => e.IduSolucao)
                    .HasColumnName("iduSolucao")
                    .HasMaxLength(50);

                entity.Property(e => e.Invisivel).HasColumnName("invisivel");

                entity.Property(e => e.Lixo).HasColumnName("lixo");

                entity.Property(e => e.NomePasta).HasColumnName("nomePasta");

                entity.Property(e => e.Observacao).HasColumnName("observacao");

                entity.Property(e => e.Padrao).HasColumnName("padrao");

                entity.Property(e => e.PathFisico)
                    .HasColumnName("pathFisico")
                    .HasMaxLength(200);

                entity.Property(e => e.Titulo)
                    .HasColumnName("titulo")
                    .HasMaxLength(200);

                // IdAnalista is the foreign key to Pessoa, and Pessoa.ImagensOs is the collection
                // that lists the images pointing at a person. HasConstraintName fixes the database
                // constraint name used when the schema is generated and reported in constraint
                // errors.
                entity.HasOne(d => d.IdAnalistaNavigation)
                    .WithMany(p => p.ImagensOs)
                    .HasForeignKey(d => d.IdAnalista)
                    .HasConstraintName("FK_ImagensOS_Pessoa");

                // IdOs links the image to its OrdemServico, and OrdemServico.ImagensOs lists the
                // images for an order. No OnDelete is given, so EF Core uses its default delete
                // behaviour for this relationship.
                entity.HasOne(d => d.IdOsNavigation)
                    .WithMany(p => p.ImagensOs)
                    .HasForeignKey(d => d.IdOs)
                    .HasConstraintName("FK_ImagensOS_OrdemServico");
            });

            // Configures the error and alert log. Most of its free-text columns use the text type,
            // and IdPessoa is the only column tied to another table.
            modelBuilder.Entity<LogErrosAlertas>(entity =>
            {
                entity.HasKey(e => e.IdLogErrosAlertas);

                entity.Property(e => e.IdLogErrosAlertas).HasColumnName("idLogErrosAlertas");

                entity.Property(e => e.Data)
                    .HasColumnName("data")
                    .HasColumnType("datetime");

                // text is a legacy large-value type in SQL Server and is not Unicode, so
                // characters outside the database code page do not round-trip. The nvarchar
                // columns that HasMaxLength produces for strings elsewhere do not have this limit.
                entity.Property(e => e.Detalhes)
                    .HasColumnName("detalhes")
                    .HasColumnType("text");

                entity.Property(e => e.Erro)
                    .HasColumnName("erro")
                    .HasColumnType("text");

                entity.Property(e => e.HostName)
                    .HasColumnName("hostName")
                    .HasColumnType("text");

                // Id1, Id2 and IdTipoErroAlerta are stored as plain values, and no relationship
                // validates them against another table.
                entity.Property(e => e.Id1).HasColumnName("id1");

                entity.Property(e => e.Id2).HasColumnName("id2");

                entity.Property(e => e.IdPessoa).HasColumnName("idPessoa");

                entity.Property(e => e.IdTipoErroAlerta).HasColumnName("idTipoErroAlerta");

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

                // IdPessoa links a log entry to a Pessoa. The inverse collection
                // Pessoa.LogErrosAlertas lets a person's entries be loaded through the navigation.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.LogErrosAlertas)
                    .HasForeignKey(d => d.IdPessoa)
                    .HasConstraintName("FK_LogErrosAlertas_Pessoa");
            });

            // Configures MensagemHome. Its colour columns share the required-with-default pattern
            // also used by Situacao and StatusOrdemServico, and it has no relationships.
            modelBuilder.Entity<MensagemHome>(entity =>
            {
                entity.HasKey(e => e.IdMensagemHome);

                entity.Property(e => e.IdMensagemHome).HasColumnName("idMensagemHome");

                entity.Property(e => e.TamanhoMinhatura).HasColumnName("tamanhoMinhatura");

                entity.Property(e => e.Tamanho).HasColumnName("tamanho");

                // CorFonte and CorFundo are NOT NULL, but a null value on insert is omitted so the
                // database stores the shown literal. As with the other defaults, the expression is
                // passed to the server unchanged.
                entity.Property(e => e.CorFonte)
                    .IsRequired()
                    .HasColumnName("corFonte")
                    .HasMaxLength(50)
                    .HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo)
                    .IsRequired()
                    .HasColumnName("corFundo")
                    .HasMaxLength(50)
                    .HasDefaultValueSql("(N'White')");

                entity.Property(e => e.DataFim)
                    .HasColumnName("dataFim")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataInicio)
                    .HasColumnName("dataInicio")
                    .HasColumnType("datetime");

                entity.Property(e => e.Grupo1)
                    .HasColumnName("grupo1")
                    .HasMaxLength(200);

                entity.Property(e => e.Grupo2)
                    .HasColumnName("grupo2")
                    .HasMaxLength(200);

                entity.Property(e => e.Grupo3)
                    .HasColumnName("grupo3")
                    .HasMaxLength(200);

                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.Imagem).HasColumnName("imagem");

                entity.Property(e => e.Invisivel).HasColumnName("invisivel");

                entity.Property(e => e.Lixo).HasColumnName("lixo");

                // Mensagem is required and has no database default. A new MensagemHome with a null
                // Mensagem is sent as NULL, and the database rejects the insert.
                entity.Property(e => e.Mensagem)
                    .IsRequired()
                    .HasColumnName("mensagem");

                entity.Property(e => e.NomeUsuarios).HasColumnName("nomeUsuarios");

                entity.Property(e => e.Padrao).HasColumnName("padrao");

                entity.Property(e => e.Padrao2).HasColumnName("padrao2");

                entity.Property(e => e.Pessoa)
                    .HasColumnName("pessoa")
                    .HasMaxLength(200);

                entity.Property(e => e.Qrcode)
                    .HasColumnName("qrcode")
                    .HasMaxLength(200);
            });

            // Municipios is keyed by a code string rather than a generated number, and each row
            // points at its Uf. Pessoa and OrdemServico refer to rows here by that code.
            modelBuilder.Entity<Municipios>(entity =>
            {
                entity.HasKey(e => e.CodigoMunicipio);

                // ValueGeneratedNever means the caller supplies every CodigoMunicipio, and EF
                // never expects the database to create one. Inserting two rows with the same code
                // fails on the primary key.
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

                // CodigoUf here is limited to 2 characters, the same length as the Uf key. Keeping
                // the two lengths equal keeps every key value storable on both sides of the
                // relationship.
                entity.HasOne(d => d.CodigoUfNavigation)
                    .WithMany(p => p.Municipios)
                    .HasForeignKey(d => d.CodigoUf)
                    .HasConstraintName("FK_municipios_uf");
            });

            // Configures OrdemServico, the widest entity. It has two parallel address groups, the
            // plain fields and a set suffixed Ref, each with its own municipality and state
            // relationship. It also points at Pessoa three times and at StatusOrdemServico once.
            modelBuilder.Entity<OrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdOrdemServico);

                // These three non-unique indexes are declared with fixed names, so schema
                // generation creates them under those names. They cover DataAbertura,
                // IdDestinatario and IdStatusOrdemServico, which allows lookups by opening date,
                // recipient or status to use an index.
                entity.HasIndex(e => e.DataAbertura)
                    .HasName("IX_OrdemServico_2");

                entity.HasIndex(e => e.IdDestinatario)
                    .HasName("IX_OrdemServico_1");

                entity.HasIndex(e => e.IdStatusOrdemServico)
                    .HasName("IX_OrdemServico");

                entity.Property(e => e.IdOrdemServico).HasColumnName("idOrdemServico");

                entity.Property(e => e.Bairro)
                    .HasColumnName("bairro")
                    .HasMaxLength(60);

                entity.Property(e => e.BairroRef)
                    .HasColumnName("bairroRef")
                    .HasMaxLength(60);

                // Cep and CepRef allow 50 characters here, while Pessoa.Cep allows only 8. A
                // postal code copied from an order to a person can therefore be too long for the
                // person's column.
                entity.Property(e => e.Cep)
                    .HasColumnName("cep")
                    .HasMaxLength(50);

                entity.Property(e => e.CepRef)
                    .HasColumnName("cepRef")
                    .HasMaxLength(50);

                entity.Property(e => e.CodigoMunicipio)
                    .HasColumnName("codigoMunicipio")
                    .HasMaxLength(7);

                entity.Property(e => e.CodigoMunicipioRef)
                    .HasColumnName("codigoMunicipioRef")
                    .HasMaxLength(7);

                entity.Property(e => e.CodigoUf)
                    .HasColumnName("codigoUF")
                    .HasMaxLength(2);

                entity.Property(e => e.CodigoUfref)
                    .HasColumnName("codigoUFRef")
                    .HasMaxLength(2);

                entity.Property(e => e.Complemento)
                    .HasColumnName("complemento")
                    .HasMaxLength(60);

                entity.Property(e => e.ComplementoRef)
                    .HasColumnName("complementoRef")
                    .HasMaxLength(60);

                entity.Property(e => e.DataAbertura)
                    .HasColumnName("dataAbertura")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataAgendamento)
                    .HasColumnName("dataAgendamento")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataConcluido)
                    .HasColumnName("dataConcluido")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataEntregue)
                    .HasColumnName("dataEntregue")
                    .HasColumnType("datetime");

                // The numbered DataExec, DataRef, PrazoRef and Status groups each map to ten
                // separate columns. Each call configures one property on its own, so the 1, 10, 2
                // ordering of the calls has no effect on the mapping.
                entity.Property(e => e.DataExec1)
                    .HasColumnName("dataExec1")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec10)
                    .HasColumnName("dataExec10")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec2)
                    .HasColumnName("dataExec2")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec3)
                    .HasColumnName("dataExec3")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec4)
                    .HasColumnName("dataExec4")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec5)
                    .HasColumnName("dataExec5")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec6)
                    .HasColumnName("dataExec6")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec7)
                    .HasColumnName("dataExec7")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec8)
                    .HasColumnName("dataExec8")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataExec9)
                    .HasColumnName("dataExec9")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataNovaOs)
                    .HasColumnName("dataNovaOS")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef1)
                    .HasColumnName("dataRef1")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef10)
                    .HasColumnName("dataRef10")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef2)
                    .HasColumnName("dataRef2")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef3)
                    .HasColumnName("dataRef3")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef4)
                    .HasColumnName("dataRef4")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef5)
                    .HasColumnName("dataRef5")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef6)
                    .HasColumnName("dataRef6")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef7)
                    .HasColumnName("dataRef7")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef8)
                    .HasColumnName("dataRef8")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataRef9)
                    .HasColumnName("dataRef9")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataValidadeContrato)
                    .HasColumnName("dataValidadeContrato")
                    .HasColumnType("datetime");

                // Desconto and the Valor columns below use decimal(20, 10). A discount of
                // 0.12345678901 keeps only 0.1234567890, and amounts of ten billion or more do not
                // fit.
                entity.Property(e => e.Desconto)
                    .HasColumnName("desconto")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.DescricaoMais).HasColumnName("descricaoMais");

                entity.Property(e => e.DescricaoMais2).HasColumnName("descricaoMais2");

                // DescricaoOcorrencia, LogAcoes, ObsSatisfacao and Observacao use the non-Unicode
                // text type. The other descriptive strings here are length-limited Unicode
                // columns.
                entity.Property(e => e.DescricaoOcorrencia)
                    .HasColumnName("descricaoOcorrencia")
                    .HasColumnType("text");

                entity.Property(e => e.DescricaoPontuacao).HasColumnName("descricaoPontuacao");

                entity.Property(e => e.DescricaoRef)
                    .HasColumnName("descricaoRef")
                    .HasMaxLength(200);

                entity.Property(e => e.Externa).HasColumnName("externa");

                entity.Property(e => e.Faturada).HasColumnName("faturada");

                entity.Property(e => e.Garantia).HasColumnName("garantia");

                // The Id columns from here to IdVendedor are plain values unless a relationship
                // below names them. Only IdAnalistaInicial, IdDestinatario, IdPessoaRecebeu and
                // IdStatusOrdemServico are checked as foreign keys.
                entity.Property(e => e.IdAnalistaInicial).HasColumnName("idAnalistaInicial");

                entity.Property(e => e.IdAnimais).HasColumnName("idAnimais");

                entity.Property(e => e.IdCupomFiscalVenda).HasColumnName("idCupomFiscalVenda");

                entity.Property(e => e.IdDestinatario).HasColumnName("idDestinatario");

                entity.Property(e => e.IdDevices).HasColumnName("idDevices");

                entity.Property(e => e.IdDevolucoes).HasColumnName("idDevolucoes");

                entity.Property(e => e.IdEcf).HasColumnName("idECF");

                entity.Property(e => e.IdFormaPagamento).HasColumnName("idFormaPagamento");

                entity.Property(e => e.IdPessoaRecebeu).HasColumnName("idPessoaRecebeu");

                entity.Property(e => e.IdPreVendas).HasColumnName("idPreVendas");

                entity.Property(e => e.IdRequisicao).HasColumnName("idRequisicao");

                entity.Property(e => e.IdSatisfacaoOrdemServico).HasColumnName("idSatisfacaoOrdemServico");

                entity.Property(e => e.IdStatusOrdemServico).HasColumnName("idStatusOrdemServico");

                entity.Property(e => e.IdTipoOs).HasColumnName("idTipoOS");

                entity.Property(e => e.IdVeiculos).HasColumnName("idVeiculos");

                entity.Property(e => e.IdVendedor).HasColumnName("idVendedor");

                entity.Property(e => e.IdentManual)
                    .HasColumnName("identManual")
                    .HasMaxLength(50);

                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.Lixo).HasColumnName("lixo");

                entity.Property(e => e.LogAcoes)
                    .HasColumnName("logAcoes")
                    .HasColumnType("text");

                entity.Property(e => e.Logradouro)
                    .HasColumnName("logradouro")
                    .HasMaxLength(60);

                entity.Property(e => e.LogradouroRef)
                    .HasColumnName("logradouroRef")
                    .HasMaxLength(60);

                entity.Property(e => e.Manutencao).HasColumnName("manutencao");

                entity.Property(e => e.MotivoCancelamento).HasColumnName("motivoCancelamento");

                entity.Property(e => e.Numero)
                    .HasColumnName("numero")
                    .HasMaxLength(60);

                // A new order whose NumeroFotos holds its CLR default is inserted without the
                // column, and the database stores 0.
                entity.Property(e => e.NumeroFotos)
                    .HasColumnName("numeroFotos")
                    .HasDefaultValueSql("((0))");

                entity.Property(e => e.NumeroRef)
                    .HasColumnName("numeroRef")
                    .HasMaxLength(60);

                entity.Property(e => e.ObsInterna).HasColumnName("obsInterna");

                entity.Property(e => e.ObsSatisfacao)
                    .HasColumnName("obsSatisfacao")
                    .HasColumnType("text");

                entity.Property(e => e.Observacao)
                    .HasColumnName("observacao")
                    .HasColumnType("text");

                entity.Property(e => e.Operador)
                    .HasColumnName("operador")
                    .HasMaxLength(200);

                entity.Property(e => e.PagamentoParcial).HasColumnName("pagamentoParcial");

                entity.Property(e => e.Parcelas).HasColumnName("parcelas");

                entity.Property(e => e.PessoaContato)
                    .HasColumnName("pessoaContato")
                    .HasMaxLength(200);

                entity.Property(e => e.PontoReferencia)
                    .HasColumnName("pontoReferencia")
                    .HasMaxLength(200);

                entity.Property(e => e.PontoReferenciaRef)
                    .HasColumnName("pontoReferenciaRef")
                    .HasMaxLength(200);

                entity.Property(e => e.Pontuacao).HasColumnName("pontuacao");

                entity.Property(e => e.Prazo).HasColumnName("prazo");

                entity.Property(e => e.PrazoRef1).HasColumnName("prazoRef1");

                entity.Property(e => e.PrazoRef10).HasColumnName("prazoRef10");

                entity.Property(e => e.PrazoRef2).HasColumnName("prazoRef2");

                entity.Property(e => e.PrazoRef3).HasColumnName("prazoRef3");

                entity.Property(e => e.PrazoRef4).HasColumnName("prazoRef4");

                entity.Property(e => e.PrazoRef5).HasColumnName("prazoRef5");

                entity.Property(e => e.PrazoRef6).HasColumnName("prazoRef6");

                entity.Property(e => e.PrazoRef7).HasColumnName("prazoRef7");

                entity.Property(e => e.PrazoRef8).HasColumnName("prazoRef8");

                entity.Property(e => e.PrazoRef9).HasColumnName("prazoRef9");

                entity.Property(e => e.Reunioes).HasColumnName("reunioes");

                entity.Property(e => e.Status1).HasColumnName("status1");

                entity.Property(e => e.Status10).HasColumnName("status10");

                entity.Property(e => e.Status2).HasColumnName("status2");

                entity.Property(e => e.Status3).HasColumnName("status3");

                entity.Property(e => e.Status4).HasColumnName("status4");

                entity.Property(e => e.Status5).HasColumnName("status5");

                entity.Property(e => e.Status6).HasColumnName("status6");

                entity.Property(e => e.Status7).HasColumnName("status7");

                entity.Property(e => e.Status8).HasColumnName("status8");

                entity.Property(e => e.Status9).HasColumnName("status9");

                entity.Property(e => e.Telefone)
                    .HasColumnName("telefone")
                    .HasMaxLength(60);

                entity.Property(e => e.Valor)
                    .HasColumnName("valor")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Valor2)
                    .HasColumnName("valor2")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorEntrada)
                    .HasColumnName("valorEntrada")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorProd)
                    .HasColumnName("valorProd")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorServ)
                    .HasColumnName("valorServ")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Visitas).HasColumnName("visitas");

                entity.Property(e => e.VisitasExtras).HasColumnName("visitasExtras");

                // OrdemServico has two relationships to Municipios, so each one names both its
                // navigation and the matching collection on Municipios. With more than one
                // relationship to the same principal, EF cannot pair navigations by convention,
                // and leaving the names out makes the model ambiguous.
                entity.HasOne(d => d.CodigoMunicipioNavigation)
                    .WithMany(p => p.OrdemServicoCodigoMunicipioNavigation)
                    .HasForeignKey(d => d.CodigoMunicipio)
                    .HasConstraintName("FK_OrdemServico_Municipios");

                // The Ref group has its own foreign key and collection, so an order can carry two
                // different municipalities. Each is checked against Municipios on its own.
                entity.HasOne(d => d.CodigoMunicipioRefNavigation)
                    .WithMany(p => p.OrdemServicoCodigoMunicipioRefNavigation)
                    .HasForeignKey(d => d.CodigoMunicipioRef)
                    .HasConstraintName("FK_OrdemServico_Municipios1");

                // The state relationships follow the same pairing as the municipality ones.
                // Nothing here requires CodigoUf to equal the CodigoUf of the municipality named
                // in CodigoMunicipio.
                entity.HasOne(d => d.CodigoUfNavigation)
                    .WithMany(p => p.OrdemServicoCodigoUfNavigation)
                    .HasForeignKey(d => d.CodigoUf)
                    .HasConstraintName("FK_OrdemServico_UF");

                entity.HasOne(d => d.CodigoUfrefNavigation)
                    .WithMany(p => p.OrdemServicoCodigoUfrefNavigation)
                    .HasForeignKey(d => d.CodigoUfref)
                    .HasConstraintName("FK_OrdemServico_UF1");

                // Three relationships point at Pessoa: the initial analyst, the recipient and the
                // person who received the order. Each has its own collection on Pessoa, so one
                // person can appear in any of the three roles on different orders.
                entity.HasOne(d => d.IdAnalistaInicialNavigation)
                    .WithMany(p => p.OrdemServicoIdAnalistaInicialNavigation)
                    .HasForeignKey(d => d.IdAnalistaInicial)
                    .HasConstraintName("FK_OrdemServico_Pessoa2");

                entity.HasOne(d => d.IdDestinatarioNavigation)
                    .WithMany(p => p.OrdemServicoIdDestinatarioNavigation)
                    .HasForeignKey(d => d.IdDestinatario)
                    .HasConstraintName("FK_OrdemServico_Pessoa1");

                entity.HasOne(d => d.IdPessoaRecebeuNavigation)
                    .WithMany(p => p.OrdemServicoIdPessoaRecebeuNavigation)
                    .HasForeignKey(d => d.IdPessoaRecebeu)
                    .HasConstraintName("FK_OrdemServico_Pessoa");

                // ClientSetNull creates the database constraint with no cascading action. Deleting
                // a status still used by an order is rejected by the database. For orders loaded
                // into the context, EF tries to null their IdStatusOrdemServico, which fails on
                // save if that property cannot hold null.
                entity.HasOne(d => d.IdStatusOrdemServicoNavigation)
                    .WithMany(p => p.OrdemServico)
                    .HasForeignKey(d => d.IdStatusOrdemServico)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_OrdemServico_StatusOrdemServico");
            });

            // Configures Pessoa, which refers to itself three times and to Municipios, Uf and
            // Situacao. PessoaFisica, PessoaJuridica and PessoaDispositivos hang off it.
            modelBuilder.Entity<Pessoa>(entity =>
            {
                entity.HasKey(e => e.IdPessoa);

                // This index on DataUltUpdate is created under the fixed name shown when the
                // schema is generated. It lets lookups or sorts by last-update time use an index.
                entity.HasIndex(e => e.DataUltUpdate)
                    .HasName("NonClusteredIndex-20160823-082333");

                // IdPessoa is both the key and the foreign key of the one-to-one self relationship
                // below. By convention EF does not generate a key that is also a foreign key, so
                // ValueGeneratedOnAdd is declared explicitly to keep the key database-generated on
                // insert.
                entity.Property(e => e.IdPessoa)
                    .HasColumnName("idPessoa")
                    .ValueGeneratedOnAdd();

                entity.Property(e => e.AcreDescAutomatico)
                    .HasColumnName("acreDescAutomatico")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Adm).HasColumnName("adm");

                entity.Property(e => e.Alergia)
                    .HasColumnName("alergia")
                    .HasMaxLength(200);

                entity.Property(e => e.Apelido)
                    .HasColumnName("apelido")
                    .HasMaxLength(200);

                entity.Property(e => e.App).HasColumnName("app");

                entity.Property(e => e.Bairro)
                    .HasColumnName("bairro")
                    .HasMaxLength(60);

                entity.Property(e => e.BloquearAcesso).HasColumnName("bloquearAcesso");

                entity.Property(e => e.CartaoAcesso)
                    .HasColumnName("cartaoAcesso")
                    .HasMaxLength(300);

                entity.Property(e => e.Celular)
                    .HasColumnName("celular")
                    .HasMaxLength(20);

                // Cep is limited to 8 characters, so a formatted postal code with separators
                // longer than 8 characters does not fit.
                entity.Property(e => e.Cep)
                    .HasColumnName("cep")
                    .HasMaxLength(8);

                entity.Property(e => e.CnaeFiscal)
                    .HasColumnName("cnaeFiscal")
                    .HasMaxLength(50);

                entity.Property(e => e.CodProd1)
                    .HasColumnName("codProd1")
                    .HasMaxLength(60);

                entity.Property(e => e.CodProd2)
                    .HasColumnName("codProd2")
                    .HasMaxLength(60);

                entity.Property(e => e.CodProd3)
                    .HasColumnName("codProd3")
                    .HasMaxLength(60);

                entity.Property(e => e.CodProd4)
                    .HasColumnName("codProd4")
                    .HasMaxLength(60);

                entity.Property(e => e.CodProd5)
                    .HasColumnName("codProd5")
                    .HasMaxLength(60);

                entity.Property(e => e.CodProd6)
                    .HasColumnName("codProd6")
                    .HasMaxLength(60);

                entity.Property(e => e.CodigoMunicipio)
                    .HasColumnName("codigoMunicipio")
                    .HasMaxLength(7);

                entity.Property(e => e.CodigoPais)
                    .HasColumnName("codigoPais")
                    .HasMaxLength(5);

                entity.Property(e => e.CodigoProdutoPadrao)
                    .HasColumnName("codigoProdutoPadrao")
                    .HasMaxLength(50);

                entity.Property(e => e.CodigoRegimeTributario).HasColumnName("codigoRegimeTributario");

                entity.Property(e => e.CodigoUf)
                    .HasColumnName("codigoUF")
                    .HasMaxLength(2);

                entity.Property(e => e.Complemento)
                    .HasColumnName("complemento")
                    .HasMaxLength(60);

                entity.Property(e => e.Cont).HasColumnName("cont");

                entity.Property(e => e.CreditarPessoa).HasColumnName("creditarPessoa");

                entity.Property(e => e.DataCadastro)
                    .HasColumnName("dataCadastro")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataTolerancia)
                    .HasColumnName("dataTolerancia")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataUltCompra)
                    .HasColumnName("dataUltCompra")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataUltUpdate)
                    .HasColumnName("dataUltUpdate")
                    .HasColumnType("datetime");

                entity.Property(e => e.DiaVencimento).HasColumnName("diaVencimento");

                entity.Property(e => e.Digital1)
                    .HasColumnName("digital1")
                    .HasMaxLength(300);

                entity.Property(e => e.Digital2)
                    .HasColumnName("digital2")
                    .HasMaxLength(300);

                entity.Property(e => e.Digital3)
                    .HasColumnName("digital3")
                    .HasMaxLength(300);

                entity.Property(e => e.Digital4)
                    .HasColumnName("digital4")
                    .HasMaxLength(300);

                entity.Property(e => e.Digital5)
                    .HasColumnName("digital5")
                    .HasMaxLength(300);

                entity.Property(e => e.Email)
                    .HasColumnName("email")
                    .HasMaxLength(60);

                entity.Property(e => e.EmergenciaLevarPara)
                    .HasColumnName("emergenciaLevarPara")
                    .HasMaxLength(200);

                entity.Property(e => e.EmpEmit).HasColumnName("empEmit");

                entity.Property(e => e.Enfermidade)
                    .HasColumnName("enfermidade")
                    .HasMaxLength(200);

                entity.Property(e => e.EnviarSms).HasColumnName("enviarSMS");

                entity.Property(e => e.ExFunc).HasColumnName("exFunc");

                entity.Property(e => e.Facebook)
                    .HasColumnName("facebook")
                    .HasMaxLength(200);

                entity.Property(e => e.Fax)
                    .HasColumnName("fax")
                    .HasMaxLength(20);

                entity.Property(e => e.Filiacao)
                    .HasColumnName("filiacao")
                    .HasMaxLength(200);

                entity.Property(e => e.Forn).HasColumnName("forn");

                entity.Property(e => e.Func).HasColumnName("func");

                entity.Property(e => e.IdDevices).HasColumnName("idDevices");

                entity.Property(e => e.IdEstrangeiro)
                    .HasColumnName("idEstrangeiro")
                    .HasMaxLength(20);

                entity.Property(e => e.IdFichasTreino).HasColumnName("idFichasTreino");

                entity.Property(e => e.IdGruposPessoa).HasColumnName("idGruposPessoa");

                entity.Property(e => e.IdPlanosPessoa).HasColumnName("idPlanosPessoa");

                entity.Property(e => e.IdResponsavel).HasColumnName("idResponsavel");

                // A new Pessoa whose IdSituacao holds its CLR default is inserted without the
                // column, and the database stores 1. Because IdSituacao is a foreign key to
                // Situacao, such inserts only succeed while a Situacao row with IdSituacao 1
                // exists.
                entity.Property(e => e.IdSituacao)
                    .HasColumnName("idSituacao")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.IdTipoIe).HasColumnName("idTipoIE");

                entity.Property(e => e.IdVendedor).HasColumnName("idVendedor");

                entity.Property(e => e.Iest)
                    .HasColumnName("iest")
                    .HasMaxLength(20);

                entity.Property(e => e.Importada).HasColumnName("importada");

                entity.Property(e => e.InscricaoEstadual).HasColumnName("inscricaoEstadual");

                entity.Property(e => e.IsentaContribuicao).HasColumnName("isentaContribuicao");

                entity.Property(e => e.LimiteCredito)
                    .HasColumnName("limiteCredito")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.Logradouro)
                    .HasColumnName("logradouro")
                    .HasMaxLength(60);

                entity.Property(e => e.MaeEmail)
                    .HasColumnName("maeEmail")
                    .HasMaxLength(200);

                entity.Property(e => e.MaeFoneCom)
                    .HasColumnName("maeFoneCom")
                    .HasMaxLength(30);

                entity.Property(e => e.MaeFoneRes)
                    .HasColumnName("maeFoneRes")
                    .HasMaxLength(30);

                entity.Property(e => e.Medicacao)
                    .HasColumnName("medicacao")
                    .HasMaxLength(200);

                entity.Property(e => e.Messenger)
                    .HasColumnName("messenger")
                    .HasMaxLength(200);

                entity.Property(e => e.NaoExibirNasBuscas).HasColumnName("naoExibirNasBuscas");

                // Nome is required and has no default, so a Pessoa with a null Nome is rejected by
                // the database on insert or update.
                entity.Property(e => e.Nome)
                    .IsRequired()
                    .HasColumnName("nome")
                    .HasMaxLength(60);

                entity.Property(e => e.Numero)
                    .HasColumnName("numero")
                    .HasMaxLength(60);

                entity.Property(e => e.ObsMotivo).HasColumnName("obsMotivo");

                entity.Property(e => e.Observacao).HasColumnName("observacao");

                entity.Property(e => e.Operador)
                    .HasColumnName("operador")
                    .HasMaxLength(200);

                entity.Property(e => e.PaiEmail)
                    .HasColumnName("paiEMail")
                    .HasMaxLength(200);

                entity.Property(e => e.PaiFoneCom)
                    .HasColumnName("paiFoneCom")
                    .HasMaxLength(30);

                entity.Property(e => e.PaiFoneRes)
                    .HasColumnName("paiFoneRes")
                    .HasMaxLength(30);

                entity.Property(e => e.PessoaRma).HasColumnName("pessoaRMA");

                entity.Property(e => e.PlanoSaude)
                    .HasColumnName("planoSaude")
                    .HasMaxLength(200);

                entity.Property(e => e.PontoReferencia)
                    .HasColumnName("pontoReferencia")
                    .HasMaxLength(200);

                entity.Property(e => e.QuerReceberSms).HasColumnName("querReceberSMS");

                entity.Property(e => e.RecebeMerchan).HasColumnName("recebeMerchan");

                entity.Property(e => e.ResponsavelEmail)
                    .HasColumnName("responsavelEMail")
                    .HasMaxLength(200);

                entity.Property(e => e.ResponsavelFoneCom)
                    .HasColumnName("responsavelFoneCom")
                    .HasMaxLength(30);

                entity.Property(e => e.ResponsavelFoneRes)
                    .HasColumnName("responsavelFoneRes")
                    .HasMaxLength(30);

                // SenhaAcesso, UsuarioAcesso, CartaoAcesso and the Digital columns are plain
                // strings of up to 300 characters. This mapping stores whatever value the entity
                // holds.
                entity.Property(e => e.SenhaAcesso)
                    .HasColumnName("senhaAcesso")
                    .HasMaxLength(300);

                entity.Property(e => e.Sinaliza).HasColumnName("sinaliza");

                entity.Property(e => e.Telefone)
                    .HasColumnName("telefone")
                    .HasMaxLength(20);

                entity.Property(e => e.Telefone2)
                    .HasColumnName("telefone2")
                    .HasMaxLength(20);

                entity.Property(e => e.TipoAcreDesc).HasColumnName("tipoAcreDesc");

                entity.Property(e => e.Transp).HasColumnName("transp");

                entity.Property(e => e.UsuarioAcesso)
                    .HasColumnName("usuarioAcesso")
                    .HasMaxLength(300);

                entity.Property(e => e.ValorProd1)
                    .HasColumnName("valorProd1")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorProd2)
                    .HasColumnName("valorProd2")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorProd3)
                    .HasColumnName("valorProd3")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorProd4)
                    .HasColumnName("valorProd4")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorProd5)
                    .HasColumnName("valorProd5")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorProd6)
                    .HasColumnName("valorProd6")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.ValorUltSinaliza)
                    .HasColumnName("valorUltSinaliza")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.WhatsMessenger)
                    .HasColumnName("whatsMessenger")
                    .HasMaxLength(50);

                // CodigoMunicipio and CodigoUf are checked against Municipios and Uf separately.
                // The mapping does not require the chosen municipality to belong to the person's
                // state.
                entity.HasOne(d => d.CodigoMunicipioNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.CodigoMunicipio)
                    .HasConstraintName("FK_Pessoa_municipios");

                entity.HasOne(d => d.CodigoUfNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.CodigoUf)
                    .HasConstraintName("FK_Pessoa_uf");

                // This one-to-one relationship uses IdPessoa as the foreign key to Pessoa itself,
                // so a row can only point at the Pessoa with its own key. HasForeignKey<Pessoa> is
                // needed because in a one-to-one EF cannot tell which side is dependent unless the
                // type is named.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithOne(p => p.InverseIdPessoaNavigation)
                    .HasForeignKey<Pessoa>(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Pessoa_Pessoa2");

                // IdResponsavel lets one Pessoa point at another as its responsible person.
                // InverseIdResponsavelNavigation on the target lists every person pointing at it.
                entity.HasOne(d => d.IdResponsavelNavigation)
                    .WithMany(p => p.InverseIdResponsavelNavigation)
                    .HasForeignKey(d => d.IdResponsavel)
                    .HasConstraintName("FK_Pessoa_Pessoa1");

                // ClientSetNull on Situacao means the database does not cascade, so deleting a
                // Situacao still used by any Pessoa is rejected.
                entity.HasOne(d => d.IdSituacaoNavigation)
                    .WithMany(p => p.Pessoa)
                    .HasForeignKey(d => d.IdSituacao)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Pessoa_Situacao");

                // IdVendedor is a second self-reference of the same shape as IdResponsavel, with
                // its own inverse collection. The two roles can point at the same or at different
                // people.
                entity.HasOne(d => d.IdVendedorNavigation)
                    .WithMany(p => p.InverseIdVendedorNavigation)
                    .HasForeignKey(d => d.IdVendedor)
                    .HasConstraintName("FK_Pessoa_Pessoa");
            });

            // Configures the devices registered for a Pessoa, one row per device with its token. A
            // person can have any number of rows, and the Inativa flag is stored alongside them.
            modelBuilder.Entity<PessoaDispositivos>(entity =>
            {
                entity.HasKey(e => e.IdPessoaDispositivos);

                entity.Property(e => e.IdPessoaDispositivos).HasColumnName("idPessoaDispositivos");

                entity.Property(e => e.DataToken)
                    .HasColumnName("dataToken")
                    .HasColumnType("datetime");

                entity.Property(e => e.IdPessoa).HasColumnName("idPessoa");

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

                // ClientSetNull here means the database refuses to delete a Pessoa while device
                // rows still reference it. Loaded devices have IdPessoa nulled by EF only if that
                // property can hold null.
                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.PessoaDispositivos)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoaDispositivos_Pessoa");
            });

            // PessoaFisica shares its primary key with Pessoa: IdPessoaFisica is at once the key
            // and the foreign key, so a Pessoa has at most one PessoaFisica row.
            modelBuilder.Entity<PessoaFisica>(entity =>
            {
                entity.HasKey(e => e.IdPessoaFisica);

                entity.HasIndex(e => e.DataUltUpdate)
                    .HasName("IX_PessoaFisica");

                // The key is never generated, so the caller must set IdPessoaFisica to the
                // IdPessoa of an existing Pessoa before inserting. Otherwise the foreign key
                // rejects the row.
                entity.Property(e => e.IdPessoaFisica)
                    .HasColumnName("idPessoaFisica")
                    .ValueGeneratedNever();

                entity.Property(e => e.CodigoEstadoCivil).HasColumnName("codigoEstadoCivil");

                entity.Property(e => e.CodigoSexo).HasColumnName("codigoSexo");

                entity.Property(e => e.Cpf).HasColumnName("cpf");

                entity.Property(e => e.DataNascimento)
                    .HasColumnName("dataNascimento")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataUltUpdate)
                    .HasColumnName("dataUltUpdate")
                    .HasColumnType("datetime");

                entity.Property(e => e.DiaNascimento).HasColumnName("diaNascimento");

                entity.Property(e => e.MesNascimento).HasColumnName("mesNascimento");

                entity.Property(e => e.Rg).HasColumnName("rg");

                entity.Property(e => e.TipoRg)
                    .HasColumnName("tipoRG")
                    .HasMaxLength(20);

                // HasForeignKey<PessoaFisica> marks this side as dependent. With ClientSetNull,
                // the database blocks deleting a Pessoa that still has this row, so the
                // PessoaFisica must be removed first.
                entity.HasOne(d => d.IdPessoaFisicaNavigation)
                    .WithOne(p => p.PessoaFisica)
                    .HasForeignKey<PessoaFisica>(d => d.IdPessoaFisica)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoaFisica_Pessoa");
            });

            // PessoaJuridica follows the same shared-key pattern as PessoaFisica: its key equals
            // the owning Pessoa's IdPessoa, it is never generated, and it must be deleted before
            // that Pessoa.
            modelBuilder.Entity<PessoaJuridica>(entity =>
            {
                entity.HasKey(e => e.IdPessoaJuridica);

                entity.HasIndex(e => e.DataUltUpdate)
                    .HasName("IX_PessoaJuridica");

                entity.Property(e => e.IdPessoaJuridica)
                    .HasColumnName("idPessoaJuridica")
                    .ValueGeneratedNever();

                entity.Property(e => e.Cnpj).HasColumnName("cnpj");

                entity.Property(e => e.DataUltUpdate)
                    .HasColumnName("dataUltUpdate")
                    .HasColumnType("datetime");

                entity.Property(e => e.InscricaoMunicipal)
                    .HasColumnName("inscricaoMunicipal")
                    .HasMaxLength(20);

                entity.Property(e => e.NomeFantasia)
                    .HasColumnName("nomeFantasia")
                    .HasMaxLength(60);

                entity.Property(e => e.PessoaContato)
                    .HasColumnName("pessoaContato")
                    .HasMaxLength(200);

                entity.HasOne(d => d.IdPessoaJuridicaNavigation)
                    .WithOne(p => p.PessoaJuridica)
                    .HasForeignKey<PessoaJuridica>(d => d.IdPessoaJuridica)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoaJuridica_Pessoa");
            });

            // PessoasOrdemServico links orders and people, with extra per-link data such as
            // Percentual and the notification flags. It is mapped as an entity of its own with a
            // generated key, and no unique index on the IdOrdemServico and IdPessoa pair is
            // declared.
            modelBuilder.Entity<PessoasOrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdPessoasOrdemServico);

                entity.Property(e => e.IdPessoasOrdemServico).HasColumnName("idPessoasOrdemServico");

                entity.Property(e => e.Auto).HasColumnName("auto");

                entity.Property(e => e.IdOrdemServico).HasColumnName("idOrdemServico");

                entity.Property(e => e.IdPessoa).HasColumnName("idPessoa");

                entity.Property(e => e.NaoParticipou).HasColumnName("naoParticipou");

                entity.Property(e => e.Nome)
                    .HasColumnName("nome")
                    .HasMaxLength(200);

                entity.Property(e => e.Obs)
                    .HasColumnName("obs")
                    .HasMaxLength(200);

                // Percentual keeps 10 decimal places, so 33.33333333333 is stored as
                // 33.3333333333. Values of 10000000000 or more do not fit.
                entity.Property(e => e.Percentual)
                    .HasColumnName("percentual")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.SendEmail).HasColumnName("sendEMail");

                entity.Property(e => e.SendSms).HasColumnName("sendSMS");

                entity.Property(e => e.Setor)
                    .HasColumnName("setor")
                    .HasMaxLength(200);

                entity.Property(e => e.Usuario)
                    .HasColumnName("usuario")
                    .HasMaxLength(200);

                // Both links use ClientSetNull, so the database refuses to delete an OrdemServico
                // or a Pessoa that still has link rows. The links must be removed first.
                entity.HasOne(d => d.IdOrdemServicoNavigation)
                    .WithMany(p => p.PessoasOrdemServico)
                    .HasForeignKey(d => d.IdOrdemServico)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoasOrdemServico_OrdemServico");

                entity.HasOne(d => d.IdPessoaNavigation)
                    .WithMany(p => p.PessoasOrdemServico)
                    .HasForeignKey(d => d.IdPessoa)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PessoasOrdemServico_Pessoa");
            });

            // Situacao has a manually assigned key. Pessoa.IdSituacao refers to it and defaults to
            // 1 on insert.
            modelBuilder.Entity<Situacao>(entity =>
            {
                entity.HasKey(e => e.IdSituacao);

                // ValueGeneratedNever makes IdSituacao caller-supplied. Inserting a Situacao
                // requires choosing an id not already in use.
                entity.Property(e => e.IdSituacao)
                    .HasColumnName("idSituacao")
                    .ValueGeneratedNever();

                entity.Property(e => e.Bloqueado).HasColumnName("bloqueado");

                entity.Property(e => e.CorFonte)
                    .IsRequired()
                    .HasColumnName("corFonte")
                    .HasMaxLength(50)
                    .HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo)
                    .IsRequired()
                    .HasColumnName("corFundo")
                    .HasMaxLength(50)
                    .HasDefaultValueSql("(N'White')");

                entity.Property(e => e.Descricao)
                    .IsRequired()
                    .HasColumnName("descricao")
                    .HasMaxLength(50);
            });

            // Configures the solutions recorded against an OrdemServico, each optionally tied to
            // an analyst Pessoa. The Idu and IdDevices columns are plain values.
            modelBuilder.Entity<SolucoesOrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdSolucoesOrdemServico);

                entity.Property(e => e.IdSolucoesOrdemServico).HasColumnName("idSolucoesOrdemServico");

                entity.Property(e => e.Analise)
                    .HasColumnName("analise")
                    .HasColumnType("text");

                entity.Property(e => e.Data)
                    .HasColumnName("data")
                    .HasColumnType("datetime");

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.IdAnalista).HasColumnName("idAnalista");

                entity.Property(e => e.IdDevices).HasColumnName("idDevices");

                entity.Property(e => e.IdOrdemServico).HasColumnName("idOrdemServico");

                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.Lixo).HasColumnName("lixo");

                entity.Property(e => e.Valor)
                    .HasColumnName("valor")
                    .HasColumnType("decimal(20, 10)");

                entity.HasOne(d => d.IdAnalistaNavigation)
                    .WithMany(p => p.SolucoesOrdemServico)
                    .HasForeignKey(d => d.IdAnalista)
                    .HasConstraintName("FK_SolucoesOrdemServico_Pessoa");

                // ClientSetNull means an OrdemServico that still has solution rows cannot be
                // deleted by the database. The IdAnalista link keeps EF Core's default delete
                // behaviour.
                entity.HasOne(d => d.IdOrdemServicoNavigation)
                    .WithMany(p => p.SolucoesOrdemServico)
                    .HasForeignKey(d => d.IdOrdemServico)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_SolucoesOrdemServico_OrdemServico");
            });

            // Configures the order statuses that OrdemServico.IdStatusOrdemServico refers to. Each
            // row carries display colours and the email, SMS and WhatsApp flags and texts.
            modelBuilder.Entity<StatusOrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdStatusOrdemServico);

                entity.Property(e => e.IdStatusOrdemServico).HasColumnName("idStatusOrdemServico");

                entity.Property(e => e.CancelaOs).HasColumnName("cancelaOS");

                entity.Property(e => e.CorFonte)
                    .IsRequired()
                    .HasColumnName("corFonte")
                    .HasMaxLength(50)
                    .HasDefaultValueSql("(N'Black')");

                entity.Property(e => e.CorFundo)
                    .IsRequired()
                    .HasColumnName("corFundo")
                    .HasMaxLength(50)
                    .HasDefaultValueSql("(N'White')");

                entity.Property(e => e.Descricao)
                    .IsRequired()
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.EtapaContrato).HasColumnName("etapaContrato");

                entity.Property(e => e.FechaOs).HasColumnName("fechaOS");

                entity.Property(e => e.PosicaoData).HasColumnName("posicaoData");

                entity.Property(e => e.SendEmail).HasColumnName("sendEmail");

                entity.Property(e => e.SendSms).HasColumnName("sendSMS");

                // A new status whose SendWhats holds its CLR default is inserted without the
                // column, and the database stores 0.
                entity.Property(e => e.SendWhats)
                    .HasColumnName("sendWhats")
                    .HasDefaultValueSql("((0))");

                entity.Property(e => e.TextoEmail).HasColumnName("textoEmail");

                entity.Property(e => e.TextoSms).HasColumnName("textoSMS");

                entity.Property(e => e.TextoWhats).HasColumnName("textoWhats");
            });

            // Suporte stands alone: its Pessoa property is a text column of up to 200 characters,
            // not a relationship to the Pessoa table.
            modelBuilder.Entity<Suporte>(entity =>
            {
                entity.HasKey(e => e.IdSuporte);

                entity.Property(e => e.IdSuporte).HasColumnName("idSuporte");

                // Ativo is NOT NULL with a server default of 1. An insert that leaves it at its
                // CLR default is sent without the column, and the stored value is 1.
                entity.Property(e => e.Ativo)
                    .IsRequired()
                    .HasColumnName("ativo")
                    .HasDefaultValueSql("((1))");

                entity.Property(e => e.DataFim)
                    .HasColumnName("dataFim")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataInicio)
                    .HasColumnName("dataInicio")
                    .HasColumnType("datetime");

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                entity.Property(e => e.Forma)
                    .HasColumnName("forma")
                    .HasMaxLength(200);

                entity.Property(e => e.Pessoa)
                    .HasColumnName("pessoa")
                    .HasMaxLength(200);
            });

            // Uf is keyed by a 2-character state code and is the principal for Municipios, Pessoa
            // and both state relationships of OrdemServico.
            modelBuilder.Entity<Uf>(entity =>
            {
                entity.HasKey(e => e.CodigoUf);

                // Without this call the table name would come from the DbSet property, Uf. This
                // maps it to the table UF.
                entity.ToTable("UF");

                // The key is supplied by the caller and limited to 2 characters. Every CodigoUf
                // foreign key in this model uses the same length.
                entity.Property(e => e.CodigoUf)
                    .HasColumnName("codigoUF")
                    .HasMaxLength(2)
                    .ValueGeneratedNever();

                // The rate columns use decimal(20, 10), so a rate such as 0.175 is stored exactly,
                // with room for 10 fractional digits.
                entity.Property(e => e.AliquotaInterestadual)
                    .HasColumnName("aliquotaInterestadual")
                    .HasColumnType("decimal(20, 10)");

                entity.Property(e => e.AliquotaInterna)
                    .HasColumnName("aliquotaInterna")
                    .HasColumnType("decimal(20, 10)");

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
            });
        }
    }
}
