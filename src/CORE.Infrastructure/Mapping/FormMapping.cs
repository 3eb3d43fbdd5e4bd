/*
 * Maps Form to the FORM table with a non-Unicode Name; each ProfileXForm requires a Form, and
 * deleting a Form does not cascade to them.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class FormMapping : EntityTypeConfiguration<Form>
    {
        public FormMapping()
        {
            //MAIN-TABLE:
            this.ToTable("FORM");

            this.Property(e => e.Name).IsUnicode(false);

            //FORENIGN KEYS:
            this.HasMany(e => e.ProfileXForm).WithRequired(e => e.Form).WillCascadeOnDelete(false);
        }

    }
}
