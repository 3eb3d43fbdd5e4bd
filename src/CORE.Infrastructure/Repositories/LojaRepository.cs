/*
 * Reads, searches, creates and updates Loja rows through the DBCore context. The sample-based Get
 * narrows the query by each field that is set. ValidateCreate and ValidateEdit return an existing
 * row with the same CNPJ and FlActive, or null when none matches, which lets a caller detect a
 * duplicate CNPJ; the edit check leaves out the row being edited. Create adds the entity, saves it
 * and returns its id. Edit overwrites the stored row's fields by id and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;

namespace CORE.Infrastructure.Repositories
{
    public partial class LojaRepository :
        ILojaRepository
    {
        private readonly DBCore _context;

        public LojaRepository(DBCore context)
        {
            _context = context;
        }

        public Loja GetById(int idLoja)
        {
            return _context.Loja.FirstOrDefault(x => x.IdLoja == idLoja);
        }

        public List<Loja> Get()
        {
            return _context.Loja.Where(x => x.FlActive == true).ToList();
        }


        public List<Loja> Get(Loja Loja)
        {
            // Filters are added only for fields that are set, and they combine with AND. For
            // example, CNPJ "123" with a null FlActive matches every row whose CNPJ contains
            // "123", whether it is active or not.
            var query = _context.Loja.AsQueryable();

            if (Loja.IdLoja > 0)
            {
                query = query.Where(x => x.IdLoja == Loja.IdLoja);
            }

            if (!string.IsNullOrEmpty(Loja.Nome))
            {
                query = query.Where(x => x.Nome.Contains(Loja.Nome));
            }

            if (!string.IsNullOrEmpty(Loja.CNPJ))
            {
                query = query.Where(x => x.CNPJ.Contains(Loja.CNPJ));
            }

            if (!string.IsNullOrEmpty(Loja.Descricao))
            {
                query = query.Where(x => x.Descricao.Contains(Loja.Descricao));
            }

            if (Loja.FlActive != null)
            {
                query = query.Where(x => x.FlActive == Loja.FlActive);
            }

            return query.ToList();
        }

        public void Edit(Loja Loja)
        {
            var _Loja = _context.Loja.FirstOrDefault(x => x.IdLoja == Loja.IdLoja);

            _Loja.FlActive = Loja.FlActive;
            _Loja.Descricao = Loja.Descricao;
            _Loja.Nome = Loja.Nome;
            _Loja.CNPJ = Loja.CNPJ;
            _Loja.UserModified = Loja.UserModified;
            _Loja.DateModified = Loja.DateModified;

            _context.SaveChanges();
        }

        public Loja ValidateEdit (Loja Loja)
        {
            return _context.Loja.Where(x => x.FlActive == Loja.FlActive && x.IdLoja != Loja.IdLoja && x.CNPJ == Loja.CNPJ).AsQueryable().FirstOrDefault();
        }

        public Loja ValidateCreate (Loja Loja)
        {
            return _context.Loja.Where(x => x.FlActive == Loja.FlActive && x.CNPJ == Loja.CNPJ).AsQueryable().FirstOrDefault();
        }

        public int Create(Loja Entity)
        {
            _context.Loja.Add(Entity);
            _context.SaveChanges();

            // IdLoja is read after SaveChanges so that it holds the value stored for the new row.
            return Entity.IdLoja;
        }
    }
}
