/*
 * Reads and writes Cargo rows through one injected DBCore Entity Framework context. Create and
 * Edit each call SaveChanges, so every write is committed within that call. The two Validate
 * methods return the first row that clashes on name and active flag, or null if there is none.
 */
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace CORE.Infrastructure.Repositories
{
    public partial class CargoRepository : ICargoRepository
    {
        private readonly DBCore _context;

        public CargoRepository(DBCore context)
        {
            _context = context;
        }  

        public Cargo GetById(int idCargo)
        {
            return _context.Cargo.FirstOrDefault(x => x.IdCargo == idCargo);
        }

        public List<Cargo> Get()
        {
             return _context.Cargo.Where(x => x.FlActive == true).ToList();
        }

        /// <summary>
        /// Each criterion narrows the query only when it is set. IdCargo 0, a null or empty Nome
        /// and a null FlActive add no filter, so an empty example returns every row, active or not.
        /// Nome is matched as a substring.
        /// </summary>
        public List<Cargo> Get(Cargo Cargo)
        {
            var query = _context.Cargo.AsQueryable();

            if (Cargo.IdCargo > 0)
            {
                query = query.Where(x => x.IdCargo == Cargo.IdCargo);
            }

            if (!String.IsNullOrEmpty(Cargo.Nome))
            {
                query = query.Where(x => x.Nome.Contains(Cargo.Nome));
            }

            if (Cargo.FlActive.HasValue)
            {
                query = query.Where(x => x.FlActive == Cargo.FlActive);
            }

            return query.ToList();
        }

        public void Edit(Cargo Cargo)
        {
            // The id must belong to an existing row, because the result is used without a null
            // check. Only FlActive, Nome and the two modified stamps are copied onto the tracked
            // entity.
            var cargoResultado = _context.Cargo.FirstOrDefault( x => x.IdCargo == Cargo.IdCargo);
            cargoResultado.FlActive = Cargo.FlActive;
            cargoResultado.Nome = Cargo.Nome;
            cargoResultado.UserModified = Cargo.UserModified;
            cargoResultado.DateModified = Cargo.DateModified;
            _context.SaveChanges();
        }

        public Cargo ValidateEdit(Cargo Cargo)
        {
            // The id test leaves out the row being edited, so saving a name unchanged is not
            // reported as a clash.
            return _context.Cargo.Where(x => x.FlActive == Cargo.FlActive && x.IdCargo != Cargo.IdCargo && x.Nome == Cargo.Nome).AsQueryable().FirstOrDefault();
        }

        public Cargo ValidateCreate(Cargo Cargo)
        {
            return _context.Cargo.Where(x => x.FlActive == Cargo.FlActive && x.Nome == Cargo.Nome).AsQueryable().FirstOrDefault();
        }

        public int Create(Cargo Entity)
        {
            _context.Cargo.Add(Entity);
            // IdCargo is read after SaveChanges so that a key generated by the database, if any,
            // has been written back to Entity.
            _context.SaveChanges();
            return Entity.IdCargo;
        }
    }
}
