using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using System;
using System.Collections.Generic;

namespace CORE.Infrastructure.Repositories
{
    public class CustomerXProductRepository : ICustomerXProductRepository
    {
        public int Create(CustomerXProduct CustomerProduct)
        {
            throw new NotImplementedException();
        }

        public void Delete(CustomerXProduct CustomerProduct)
        {
            throw new NotImplementedException();
        }

        public void Edit(CustomerXProduct CustomerProduct)
        {
            throw new NotImplementedException();
        }

        public List<CustomerXProduct> GetCustomerProduct()
        {
            throw new NotImplementedException();
        }

        public List<CustomerXProduct> GetCustomerProduct(CustomerXProduct CustomerProduct)
        {
            throw new NotImplementedException();
        }

        public CustomerXProduct GetCustomerProductById(int idCustomerProduct)
        {
            throw new NotImplementedException();
        }

        public CustomerXProduct ValidateCreate(CustomerXProduct CustomerProduct)
        {
            throw new NotImplementedException();
        }

        public CustomerXProduct ValidateEdit(CustomerXProduct CustomerProduct)
        {
            throw new NotImplementedException();
        }
    }
}
