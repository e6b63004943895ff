using System.Collections.Generic;

namespace AlvaLix.Main.Search
{
    /// <summary>
    /// 搜索框提供的网页搜索
    /// </summary>
    public static class WebUriManager
    {
        private static readonly Dictionary<string, WebSearchUri> uris = new Dictionary<string, WebSearchUri>
        {
            { "baidu", new WebSearchUri { CompanyKey = "baidu", CompanyName = "百度", Uri = "http://www.baidu.com/s?wd=" } },
            { "google", new WebSearchUri { CompanyKey = "google", CompanyName = "Google", Uri = "http://www.google.com/search?q=" } },
        };

        public static int GetWebSearchUriCount()
        {
            return uris.Count;
        }

        public static WebSearchUri GetWebSearchUriByKey(string key)
        {
            return uris[key];
        }
    }
}
