/*
 * User entity keyed by IdUser, holding Name, Password, Login, Email, Document, Gender and Phone as
 * strings, a Birthday, a nullable IdProfile, a nullable FlActive and audit fields. Its navigation
 * properties give a single Profile plus two collections each of Profile, ProfileXForm, Loja and
 * Cargo rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class User
    {
        [Key]
        public int IdUser { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        public string Document { get; set; }
        public string Gender { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// Birthday is not nullable, so a User built without setting it keeps DateTime.MinValue.
        /// </summary>
        public DateTime Birthday { get; set; }
        /// <summary>
        /// IdProfile is nullable, so a User may be stored with no profile id, unlike the required
        /// CreateUser.
        /// </summary>
        public int? IdProfile { get; set; }
        public bool? FlActive { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreateUser { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }

        public virtual Profile Profile { get; set; }
        public virtual ICollection<Profile> Profile1 { get; set; }
        public virtual ICollection<Profile> Profile2 { get; set; }
        public virtual ICollection<ProfileXForm> ProfileXForm { get; set; }
        public virtual ICollection<ProfileXForm> ProfileXForm1 { get; set; }
        public virtual ICollection<Loja> Loja { get; set; }
        public virtual ICollection<Loja> Loja2 { get; set; }
        public virtual ICollection<Cargo> Cargo { get; set; }
        public virtual ICollection<Cargo> Cargo2 { get; set; }
    }
}
