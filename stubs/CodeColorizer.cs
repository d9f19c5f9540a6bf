// Stand-in for ColorCode 1.x's CodeColorizer, which no package registry serves. The served
// ColorCode.HTML 2 does the colouring: this class only keeps the 1.x call.
namespace ColorCode
{
    /// <summary>
    /// Turns source code into HTML with colour styling.
    /// </summary>
    public class CodeColorizer
    {
        public string Colorize(string sourceCode, ILanguage language)
        {
            return new HtmlFormatter().GetHtmlString(sourceCode, language);
        }
    }
}
