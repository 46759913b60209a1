// Stands in for Microsoft.Reporting.WebForms' LocalReport. With no report definition read, the
// report is its name, its parameters and each data source as a plain table; Render gives that in
// the asked format's plainest form (PDF: the lines of text; HTML: the tables).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;

namespace Microsoft.Reporting.WebForms
{
    public sealed class LocalReport
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }
        public string DisplayName { get; set; }
        public bool EnableExternalImages { get; set; }

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        // Raised by a report definition's subreports; none is read here.
        public event SubreportProcessingEventHandler SubreportProcessing;

        public void SetParameters(ReportParameter parameter)
        {
            SetParameters(new[] { parameter });
        }

        /// <summary>
        /// Any parameter name is accepted here, and an earlier parameter of the same name, ignoring
        /// case, is replaced. The library instead throws when a parameter is not declared in the
        /// report definition.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                this.parameters.RemoveAll(p => string.Equals(p.Name, parameter.Name, StringComparison.OrdinalIgnoreCase));
                this.parameters.Add(parameter);
            }
        }

        // The tables are read from the data sources each time the report is shown or rendered.
        public void Refresh()
        {
        }

        // No report expressions run here, so there is no sandbox to grant permissions to.
        public void SetBasePermissionsForSandboxAppDomain(System.Security.PermissionSet permissions)
        {
        }

        public byte[] Render(string format)
        {
            string mimeType, encoding, fileNameExtension;
            string[] streams;
            Warning[] warnings;
            return Render(format, null, out mimeType, out encoding, out fileNameExtension, out streams, out warnings);
        }

        /// <summary>
        /// The deviceInfo argument is ignored, and streams and warnings always come back empty.
        /// Only PDF and the two HTML names render; other formats the library offers, such as Excel,
        /// Word and Image, throw here.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            streams = new string[0];
            warnings = new Warning[0];
            switch ((format ?? "").ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf";
                    encoding = null;
                    fileNameExtension = "pdf";
                    return PlainPdf.Write(ToLines());
                case "HTML4.0":
                case "HTML5":
                    mimeType = "text/html";
                    encoding = "utf-8";
                    fileNameExtension = "html";
                    return Encoding.UTF8.GetBytes(ToHtml());
                default:
                    throw new ArgumentOutOfRangeException("format", "The rendering extension '" + format + "' is not supported.");
            }
        }

        private string Title
        {
            get
            {
                if (!string.IsNullOrEmpty(DisplayName)) return DisplayName;
                // Backslashes are turned into slashes so the file name is found whatever the path
                // style, so Reports\Sales.rdlc gives the title Sales. The library would render the
                // layout that path names instead.
                return string.IsNullOrEmpty(ReportPath) ? "Report" : Path.GetFileNameWithoutExtension(ReportPath.Replace('\\', '/'));
            }
        }

        internal string ToHtml()
        {
            StringBuilder html = new StringBuilder();
            html.Append("<h3>").Append(HttpUtility.HtmlEncode(Title)).Append("</h3>");
            if (parameters.Count > 0)
            {
                html.Append("<table class=\"report-parameters\">");
                foreach (ReportParameter parameter in parameters)
                {
                    html.Append("<tr><th>").Append(HttpUtility.HtmlEncode(parameter.Name)).Append("</th><td>")
                        .Append(HttpUtility.HtmlEncode(string.Join(", ", parameter.Values.Cast<string>()))).Append("</td></tr>");
                }
                html.Append("</table>");
            }
            foreach (ReportDataSource source in dataSources)
            {
                string[] columns;
                List<string[]> rows = ReadTable(source.Value, out columns);
                html.Append("<table class=\"report-data\" border=\"1\"><caption>").Append(HttpUtility.HtmlEncode(source.Name)).Append("</caption><tr>");
                foreach (string column in columns)
                {
                    html.Append("<th>").Append(HttpUtility.HtmlEncode(column)).Append("</th>");
                }
                html.Append("</tr>");
                foreach (string[] row in rows)
                {
                    html.Append("<tr>");
                    foreach (string cell in row)
                    {
                        html.Append("<td>").Append(HttpUtility.HtmlEncode(cell)).Append("</td>");
                    }
                    html.Append("</tr>");
                }
                html.Append("</table>");
            }
            return html.ToString();
        }

        private List<string> ToLines()
        {
            List<string> lines = new List<string> { Title, "" };
            foreach (ReportParameter parameter in parameters)
            {
                lines.Add(parameter.Name + ": " + string.Join(", ", parameter.Values.Cast<string>()));
            }
            foreach (ReportDataSource source in dataSources)
            {
                string[] columns;
                List<string[]> rows = ReadTable(source.Value, out columns);
                lines.Add("");
                lines.Add(source.Name);
                lines.Add(string.Join(" | ", columns));
                lines.AddRange(rows.Select(row => string.Join(" | ", row)));
            }
            return lines;
        }

        // A DataTable or DataView as it is; a list of objects by their public properties; a single
        // value as one cell.
        private static List<string[]> ReadTable(object value, out string[] columns)
        {
            List<string[]> rows = new List<string[]>();
            // Every column of a table or view is listed in table order, and a view's rows keep its
            // sort and filter. The library shows only what its report definition places.
            DataView view = value as DataView ?? (value is DataTable ? ((DataTable)value).DefaultView : null);
            if (view != null)
            {
                columns = view.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
                foreach (DataRowView row in view)
                {
                    rows.Add(row.Row.ItemArray.Select(Convert.ToString).ToArray());
                }
                return rows;
            }
            if (value == null)
            {
                columns = new string[0];
                return rows;
            }
            if (value is IEnumerable && !(value is string))
            {
                PropertyDescriptorCollection properties = null;
                foreach (object item in (IEnumerable)value)
                {
                    if (properties == null) properties = TypeDescriptor.GetProperties(item);
                    rows.Add(properties.Count == 0 ? new[] { Convert.ToString(item) }
                        : properties.Cast<PropertyDescriptor>().Select(p => Convert.ToString(p.GetValue(item))).ToArray());
                }
                columns = properties == null || properties.Count == 0 ? new[] { "Value" }
                    : properties.Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
                return rows;
            }
            columns = new[] { "Value" };
            rows.Add(new[] { Convert.ToString(value) });
            return rows;
        }
    }
}
