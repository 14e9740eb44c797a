/*
 * Runs the support export command once on in-memory stub data and prints the exported file. It
 * stores one unarchived entry for a new form, with a field whose item uses the forms field
 * template. It then calls the non-public Export through reflection.
 */
#:project ../src
using System.Reflection;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Forms.Data;
using Command = Sitecore.Support.Forms.Core.Commands.Export.ExportToExcel;

ID form = new(Guid.NewGuid()), field = new(Guid.NewGuid());
Database.Items[form] = new Item(new(Guid.NewGuid()));
Database.Items[field] = new Item(Sitecore.Form.Core.Configuration.IDs.FieldTemplateID);
Command.Entries.Add(new Entry(Guid.NewGuid(), form, false, new EntryField { FieldId = field.Guid, Value = "<item>Red</item><item>Blue</item>" }));
Sitecore.Context.Job = new();
var clientArgs = new Sitecore.Web.UI.Sheer.ClientPipelineArgs();
string file = Path.GetTempFileName();
clientArgs.Parameters.Add(new() { ["id"] = form.Guid.ToString(), ["mode"] = "all", ["la"] = "en", ["vs"] = "1", ["db"] = "master", ["tempfile"] = file });
// Invoke takes its arguments as an object array, so the params array of client arguments is
// wrapped in a further array.
typeof(Command).GetMethod("Export", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new Command(), [new object[] { clientArgs }]);
Console.Write(File.ReadAllText(file));
