/*
 * Contract for Cargo data access: GetById, Get with and without a Cargo argument, Create returning
 * an int, Edit, and ValidateEdit and ValidateCreate.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface ICargoRepository
    {
        Cargo GetById(int idCargo);
        List<Cargo> Get();
        List<Cargo> Get(Cargo Cargo);
        void Edit(Cargo Cargo);
        Cargo ValidateEdit(Cargo Cargo);
        Cargo ValidateCreate(Cargo Cargo);
        int Create(Cargo Entity);
    }
}
