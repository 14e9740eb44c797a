/*
 * Overrides the inherited export so that stored form entries are read from the database and have
 * their field values converted through each field's definition item before export. The adjusted
 * entries are wrapped in a packet together with the form item. That packet, plus the temp file
 * path and content type from the client arguments, feeds the export pipeline.
 */
namespace Sitecore.Support.Forms.Core.Commands.Export
{
  using System;
  using System.Data;
  using System.Threading;
  using Sitecore.Configuration;
  using Sitecore.Jobs;
  using Sitecore.Diagnostics;

  using Sitecore.Data;
  using Sitecore.Data.Items;
  using Sitecore.Form.Core.Attribute;
  using Sitecore.Form.Core.Configuration;
  using Sitecore.Form.Core.Data;
  using Sitecore.Form.Core.Pipelines.Export;
  using Sitecore.Form.Core.Utility;
  using Sitecore.Form.Core.Visual;
  using Sitecore.Pipelines;
  using Sitecore.ExcelExport.Model;
  using Sitecore.ExcelExport;
  using Sitecore.Web.UI.Sheer;

  using Sitecore.Forms.Data;
  using Sitecore.Forms.Core.Crm;

  public class ExportToExcel : Sitecore.Forms.Core.Commands.Export.ExportToExcel
  {
    protected override void Export(params object[] clientArgs)
    {
      // clientArgs[0] must be a ClientPipelineArgs; its Parameters supply every setting read
      // below.
      ClientPipelineArgs args = (ClientPipelineArgs)clientArgs[0];

      Job job = Context.Job;
      // Outside a background job Context.Job is null, so the progress message is simply skipped.
      if (job != null) job.Status.LogInfo(Form.Core.Configuration.ResourceManager.Localize("READING_DATA_FROM_DATABASE"));
      // Only the exact strings "all" and "archive" turn on their flags; any other value, or none,
      // gives false.
      var entries = GetEntries(ID.Parse(args.Parameters["id"]), args.Parameters["items"], args.Parameters["mode"] == "all", args.Parameters["view"] == "archive");
      foreach (var entry in entries)
      {
          foreach (var field in entry.Field)
          {
              ID id;

              // Field ids that do not parse are left with their stored value.
              if (ID.TryParse(field.FieldId.ToString(), out id))
              {
                  Item current = Sitecore.Form.Core.Configuration.StaticSettings.ContextDatabase.GetItem(id);
                  if (current != null)
                  {
                      // Values change only for items built on the form field template; the entries
                      // are changed in place, so the packet below carries the adapted values.
                      if (current.TemplateID == Sitecore.Form.Core.Configuration.IDs.FieldTemplateID)
                      {
                          field.Value = FieldReflectionUtil.GetAdaptedValue(new Sitecore.Forms.Core.Data.FieldItem(current), field.Value);
                      }
                  }
              }
          }
      }

      // The form item is located by id, language, version and database name.
      ItemUri itemUri = new ItemUri(args.Parameters["id"], Sitecore.Globalization.Language.Parse(args.Parameters["la"]), Sitecore.Data.Version.Parse(args.Parameters["vs"]), args.Parameters["db"]);
      var item = Database.GetItem(itemUri);
      ExportArgs exportArgs = new ExportArgs(new Sitecore.Forms.Core.Data.FormItem(item), new Sitecore.Form.Core.DatViewer.Data.FormPacket(entries), args.Parameters["tempfile"], args.Parameters["contentType"])
      {
        Parameters =
                {
                    {
                        "contextUser",
                        args.Parameters["contextUser"]
                    }
                }
      };
      // Pauses the background job two seconds before running the export pipeline.
      Thread.Sleep(2000);
      // The pipeline name comes from GetProcessorName, which this class inherits.
      CorePipeline.Run(this.GetProcessorName(), exportArgs);
    }
  }
}
