/*
 * Configures only the audit links of ProfileXForm: CreateUser is required for UserCreation and
 * UserModified is optional; its Profile and Form links are set in ProfileMapping and FormMapping.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class ProfileXFormMapping : EntityTypeConfiguration<ProfileXForm>
    {
        public ProfileXFormMapping()
        {
            //FORENIGN KEYS:            
            this.HasRequired(x => x.UserCreation).WithMany(x => x.ProfileXForm).HasForeignKey(x => x.CreateUser);
            this.HasOptional(x => x.UserModification).WithMany(x => x.ProfileXForm1).HasForeignKey(x => x.UserModified);
        }
    }
}
