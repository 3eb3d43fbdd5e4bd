/*
 * Tests for the store (Loja) and job title (Cargo) repositories, each run against a new DBCore
 * context. Every row name, CNPJ or title includes a key from Unique.Key(), so the filtered
 * searches are expected to match only the rows that test creates. Each repository is checked for
 * Create returning an id, GetById, Get with and without a filter, Edit, and the
 * ValidateCreate/ValidateEdit duplicate checks.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;
using System.Linq;
using Xunit;

namespace CORE.Tests
{
    public class StoreAndJobTitleTests
    {
        /// <summary>
        /// Creates one active and one inactive store, then checks lookups, filtered searches and a
        /// rename.
        /// </summary>
        [Fact]
        public void LojaRepositoryCreatesFindsAndEdits()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var lojas = new LojaRepository(context);
                var id = lojas.Create(new Loja { Nome = "Centro " + key, CNPJ = "1" + key, Descricao = "Matriz", FlActive = true, CreateUser = 1 });
                // The inactive store lets the test tell apart the unfiltered Get, which should
                // skip it, from a filtered search, which can still return it.
                var idClosed = lojas.Create(new Loja { Nome = "Norte " + key, CNPJ = "2" + key, Descricao = "Filial", FlActive = false, CreateUser = 1 });

                Assert.Equal("Centro " + key, lojas.GetById(id).Nome);
                Assert.Contains(lojas.Get(), x => x.IdLoja == id);
                Assert.DoesNotContain(lojas.Get(), x => x.IdLoja == idClosed);
                // A name filter holding only the key matches both "Centro key" and "Norte key",
                // active and inactive, so the name is matched by containment.
                Assert.Equal(2, lojas.Get(new Loja { Nome = key }).Count);
                // CNPJ "2"+key contains the key, and adding Descricao "Filial" with FlActive false
                // narrows the result to the single closed store.
                Assert.Equal(idClosed, Assert.Single(lojas.Get(new Loja { CNPJ = key, Descricao = "Filial", FlActive = false })).IdLoja);

                // Edit gets a full entity with the same CNPJ and flags, so only the name changes
                // between the two reads.
                lojas.Edit(new Loja { IdLoja = id, Nome = "Centro Sul " + key, CNPJ = "1" + key, Descricao = "Matriz", FlActive = true, UserModified = 1, DateModified = DateTime.Now });
                Assert.Equal("Centro Sul " + key, lojas.GetById(id).Nome);
            }
        }

        /// <summary>
        /// Mirrors the store test for job titles.
        /// </summary>
        [Fact]
        public void CargoRepositoryCreatesFindsAndEdits()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var cargos = new CargoRepository(context);
                var id = cargos.Create(new Cargo { Nome = "Vendedor " + key, FlActive = true, CreateUser = 1 });
                var idOld = cargos.Create(new Cargo { Nome = "Caixa " + key, FlActive = false, CreateUser = 1 });

                Assert.Equal("Vendedor " + key, cargos.GetById(id).Nome);
                Assert.Contains(cargos.Get(), x => x.IdCargo == id);
                Assert.DoesNotContain(cargos.Get(), x => x.IdCargo == idOld);
                // Sorted before comparing because the order of the filtered results is not
                // asserted; both the active and inactive titles match the key.
                Assert.Equal(new[] { id, idOld }, cargos.Get(new Cargo { Nome = key }).Select(x => x.IdCargo).OrderBy(x => x));
                // Adding FlActive true to the same name filter drops the inactive "Caixa" title
                // and leaves only "Vendedor".
                Assert.Equal(id, Assert.Single(cargos.Get(new Cargo { Nome = key, FlActive = true })).IdCargo);

                cargos.Edit(new Cargo { IdCargo = id, Nome = "Gerente " + key, FlActive = true, UserModified = 1, DateModified = DateTime.Now });
                Assert.Equal("Gerente " + key, cargos.GetById(id).Nome);
            }
        }

        /// <summary>
        /// ValidateCreate returns the existing row that clashes on CNPJ or name, or null when none
        /// does. ValidateEdit does the same but ignores the row whose id matches the one being
        /// edited.
        /// </summary>
        [Fact]
        public void ValidationFindsACnpjOrAJobTitleInUseButNotTheRowItself()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var lojas = new LojaRepository(context);
                var idLoja = lojas.Create(new Loja { Nome = "Loja " + key, CNPJ = key, FlActive = true, CreateUser = 1 });
                Assert.Equal(idLoja, lojas.ValidateCreate(new Loja { CNPJ = key, FlActive = true })?.IdLoja);
                Assert.Null(lojas.ValidateCreate(new Loja { CNPJ = "other" + key, FlActive = true }));
                Assert.Null(lojas.ValidateEdit(new Loja { IdLoja = idLoja, CNPJ = key, FlActive = true }));
                // idLoja + 1 stands for a different store id, so the existing store with the same
                // CNPJ counts as a clash.
                Assert.Equal(idLoja, lojas.ValidateEdit(new Loja { IdLoja = idLoja + 1, CNPJ = key, FlActive = true })?.IdLoja);

                var cargos = new CargoRepository(context);
                var idCargo = cargos.Create(new Cargo { Nome = "Cargo " + key, FlActive = true, CreateUser = 1 });
                Assert.Equal(idCargo, cargos.ValidateCreate(new Cargo { Nome = "Cargo " + key, FlActive = true })?.IdCargo);
                Assert.Null(cargos.ValidateCreate(new Cargo { Nome = "Other " + key, FlActive = true }));
                Assert.Null(cargos.ValidateEdit(new Cargo { IdCargo = idCargo, Nome = "Cargo " + key, FlActive = true }));
                // Same as the store case: a different id with the existing title's name returns
                // that existing title.
                Assert.Equal(idCargo, cargos.ValidateEdit(new Cargo { IdCargo = idCargo + 1, Nome = "Cargo " + key, FlActive = true })?.IdCargo);
            }
        }
    }
}
