/*
 * Declares a class with no fields, whose only constructor takes no arguments and does nothing.
 */
using AjaxControlToolkit;
using System.Drawing.Imaging;
using System.Web;

public class Thumbnail
{
    public Thumbnail()
    {

    }
}
