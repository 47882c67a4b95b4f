/*
 * Bundles one search's mode, type, phrase and whole-word flag into a value type that the
 * constructor fills field by field.
 */
namespace Common
{
    /// <summary>
    /// As a struct it is copied by value; its default instance has a null SearchPhrase.
    /// </summary>
    public struct SearchCondition
    {
        public SearchMode SearchMode;
        public SearchType SearchType;
        public string SearchPhrase;
        public bool MatchWholeWord;

        public SearchCondition(SearchMode searchMode, SearchType searchType, string searchPhrase, bool matchWholeWord)
        {
            this.SearchMode = searchMode;
            this.SearchType = searchType;
            this.SearchPhrase = searchPhrase;
            this.MatchWholeWord = matchWholeWord;
        }
    }
}
