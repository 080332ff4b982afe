/*
 * Splits a camel- or PascalCase string into lower-case words, keeping the first character's case:
 * "MyValueName" becomes "My value name".
 */
namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Extensions;

public static class StringExtensions
{
    private const string DoubleSpace = "  ";
    private const string SingleSpace = " ";
    public static string ToSentenceCase(this string str)
    {
        var sentence = string.Concat(str.Select((x, i) => i > 0 && char.IsUpper(x) ? " " + x.ToString().ToLower() : x.ToString()));
        // A space followed by a capital yields two spaces, so every run is collapsed to one.
        while (sentence.Contains(DoubleSpace))
        {
            sentence = sentence.Replace(DoubleSpace, SingleSpace);
        }

        return sentence;
    }
}
