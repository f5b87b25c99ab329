/*
 * Maps four membership tables with EF Core but exposes only users and user-role pairs as sets. A
 * user's membership row is reached through AspnetUsers.AspnetMembership, and a role through
 * AspnetUsersInRoles.Role. Every key is a Guid marked ValueGeneratedNever, so the caller must
 * assign UserId or RoleId before adding a row.
 */
using Microsoft.EntityFrameworkCore;

namespace BrameTia.MShipModels
{
    /// <summary>
    /// The users and roles of the ASP.NET membership tables (aspnet_Users, aspnet_Membership,
    /// aspnet_Roles, aspnet_UsersInRoles) in the tenant base. Only the columns the code reads are
    /// mapped.
    /// </summary>
    public class MShipContext : DbContext
    {
        public virtual DbSet<AspnetUsers> AspnetUsers { get; set; }
        public virtual DbSet<AspnetUsersInRoles> AspnetUsersInRoles { get; set; }

        public MShipContext(DbContextOptions<MShipContext> options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AspnetUsers>(entity =>
            {
                entity.HasKey(e => e.UserId);

                entity.ToTable("aspnet_Users");

                entity.Property(e => e.UserId).ValueGeneratedNever();

                entity.Property(e => e.UserName)
                    .IsRequired()
                    .HasMaxLength(256);
            });

            modelBuilder.Entity<AspnetMembership>(entity =>
            {
                entity.HasKey(e => e.UserId);

                entity.ToTable("aspnet_Membership");

                entity.Property(e => e.UserId).ValueGeneratedNever();

                entity.Property(e => e.Password)
                    .IsRequired()
                    .HasMaxLength(128);

                entity.Property(e => e.Email).HasMaxLength(256);

                // Comment is mapped as text, so its '\n'-separated settings have no length cap.
                entity.Property(e => e.Comment).HasColumnType("text");

                // The membership row shares the user's key, one-to-one.
                entity.HasOne(d => d.User)
                    .WithOne(p => p.AspnetMembership)
                    .HasForeignKey<AspnetMembership>(d => d.UserId)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });

            modelBuilder.Entity<AspnetRoles>(entity =>
            {
                entity.HasKey(e => e.RoleId);

                entity.ToTable("aspnet_Roles");

                entity.Property(e => e.RoleId).ValueGeneratedNever();

                entity.Property(e => e.RoleName)
                    .IsRequired()
                    .HasMaxLength(256);
            });

            modelBuilder.Entity<AspnetUsersInRoles>(entity =>
            {
                // The composite key allows each user-role pair only once, so adding the same pair
                // twice fails as a duplicate key.
                entity.HasKey(e => new { e.UserId, e.RoleId });

                entity.ToTable("aspnet_UsersInRoles");

                // WithMany() without an argument leaves AspnetRoles and AspnetUsers with no
                // collection of their role rows; those rows are found through AspnetUsersInRoles.
                entity.HasOne(d => d.Role)
                    .WithMany()
                    .HasForeignKey(d => d.RoleId)
                    .OnDelete(DeleteBehavior.ClientSetNull);

                entity.HasOne(d => d.User)
                    .WithMany()
                    .HasForeignKey(d => d.UserId)
                    .OnDelete(DeleteBehavior.ClientSetNull);
            });
        }
    }
}
