using System.Text;

public static class StringExtensions
{
    /// <summary>
    /// Puts a space before each capital letter but the first, e.g. "TopHat" gives "Top Hat".
    /// </summary>
    public static string SpaceBeforeCapitals(this string text)
    {
        StringBuilder spaced = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (i > 0 && char.IsUpper(text[i]) && text[i - 1] != ' ')
            {
                spaced.Append(' ');
            }
            spaced.Append(text[i]);
        }
        return spaced.ToString();
    }
}
