/*
 * Maps Profile to the Profile table with a non-Unicode Name, and links it to its ProfileXForm rows
 * and to the users who created and last modified it.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class ProfileMapping : EntityTypeConfiguration<Profile>
    {
        public ProfileMapping()
        {
            //MAIN-TABLE:
            this.ToTable("Profile");

            this.Property(e => e.Name).IsUnicode(false);

            // Cascade delete is off on this side too, as in FormMapping.
            this.HasMany(e => e.ProfileXForm).WithRequired(e => e.Profile).WillCascadeOnDelete(false);

            //FORENIGN KEYS:
            this.HasRequired(x => x.USERCreate).WithMany(x => x.Profile1).HasForeignKey(x => x.CreateUser);
            this.HasOptional(x => x.USERModification).WithMany(x => x.Profile2).HasForeignKey(x => x.UserModified);
        }
    }
}
