/*
 * Seeds six screen records with fixed ids 1 to 6, each with a name, a label and an icon CSS class.
 * AddOrUpdate matches on the key, so rerunning overwrites these rows instead of adding copies.
 * ProfileXFormMigrations uses the same ids to grant access, so changing an id here means changing
 * the matching access row too.
 */
using CORE.Domain.Entities;
using System.Data.Entity.Migrations;

namespace CORE.Infrastructure.Sends
{
    public class FormMigrations
    {
        public static void AddOrUpdate(DBCore context)
        {
            context.FORM.AddOrUpdate(new Form[] {
               new Form {
               // Only this entry sets ProfileXForm to null. The others leave the navigation
               // property at its default value.
               IdForm = 1,
               Name = "User",
               FlActive = true,
               Descricao = "Usuário",
               Icon = "fa fa-user",
               ProfileXForm = null
            }});
            context.FORM.AddOrUpdate(new Form[] {
                new Form {
                IdForm = 2,
               Name = "Profile",
               FlActive = true,
               Descricao = "Perfil",
               Icon = "fa fa-address-card"
            }});
            context.FORM.AddOrUpdate(new Form[] {
                new Form {
                IdForm = 3,
               Name = "Form",
               FlActive = true,
               Descricao = "Tela",
               Icon = "fa fa-television"
            }});
            context.FORM.AddOrUpdate(new Form[] {
                new Form {
                IdForm = 4,
               Name = "ProfileForm",
               FlActive = true,
               Descricao = "Acesso",
               Icon = "fa fa-unlock"
            }});
            context.FORM.AddOrUpdate(new Form[] {
                new Form {
                IdForm = 5,
               Name = "Customer",
               FlActive = true,
               Descricao = "Cliente",
               Icon = "fa fa-users"
            }});
            context.FORM.AddOrUpdate(new Form[] {
                new Form {
                IdForm = 6,
               Name = "Configuration",
               FlActive = true,
               Descricao = "Configuração do Sistema",
               Icon = "fa fa-cogs"
            }});
        }
    }
}
