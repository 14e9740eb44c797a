// Plain in-memory stand-in for the host and its forms module: only what src/ExportToExcel.cs calls.
using System.Text.RegularExpressions;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Forms.Data;

namespace Sitecore
{
  public static class Context { public static Jobs.Job Job { get; set; } }
  namespace Jobs
  {
    public class Job { public JobStatus Status { get; } = new(); }
    public class JobStatus { public void LogInfo(string message) => Console.WriteLine(message); }
  }
  namespace Data
  {
    public record ID(Guid Guid)
    {
      public static ID Parse(string id) => new(Guid.Parse(id));
      public static bool TryParse(string value, out ID id) => (id = Guid.TryParse(value, out var guid) ? new(guid) : null) != null;
    }
    public class Database
    {
      public static Dictionary<ID, Item> Items { get; } = new();
      public Item GetItem(ID id) => Items.GetValueOrDefault(id);
      public static Item GetItem(ItemUri uri) => Items.GetValueOrDefault(ID.Parse(uri.ItemID));
    }
    public record ItemUri(string ItemID, Globalization.Language Language, Version Version, string DatabaseName);
    public record Version(int Number) { public static Version Parse(string version) => new(int.Parse(version)); }
    namespace Items { public record Item(ID TemplateID); }
  }
  namespace Globalization { public record Language(string Name) { public static Language Parse(string name) => new(name); } }
  namespace Forms.Data
  {
    public record Entry(Guid Id, ID FormId, bool Archived, params EntryField[] Field);
    public class EntryField { public Guid FieldId; public string Value; }
  }
  namespace Forms.Core.Data { public record FormItem(Item Item); public record FieldItem(Item Item); }
  namespace Forms.Core.Commands.Export
  {
    public class ExportToExcel
    {
      public static List<Entry> Entries { get; } = new();
      protected virtual void Export(params object[] clientArgs) { }
      protected string GetProcessorName() => "forms.exportToExcel";
      protected List<Entry> GetEntries(ID formId, string items, bool all, bool archive) => Entries.FindAll(entry => entry.FormId == formId && entry.Archived == archive
        && (all || (items ?? "").Split('|').Contains(entry.Id.ToString())));
    }
  }
  namespace Form.Core.Configuration
  {
    public static class ResourceManager { public static string Localize(string key) => key; }
    public static class StaticSettings { public static Database ContextDatabase => new(); }
    public static class IDs { public static ID FieldTemplateID { get; } = new(Guid.NewGuid()); }
  }
  namespace Form.Core.Utility
  {
    public static class FieldReflectionUtil
    {
      /// <summary>
      /// This stub ignores the field argument and joins the text of every item tag with commas for
      /// any field. The forms module's version adapts the value according to the field.
      /// </summary>
      public static string GetAdaptedValue(Forms.Core.Data.FieldItem field, string value) => Regex.Matches(value ?? "", "<item>(.*?)</item>") is { Count: > 0 } items
        ? string.Join(", ", items.Select(item => item.Groups[1].Value)) : value;
    }
  }
  namespace Form.Core.DatViewer.Data { public record FormPacket(IEnumerable<Entry> Entries); }
  namespace Form.Core.Pipelines.Export
  {
    public record ExportArgs(Forms.Core.Data.FormItem Form, DatViewer.Data.FormPacket Packet, string File, string ContentType) : Sitecore.Pipelines.PipelineArgs
    { public Dictionary<string, string> Parameters { get; } = new(); }
  }
  namespace Pipelines
  {
    public record PipelineArgs;
    public static class CorePipeline
    {
      public static void Run(string name, PipelineArgs args)
      {
        // This stub accepts only the forms export pipeline and throws for any other name. It
        // writes one line per entry with the raw values separated by tabs. The host's CorePipeline
        // instead runs the processors configured for the named pipeline.
        if (name != "forms.exportToExcel" || args is not Form.Core.Pipelines.Export.ExportArgs export) throw new ArgumentException(name);
        File.WriteAllLines(export.File, export.Packet.Entries.Select(entry => string.Join("\t", entry.Field.Select(field => field.Value))));
      }
    }
  }
  namespace Web.UI.Sheer { public class ClientPipelineArgs { public System.Collections.Specialized.NameValueCollection Parameters { get; } = new(); } }
  namespace Configuration { class Unused; } namespace Diagnostics { class Unused; } namespace Form.Core.Attribute { class Unused; }
  namespace Form.Core.Data { class Unused; } namespace Form.Core.Visual { class Unused; } namespace ExcelExport.Model { class Unused; }
  namespace Forms.Core.Crm { class Unused; }
}
