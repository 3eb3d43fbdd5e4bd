using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class FuncionarioMapping : EntityTypeConfiguration<Funcionario>
    {
        public FuncionarioMapping()
        {
            //MAIN-TABLE:
            this.ToTable("Funcionario");

            //FORENIGN KEYS:
            this.HasMany(x => x.Documentos).WithRequired().HasForeignKey(x => x.IdFuncionario);
        }
    }
}
