// Replacement for AjaxControlToolkit's ToolkitScriptManager: the ASP.NET ScriptManager as it is.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
