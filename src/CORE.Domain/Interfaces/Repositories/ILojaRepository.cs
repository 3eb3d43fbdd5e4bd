/*
 * Contract for Loja data access: GetById, two Get overloads, Create returning an int, Edit, and
 * ValidateEdit and ValidateCreate.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface ILojaRepository
    {
        Loja GetById(int idLoja);
        List<Loja> Get();
        List<Loja> Get(Loja Loja);
        void Edit(Loja Loja);
        Loja ValidateEdit(Loja Loja);
        Loja ValidateCreate(Loja Loja);
        int Create(Loja Entity);
    }
}
