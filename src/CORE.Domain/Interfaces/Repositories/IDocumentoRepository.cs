/*
 * Contract for Documento data access: GetById, two list-returning Get overloads, Create returning
 * an int, Edit, and ValidateEdit and ValidateCreate, each taking and returning a Documento.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IDocumentoRepository
    {
        Documento GetById(int idDocumento);
        List<Documento> Get();
        List<Documento> Get(Documento Documento);
        void Edit(Documento Documento);
        Documento ValidateEdit(Documento Documento);
        Documento ValidateCreate(Documento Documento);
        int Create(Documento Entity);
    }
}
