/*
 * Configures an Entity Framework Core model over four tables, binding each property to an
 * explicitly named column. Most column names are the property name with a lowered first letter,
 * but codigoUF, fechaOS and iduOS differ in case. An order points to one client Pessoa through
 * IdDestinatario and to one status through IdStatusOrdemServico, and owns its item lines through
 * the foreign key on ItensOrdemServicoAgua. Pessoa and StatusOrdemServico get no collection of
 * orders back, so those links can be followed only from the order side.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace BrameTia.AguaModels
{
    /// <summary>
    /// The water-service orders. It runs on the default tenant base, the same base as the NordeVik
    /// context, so OrdemServico, Pessoa and StatusOrdemServico map the same tables and columns as
    /// there, each with only the columns used here. Only ItensOrdemServicoAgua and the
    /// OrdemServico column quantEntrada belong to this context alone.
    /// </summary>
    public class AguaContext : DbContext
    {
        /// <summary>
        /// The options are typed to AguaContext, so a host that registers several contexts can give
        /// this one its own provider and connection.
        /// </summary>
        public AguaContext(DbContextOptions<AguaContext> options)
            : base(options)
        {
        }

        public virtual DbSet<OrdemServico> OrdemServico { get; set; }
        public virtual DbSet<Pessoa> Pessoa { get; set; }
        public virtual DbSet<StatusOrdemServico> StatusOrdemServico { get; set; }
        public virtual DbSet<ItensOrdemServicoAgua> ItensOrdemServicoAgua { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<OrdemServico>(entity =>
            {
                // EF Core treats an int key without ValueGeneratedNever as generated on add, so a
                // new order keeps IdOrdemServico at 0 and gets the database value after
                // SaveChanges.
                entity.HasKey(e => e.IdOrdemServico);

                entity.ToTable("OrdemServico");

                entity.Property(e => e.IdOrdemServico).HasColumnName("idOrdemServico");

                // The length stays at 50 to match IduOs on ItensOrdemServicoAgua, so the two
                // lengths must change together.
                entity.Property(e => e.Idu)
                    .HasColumnName("idu")
                    .HasMaxLength(50);

                entity.Property(e => e.IdentManual)
                    .HasColumnName("identManual")
                    .HasMaxLength(50);

                entity.Property(e => e.IdStatusOrdemServico).HasColumnName("idStatusOrdemServico");

                entity.Property(e => e.IdDestinatario).HasColumnName("idDestinatario");

                entity.Property(e => e.DataAbertura)
                    .HasColumnName("dataAbertura")
                    .HasColumnType("datetime");

                entity.Property(e => e.DataConcluido)
                    .HasColumnName("dataConcluido")
                    .HasColumnType("datetime");

                entity.Property(e => e.Observacao)
                    .HasColumnName("observacao")
                    .HasColumnType("text");

                entity.Property(e => e.CodigoUf)
                    .HasColumnName("codigoUF")
                    .HasMaxLength(2);

                entity.Property(e => e.QuantEntrada).HasColumnName("quantEntrada");

                // IdDestinatario is int?, so an order may have no client. EF Core's default for
                // such an optional link is ClientSetNull, so deleting a tracked client nulls the
                // key on its tracked orders instead of deleting them.
                entity.HasOne(d => d.IdDestinatarioNavigation)
                    .WithMany()
                    .HasForeignKey(d => d.IdDestinatario)
                    .HasConstraintName("FK_OrdemServico_Pessoa1");

                // IdStatusOrdemServico is a non-nullable int, which makes the status required.
                // ClientSetNull stops EF from cascading a status delete onto its orders.
                entity.HasOne(d => d.IdStatusOrdemServicoNavigation)
                    .WithMany()
                    .HasForeignKey(d => d.IdStatusOrdemServico)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_OrdemServico_StatusOrdemServico");
            });

            modelBuilder.Entity<Pessoa>(entity =>
            {
                entity.HasKey(e => e.IdPessoa);

                entity.ToTable("Pessoa");

                entity.Property(e => e.IdPessoa).HasColumnName("idPessoa");

                entity.Property(e => e.Nome)
                    .IsRequired()
                    .HasColumnName("nome")
                    .HasMaxLength(60);

                entity.Property(e => e.Email)
                    .HasColumnName("email")
                    .HasMaxLength(60);

                entity.Property(e => e.UsuarioAcesso)
                    .HasColumnName("usuarioAcesso")
                    .HasMaxLength(300);

                entity.Property(e => e.SenhaAcesso)
                    .HasColumnName("senhaAcesso")
                    .HasMaxLength(300);

                entity.Property(e => e.Func).HasColumnName("func");

                entity.Property(e => e.Adm).HasColumnName("adm");

                // With a SQL default on a non-nullable int, EF Core leaves the column out of the
                // insert while the value is still 0. A new Pessoa left at 0 is therefore stored
                // with situation 1, and an explicit 0 cannot be written on insert this way.
                entity.Property(e => e.IdSituacao)
                    .HasColumnName("idSituacao")
                    .HasDefaultValueSql("((1))");
            });

            modelBuilder.Entity<StatusOrdemServico>(entity =>
            {
                entity.HasKey(e => e.IdStatusOrdemServico);

                entity.ToTable("StatusOrdemServico");

                entity.Property(e => e.IdStatusOrdemServico).HasColumnName("idStatusOrdemServico");

                entity.Property(e => e.Descricao)
                    .IsRequired()
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                // A status added with CorFundo null is inserted without this column, so the
                // database fills in White.
                entity.Property(e => e.CorFundo)
                    .IsRequired()
                    .HasColumnName("corFundo")
                    .HasMaxLength(50)
                    .HasDefaultValueSql("(N'White')");

                entity.Property(e => e.FechaOs).HasColumnName("fechaOS");
            });

            // The one table of its own: the items of a water-service order.
            modelBuilder.Entity<ItensOrdemServicoAgua>(entity =>
            {
                entity.HasKey(e => e.IdItens);

                entity.ToTable("ItensOrdemServicoAgua");

                entity.Property(e => e.IdItens).HasColumnName("idItens");

                entity.Property(e => e.IdOrdemServico).HasColumnName("idOrdemServico");

                entity.Property(e => e.IduOs)
                    .HasColumnName("iduOS")
                    .HasMaxLength(50);

                entity.Property(e => e.IdProdutos).HasColumnName("idProdutos");

                entity.Property(e => e.Codigo)
                    .HasColumnName("codigo")
                    .HasMaxLength(60);

                entity.Property(e => e.Descricao)
                    .HasColumnName("descricao")
                    .HasMaxLength(200);

                // decimal(20, 10) keeps ten digits on each side of the point: 2.5 is stored as
                // 2.5000000000, while a quantity of 10,000,000,000 or more does not fit.
                entity.Property(e => e.Quantidade)
                    .HasColumnName("quantidade")
                    .HasColumnType("decimal(20, 10)");

                // Both ends are mapped, so an item added to an order's ItensOrdemServicoAgua
                // collection gets its IdOrdemServico from that order on SaveChanges. ClientSetNull
                // keeps EF from deleting the items along with their order.
                entity.HasOne(d => d.IdOrdemServicoNavigation)
                    .WithMany(p => p.ItensOrdemServicoAgua)
                    .HasForeignKey(d => d.IdOrdemServico)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ItensOrdemServicoAgua_OrdemServico");
            });
        }
    }
}
