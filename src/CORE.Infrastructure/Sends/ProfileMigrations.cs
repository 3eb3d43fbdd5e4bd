/*
 * Seeds profile 1, the administrator profile that the user and access seeds point to. AddOrUpdate
 * overwrites the whole row, so CreateDate and DateModified reset on every run.
 */
using CORE.Domain.Entities;
using System;
using System.Data.Entity.Migrations;

namespace CORE.Infrastructure.Sends
{
    public class ProfileMigrations
    {
        public static void AddOrUpdate(DBCore context)
        {
            context.PROFILE.AddOrUpdate(new Profile[] {
                new Profile {
                    IdProfile = 1,
                    Name = "Administrador",
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true,
                    UserModified = 1,
                    DateModified = DateTime.Now
                }
            });
        }
    }
}
