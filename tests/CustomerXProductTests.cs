/*
 * Exercises CustomerXProductRepository against the database: create, lookup by id, listing,
 * filtering by customer and product, edit, delete and the conflict checks. The customer ids come
 * from Customer so that rows left by earlier runs are unlikely to match the filters.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;
using System.Linq;
using Xunit;

namespace CORE.Tests
{
    public class CustomerXProductTests
    {
        /// <summary>
        /// Masking TickCount to its low 24 bits yields 0 to 16777215 and varies between runs. For
        /// example, 0x12345678 &amp; 0xFFFFFF = 0x345678. The result is never negative and leaves
        /// room for Customer + 1.
        /// </summary>
        private static readonly int Customer = Environment.TickCount & 0xFFFFFF;

        [Fact]
        public void CustomerXProductRepositoryCreatesFindsEditsAndDeletes()
        {
            using (var context = new DBCore())
            {
                var links = new CustomerXProductRepository(context);
                var id = links.Create(new CustomerXProduct { IdCustomer = Customer, IdProduct = 1, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });
                var idOther = links.Create(new CustomerXProduct { IdCustomer = Customer, IdProduct = 2, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });

                Assert.Equal(1, links.GetCustomerProductById(id).IdProduct);
                Assert.Contains(links.GetCustomerProduct(), x => x.IdCustomerProduct == idOther);
                // Filtering by IdCustomer alone returns both links; sorting the ids makes the
                // comparison independent of query order.
                Assert.Equal(new[] { id, idOther }, links.GetCustomerProduct(new CustomerXProduct { IdCustomer = Customer }).Select(x => x.IdCustomerProduct).OrderBy(x => x));
                Assert.Equal(idOther, Assert.Single(links.GetCustomerProduct(new CustomerXProduct { IdCustomer = Customer, IdProduct = 2 })).IdCustomerProduct);

                links.Edit(new CustomerXProduct { IdCustomerProduct = id, IdCustomer = Customer, IdProduct = 3, FlActive = true, DateModified = DateTime.Now, UserModified = 1 });
                Assert.Equal(3, links.GetCustomerProductById(id).IdProduct);

                // Delete removes the row, since the lookup afterwards returns null rather than an
                // inactive link.
                links.Delete(links.GetCustomerProductById(id));
                Assert.Null(links.GetCustomerProductById(id));
            }
        }

        [Fact]
        public void CustomerXProductValidationFindsTheSameLinkButNotTheLinkItself()
        {
            using (var context = new DBCore())
            {
                var links = new CustomerXProductRepository(context);
                var id = links.Create(new CustomerXProduct { IdCustomer = Customer + 1, IdProduct = 7, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });

                // ValidateCreate returns the stored link with the same customer and product, or
                // null when there is none.
                Assert.Equal(id, links.ValidateCreate(new CustomerXProduct { IdCustomer = Customer + 1, IdProduct = 7, FlActive = true })?.IdCustomerProduct);
                Assert.Null(links.ValidateCreate(new CustomerXProduct { IdCustomer = Customer + 1, IdProduct = 8, FlActive = true }));
                // ValidateEdit skips the link whose id is being edited, so its own values are no
                // conflict; with id + 1, the same pair finds id.
                Assert.Null(links.ValidateEdit(new CustomerXProduct { IdCustomerProduct = id, IdCustomer = Customer + 1, IdProduct = 7, FlActive = true }));
                Assert.Equal(id, links.ValidateEdit(new CustomerXProduct { IdCustomerProduct = id + 1, IdCustomer = Customer + 1, IdProduct = 7, FlActive = true })?.IdCustomerProduct);
            }
        }
    }
}
