/*
 * Shows a SweetAlert popup by registering a swal call as a startup script on the page.
 */
using System.Web;
using System.Web.UI;

namespace sybevan
{
    public static class csCommonUtility
    {
        public static void showSweetAlertMessage(string title, string message, string type, Page page)
        {
            // Each argument is JavaScript-encoded and wrapped in quotes, and the type is
            // lowercased first.
            string script = "swal(" + HttpUtility.JavaScriptStringEncode(title, true) + ", " + HttpUtility.JavaScriptStringEncode(message, true) + ", " + HttpUtility.JavaScriptStringEncode(type.ToLower(), true) + ");";
            page.ClientScript.RegisterStartupScript(page.GetType(), "swal", script, true);
        }
    }
}
