/*
 * Reads and writes User rows through a DBCore context passed in by the caller. SignIn finds an
 * active user with an active profile by login and returns it with the profile and its form links;
 * the other methods filter, create, edit, duplicate-check and delete users, and each write saves
 * at once.
 */
using System.Data.Entity;
using System.Linq;
using System.Collections.Generic;
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;

namespace CORE.Infrastructure.Repositories
{
    public class UserRepository : IUserRepository
    {
        private readonly DBCore _context;

        public UserRepository(DBCore context)
        {
            _context = context;
        }

        public User SignIn(User user)
        {
            _context.Configuration.LazyLoadingEnabled = true;
            // Matches on Login alone; a user with no profile is excluded, since x.Profile.FlActive
            // == true is not true when Profile is null.
            var select = _context.USER.Include("Profile")
                                        .Include(x => x.Profile)
                                        .Include(x => x.Profile.ProfileXForm).Where(x => x.Login == user.Login && x.FlActive == true && x.Profile.FlActive == true).FirstOrDefault();
            
            // If the loaded profile came back with IdProfile 0, it is fetched again by the user's
            // own IdProfile.
            if (select != null && select.Profile != null && select.Profile.IdProfile == 0)
            {
                select.Profile = _context.PROFILE.Where(x => x.IdProfile == select.IdProfile).FirstOrDefault();
            }

            return select;
        }

        public User GetById(int idUser)
        {
            // AsNoTracking returns an untracked entity, so changes made to it are not written by
            // SaveChanges.
            return _context.USER.AsNoTracking().Where(x => x.IdUser == idUser).FirstOrDefault();
        }

        public List<User> Get()
        {
            return _context.USER.Where(x => x.FlActive == true).ToList();
        }

        public List<User> Get(User user)
        {
            // Each set criterion narrows the query: FlActive, IdUser, IdProfile and Gender must
            // match exactly, text fields match as substrings. Name "ana" with FlActive true
            // returns active users whose name contains "ana".
            var select = _context.USER.Include(x => x.Profile).AsQueryable();

            if (user.FlActive != null) select = select.Where(x => x.FlActive == user.FlActive);
            if (user.IdUser > 0) select = select.Where(x => x.IdUser == user.IdUser);
            if (user.IdProfile > 0) select = select.Where(x => x.IdProfile == user.IdProfile);
            if (user.Gender != null) select = select.Where(x => x.Gender == user.Gender);
            if (!string.IsNullOrEmpty(user.Document)) select = select.Where(x => x.Document.Contains(user.Document));
            if (!string.IsNullOrEmpty(user.Email)) select = select.Where(x => x.Email.Contains(user.Email));
            if (!string.IsNullOrEmpty(user.Name)) select = select.Where(x => x.Name.Contains(user.Name));
            if (!string.IsNullOrEmpty(user.Login)) select = select.Where(x => x.Login.Contains(user.Login));
            if (!string.IsNullOrEmpty(user.Password)) select = select.Where(x => x.Password.Contains(user.Password));

            return select.ToList();
        }

        public int Create(User user)
        {
            _context.USER.Add(user);
            _context.SaveChanges();

            return user.IdUser;
        }

        public void Edit(User user)
        {
            // Copies editable fields onto the tracked row; Password and CreateUser are not copied,
            // so Edit leaves them unchanged.
            var bd = _context.USER.FirstOrDefault(x => x.IdUser == user.IdUser);
            bd.Birthday = user.Birthday;
            bd.Document = user.Document;
            bd.Email = user.Email;
            bd.Gender = user.Gender;
            bd.IdProfile = user.IdProfile;
            bd.Login = user.Login;
            bd.Name = user.Name;
            bd.Phone = user.Phone;
            bd.FlActive = user.FlActive;
            bd.DateModified = user.DateModified;
            bd.UserModified = user.UserModified;

            _context.SaveChanges();
        }

        public User ValidateEdit(User user)
        {
            // Returns a different user with the same FlActive who shares the login, email or
            // document; null means the edit clashes with no one.
            return _context.USER.Where(x => x.FlActive == user.FlActive && x.IdUser != user.IdUser && (x.Login == user.Login || x.Email == user.Email || x.Document == user.Document)).
                AsQueryable().FirstOrDefault();
        }

        public User ValidateCreate(User user)
        {
            // Same check without excluding the user's own id.
            return _context.USER.Where(x => x.FlActive == user.FlActive && (x.Login == user.Login || x.Email == user.Email || x.Document == user.Document)).
                AsQueryable().FirstOrDefault();
        }

        public void Delete(User user)
        {
            // Marks the entity Deleted, attaching it if untracked, then saves.
            _context.Entry(user).State = EntityState.Deleted;
            _context.SaveChanges();
        }
    }
}
