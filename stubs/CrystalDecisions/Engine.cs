// Plain stand-in for the Crystal Reports runtime, for this project only. A report is not rendered:
// exporting or printing writes, as plain text, what the report was given.
//
// Load(path) records the file. If the file is text, these lines (keyword first, any case; '#'
// starts a comment; other lines, and binary files, are ignored) declare what a real report would
// hold, so that callers find tables, formulas and so on to fill in:
//   version <n>                          ReportClientDocument.MajorVersion (default 0)
//   table <name> [<field>[:<type>] ...]  a table and its fields (<type> a FieldValueType name)
//   formula <name> [<type>]              a formula field (type defaults to StringField)
//   sort <field> [desc]                  a sort field (a declared field name, or a new one)
//   text <text>                          a text object
//   subreport <name>                     later lines describe this subreport
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private string _file;

        public ReportDocument()
        {
            Reset(null, null);
        }

        public string Name { get; private set; }
        public bool IsLoaded { get; private set; }
        public string RecordSelectionFormula { get; set; }
        public Database Database { get; private set; }
        public DataDefinition DataDefinition { get; private set; }
        public ReportDefinition ReportDefinition { get; private set; }
        public ReportClientDocument ReportClientDocument { get; private set; }
        public ReportOptions ReportOptions { get; private set; }
        public PrintOptions PrintOptions { get; private set; }
        public NamedCollection<ReportDocument> Subreports { get; private set; }
        public NamedCollection<IConnectionInfo> DataSourceConnections { get; private set; }

        /// <summary>
        /// The rows given to this report's tables, each as an object[]; null when no table was
        /// given data (the rows then live in the database and are unknown here).
        /// </summary>
        public IReadOnlyList<object[]> Rows
        {
            get
            {
                var given = Database.Tables.Where(t => t.DataSource != null).ToList();
                return given.Count == 0 ? null : given.SelectMany(t => DataRows.Read(t.DataSource).Rows).ToList();
            }
        }

        private void Reset(string file, string name)
        {
            _file = file;
            Name = name;
            IsLoaded = file != null;
            RecordSelectionFormula = "";
            Database = new Database();
            DataDefinition = new DataDefinition();
            ReportDefinition = new ReportDefinition();
            ReportClientDocument = new ReportClientDocument();
            ReportOptions = new ReportOptions();
            PrintOptions = new PrintOptions();
            Subreports = new NamedCollection<ReportDocument>(r => r.Name);
            DataSourceConnections = new NamedCollection<IConnectionInfo>(c => null);
            DataSourceConnections.Add(new ConnectionInfo());
        }

        public void Load(string filename)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                // The cause is kept as the inner exception, which the callers read.
                throw new IOException("Report file not found: " + filename,
                    new FileNotFoundException("Report file not found.", filename));
            }
            string path = Path.GetFullPath(filename);
            Reset(path, Path.GetFileName(path));
            ReportDocument target = this;
            foreach (string raw in File.ReadAllLines(path))
            {
                string[] words = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2 || words[0].StartsWith("#"))
                    continue;
                string rest = raw.Trim().Substring(words[0].Length).Trim();
                switch (words[0].ToLowerInvariant())
                {
                    case "version":
                        if (int.TryParse(words[1], out int version))
                            target.ReportClientDocument.MajorVersion = version;
                        break;
                    case "table":
                        var table = new Table(words[1]);
                        foreach (string field in words.Skip(2))
                        {
                            string[] pair = field.Split(':');
                            table.Fields.Add(new DatabaseFieldDefinition(pair[0], ValueTypeOf(pair.ElementAtOrDefault(1))));
                        }
                        target.Database.Tables.Add(table);
                        break;
                    case "formula":
                        target.DataDefinition.FormulaFields.Add(new FormulaFieldDefinition(words[1], ValueTypeOf(words.ElementAtOrDefault(2))));
                        break;
                    case "sort":
                        var declared = target.Database.Tables.SelectMany(t => t.Fields)
                            .FirstOrDefault(f => string.Equals(f.Name, words[1], StringComparison.OrdinalIgnoreCase));
                        target.DataDefinition.SortFields.Add(new SortField
                        {
                            Field = declared ?? new DatabaseFieldDefinition(words[1], FieldValueType.StringField),
                            SortDirection = words.Length > 2 && words[2].StartsWith("desc", StringComparison.OrdinalIgnoreCase)
                                ? SortDirection.DescendingOrder
                                : SortDirection.AscendingOrder
                        });
                        break;
                    case "text":
                        target.ReportDefinition.ReportObjects.Add(new TextObject { Text = rest });
                        break;
                    case "subreport":
                        target = new ReportDocument();
                        target.Reset(path, words[1]);
                        Subreports.Add(target);
                        break;
                }
            }
        }

        private static FieldValueType ValueTypeOf(string name) =>
            Enum.TryParse(name, true, out FieldValueType type) ? type : FieldValueType.StringField;

        public ReportDocument OpenSubreport(string subreportName) => Subreports[subreportName];

        public void SetDatabaseLogon(string user, string password)
        {
            foreach (IConnectionInfo connection in DataSourceConnections)
                connection.SetLogon(user, password);
        }

        /// <summary>Nothing to fetch: the given data is read when the report is written.</summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Here formatType only labels the header and the file is always UTF-8 text, whereas
        /// Crystal Reports renders the report in the chosen format, such as PDF or Excel.
        /// </summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            File.WriteAllText(fileName, Describe("Format: " + formatType), new UTF8Encoding(false));
        }

        /// <summary>
        /// Writes into the file PrintOptions.PrinterName names when it is a path, otherwise into
        /// "&lt;printer&gt;.txt" under the temp folder; each print is appended.
        /// </summary>
        public void PrintToPrinter(PrinterSettings printerSettings, PageSettings pageSettings, bool reformatReportPageSettings)
        {
            // Here pageSettings and reformatReportPageSettings are ignored and nothing is sent to
            // a printer, whereas Crystal Reports prints the report with the given printer and page
            // settings.
            string printer = PrintOptions.PrinterName;
            if (string.IsNullOrEmpty(printer))
                printer = printerSettings?.PrinterName;
            if (string.IsNullOrEmpty(printer))
                printer = "printer";
            string target = printer;
            if (!Path.IsPathRooted(printer) && printer.IndexOf(Path.DirectorySeparatorChar) < 0)
            {
                string safe = new string(printer.Select(c => char.IsLetterOrDigit(c) || "-_. ".IndexOf(c) >= 0 ? c : '_').ToArray());
                target = Path.Combine(Path.GetTempPath(), safe + ".txt");
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(target));
            Directory.CreateDirectory(folder);
            string header = "Printer: " + printer;
            if (PrintOptions.PaperSize != null)
                header += Environment.NewLine + "Paper: " + PrintOptions.PaperSize;
            File.AppendAllText(target, Describe(header), new UTF8Encoding(false));
        }

        /// <summary>Prints as above, to PrintOptions.PrinterName (copies and pages aside).</summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            // Here nCopies, collated and the page range are dropped, whereas Crystal Reports
            // prints nCopies copies of pages startPageN to endPageN.
            PrintToPrinter(null, null, false);
        }

        /// <summary>The plain text written by exports and prints, and shown by the viewer.</summary>
        internal string Describe(string header)
        {
            if (!IsLoaded)
                throw new InvalidOperationException("No report has been loaded.");
            var sb = new StringBuilder();
            sb.Append("Report: ").AppendLine(_file);
            if (!string.IsNullOrEmpty(header))
                sb.AppendLine(header);
            Describe(sb, "");
            return sb.ToString();
        }

        private void Describe(StringBuilder sb, string indent)
        {
            void Line(string text) => sb.Append(indent).AppendLine(text);
            Line("Record selection: " + RecordSelectionFormula);
            foreach (FormulaFieldDefinition formula in DataDefinition.FormulaFields)
                Line($"Formula {formula.Name} ({formula.ValueType}): {formula.Text}");
            foreach (SortField sort in DataDefinition.SortFields)
                Line($"Sort: {sort.Field?.Name} {sort.SortDirection}");
            foreach (TextObject text in ReportDefinition.ReportObjects.OfType<TextObject>())
                Line("Text: " + text.Text + (text.Font == null ? "" : $" [{text.Font.Name} {text.Font.Size.ToString(CultureInfo.InvariantCulture)} {text.Font.Style}]"));
            foreach (IConnectionInfo connection in DataSourceConnections)
                Line("Logon: " + connection);
            foreach (Table table in Database.Tables)
            {
                Line($"Table {table.Name}: location={table.Location}; {table.LogOnInfo.ConnectionInfo}");
                if (table.DataSource == null)
                    continue;
                DataRows data = DataRows.Read(table.DataSource);
                Line("  " + string.Join(" | ", data.Columns));
                foreach (object[] row in data.Rows)
                    Line("  " + string.Join(" | ", row.Select(DataRows.Text)));
            }
            foreach (ReportDocument subreport in Subreports)
            {
                Line("Subreport " + subreport.Name);
                subreport.Describe(sb, indent + "  ");
            }
        }

        public void Close()
        {
            Reset(null, null);
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Rows and column names read from a DataTable, DataSet or sequence.</summary>
    internal sealed class DataRows
    {
        public List<string> Columns { get; } = new List<string>();
        public List<object[]> Rows { get; } = new List<object[]>();

        public static DataRows Read(object source)
        {
            var result = new DataRows();
            switch (source)
            {
                case DataTable table:
                    result.Columns.AddRange(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                    result.Rows.AddRange(table.Rows.Cast<DataRow>().Select(r => r.ItemArray));
                    break;
                case DataSet set:
                    foreach (DataTable table in set.Tables)
                    {
                        DataRows part = Read(table);
                        result.Columns.AddRange(part.Columns.Select(c => table.TableName + "." + c));
                        result.Rows.AddRange(part.Rows);
                    }
                    break;
                case IEnumerable items:
                    foreach (object item in items)
                    {
                        if (item is DataRow row)
                        {
                            if (result.Columns.Count == 0)
                                result.Columns.AddRange(row.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                            result.Rows.Add(row.ItemArray);
                        }
                        else if (item == null || item is string || item.GetType().IsPrimitive || item is decimal || item is DateTime)
                        {
                            result.Rows.Add(new[] { item });
                        }
                        else
                        {
                            PropertyInfo[] properties = item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
                            if (result.Columns.Count == 0)
                                result.Columns.AddRange(properties.Select(p => p.Name));
                            result.Rows.Add(properties.Select(p => p.GetValue(item)).ToArray());
                        }
                    }
                    break;
            }
            return result;
        }

        public static string Text(object value) =>
            value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public class Database
    {
        public NamedCollection<Table> Tables { get; } = new NamedCollection<Table>(t => t.Name);
    }

    public class Table
    {
        internal Table(string name)
        {
            Name = name;
            Location = name;
            LogOnInfo = new TableLogOnInfo { TableName = name };
        }

        public string Name { get; }
        public string Location { get; set; }
        public NamedCollection<DatabaseFieldDefinition> Fields { get; } = new NamedCollection<DatabaseFieldDefinition>(f => f.Name);
        public TableLogOnInfo LogOnInfo { get; private set; }
        internal object DataSource { get; private set; }

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            LogOnInfo = logOnInfo ?? throw new ArgumentNullException(nameof(logOnInfo));
        }

        /// <summary>Takes a DataTable, a DataSet or any sequence of rows or objects.</summary>
        public void SetDataSource(object dataSource)
        {
            if (dataSource == null)
                throw new ArgumentNullException(nameof(dataSource));
            if (!(dataSource is DataTable || dataSource is DataSet || dataSource is IEnumerable) || dataSource is string)
                throw new ArgumentException("Expected a DataTable, a DataSet or a sequence.", nameof(dataSource));
            DataSource = dataSource;
        }
    }

    public abstract class FieldDefinition
    {
        internal FieldDefinition(string name, FieldValueType valueType)
        {
            Name = name;
            ValueType = valueType;
        }

        public string Name { get; }
        public FieldValueType ValueType { get; }
    }

    public class DatabaseFieldDefinition : FieldDefinition
    {
        internal DatabaseFieldDefinition(string name, FieldValueType valueType) : base(name, valueType) { }
    }

    public class DataDefinition
    {
        public NamedCollection<FormulaFieldDefinition> FormulaFields { get; } = new NamedCollection<FormulaFieldDefinition>(f => f.Name);
        public NamedCollection<SortField> SortFields { get; } = new NamedCollection<SortField>(s => s.Field?.Name);
    }

    public class FormulaFieldDefinition : FieldDefinition
    {
        internal FormulaFieldDefinition(string name, FieldValueType valueType) : base(name, valueType) { }

        public string Text { get; set; } = "";
    }

    public class SortField
    {
        public DatabaseFieldDefinition Field { get; set; }
        public SortDirection SortDirection { get; set; }
    }

    public class ReportDefinition
    {
        public NamedCollection<object> ReportObjects { get; } = new NamedCollection<object>(o => (o as TextObject)?.Text);
    }

    public class TextObject
    {
        public string Text { get; set; }
        internal Font Font { get; private set; }

        public void ApplyFont(Font font)
        {
            Font = font;
        }
    }

    public class ReportClientDocument
    {
        public int MajorVersion { get; internal set; }
    }

    public class ReportOptions
    {
        public bool EnableUseIndexForSpeed { get; set; }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; } = "";
        public bool DissociatePageSizeAndPrinterPaperSize { get; set; }
        internal string PaperSize { get; private set; }

        public void CopyFrom(PrinterSettings printerSettings, PageSettings pageSettings)
        {
            try
            {
                // Only the paper size is recorded here and printerSettings is ignored, whereas
                // Crystal Reports copies the printer settings into the print options as well.
                System.Drawing.Printing.PaperSize paper = pageSettings?.PaperSize;
                if (paper != null)
                    PaperSize = $"{paper.PaperName} {paper.Width}x{paper.Height}";
            }
            catch (Exception)
            {
                // Some platforms cannot read page settings without a printer; the size is only
                // informative here.
            }
        }
    }
}
