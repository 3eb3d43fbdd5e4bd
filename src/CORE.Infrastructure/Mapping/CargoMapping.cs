/*
 * Maps Cargo to the Cargo table with a non-Unicode Nome column; CreateUser is a required foreign
 * key to USERCreate.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class CargoMapping : EntityTypeConfiguration<Cargo>
    {
        public CargoMapping()
        {
            //MAIN-TABLE:
            this.ToTable("Cargo");

            this.Property(e => e.Nome).IsUnicode(false);

            //FORENIGN KEYS:
            this.HasRequired(x => x.USERCreate).WithMany(x => x.Cargo).HasForeignKey(x => x.CreateUser);
            // Optional, so UserModified may be null on a saved row.
            this.HasOptional(x => x.USERModification).WithMany(x => x.Cargo2).HasForeignKey(x => x.UserModified);
        }
    }
}
