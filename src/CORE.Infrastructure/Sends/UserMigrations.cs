/*
 * Seeds administrator user 1 with profile 1. Before writing, it reads any password already stored
 * for that user, so rerunning the seed keeps a changed password.
 */
using CORE.Domain.Entities;
using System;
using System.Data.Entity.Migrations;
using System.Linq;

namespace CORE.Infrastructure.Sends
{
    public class UserMigrations
    {
        public static void AddOrUpdate(DBCore context)
        {
            context.USER.AddOrUpdate(new User[] {
                new User {
                    // The Password lookup runs before AddOrUpdate overwrites the row. "Admin" is
                    // used only when no row exists or its password is null.
                    IdUser = 1,
                    Name = "Administrator",
                    Password = context.USER.Where(x => x.IdUser == 1).Select(x => x.Password).FirstOrDefault() ?? "Admin",
                    IdProfile = 1,
                    CreateDate = DateTime.Now,
                    CreateUser = 1,
                    FlActive = true,
                    Login = "Admin",
                    Email = "administrator@administrator.com",
                    Document = "00000000000",
                    Birthday = DateTime.Now,
                    }
            });
        }
    }
}
