/*
 * Contract for users: sign-in by example, lookup by id, listing all or by example, create
 * returning the new id, edit, delete and conflict checks.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IUserRepository
    {
        User SignIn(User user);
        User GetById(int idUser);
        List<User> Get();
        List<User> Get(User user);
        int Create(User user);
        void Edit(User user);
        User ValidateEdit(User user);
        User ValidateCreate(User user);
        void Delete(User user);
    }
}
