// Stand-in for the AjaxControlToolkit's CalendarExtender, which no registry here serves.
// It makes its target text box the browser's own date picker; the box posts the date as yyyy-MM-dd.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            TextBox target = (TextBox)NamingContainer.FindControl(TargetControlID);
            target.TextMode = TextBoxMode.Date;
            // Mono's TextBox writes no type for the HTML5 modes.
            target.Attributes["type"] = "date";
        }
    }
}
