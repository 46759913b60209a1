// Replacement for AjaxControlToolkit's CalendarExtender: the date is typed into the target text
// box, so the extender keeps its settings and renders nothing.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupButtonID { get; set; }
        public string Format { get; set; }
        public string CssClass { get; set; }
        public string PopupPosition { get; set; }
        public bool Enabled { get; set; }
        public DateTime? SelectedDate { get; set; }

        public CalendarExtender()
        {
            Format = "d";
            Enabled = true;
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
