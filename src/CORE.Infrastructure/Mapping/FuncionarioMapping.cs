/*
 * EF6 configuration that sets only the table name, Funcionario, for the Funcionario entity.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class FuncionarioMapping : EntityTypeConfiguration<Funcionario>
    {
        public FuncionarioMapping()
        {
            this.ToTable("Funcionario");
        }
    }
}
