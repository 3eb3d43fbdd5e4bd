/*
 * Maps Loja to the Loja table, storing Nome and Descricao as non-Unicode columns and tying each
 * row to the users who created and last modified it.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class LojaMapping : EntityTypeConfiguration<Loja>
    {
        public LojaMapping()
        {
            //MAIN-TABLE:
            this.ToTable("Loja");

            this.Property(e => e.Nome).IsUnicode(false);
            this.Property(e => e.Descricao).IsUnicode(false);

            //FORENIGN KEYS:
            this.HasRequired(x => x.USERCreate).WithMany(x => x.Loja).HasForeignKey(x => x.CreateUser);
            // Optional, so UserModified may be null.
            this.HasOptional(x => x.USERModification).WithMany(x => x.Loja2).HasForeignKey(x => x.UserModified);
        }
    }
}
