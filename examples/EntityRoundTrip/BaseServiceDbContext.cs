using GALREVAN.BaseService.Entities;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.BaseService.Examples
{
    /// <summary>
    /// The host's part: one set for each entity class of src/. Classes without a [Table] attribute
    /// take the name of their set as their table.
    /// </summary>
    public class BaseServiceDbContext : DbContext
    {
        public BaseServiceDbContext(DbContextOptions<BaseServiceDbContext> options) : base(options)
        {
        }

        public DbSet<BaseOrderEntity> Orders { get; set; }
        public DbSet<BaseOrderFormEntity> OrderForms { get; set; }
        public DbSet<BaseOrderAddressEntity> OrderAddresses { get; set; }
        public DbSet<CalendarEvent> CalendarEvents { get; set; }
        public DbSet<Comment> Comments { get; set; }
        public DbSet<Reaction> Reactions { get; set; }
        public DbSet<Feedback> Feedback { get; set; }
        public DbSet<ResPartnerEntity> Partners { get; set; }
        public DbSet<ResPartnerMapUserEntity> PartnerUsers { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The JSON text columns live in property getters and setters, and CalendarEvent overrides
            // the auto-property MetadataContent of its base: EF Core must go through the properties,
            // not the backing fields it would otherwise find.
            modelBuilder.UsePropertyAccessMode(PropertyAccessMode.Property);
        }
    }
}
