/// <summary>
/// The Visual Basic string helpers that CommonFunctions calls.
/// </summary>
public static class VBClass
{
    /// <summary>
    /// The number text padded with leading zeros to the given width, as Format(n, "00").
    /// </summary>
    public static string Format1(string value, int width)
    {
        return value.PadLeft(width, '0');
    }

    public static string Mid(string value, int start, int length)
    {
        return Microsoft.VisualBasic.Strings.Mid(value, start, length);
    }
}
