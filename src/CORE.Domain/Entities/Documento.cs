/*
 * Describes a file kept for an employee: a display name, a path and the owning employee's id, plus
 * an active flag and last-change stamp.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class Documento
    {
        [Key]
        public int IdDocumento { get; set; }
        public string Nome { get; set; }
        public string Caminho { get; set; }
        public int IdFuncionario { get; set; }
        public bool? FlActive { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }
    }
}
