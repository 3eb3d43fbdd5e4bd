/*
 * Reads, writes and duplicate-checks ProfileXForm rows through one DBCore context passed in by the
 * caller. Each write method saves at once, and the Validate methods return a clashing row or null,
 * leaving the decision to the caller.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Collections.Generic;
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;

namespace CORE.Infrastructure.Repositories
{
    public class ProfileXFormRepository : IProfileXFormRepository
    {
        private readonly DBCore _context;

        public ProfileXFormRepository(DBCore context)
        {
            _context = context;
        }
        public ProfileXForm GetProfileFormById(int idProfileForm)
        {
            return _context.PROFILE_X_FORM.FirstOrDefault(x => x.IdProfileXForm == idProfileForm);
        }

        public List<ProfileXForm> GetProfileForm()
        {
            // The setting lives on the shared context, so it stays on for later calls as well.
            _context.Configuration.LazyLoadingEnabled = true;
            return _context.PROFILE_X_FORM.Where(x => x.FlActive == true).ToList();
        }

        public List<ProfileXForm> GetProfileForm(ProfileXForm profileForm)
        {
            _context.Configuration.LazyLoadingEnabled = true;
            // Starts from active rows with Profile and Form loaded eagerly; each positive id below
            // adds an equality filter, and zero or less adds none. IdProfile 3 with IdForm 0
            // returns every active link of profile 3.
            var result = _context.PROFILE_X_FORM.Include(x => x.Profile).Include(x => x.Form).Where(x => x.FlActive == true).AsQueryable();

            if (profileForm.IdProfile > 0) result = result.Where(x => x.IdProfile == profileForm.IdProfile);
            if (profileForm.IdForm > 0) result = result.Where(x => x.IdForm == profileForm.IdForm);
            if (profileForm.IdProfileXForm > 0) result = result.Where(x => x.IdProfileXForm == profileForm.IdProfileXForm);
            
            return result.ToList();
        }

        public int Create(ProfileXForm profileForm)
        {
            _context.PROFILE_X_FORM.Add(profileForm);
            _context.SaveChanges();

            return profileForm.IdProfileXForm;
        }

        public void Edit(ProfileXForm profileForm)
        {
            // Loads the tracked row and copies fields onto it; fields not listed, such as
            // CreateUser, keep their stored values. An unknown id leaves bd null and the next line
            // throws NullReferenceException.
            var bd = _context.PROFILE_X_FORM.Where(x => x.IdProfileXForm == profileForm.IdProfileXForm).FirstOrDefault();
            bd.IdProfile = profileForm.IdProfile;
            bd.IdForm = profileForm.IdForm;
            bd.FlActive = profileForm.FlActive;
            bd.DateModified = profileForm.DateModified;
            bd.UserModified = profileForm.UserModified;
            bd.FlCreate = profileForm.FlCreate;
            bd.FlSearch = profileForm.FlSearch;
            bd.FlUpdate = profileForm.FlUpdate;
            bd.FlDelete = profileForm.FlDelete;

            _context.SaveChanges();
        }

        public ProfileXForm ValidateEdit(ProfileXForm profileForm)
        {
            // Finds a different row with the same profile, form and FlActive value; a non-null
            // result means the edit would duplicate it.
            return _context.PROFILE_X_FORM.Where(x => x.FlActive == profileForm.FlActive && x.IdProfileXForm != profileForm.IdProfileXForm && x.IdProfile == profileForm.IdProfile && x.IdForm == profileForm.IdForm).
                AsQueryable().FirstOrDefault();
        }

        public ProfileXForm ValidateCreate(ProfileXForm profileForm)
        {
            // Same check without excluding an id: active profile 2 with form 5 clashes with any
            // existing active 2/5 row.
            return _context.PROFILE_X_FORM.Where(x => x.FlActive == profileForm.FlActive && x.IdProfile == profileForm.IdProfile && x.IdForm == profileForm.IdForm).
                AsQueryable().FirstOrDefault();
        }

        public void Delete(ProfileXForm profileForm)
        {
            // Setting the state to Deleted attaches an untracked entity, so the passed object
            // needs its key set.
            _context.Entry(profileForm).State = EntityState.Deleted;
            _context.SaveChanges();
        }

        public void DisableByProfile(int id)
        {
            // Sets FlActive false on every link of the profile, active or not, and saves them
            // together instead of deleting rows.
            _context.PROFILE_X_FORM.Where(profileXForm => profileXForm.IdProfile == id).ToList().ForEach(profileXForm => { profileXForm.FlActive = false; });
            _context.SaveChanges();
        }
    }
}
