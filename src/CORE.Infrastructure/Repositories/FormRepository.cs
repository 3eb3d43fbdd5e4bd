/*
 * Queries and updates FORM rows through the DBCore context given to the constructor. The
 * parameterless Get returns active rows, while the other Get narrows the query using whichever
 * fields of a sample Form are set. ValidateCreate and ValidateEdit return an existing row with the
 * same Descricao and FlActive, or null when there is none, so a caller can detect a duplicate
 * description; the edit check leaves out the form's own id. Edit loads the stored row by id,
 * copies the editable fields onto it and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;

namespace CORE.Infrastructure.Repositories
{
    public partial class FormRepository : IFormRepository
    {
        private readonly DBCore _context;

        public FormRepository(DBCore context)
        {
            _context = context;
        }

        public Form GetById(int idForm)
        {
            return _context.FORM.FirstOrDefault(x => x.IdForm == idForm);
        }

        public List<Form> Get()
        {
            return _context.FORM.Where(x => x.FlActive == true).ToList();
        }


        public List<Form> Get(Form form)
        {
            // Each set field adds another Where, so the filters combine with AND. An id of 0 or
            // less, an empty or null string, or a null FlActive leaves that field unfiltered. For
            // example, Name "abc" with FlActive true returns the active forms whose Name contains
            // "abc".
            var query = _context.FORM.AsQueryable();

            if (form.IdForm > 0)
            {
                query = query.Where(x => x.IdForm == form.IdForm);
            }

            if (!string.IsNullOrEmpty(form.Name))
            {
                query = query.Where(x => x.Name.Contains(form.Name));
            }

            if (!string.IsNullOrEmpty(form.Descricao))
            {
                query = query.Where(x => x.Descricao.Contains(form.Descricao));
            }

            if (!string.IsNullOrEmpty(form.Icon))
            {
                query = query.Where(x => x.Icon.Contains(form.Icon));
            }

            if (form.FlActive != null)
            {
                query = query.Where(x => x.FlActive == form.FlActive);
            }

            return query.ToList();
        }

        public void Edit(Form form)
        {
            var _form = _context.FORM.FirstOrDefault(x => x.IdForm == form.IdForm);

            _form.FlActive = form.FlActive;
            _form.Descricao = form.Descricao;
            _form.Name = form.Name;
            _form.Icon = form.Icon;
            _form.UserModified = form.UserModified;
            _form.DateModified = form.DateModified;

            _context.SaveChanges();
        }

        public Form ValidateEdit(Form form)
        {
            return _context.FORM.Where(x => x.FlActive == form.FlActive && x.IdForm != form.IdForm && x.Descricao == form.Descricao).AsQueryable().FirstOrDefault();
        }

        public Form ValidateCreate(Form form)
        {
            return _context.FORM.Where(x => x.FlActive == form.FlActive && x.Descricao == form.Descricao).AsQueryable().FirstOrDefault();
        }
    }
}
