/*
 * Contract for Form data access: lookup by id, two list-returning Get overloads, Edit, and
 * ValidateEdit and ValidateCreate.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IFormRepository
    {
        Form GetById(int idForm);
        List<Form> Get();
        List<Form> Get(Form form);
        void Edit(Form form);
        Form ValidateEdit(Form form);
        Form ValidateCreate(Form form);
    }
}
