// Stand-in for System.Web.DataVisualization (the ASP.NET chart control), which Mono lacks: a chart
// renders its series' X and Y values from the bound data as a plain HTML table; no image is drawn.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Point, Line, Bar, Column, Area, Pie, Doughnut
    }

    public class Series
    {
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
    }

    public class ChartArea
    {
        public string Name { get; set; }
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name]
        {
            get { return this.First(series => series.Name == name); }
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class Chart : DataBoundControl
    {
        private readonly SeriesCollection series = new SeriesCollection();
        private readonly ChartAreaCollection chartAreas = new ChartAreaCollection();
        private IEnumerable data;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series
        {
            get { return series; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartAreaCollection ChartAreas
        {
            get { return chartAreas; }
        }

        protected override void PerformDataBinding(IEnumerable data)
        {
            this.data = data;
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Nothing is written inside the div until data is bound. ChartType and ChartAreas are
            // never read.
            if (data == null)
            {
                return;
            }
            foreach (Series one in series)
            {
                writer.Write("<table class=\"chart\"><caption>" + HttpUtility.HtmlEncode(one.Name) + "</caption>");
                foreach (object item in data)
                {
                    // YValueMembers is passed whole to DataBinder.Eval, so it names only one
                    // field; the real Chart takes a comma-separated list of Y fields.
                    writer.Write("<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(item, one.XValueMember))) + "</td><td>"
                        + HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(item, one.YValueMembers))) + "</td></tr>");
                }
                writer.Write("</table>");
            }
        }
    }
}
