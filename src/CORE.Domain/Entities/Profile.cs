/*
 * Profile entity keyed by IdProfile, with a Name, a nullable FlActive, creation and nullable
 * modification audit fields, the User navigation properties USERCreate and USERModification, and
 * collections of User and ProfileXForm rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class Profile
    {
        [Key]
        public int IdProfile { get; set; }
        public string Name { get; set; }
        public bool? FlActive { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreateUser { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }

        public virtual User USERCreate { get; set; }
        public virtual User USERModification { get; set; }
        public virtual ICollection<User> Users { get; set; }
        public virtual ICollection<ProfileXForm> ProfileXForm { get; set; }
    }
}
