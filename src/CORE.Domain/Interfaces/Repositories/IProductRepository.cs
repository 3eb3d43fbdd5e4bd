/*
 * Declares an empty repository contract for products, requiring no members.
 */
namespace CORE.Domain.Interfaces.Repositories
{
    public interface IProductRepository
    {
    }
}
