/*
 * Maps User to the USER table and stores its text columns as non-Unicode; each user has an
 * optional Profile through IdProfile, and appears in that profile's Users collection.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class UserMapping : EntityTypeConfiguration<User>
    {
        public UserMapping()
        {
            //MAIN-TABLE:
            this.ToTable("USER");

            this.Property(e => e.Name).IsUnicode(false);
            this.Property(e => e.Password).IsUnicode(false);
            this.Property(e => e.Login).IsUnicode(false);
            this.Property(e => e.Email).IsUnicode(false);
            this.Property(e => e.Document).IsUnicode(false);
            // Gender is also fixed-length, so it gets a fixed-length character column rather than
            // a variable one.
            this.Property(e => e.Gender).IsFixedLength().IsUnicode(false);
            this.Property(e => e.Phone).IsUnicode(false);

            //FOREIGN KEYS:
            this.HasOptional(x => x.Profile).WithMany(x => x.Users).HasForeignKey(x => x.IdProfile);
        }
    }
}
