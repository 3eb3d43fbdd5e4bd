/*
 * Entity keyed by IdCustomerProduct that pairs an IdCustomer with an IdProduct, with a
 * non-nullable FlActive, creation date and user, nullable modification fields, and no navigation
 * properties.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class CustomerXProduct
    {
        [Key]
        public int IdCustomerProduct { get; set; }
        public int IdCustomer { get; set; }
        public int IdProduct { get; set; }
        public bool FlActive { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreateUser { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }
    }
}
