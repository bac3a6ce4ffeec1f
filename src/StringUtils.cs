using System;

public class StringUtils
{
    /// <summary>
    /// Has text
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool HasText(string text)
    {
        // Whitespace-only text counts as having no text.
        return (text != null && text.Trim().Length > 0);
    }
}
