/*
 * Exercises ProfileRepository: create, lookup, listing of active profiles, name filter, edit, and
 * Delete, which only deactivates. The second test covers the name conflict check. Names carry
 * Unique.Key so the filters touch only this run's profiles.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;
using Xunit;

namespace CORE.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void ProfileRepositoryCreatesFindsEditsAndDeletes()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var profiles = new ProfileRepository(context);
                var id = profiles.Create(new Profile { Name = "Sales " + key, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });
                var idInactive = profiles.Create(new Profile { Name = "Stock " + key, FlActive = false, CreateDate = DateTime.Now, CreateUser = 1 });

                Assert.Equal("Sales " + key, profiles.GetById(id).Name);
                Assert.Contains(profiles.Get(), x => x.IdProfile == id);
                // Get with no filter lists active profiles only.
                Assert.DoesNotContain(profiles.Get(), x => x.IdProfile == idInactive);
                // The Name filter matches the key as a substring, and with FlActive unset it
                // returns inactive profiles too.
                Assert.Equal(2, profiles.Get(new Profile { Name = key }).Count);
                Assert.Equal(idInactive, Assert.Single(profiles.Get(new Profile { Name = key, FlActive = false })).IdProfile);

                profiles.Edit(new Profile { IdProfile = id, Name = "Sales and stock " + key, FlActive = true, DateModified = DateTime.Now, UserModified = 1 });
                Assert.Equal("Sales and stock " + key, profiles.GetById(id).Name);

                // Delete needs only the id: the row stays with its name, but FlActive becomes
                // false.
                profiles.Delete(new Profile { IdProfile = id });
                var deleted = profiles.GetById(id);
                Assert.False(deleted.FlActive);
                Assert.Equal("Sales and stock " + key, deleted.Name);
            }
        }

        [Fact]
        public void ProfileValidationFindsANameInUseButNotTheProfileItself()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var profiles = new ProfileRepository(context);
                var id = profiles.Create(new Profile { Name = "Finance " + key, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });

                // A matching name alone is a conflict for ValidateCreate.
                Assert.Equal(id, profiles.ValidateCreate(new Profile { Name = "Finance " + key, FlActive = true })?.IdProfile);
                Assert.Null(profiles.ValidateCreate(new Profile { Name = "Other " + key, FlActive = true }));
                // ValidateEdit skips the profile with the edited id, so with id + 1 the same name
                // finds id.
                Assert.Null(profiles.ValidateEdit(new Profile { IdProfile = id, Name = "Finance " + key }));
                Assert.Equal(id, profiles.ValidateEdit(new Profile { IdProfile = id + 1, Name = "Finance " + key })?.IdProfile);
            }
        }
    }
}
