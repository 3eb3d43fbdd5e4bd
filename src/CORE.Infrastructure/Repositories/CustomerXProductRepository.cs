/*
 * Reads and writes customer–product links through the injected DBCore. Each write method calls
 * SaveChanges right away. Queries return only active rows, and the Validate methods look for an
 * existing duplicate link before a create or edit.
 */
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace CORE.Infrastructure.Repositories
{
    public class CustomerXProductRepository : ICustomerXProductRepository
    {
        private readonly DBCore _context;

        public CustomerXProductRepository(DBCore context)
        {
            _context = context;
        }

        /// <summary>
        /// The id is read after SaveChanges because EF fills in a store-generated key only when the
        /// insert runs.
        /// </summary>
        public int Create(CustomerXProduct CustomerProduct)
        {
            _context.CUSTOMER_X_PRODUCT.Add(CustomerProduct);
            _context.SaveChanges();

            return CustomerProduct.IdCustomerProduct;
        }

        /// <summary>
        /// Setting the state attaches an untracked instance, so a detached object carrying just the
        /// key is enough to delete the row.
        /// </summary>
        public void Delete(CustomerXProduct CustomerProduct)
        {
            _context.Entry(CustomerProduct).State = EntityState.Deleted;
            _context.SaveChanges();
        }

        /// <summary>
        /// Loads the tracked row and copies five fields onto it, so creation fields keep their
        /// stored values. A row with this id must exist.
        /// </summary>
        public void Edit(CustomerXProduct CustomerProduct)
        {
            var bd = _context.CUSTOMER_X_PRODUCT.Where(x => x.IdCustomerProduct == CustomerProduct.IdCustomerProduct).FirstOrDefault();
            bd.IdCustomer = CustomerProduct.IdCustomer;
            bd.IdProduct = CustomerProduct.IdProduct;
            bd.FlActive = CustomerProduct.FlActive;
            bd.DateModified = CustomerProduct.DateModified;
            bd.UserModified = CustomerProduct.UserModified;

            _context.SaveChanges();
        }

        public List<CustomerXProduct> GetCustomerProduct()
        {
            return _context.CUSTOMER_X_PRODUCT.Where(x => x.FlActive == true).ToList();
        }

        /// <summary>
        /// An id of zero or less means no filter on that field. For example, IdCustomer 3 and
        /// IdProduct 0 return every active link for customer 3.
        /// </summary>
        public List<CustomerXProduct> GetCustomerProduct(CustomerXProduct CustomerProduct)
        {
            var result = _context.CUSTOMER_X_PRODUCT.Where(x => x.FlActive == true).AsQueryable();

            if (CustomerProduct.IdCustomer > 0) result = result.Where(x => x.IdCustomer == CustomerProduct.IdCustomer);
            if (CustomerProduct.IdProduct > 0) result = result.Where(x => x.IdProduct == CustomerProduct.IdProduct);
            if (CustomerProduct.IdCustomerProduct > 0) result = result.Where(x => x.IdCustomerProduct == CustomerProduct.IdCustomerProduct);

            return result.ToList();
        }

        public CustomerXProduct GetCustomerProductById(int idCustomerProduct)
        {
            return _context.CUSTOMER_X_PRODUCT.FirstOrDefault(x => x.IdCustomerProduct == idCustomerProduct);
        }

        /// <summary>
        /// A non-null result means a row with the same customer, product and active flag already
        /// exists.
        /// </summary>
        public CustomerXProduct ValidateCreate(CustomerXProduct CustomerProduct)
        {
            return _context.CUSTOMER_X_PRODUCT.Where(x => x.FlActive == CustomerProduct.FlActive && x.IdCustomer == CustomerProduct.IdCustomer && x.IdProduct == CustomerProduct.IdProduct).
                AsQueryable().FirstOrDefault();
        }

        /// <summary>
        /// Works like ValidateCreate but skips the row being edited, so saving a row without
        /// changes does not match itself.
        /// </summary>
        public CustomerXProduct ValidateEdit(CustomerXProduct CustomerProduct)
        {
            return _context.CUSTOMER_X_PRODUCT.Where(x => x.FlActive == CustomerProduct.FlActive && x.IdCustomerProduct != CustomerProduct.IdCustomerProduct && x.IdCustomer == CustomerProduct.IdCustomer && x.IdProduct == CustomerProduct.IdProduct).
                AsQueryable().FirstOrDefault();
        }
    }
}
