/*
 * Declares IComputerXProductRepository, an interface with no members.
 */
namespace CORE.Domain.Interfaces.Repositories
{
    public interface IComputerXProductRepository
    {
    }
}
