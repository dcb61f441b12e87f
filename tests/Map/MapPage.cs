using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace VALREREL.ZenneLor.Tests.Map
{
    /// <summary>
    /// Runs a page holding controls through a request outside a web server, and reads back the
    /// HTML it writes.
    /// </summary>
    internal sealed class MapPage : Page
    {
        private readonly Control[] controls;

        public MapPage(params Control[] Controls)
        {
            controls = Controls;
        }

        protected override void OnInit(System.EventArgs e)
        {
            HtmlForm form = new HtmlForm();
            form.ID = "form1";
            Controls.Add(form);
            foreach (Control c in controls)
                form.Controls.Add(c);
            base.OnInit(e);
        }

        /// <summary>
        /// Left empty: the base checks the browser through the web server's configuration.
        /// </summary>
        protected override void OnPreRenderComplete(System.EventArgs e)
        {
        }

        /// <summary>
        /// Processes a GET request for the page and returns the HTML.
        /// </summary>
        public string Get()
        {
            StringWriter output = new StringWriter();
            HttpRequest request = new HttpRequest("page.aspx", "http://127.0.0.1/page.aspx", string.Empty);
            HttpBrowserCapabilities browser = new HttpBrowserCapabilities();
            browser.Capabilities = new System.Collections.Hashtable { { "w3cdomversion", "1.0" }, { "ecmascriptversion", "3.0" }, { "supportsCallback", "true" }, { "browser", "Test" }, { "tagwriter", typeof(HtmlTextWriter).FullName } };
            request.Browser = browser;
            HttpContext context = new HttpContext(request, new HttpResponse(output));
            ProcessRequest(context);
            return output.ToString();
        }

        /// <summary>
        /// Renders one control alone, as a page would.
        /// </summary>
        public static string Render(Control Control)
        {
            Page page = new Page();
            page.Controls.Add(Control);
            StringWriter output = new StringWriter();
            Control.RenderControl(new HtmlTextWriter(output));
            return output.ToString();
        }
    }
}
