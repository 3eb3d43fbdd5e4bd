/*
 * Stores and queries PROFILE rows through the DBCore context, including name-based duplicate
 * checks and a soft delete. Delete does not remove the row. It sets FlActive to false, so the
 * parameterless Get, which returns only active rows, stops listing that profile. Create saves
 * first and then returns the id held by the added entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;

namespace CORE.Infrastructure.Repositories
{
    public class ProfileRepository : IProfileRepository
    {
        private readonly DBCore _context;

        public ProfileRepository(DBCore context)
        {
            _context = context;
        }

        public Profile GetById(int idProfile)
        {
            return _context.PROFILE.FirstOrDefault(x => x.IdProfile == idProfile);
        }

        public List<Profile> Get()
        {
            return _context.PROFILE.Where(x => x.FlActive == true).ToList();
        }


        public List<Profile> Get(Profile profile)
        {
            var query = _context.PROFILE.AsQueryable();

            // Each set field adds an AND condition. A null FlActive, an id of 0 or less, or an
            // empty Name leaves that field unfiltered.
            if (profile.FlActive != null)
            {
                query = query.Where(x => x.FlActive == profile.FlActive);
            }

            if (profile.IdProfile > 0)
            {
                query = query.Where(x => x.IdProfile == profile.IdProfile);
            }

            if (!string.IsNullOrEmpty(profile.Name))
            {
                query = query.Where(x => x.Name.Contains(profile.Name));
            }

            return query.ToList();
        }

        public int Create(Profile profile)
        {
            _context.PROFILE.Add(profile);
            _context.SaveChanges();

            return profile.IdProfile;
        }

        public void Edit(Profile profile)
        {
            var _profile = _context.PROFILE.FirstOrDefault(x => x.IdProfile == profile.IdProfile);

            _profile.FlActive = profile.FlActive;
            _profile.Name = profile.Name;
            _profile.DateModified = profile.DateModified;
            _profile.UserModified = profile.UserModified;

            _context.SaveChanges();
        }

        public Profile ValidateEdit(Profile profile)
        {
            // Unlike ValidateCreate, this compares only against active profiles, whatever FlActive
            // the edited profile carries, and it skips the profile's own id. Renaming to a name
            // that another active profile already uses returns that profile.
            return _context.PROFILE.Where(x => x.FlActive == true && x.IdProfile != profile.IdProfile && x.Name == profile.Name).AsQueryable().FirstOrDefault();
        }

        public Profile ValidateCreate(Profile profile)
        {
            return _context.PROFILE.Where(x => x.FlActive == profile.FlActive && x.Name == profile.Name).AsQueryable().FirstOrDefault();
        }

        public void Delete(Profile profile)
        {
            var _profile = _context.PROFILE.FirstOrDefault(x => x.IdProfile == profile.IdProfile);
            // The passed object is marked inactive even when no stored row matches. SaveChanges
            // then writes the change to the stored row, if one was found.
            profile.FlActive = false;
            if (_profile != null)
            {
                _profile.FlActive = false;
            }
            _context.SaveChanges();
        }
    }
}
