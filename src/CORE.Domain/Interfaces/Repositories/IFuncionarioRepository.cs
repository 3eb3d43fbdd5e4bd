/*
 * Contract for Funcionario data access with GetById, two Get overloads, Create, Edit, Delete, and
 * ValidateEdit and ValidateCreate, plus PrazoDeExperienciaProximoDoVencimento, which takes an
 * idCompany and returns a list of Funcionario.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IFuncionarioRepository
    {
        Funcionario GetById(int idFuncionario);
        List<Funcionario> Get();
        List<Funcionario> Get(Funcionario funcionario);
        int Create(Funcionario funcionario);
        void Edit(Funcionario funcionario);
        Funcionario ValidateEdit(Funcionario funcionario);
        Funcionario ValidateCreate(Funcionario funcionario);
        void Delete(Funcionario funcionario);
        List<Funcionario> PrazoDeExperienciaProximoDoVencimento(int idCompany);
    }
}
