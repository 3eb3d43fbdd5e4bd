/*
 * Reads and writes Documento rows through one injected DBCore Entity Framework context. Each
 * document carries a link to a Funcionario through IdFuncionario. Create and Edit each commit with
 * SaveChanges during the call.
 */
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace CORE.Infrastructure.Repositories
{
    public partial class DocumentoRepository : IDocumentoRepository
    {
        private readonly DBCore _context;

        public DocumentoRepository(DBCore context)
        {
            _context = context;
        }  

        public Documento GetById(int idDocumento)
        {
            return _context.Documento.FirstOrDefault(x => x.IdDocumento == idDocumento);
        }

        public List<Documento> Get()
        {
             return _context.Documento.Where(x => x.FlActive == true).ToList();
        }

        /// <summary>
        /// The filters work by example and each applies only when its value is set. IdDocumento or
        /// IdFuncionario at 0, a null or empty Nome, and a null FlActive are all ignored. Nome is
        /// matched as a substring. For example, an object with only IdFuncionario set to 7 lists
        /// every document of that Funcionario, active or not.
        /// </summary>
        public List<Documento> Get(Documento Documento)
        {
            var query = _context.Documento.AsQueryable();

            if (Documento.IdDocumento > 0)
            {
                query = query.Where(x => x.IdDocumento == Documento.IdDocumento);
            }

            if (!String.IsNullOrEmpty(Documento.Nome))
            {
                query = query.Where(x => x.Nome.Contains(Documento.Nome));
            }

            if (Documento.IdFuncionario > 0)
            {
                query = query.Where(x => x.IdFuncionario == Documento.IdFuncionario);
            }

            if (Documento.FlActive.HasValue)
            {
                query = query.Where(x => x.FlActive == Documento.FlActive);
            }

            return query.ToList();
        }

        public void Edit(Documento Documento)
        {
            // A row with this id must exist, because the result of FirstOrDefault is used
            // directly. The method copies the active flag, Nome, Caminho, the owning IdFuncionario
            // and the modified stamps, then saves them in one SaveChanges call.
            var DocumentoResultado = _context.Documento.FirstOrDefault( x => x.IdDocumento == Documento.IdDocumento);
            DocumentoResultado.FlActive = Documento.FlActive;
            DocumentoResultado.Nome = Documento.Nome;
            DocumentoResultado.Caminho = Documento.Caminho;
            DocumentoResultado.IdFuncionario = Documento.IdFuncionario;
            DocumentoResultado.UserModified = Documento.UserModified;
            DocumentoResultado.DateModified = Documento.DateModified;
            _context.SaveChanges();
        }

        public Documento ValidateEdit(Documento Documento)
        {
            return null;
        }

        public Documento ValidateCreate(Documento Documento)
        {
            return null;
        }

        public int Create(Documento Entity)
        {
            _context.Documento.Add(Entity);
            _context.SaveChanges();
            // The id is returned only after SaveChanges, so a key generated by the database, if
            // any, is already set on Entity.
            return Entity.IdDocumento;
        }
        
    }
}
