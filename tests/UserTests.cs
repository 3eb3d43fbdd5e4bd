/*
 * Tests for UserRepository against a DBCore context: sign-in for the seeded admin and for rejected
 * logins, create, search, edit and delete, and the login, e-mail and document duplicate checks.
 * The NewUser helper builds a user whose Login, Email and Document all embed the given key, so
 * each test's rows stay apart from the others.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;
using System.Linq;
using Xunit;

namespace CORE.Tests
{
    public class UserTests
    {
        /// <summary>
        /// idProfile defaults to 1; a caller passes another profile id, as the inactive-profile
        /// test does.
        /// </summary>
        public static User NewUser(string key, int? idProfile = 1)
        {
            return new User { Name = "User " + key, Login = "login" + key, Email = key + "@core.test", Document = "doc" + key, Password = "pw", Gender = "F", IdProfile = idProfile, FlActive = true, Birthday = new DateTime(1990, 5, 1), CreateDate = DateTime.Now, CreateUser = 1 };
        }

        [Fact]
        public void SignInReturnsTheAdminWithItsProfileAndAccesses()
        {
            using (var context = new DBCore())
            {
                // SignIn is given only a login; the admin row is expected to exist already, with
                // its profile and the profile's form links loaded.
                var user = new UserRepository(context).SignIn(new User { Login = "Admin" });

                Assert.Equal("Administrator", user.Name);
                Assert.Equal("Administrador", user.Profile.Name);
                // The form ids are sorted, and the admin profile is expected to link to forms 1
                // through 6.
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, user.Profile.ProfileXForm.Select(x => x.IdForm).OrderBy(x => x));
            }
        }

        [Fact]
        public void SignInSkipsAnUnknownLoginAndAUserOfAnInactiveProfile()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                // The profile is created inactive while the user itself is active, so the null
                // result comes from the profile's state.
                var idProfile = new ProfileRepository(context).Create(new Profile { Name = "Inactive " + key, FlActive = false, CreateDate = DateTime.Now, CreateUser = 1 });
                var users = new UserRepository(context);
                users.Create(NewUser(key, idProfile));

                Assert.Null(users.SignIn(new User { Login = "unknown" + key }));
                Assert.Null(users.SignIn(new User { Login = "login" + key }));
            }
        }

        [Fact]
        public void UserRepositoryCreatesFindsEditsAndDeletes()
        {
            var key = Unique.Key();
            int id;
            using (var context = new DBCore())
            {
                var users = new UserRepository(context);
                id = users.Create(NewUser(key));
                // The second user's login "login"+key+"b" still contains the key, so the login
                // filter below expects two matches.
                users.Create(NewUser(key + "b"));

                Assert.Equal("login" + key, users.GetById(id).Login);
                Assert.Contains(users.Get(), x => x.IdUser == id);
                Assert.Equal(2, users.Get(new User { Login = key, FlActive = true, Gender = "F" }).Count);

                var edited = NewUser(key);
                edited.IdUser = id;
                edited.Name = "Edited " + key;
                // Setting FlActive false makes the user drop out of the unfiltered Get, checked
                // two lines below.
                edited.FlActive = false;
                users.Edit(edited);
                Assert.Equal("Edited " + key, users.GetById(id).Name);
                Assert.DoesNotContain(users.Get(), x => x.IdUser == id);
            }
            // The delete runs in a second context, reusing the id saved from the first block, and
            // GetById then returns null.
            using (var context = new DBCore())
            {
                var users = new UserRepository(context);
                users.Delete(users.GetById(id));
                Assert.Null(users.GetById(id));
            }
        }

        [Fact]
        public void UserValidationFindsALoginEmailOrDocumentInUseButNotTheUserItself()
        {
            var key = Unique.Key();
            using (var context = new DBCore())
            {
                var users = new UserRepository(context);
                var id = users.Create(NewUser(key));

                Assert.Equal(id, users.ValidateCreate(new User { FlActive = true, Login = "login" + key })?.IdUser);
                Assert.Equal(id, users.ValidateCreate(new User { FlActive = true, Email = key + "@core.test" })?.IdUser);
                Assert.Equal(id, users.ValidateCreate(new User { FlActive = true, Document = "doc" + key })?.IdUser);
                // Every field here ends in "new", so none of them equals the existing user's
                // values and no clash is reported.
                Assert.Null(users.ValidateCreate(NewUser(key + "new")));

                var self = NewUser(key);
                self.IdUser = id;
                Assert.Null(users.ValidateEdit(self));
                var other = NewUser(key + "other");
                // A second user is stored first and then given the first user's login, so
                // ValidateEdit reports the first user and not the one being edited.
                other.IdUser = users.Create(other);
                other.Login = "login" + key;
                Assert.Equal(id, users.ValidateEdit(other)?.IdUser);
            }
        }
    }
}
