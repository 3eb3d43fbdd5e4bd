/*
 * Describes a screen that profiles are granted access to through ProfileXForm links. FlActive and
 * the DateModified/UserModified pair record its state and its last change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class Form
    {
        [Key]
        public int IdForm { get; set; }
        public string Name { get; set; }
        public string Descricao { get; set; }
        public string Icon { get; set; }
        public bool? FlActive { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can proxy and lazy-load the access links that point at this
        /// form.
        /// </summary>
        public virtual ICollection<ProfileXForm> ProfileXForm { get; set; }
    }
}
