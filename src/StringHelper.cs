using UnityEngine;

public class StringHelper
{
    public static bool IsNullOrEmpty(string value)
    {
        return value == null || value == string.Empty;
    }

    /// <summary>
    ///  Removes all characters from the specified index to the end of the string.
    /// </summary>
    /// <param name="value">The string that you would like to remove the characters from.</param>
    /// <param name="index">The position of the first character to remove.</param>
    /// <returns>The characters prior to the specified index.</returns>
    public static string Remove(string value, int index)
    {
        // Keeps only the first index characters, and index must be 0 to value.Length. For example,
        // ("abcdef", 2) gives "ab".
        return value.Remove(index, value.Length - index);
    }
}
