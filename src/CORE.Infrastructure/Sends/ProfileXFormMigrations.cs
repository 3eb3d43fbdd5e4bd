/*
 * Gives profile 1 full rights, with search, create, delete and update all true, on each of forms 1
 * to 6, one access row per form. Each row's IdProfileXForm is equal to its IdForm. The rows refer
 * to ids seeded by ProfileMigrations and FormMigrations, so those rows should exist first.
 * AddOrUpdate matches on the key and overwrites each row, so CreateDate becomes the current time
 * on every run. Unlike the profile seed, these rows do not set DateModified or UserModified.
 */
using CORE.Domain.Entities;
using System;
using System.Data.Entity.Migrations;

namespace CORE.Infrastructure.Sends
{
    public class ProfileXFormMigrations
    {
        public static void AddOrUpdate(DBCore context)
        {
            // Form 1 is the user screen.
            context.PROFILE_X_FORM.AddOrUpdate(new ProfileXForm[] {
                new ProfileXForm{
                    IdProfileXForm = 1,
                    IdProfile = 1,
                    IdForm = 1,
                    FlSearch = true,
                    FlCreate = true,
                    FlDelete = true,
                    FlUpdate = true,
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true
                }
            });
            // Form 2 is the profile screen.
            context.PROFILE_X_FORM.AddOrUpdate(new ProfileXForm[] {
                new ProfileXForm{
                    IdProfileXForm = 2,
                    IdProfile = 1,
                    IdForm = 2,
                    FlSearch = true,
                    FlCreate = true,
                    FlDelete = true,
                    FlUpdate = true,
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true
                }
            });
            // Form 3 is the screen that manages forms.
            context.PROFILE_X_FORM.AddOrUpdate(new ProfileXForm[] {
                new ProfileXForm{
                    IdProfileXForm = 3,
                    IdProfile = 1,
                    IdForm = 3,
                    FlSearch = true,
                    FlCreate = true,
                    FlDelete = true,
                    FlUpdate = true,
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true
                }
            });
            // Form 4 is the profile-to-form access screen.
            context.PROFILE_X_FORM.AddOrUpdate(new ProfileXForm[] {
                new ProfileXForm{
                    IdProfileXForm = 4,
                    IdProfile = 1,
                    IdForm = 4,
                    FlSearch = true,
                    FlCreate = true,
                    FlDelete = true,
                    FlUpdate = true,
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true
                }
            });
            // Form 5 is the customer screen.
            context.PROFILE_X_FORM.AddOrUpdate(new ProfileXForm[] {
                new ProfileXForm{
                    IdProfileXForm = 5,
                    IdProfile = 1,
                    IdForm = 5,
                    FlSearch = true,
                    FlCreate = true,
                    FlDelete = true,
                    FlUpdate = true,
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true
                }
            });
            // Form 6 is the system configuration screen. A new form needs a row like this before
            // profile 1 has access to it.
            context.PROFILE_X_FORM.AddOrUpdate(new ProfileXForm[] {
                new ProfileXForm{
                    IdProfileXForm = 6,
                    IdProfile = 1,
                    IdForm = 6,
                    FlSearch = true,
                    FlCreate = true,
                    FlDelete = true,
                    FlUpdate = true,
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true
                }
            });
        }
    }
}
