using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;

namespace CORE.Infrastructure.Repositories
{
    public partial class ProductRepository : IProductRepository
    {
    }
}
