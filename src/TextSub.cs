/*
 * Rewrites the string of a UI Text component once at start-up, replacing single symbols with
 * variants chosen by their neighbours. Start saves the original text in text_info and passes it to
 * NormalSymbol_To_UpDownSymbol, which walks the string one character at a time and compares each
 * against strings resolved from ids through Symbol. The id arrays are parallel: an index found in
 * SignSymbols or NormalSymbols picks the replacement at the same index in UpSignSymbols,
 * DownSymbols or UpSymbols.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using vJiGl01UUJfXfNWas3;

public class TextSub : MonoBehaviour
{
    /// <summary>
    /// A symbol right after this separator is left unchanged, and a sign right before it takes its
    /// up form.
    /// </summary>
    private const int SeparatorSymbol = 4892;

    private static readonly int[] SignSymbols = { 29288, 29294 };
    private static readonly int[] UpSignSymbols = { 29300, 29306 };

    private static readonly int[] NormalSymbols = { 3010, 4540, 2448, 16958, 29312, 29318, 29324, 29330, 29336, 29342 };
    private static readonly int[] DownSymbols = { 29558, 29564, 29570, 29576, 29582, 29588, 29594, 29600, 29606, 29612 };
    private static readonly int[] UpSymbols = { 29618, 29624, 29630, 29636, 29642, 29648, 29654, 29660, 29666, 29672 };

    /// <summary>
    /// Includes all ten DownSymbols ids, so once a normal symbol becomes its down form, the next
    /// normal symbol sees it as preceding and converts too: a preceding symbol followed by two
    /// normal symbols turns both into down forms.
    /// </summary>
    private static readonly int[] PrecedingSymbols =
    {
        29348, 20100, 23648, 20094, 23694, 29354, 29360, 29366, 29372, 29378,
        23864, 29384, 29390, 20088, 23540, 29396, 29402, 29408, 29414, 29420,
        24256, 29426, 29432, 29438, 29444, 29450, 23740, 29456, 23802, 29462,
        24080, 29468, 29474, 29480, 29486, 20082, 24142, 29492, 29498, 29504,
        29510, 2940, 29516, 29522, 29528, 29534, 29540, 20368, 29546, 20374,
        29552, 20380, 17478, 22952, 29558, 29564, 29570, 29576, 29582, 29588,
        29594, 29600, 29606, 29612
    };

    private Text text_;
    private string text_info;
    // Start is called before the first frame update
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        text_ = base.gameObject.GetComponent<Text>();
        // Keeps the unconverted text; only the displayed text is rewritten.
        text_info = text_.text;
        text_.text = NormalSymbol_To_UpDownSymbol(text_info);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string NormalSymbol_To_UpDownSymbol(string strSymbol)
    {
        // Replacements are written into strSymbol as the loop runs, so later checks of the
        // previous character see already converted forms.
        for (int i = 0; i < strSymbol.Length; i++)
        {
            string current = strSymbol.Substring(i, 1);

            int signIndex = IndexOfSymbol(current, SignSymbols);
            if (signIndex >= 0)
            {
                // A leading sign, or one right after the separator, stays; a last sign, or one
                // followed by the separator or another sign, takes its up form; any other sign
                // stays.
                if (i == 0 || strSymbol.Substring(i - 1, 1) == Symbol(SeparatorSymbol))
                {
                    continue;
                }
                if (i == strSymbol.Length - 1)
                {
                    strSymbol = ReplaceAt(strSymbol, i, Symbol(UpSignSymbols[signIndex]));
                    continue;
                }
                string following = strSymbol.Substring(i + 1, 1);
                if (following == Symbol(SeparatorSymbol) || IndexOfSymbol(following, SignSymbols) >= 0)
                {
                    strSymbol = ReplaceAt(strSymbol, i, Symbol(UpSignSymbols[signIndex]));
                }
                continue;
            }

            int normalIndex = IndexOfSymbol(current, NormalSymbols);
            // A normal symbol at index 0 or after the separator stays; after a preceding symbol it
            // takes its down form, otherwise it takes its up form only when the next character is
            // a sign.
            if (normalIndex < 0 || i == 0)
            {
                continue;
            }

            string previous = strSymbol.Substring(i - 1, 1);
            if (previous == Symbol(SeparatorSymbol))
            {
                continue;
            }

            if (IndexOfSymbol(previous, PrecedingSymbols) >= 0)
            {
                strSymbol = ReplaceAt(strSymbol, i, Symbol(DownSymbols[normalIndex]));
            }
            else if (i != strSymbol.Length - 1 && IndexOfSymbol(strSymbol.Substring(i + 1, 1), SignSymbols) >= 0)
            {
                strSymbol = ReplaceAt(strSymbol, i, Symbol(UpSymbols[normalIndex]));
            }
        }
        return strSymbol;
    }

    private static string Symbol(int id)
    {
        // Every comparison resolves its id again through this call; nothing is cached here.
        return DyyVDbaRvM1YfIq9il.KX0HrYNeb(id);
    }

    private static int IndexOfSymbol(string value, int[] symbolIds)
    {
        for (int i = 0; i < symbolIds.Length; i++)
        {
            if (value == Symbol(symbolIds[i]))
            {
                return i;
            }
        }
        // -1 means no match; callers test for >= 0.
        return -1;
    }

    private static string ReplaceAt(string value, int index, string symbol)
    {
        // Rebuilds the string with the single character at index swapped for symbol; index must
        // lie within the string.
        return value.Substring(0, index) + symbol + value.Substring(index + 1, value.Length - index - 1);
    }
}
