/*
 * Contract for links between profiles and forms: lookup by id, listing all links or by example,
 * create returning the new id, edit and delete. It also declares conflict checks for create and
 * edit, and a method that disables a profile's links.
 */
using System.Collections.Generic;
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IProfileXFormRepository
    {
        ProfileXForm GetProfileFormById(int idProfileForm);
        List<ProfileXForm> GetProfileForm();
        List<ProfileXForm> GetProfileForm(ProfileXForm profileForm);
        int Create(ProfileXForm profileForm);
        void Edit(ProfileXForm profileForm);
        ProfileXForm ValidateEdit(ProfileXForm profileForm);
        ProfileXForm ValidateCreate(ProfileXForm profileForm);
        void Delete(ProfileXForm profileForm);
        void DisableByProfile(int id);
    }
}
