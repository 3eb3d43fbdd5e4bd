/*
 * Cargo entity keyed by IdCargo, holding Nome, a nullable FlActive, the creating user's id,
 * nullable modification date and user, and the User navigation properties USERCreate and
 * USERModification.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class Cargo
    {
        [Key]
        public int IdCargo { get; set; }
        public string Nome { get; set; }
        public bool? FlActive { get; set; }
        public int CreateUser { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }

        public virtual User USERCreate { get; set; }
        public virtual User USERModification { get; set; }
    }
}
