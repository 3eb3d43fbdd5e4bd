/*
 * Entity keyed by IdProfileXForm that joins an IdProfile to an IdForm and carries four booleans
 * for that pair (FlSearch, FlCreate, FlUpdate and FlDelete), plus FlActive and audit fields; its
 * navigation properties reach the Profile, the Form and two Users.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class ProfileXForm
    {
        [Key]
        public int IdProfileXForm { get; set; }
        public int IdProfile { get; set; }
        public int IdForm { get; set; }
        public bool FlSearch { get; set; }
        public bool FlCreate { get; set; }
        public bool FlUpdate { get; set; }
        public bool FlDelete { get; set; }
        public bool FlActive { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreateUser { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }

        public virtual Profile Profile { get; set; }
        public virtual Form Form { get; set; }
        public virtual User UserCreation { get; set; }
        public virtual User UserModification { get; set; }
    }
}
