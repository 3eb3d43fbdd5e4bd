/*
 * Runs a demo through the repositories on one shared DBCore context. It signs in the Admin user,
 * then creates a store (Loja), a role (Cargo), an employee tied to both, and one document for that
 * employee. Each record is then read back by the id that Create returned and printed. The last
 * line counts the new store's employees whose trial period is about to end.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;

namespace Example
{
    public class Program
    {
        public static void Main()
        {
            using (var context = new DBCore())
            {
                // The print below dereferences Profile and ProfileXForm, so a null result or a
                // user without a loaded profile throws a NullReferenceException here.
                var admin = new UserRepository(context).SignIn(new User { Login = "Admin" });
                Console.WriteLine($"User {admin.Login} ({admin.Name}), profile {admin.Profile.Name} with {admin.Profile.ProfileXForm.Count} accesses");

                var idLoja = new LojaRepository(context).Create(new Loja { Nome = "Loja Centro", CNPJ = "11222333000181", Descricao = "Matriz", FlActive = true, CreateUser = admin.IdUser });
                var idCargo = new CargoRepository(context).Create(new Cargo { Nome = "Vendedor", FlActive = true, CreateUser = admin.IdUser });
                var funcionarios = new FuncionarioRepository(context);
                // An admission 40 days back falls in the 35 to 45 day band that EmployeeTests
                // checks, so this employee is counted by the alert on the last line.
                var idFuncionario = funcionarios.Create(new Funcionario { Nome = "Maria Souza", Matricula = "M001", NrCPF = "12345678909", NrRG = "123456789", DtAdmissao = DateTime.Today.AddDays(-40), SalarioBase = 2500m, IdCargo = idCargo, IdLoja = idLoja, FlActive = true });
                new DocumentoRepository(context).Create(new Documento { Nome = "RG", Caminho = "/documentos/rg.pdf", IdFuncionario = idFuncionario, FlActive = true });

                // A new LojaRepository on the same context works because each repository only
                // wraps the context it is given.
                var loja = new LojaRepository(context).GetById(idLoja);
                var cargo = new CargoRepository(context).GetById(idCargo);
                var funcionario = funcionarios.GetById(idFuncionario);
                Console.WriteLine($"Loja {loja.IdLoja}: {loja.Nome} ({loja.CNPJ})");
                Console.WriteLine($"Cargo {cargo.IdCargo}: {cargo.Nome}");
                Console.WriteLine($"Funcionario {funcionario.IdFuncionario}: {funcionario.Nome}, admitted {funcionario.DtAdmissao:yyyy-MM-dd}, {funcionario.Documentos.Count} document(s)");
                Console.WriteLine($"Experience ending soon: {funcionarios.PrazoDeExperienciaProximoDoVencimento(idLoja).Count} employee(s)");
            }
        }
    }
}
