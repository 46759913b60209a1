// Stands in for Microsoft.Reporting.WebForms' report description types: ReportDataSource,
// ReportParameter, Warning and the subreport event. No report definition (.rdlc) is read.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Microsoft.Reporting.WebForms
{
    public sealed class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name)
        {
            Name = name;
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name]
        {
            get
            {
                foreach (ReportDataSource source in this)
                {
                    if (string.Equals(source.Name, name, StringComparison.OrdinalIgnoreCase)) return source;
                }
                return null;
            }
        }
    }

    public sealed class ReportParameter
    {
        private readonly StringCollection values = new StringCollection();

        public ReportParameter()
        {
            Visible = true;
        }

        public ReportParameter(string name)
            : this()
        {
            Name = name;
        }

        public ReportParameter(string name, string value)
            : this(name)
        {
            values.Add(value);
        }

        public ReportParameter(string name, string value, bool visible)
            : this(name, value)
        {
            Visible = visible;
        }

        public ReportParameter(string name, string[] values)
            : this(name)
        {
            this.values.AddRange(values);
        }

        public string Name { get; set; }
        public bool Visible { get; set; }

        public StringCollection Values
        {
            get { return values; }
        }
    }

    public enum Severity
    {
        Warning,
        Error
    }

    public sealed class Warning
    {
        public string Code { get; internal set; }
        public string Message { get; internal set; }
        public string ObjectName { get; internal set; }
        public string ObjectType { get; internal set; }
        public Severity Severity { get; internal set; }
    }

    public sealed class SubreportProcessingEventArgs : EventArgs
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        public SubreportProcessingEventArgs(string reportPath, IList<string> dataSourceNames)
        {
            ReportPath = reportPath;
            DataSourceNames = dataSourceNames;
        }

        public string ReportPath { get; private set; }
        public IList<string> DataSourceNames { get; private set; }

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public enum ProcessingMode
    {
        Local,
        Remote
    }
}
