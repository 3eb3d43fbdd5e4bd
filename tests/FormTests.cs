/*
 * Checks FormRepository against the seeded forms: lookup by id, listing, filtering, the Descricao
 * conflict check and Edit. The edited form is reset at the end.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using System;
using System.Linq;
using Xunit;

namespace CORE.Tests
{
    public class FormTests
    {
        [Fact]
        public void FormRepositoryFindsEditsAndValidates()
        {
            using (var context = new DBCore())
            {
                var forms = new FormRepository(context);

                Assert.Equal("Tela", forms.GetById(3).Descricao);
                Assert.Contains(forms.Get(), x => x.Name == "Configuration");
                // Name Profile returns forms 2 and 4 (Profile and ProfileForm), so Name matches as
                // a substring.
                Assert.Equal(new[] { 2, 4 }, forms.Get(new Form { Name = "Profile", FlActive = true }).Select(x => x.IdForm).OrderBy(x => x));
                Assert.Equal(5, Assert.Single(forms.Get(new Form { Descricao = "Cliente", Icon = "fa-users" })).IdForm);

                // Descricao Tela already belongs to form 3, so ValidateCreate returns it;
                // ValidateEdit skips the form being edited.
                Assert.Equal(3, forms.ValidateCreate(new Form { Descricao = "Tela", FlActive = true })?.IdForm);
                Assert.Null(forms.ValidateEdit(new Form { IdForm = 3, Descricao = "Tela", FlActive = true }));
                Assert.Equal(3, forms.ValidateEdit(new Form { IdForm = 4, Descricao = "Tela", FlActive = true })?.IdForm);

                var modified = DateTime.Today;
                forms.Edit(new Form { IdForm = 3, Name = "Form", Descricao = "Tela", Icon = "fa fa-desktop", FlActive = true, UserModified = 1, DateModified = modified });
                var form = forms.GetById(3);
                Assert.Equal("fa fa-desktop", form.Icon);
                Assert.Equal(modified, form.DateModified);
                // Resets form 3 after the checks so the next run starts from the same icon; this
                // edit passes no modification stamp.
                forms.Edit(new Form { IdForm = 3, Name = "Form", Descricao = "Tela", Icon = "fa fa-television", FlActive = true });
            }
        }
    }
}
