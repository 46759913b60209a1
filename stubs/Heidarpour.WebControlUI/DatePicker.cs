// Replacement for Heidarpour.WebControlUI's DatePicker (a Persian calendar date picker): a plain
// text box holding the Persian date as yyyy/MM/dd, the text the pages read back.
using System.Web.UI.WebControls;

namespace Heidarpour.WebControlUI
{
    public class DatePicker : TextBox
    {
    }
}
