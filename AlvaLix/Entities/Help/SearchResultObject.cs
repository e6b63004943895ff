/*
 * Immutable search hit holding the matched text, its contact, and an IsCompany flag set by whoever
 * builds it.
 */
namespace AlvaLix.Entities.Help
{
    /// <summary>
    /// 搜索结果：匹配的文字与对应的联系人
    /// </summary>
    public class SearchResultObject
    {
        public SearchResultObject(string matchedText, IContact contact, bool isCompany)
        {
            SearchValue = matchedText;
            Contact = contact;
            IsCompany = isCompany;
        }

        public string SearchValue { get; private set; }

        public IContact Contact { get; private set; }

        public bool IsCompany { get; private set; }
    }
}
