/*
 * Checks that Export writes only the entries named in the items parameter. It also checks that
 * only fields whose item uses the field template are turned into display form. The test drives the
 * command through the stub host's static item and entry stores.
 */
#:package xunit.v3@4.0.3
#:project ../src
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Forms.Data;
using Xunit;

/// <summary>
/// Deriving from the command lets the test call protected Export directly and fill the static
/// Entries list.
/// </summary>
public class ExportTests : Sitecore.Support.Forms.Core.Commands.Export.ExportToExcel
{
  const string Stored = "<item>A</item><item>B</item>";

  [Fact]
  public void ExportShowsChosenEntriesInDisplayForm()
  {
    ID form = new(Guid.NewGuid()), list = new(Guid.NewGuid()), other = new(Guid.NewGuid());
    Database.Items[list] = new Item(Sitecore.Form.Core.Configuration.IDs.FieldTemplateID);
    Database.Items[other] = new Item(new(Guid.NewGuid()));
    EntryField Field(ID id) => new() { FieldId = id.Guid, Value = Stored };
    var chosen = new Entry(Guid.NewGuid(), form, false, Field(list), Field(other), Field(new(Guid.NewGuid())));
    Entries.AddRange([chosen, new Entry(Guid.NewGuid(), form, false, Field(list))]);
    var clientArgs = new Sitecore.Web.UI.Sheer.ClientPipelineArgs();
    string file = Path.GetTempFileName();
    clientArgs.Parameters.Add(new() { ["id"] = form.Guid.ToString(), ["items"] = chosen.Id.ToString(), ["la"] = "en", ["vs"] = "1", ["tempfile"] = file });
    Export(clientArgs);
    // The second entry is not listed in items, so only the chosen entry's three fields appear. The
    // field whose item has another template and the field with no item both keep the stored text.
    Assert.Equal($"A, B\t{Stored}\t{Stored}\n", File.ReadAllText(file));
  }
}
