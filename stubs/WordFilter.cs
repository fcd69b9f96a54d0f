// Stand-in for the WordFilter sensitive-word library: masks the words of a short list kept here.
using System;
using System.Linq;

public static class WordFilter
{
    static readonly string[] words = { "傻逼", "操你妈", "他妈的", "王八蛋", "fuck", "shit" };

    // level is accepted for the library's signature; this list has a single level.
    public static bool filter(string text, out string result, int level, bool ignoreCase, bool firstOnly, string mask)
    {
        result = text ?? "";
        bool found = false;
        StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        foreach (string word in words)
        {
            if (result.IndexOf(word, comparison) < 0) continue;
            result = result.Replace(word, string.Concat(Enumerable.Repeat(mask, word.Length)), comparison);
            found = true;
            if (firstOnly) break;
        }
        return found;
    }
}
