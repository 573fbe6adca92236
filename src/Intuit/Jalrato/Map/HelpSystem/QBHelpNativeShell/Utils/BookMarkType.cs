/*
 * Tells whether a bookmark topic is an article or a search term.
 */
namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils
{
    public enum BookMarkType
    {
        Article,
        Search
    }
}
