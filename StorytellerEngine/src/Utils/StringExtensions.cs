namespace StorytellerEngine.Utils;

public static class StringExtensions
{
    /// <summary>
    /// The text with its first letter in upper case ("the butler" becomes "The butler").
    /// </summary>
    public static string Capitalize(this string s)
    {
        // Null and empty strings come back unchanged, and only the first character is changed.
        return string.IsNullOrEmpty(s) ? s : char.ToUpper(s[0]) + s.Substring(1);
    }
}
