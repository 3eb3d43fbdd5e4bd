/*
 * Contract for Profile data access: GetById, two list-returning Get overloads, Create returning an
 * int, Edit, Delete, and ValidateEdit and ValidateCreate, each returning a Profile.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IProfileRepository
    {
        Profile GetById(int idProfile);
        List<Profile> Get();
        List<Profile> Get(Profile profile);
        int Create(Profile profile);
        void Edit(Profile profile);
        Profile ValidateEdit(Profile profile);
        Profile ValidateCreate(Profile profile);
        void Delete(Profile profile);
    }
}
