/*
 * Exercises ProfileXFormRepository on links between a fresh profile and the seeded forms. It
 * covers create, lookup, filtering with the Form and Profile navigations loaded, conflict checks,
 * edit, delete and DisableByProfile. NewProfile creates an active profile with a unique name, so
 * each test's links stay apart from those of the seeded profile 1.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;
using System.Linq;
using Xunit;

namespace CORE.Tests
{
    public class ProfileXFormTests
    {
        private static int NewProfile(DBCore context)
        {
            // Returns the id of the new profile, which the caller uses as IdProfile for its links.
            return new ProfileRepository(context).Create(new Profile { Name = "Access " + Unique.Key(), FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });
        }

        [Fact]
        public void ProfileXFormRepositoryCreatesFindsEditsAndDeletes()
        {
            using (var context = new DBCore())
            {
                var idProfile = NewProfile(context);
                var accesses = new ProfileXFormRepository(context);
                var id = accesses.Create(new ProfileXForm { IdProfile = idProfile, IdForm = 1, FlSearch = true, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });
                accesses.Create(new ProfileXForm { IdProfile = idProfile, IdForm = 2, FlSearch = true, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });

                Assert.Equal(1, accesses.GetProfileFormById(id).IdForm);
                Assert.Contains(accesses.GetProfileForm(), x => x.IdProfileXForm == id);
                var found = accesses.GetProfileForm(new ProfileXForm { IdProfile = idProfile });
                // Both links come back with Form loaded, giving the seeded names of forms 1 and 2.
                Assert.Equal(new[] { "Profile", "User" }, found.Select(x => x.Form.Name).OrderBy(x => x));
                // The Profile navigation is filled in as well and points at the new profile.
                Assert.All(found, x => Assert.Equal(idProfile, x.Profile.IdProfile));
                Assert.Equal(id, Assert.Single(accesses.GetProfileForm(new ProfileXForm { IdProfile = idProfile, IdForm = 1 })).IdProfileXForm);

                // The same profile and form is a conflict for create; the edit check skips the
                // link's own id.
                Assert.Equal(id, accesses.ValidateCreate(new ProfileXForm { IdProfile = idProfile, IdForm = 1, FlActive = true })?.IdProfileXForm);
                Assert.Null(accesses.ValidateEdit(new ProfileXForm { IdProfileXForm = id, IdProfile = idProfile, IdForm = 1, FlActive = true }));

                // Edit moves the link to form 3 and turns FlUpdate on.
                accesses.Edit(new ProfileXForm { IdProfileXForm = id, IdProfile = idProfile, IdForm = 3, FlSearch = true, FlUpdate = true, FlActive = true, DateModified = DateTime.Now, UserModified = 1 });
                var edited = accesses.GetProfileFormById(id);
                Assert.Equal(3, edited.IdForm);
                Assert.True(edited.FlUpdate);

                // Delete removes the row, unlike ProfileRepository.Delete, which only clears
                // FlActive.
                accesses.Delete(edited);
                Assert.Null(accesses.GetProfileFormById(id));
            }
        }

        [Fact]
        public void DisableByProfileTurnsOffOnlyThatProfilesAccesses()
        {
            using (var context = new DBCore())
            {
                var idProfile = NewProfile(context);
                var accesses = new ProfileXFormRepository(context);
                accesses.Create(new ProfileXForm { IdProfile = idProfile, IdForm = 1, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });
                accesses.Create(new ProfileXForm { IdProfile = idProfile, IdForm = 2, FlActive = true, CreateDate = DateTime.Now, CreateUser = 1 });

                accesses.DisableByProfile(idProfile);

                // Every link of the new profile is now inactive, while seeded profile 1 keeps its
                // six active links.
                Assert.Equal(0, ActiveAccesses(idProfile));
                Assert.Equal(6, ActiveAccesses(1));
            }
        }

        /// <summary>
        /// Counts through a new context so the result comes from the database and not from entities
        /// tracked by the caller's context.
        /// </summary>
        private static int ActiveAccesses(int idProfile)
        {
            using (var context = new DBCore())
            {
                return context.PROFILE_X_FORM.Count(x => x.IdProfile == idProfile && x.FlActive);
            }
        }
    }
}
