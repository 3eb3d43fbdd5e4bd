/*
 * Exercises FuncionarioRepository and DocumentoRepository against the database. It covers create,
 * lookup, search by example, how Edit handles dismissal and acknowledgement, the trial-period
 * alert, and the CPF, Matricula and RG conflict checks. Each test tags its rows with Unique.Key so
 * that filters match only that run's employees. NewFuncionario builds an active employee of store
 * 1 and role 1, admitted a given number of days ago, with every text field derived from the key.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;
using System.Linq;
using Xunit;

namespace CORE.Tests
{
    public class EmployeeTests
    {
        /// <summary>
        /// daysAgo defaults to 200, which lies outside both alert windows, so employees built with
        /// the default never appear in the alert.
        /// </summary>
        private static Funcionario NewFuncionario(string key, int daysAgo = 200)
        {
            return new Funcionario { Nome = "Ana " + key, NrCPF = "cpf" + key, Matricula = "m" + key, NrRG = "rg" + key, Email = key + "@core.test", DtAdmissao = DateTime.Today.AddDays(-daysAgo), SalarioBase = 2100.50m, IdCargo = 1, IdLoja = 1, FlActive = true };
        }

        [Fact]
        public void FuncionarioRepositoryCreatesFindsEditsAndDeletes()
        {
            var key = Unique.Key();
            // Declared outside the first block so that the second context can delete the employee
            // created in the first.
            int id;
            using (var context = new DBCore())
            {
                var funcionarios = new FuncionarioRepository(context);
                id = funcionarios.Create(NewFuncionario(key));
                // Admitted 100 days ago, so the date filter below can tell it apart from the first
                // employee at 200 days.
                var idOther = funcionarios.Create(NewFuncionario(key + "b", 100));
                new DocumentoRepository(context).Create(new Documento { Nome = "CTPS", Caminho = "/docs/ctps.pdf", IdFuncionario = id, FlActive = true });

                Assert.Equal("CTPS", Assert.Single(funcionarios.GetById(id).Documentos).Nome);
                Assert.Contains(funcionarios.Get(), x => x.IdFuncionario == id);
                // Text filters match as substrings: each field was built around the key, so both
                // employees pass all five filters at once.
                Assert.Equal(2, funcionarios.Get(new Funcionario { Nome = key, NrCPF = key, Email = key, NrRG = key, Matricula = key, FlActive = true }).Count);
                // An admission date 100 days back selects only idOther and not the employee
                // admitted 200 days back.
                Assert.Equal(idOther, Assert.Single(funcionarios.Get(new Funcionario { Nome = key, DtAdmissao = DateTime.Today.AddDays(-100) })).IdFuncionario);

                var edited = NewFuncionario(key);
                edited.IdFuncionario = id;
                edited.Nome = "Ana Maria " + key;
                edited.SalarioBase = 2500m;
                funcionarios.Edit(edited);
                var found = funcionarios.GetById(id);
                Assert.Equal("Ana Maria " + key, found.Nome);
                Assert.Equal(2500m, found.SalarioBase);
            }
            // A new context for the delete makes the reads come from the database rather than from
            // the first context's cache.
            using (var context = new DBCore())
            {
                var funcionarios = new FuncionarioRepository(context);
                // Fetching through Get hands Delete a stored entity; the checks below show that
                // both the employee and its documents are gone.
                funcionarios.Delete(funcionarios.Get(new Funcionario { IdFuncionario = id }).Single());
                Assert.Null(funcionarios.GetById(id));
                Assert.Empty(new DocumentoRepository(context).Get(new Documento { IdFuncionario = id }));
            }
        }

        [Fact]
        public void EditDismissesAndKeepsTheAcknowledgementUnlessANewOneIsGiven()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var funcionarios = new FuncionarioRepository(context);
                var id = funcionarios.Create(NewFuncionario(key));
                var acknowledged = DateTime.Today.AddDays(-3);

                var edited = NewFuncionario(key);
                edited.IdFuncionario = id;
                edited.DtCienteVencExperiencia = acknowledged;
                edited.UserCienteVencExperiencia = 1;
                // No acknowledgement is stored yet, so this edit saves the given date and user.
                funcionarios.Edit(edited);
                Assert.Equal(acknowledged, funcionarios.GetById(id).DtCienteVencExperiencia);

                // The second edit passes a different date with no user, together with a dismissal
                // date.
                edited.DtCienteVencExperiencia = DateTime.Today;
                edited.UserCienteVencExperiencia = null;
                edited.DtDemissao = DateTime.Today;
                funcionarios.Edit(edited);
                var dismissed = funcionarios.GetById(id);
                // Edit kept the earlier date and user, and the dismissal turned FlActive off even
                // though edited still says true.
                Assert.Equal(acknowledged, dismissed.DtCienteVencExperiencia);
                Assert.Equal(1, dismissed.UserCienteVencExperiencia);
                Assert.Equal(DateTime.Today, dismissed.DtDemissao);
                Assert.False(dismissed.FlActive);
            }
        }

        [Fact]
        public void ExperienceAlertListsActiveEmployeesAdmitted35To45Or80To90DaysAgoNotAcknowledgedToday()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var funcionarios = new FuncionarioRepository(context);
                // 40 and 85 days lie inside the 35 to 45 and 80 to 90 windows; 10 days lies in
                // neither.
                var at40 = funcionarios.Create(NewFuncionario(key + "a", 40));
                var at85 = funcionarios.Create(NewFuncionario(key + "b", 85));
                var at10 = funcionarios.Create(NewFuncionario(key + "d", 10));
                var acknowledged = NewFuncionario(key + "e", 40);
                // An acknowledgement made today excludes this employee even though 40 days puts it
                // in a window.
                acknowledged.DtCienteVencExperiencia = DateTime.Now;
                var atAcknowledged = funcionarios.Create(acknowledged);
                var inactive = NewFuncionario(key + "f", 85);
                // Inactive employees are left out even inside a window.
                inactive.FlActive = false;
                var atInactive = funcionarios.Create(inactive);
                var otherLoja = NewFuncionario(key + "g", 40);
                // Store 2, so the query for store 1 skips it.
                otherLoja.IdLoja = 2;
                var atOtherLoja = funcionarios.Create(otherLoja);

                // The assertions use Contains rather than exact equality because store 1 may hold
                // employees from other runs that also fall in the windows.
                var alert = funcionarios.PrazoDeExperienciaProximoDoVencimento(1).Select(x => x.IdFuncionario).ToList();

                Assert.Contains(at40, alert);
                Assert.Contains(at85, alert);
                Assert.DoesNotContain(at10, alert);
                Assert.DoesNotContain(atAcknowledged, alert);
                Assert.DoesNotContain(atInactive, alert);
                Assert.DoesNotContain(atOtherLoja, alert);
            }
        }

        [Fact]
        public void ValidationFindsACpfMatriculaOrRgInUseButNotTheEmployeeItself()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var funcionarios = new FuncionarioRepository(context);
                var id = funcionarios.Create(NewFuncionario(key));

                // CPF, Matricula or RG alone is enough for ValidateCreate to return the employee
                // that already holds it.
                Assert.Equal(id, funcionarios.ValidateCreate(new Funcionario { FlActive = true, NrCPF = "cpf" + key })?.IdFuncionario);
                Assert.Equal(id, funcionarios.ValidateCreate(new Funcionario { FlActive = true, Matricula = "m" + key })?.IdFuncionario);
                Assert.Equal(id, funcionarios.ValidateCreate(new Funcionario { FlActive = true, NrRG = "rg" + key })?.IdFuncionario);
                // A fresh key gives values no stored employee has, so there is no conflict.
                Assert.Null(funcionarios.ValidateCreate(NewFuncionario(key + "new")));
                // ValidateEdit skips the employee whose id is being edited, so its own values are
                // no conflict; with id + 1, the same CPF points at id.
                Assert.Null(funcionarios.ValidateEdit(new Funcionario { IdFuncionario = id, NrCPF = "cpf" + key, Matricula = "m" + key, NrRG = "rg" + key }));
                Assert.Equal(id, funcionarios.ValidateEdit(new Funcionario { IdFuncionario = id + 1, NrCPF = "cpf" + key })?.IdFuncionario);
            }
        }

        [Fact]
        public void DocumentoRepositoryCreatesFindsAndEdits()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var funcionarios = new FuncionarioRepository(context);
                var idFuncionario = funcionarios.Create(NewFuncionario(key));
                var idOther = funcionarios.Create(NewFuncionario(key + "b"));
                var documentos = new DocumentoRepository(context);
                var id = documentos.Create(new Documento { Nome = "RG " + key, Caminho = "/docs/rg.pdf", IdFuncionario = idFuncionario, FlActive = true });
                // Created inactive to show how FlActive changes what Get returns.
                var idOld = documentos.Create(new Documento { Nome = "CNH " + key, Caminho = "/docs/cnh.pdf", IdFuncionario = idFuncionario, FlActive = false });
                var idOfOther = documentos.Create(new Documento { Nome = "RG " + key, Caminho = "/docs/rg2.pdf", IdFuncionario = idOther, FlActive = true });

                Assert.Equal("/docs/rg.pdf", documentos.GetById(id).Caminho);
                Assert.Contains(documentos.Get(), x => x.IdDocumento == id);
                // Get with no filter lists only active documents, so idOld is missing.
                Assert.DoesNotContain(documentos.Get(), x => x.IdDocumento == idOld);
                // The Nome filter spans employees: it finds the RG documents of both.
                Assert.Equal(new[] { id, idOfOther }, documentos.Get(new Documento { Nome = "RG " + key }).Select(x => x.IdDocumento).OrderBy(x => x));
                // With FlActive unset, the IdFuncionario filter returns active and inactive
                // documents alike.
                Assert.Equal(new[] { id, idOld }, documentos.Get(new Documento { IdFuncionario = idFuncionario }).Select(x => x.IdDocumento).OrderBy(x => x));
                Assert.Equal(idOld, Assert.Single(documentos.Get(new Documento { IdFuncionario = idFuncionario, FlActive = false })).IdDocumento);

                // Edit can move a document to another employee by changing IdFuncionario.
                documentos.Edit(new Documento { IdDocumento = id, Nome = "RG frente " + key, Caminho = "/docs/rg-frente.pdf", IdFuncionario = idOther, FlActive = true, UserModified = 1, DateModified = DateTime.Now });
                var edited = documentos.GetById(id);
                Assert.Equal("RG frente " + key, edited.Nome);
                Assert.Equal(idOther, edited.IdFuncionario);
            }
        }
    }
}
