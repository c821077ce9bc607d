// Stand-in for Telerik Reporting (a commercial report engine that no registry here serves), written from
// the program's calls only. A report renders as lines of text: one line per row of items in a section
// (group headers once, the detail once per data row), with =Fields.X and =Parameters.X.Value read from the
// report's data source rows and parameters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class ReportItemBase
    {
        public string Name { get; set; }
        public Style Style { get; } = new Style();
        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
        public PointU Location { get; set; }
        public SizeU Size { get; set; }
    }

    public class Report : ReportItemBase, ISupportInitialize
    {
        public object DataSource { get; set; }
        public List<Filter> Filters { get; } = new List<Filter>();
        public List<Group> Groups { get; } = new List<Group>();
        public PageSettings PageSettings { get; } = new PageSettings();
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();
        public List<StyleRule> StyleSheet { get; } = new List<StyleRule>();
        public Unit Width { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// The report as text: group headers (fields of the first row), a detail per data row, group footers.
        /// </summary>
        public List<string> Render()
        {
            // Only a DataTable or a SqlDataSource works here, and any other data source fails the
            // cast, while Telerik also binds other sources such as object collections.
            var table = DataSource as DataTable ?? ((SqlDataSource)DataSource).Fill();
            var rows = table.Rows.Cast<DataRow>().Where(r => Filters.All(f => f.Matches(this, r))).ToList();
            var first = rows.FirstOrDefault();
            var lines = new List<string>();
            foreach (var group in Groups)
                lines.AddRange(group.GroupHeader.Render(this, first));
            foreach (var row in rows)
                foreach (var detail in Items.OfType<DetailSection>())
                    lines.AddRange(detail.Render(this, row));
            foreach (var group in Enumerable.Reverse(Groups))
                lines.AddRange(group.GroupFooter.Render(this, first));
            return lines;
        }

        internal object Evaluate(string expression, DataRow row)
        {
            if (expression == null || !expression.StartsWith("="))
                return expression;
            var e = expression.Substring(1).Trim();
            if (e.StartsWith("Fields."))
                return row == null ? null : row[e.Substring("Fields.".Length)];
            if (e.StartsWith("Parameters.") && e.EndsWith(".Value"))
                return ReportParameters[e.Substring("Parameters.".Length, e.Length - "Parameters.".Length - ".Value".Length)].Value;
            // Only =Fields.X and =Parameters.X.Value are understood here and every other
            // expression throws, where Telerik evaluates its full expression language with
            // operators and functions.
            throw new NotSupportedException(expression);
        }
    }

    public class PageSettings
    {
        public bool Landscape { get; set; }
        public MarginsU Margins { get; } = new MarginsU();
        public System.Drawing.Printing.PaperKind PaperKind { get; set; }
    }

    public class MarginsU
    {
        public Unit Bottom { get; set; }
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameterCollection : List<ReportParameter>
    {
        public ReportParameter this[string name] => Find(p => p.Name == name);
    }

    public enum FilterOperator { Equal }

    public class Filter
    {
        /// <summary>
        /// The operator argument is ignored and every filter tests the two values for equality as
        /// invariant strings, while Telerik applies the FilterOperator it is given.
        /// </summary>
        public Filter(string expression, FilterOperator op, string value)
        {
            Expression = expression;
            Value = value;
        }

        public string Expression { get; }
        public string Value { get; }

        internal bool Matches(Report report, DataRow row)
        {
            return Convert.ToString(report.Evaluate(Expression, row), CultureInfo.InvariantCulture)
                == Convert.ToString(report.Evaluate(Value, row), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// ConnectionString names an entry of the program's connectionStrings (SQLite); SelectCommand runs on it.
    /// </summary>
    public class SqlDataSource
    {
        public string ConnectionString { get; set; }
        public string Name { get; set; }
        public string SelectCommand { get; set; }

        internal DataTable Fill()
        {
            var table = new DataTable();
            // |DataDirectory| is joined as text, as the program's settings join it.
            var connectionString = ConfigurationManager.ConnectionStrings[ConnectionString].ConnectionString
                .Replace("|DataDirectory|", (string)AppDomain.CurrentDomain.GetData("DataDirectory"));
            // The query always runs through SQLite and no provider name is read, whereas Telerik's
            // SqlDataSource picks its ADO.NET provider from its ProviderName property.
            using (var connection = new SQLiteConnection(connectionString))
            using (var adapter = new SQLiteDataAdapter(SelectCommand, connection))
                adapter.Fill(table);
            return table;
        }
    }

    public class Section : ReportItemBase
    {
        public Unit Height { get; set; }

        /// <summary>
        /// A line per row of items (by Location.Y), text boxes at their Location.X (4 points a character); a sub-report adds its lines.
        /// </summary>
        internal List<string> Render(Report report, DataRow row)
        {
            var lines = new List<string>();
            if (!Style.Visible)
                return lines;
            foreach (var line in Items.Where(i => i.Style.Visible).GroupBy(i => i.Location.Y.Points).OrderBy(g => g.Key))
            {
                var text = "";
                foreach (var box in line.OfType<TextBox>().OrderBy(b => b.Location.X.Points))
                    text = (text.Length == 0 ? "" : text + " ").PadRight((int)(box.Location.X.Points / 4)) + box.Text(report, row);
                if (line.OfType<TextBox>().Any())
                    lines.Add(text);
                foreach (var sub in line.OfType<SubReport>())
                    lines.AddRange(sub.Render(report, row));
            }
            return lines;
        }
    }

    public class GroupHeaderSection : Section
    {
        public bool PrintOnEveryPage { get; set; }
    }

    public class GroupFooterSection : Section { }

    public class DetailSection : Section
    {
        public List<FormattingRule> ConditionalFormatting { get; } = new List<FormattingRule>();
    }

    public class Group
    {
        public string Name { get; set; }
        public GroupHeaderSection GroupHeader { get; set; }
        public GroupFooterSection GroupFooter { get; set; }
    }

    public class TextBox : ReportItemBase
    {
        public bool CanGrow { get; set; }
        public string Format { get; set; }
        public string StyleName { get; set; }
        public string Value { get; set; }

        internal string Text(Report report, DataRow row)
        {
            var value = report.Evaluate(Value, row);
            if (value == null || value is DBNull)
                return "";
            return Format == null ? Convert.ToString(value) : string.Format(Format, value);
        }
    }

    /// <summary>
    /// Renders ReportSource with its Parameters evaluated on the parent's row.
    /// </summary>
    public class SubReport : ReportItemBase
    {
        public Report ReportSource { get; set; }
        public List<Parameter> Parameters { get; } = new List<Parameter>();

        internal List<string> Render(Report report, DataRow row)
        {
            foreach (var parameter in Parameters)
                ReportSource.ReportParameters[parameter.Name].Value = report.Evaluate(parameter.Value, row);
            return ReportSource.Render();
        }
    }

    public class Parameter
    {
        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }
}
