/*
 * Contract for CustomerXProduct data access: two list-returning GetCustomerProduct overloads (one
 * without and one with a CustomerXProduct argument), lookup by id, Create returning an int, Edit,
 * Delete, and ValidateEdit and ValidateCreate, each returning a CustomerXProduct.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface ICustomerXProductRepository
    {
        List<CustomerXProduct> GetCustomerProduct();
        List<CustomerXProduct> GetCustomerProduct(CustomerXProduct CustomerProduct);
        CustomerXProduct GetCustomerProductById(int idCustomerProduct);
        int Create(CustomerXProduct CustomerProduct);
        void Edit(CustomerXProduct CustomerProduct);
        CustomerXProduct ValidateEdit(CustomerXProduct CustomerProduct);
        CustomerXProduct ValidateCreate(CustomerXProduct CustomerProduct);
        void Delete(CustomerXProduct CustomerProduct);
    }
}
