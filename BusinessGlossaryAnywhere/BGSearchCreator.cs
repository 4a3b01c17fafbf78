using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PopupPlatform;

namespace BusinessGlossaryAnywhere
{
    /// <summary>
    /// The glossary server's addresses, built from Settings, and the reading of its pages.
    /// </summary>
    public class BGSearchCreator : ISearchCreator
    {
        private const string SEARCH_PAGE = "bg/search";
        private const string NO_CAPTURE_PAGE = "bg/nocapture";
        private const string WELCOME_PAGE = "bg/welcome";
        private const string TEXT_PARAM = "text";

        private static readonly Regex fPropertyPattern = new Regex("name=\"([^\"]*)\"\\s+value=\"([^\"]*)\"");

        private static string PageUrl(string page, params string[] parameters)
        {
            StringBuilder url = new StringBuilder(Settings.Instance.SearchUrl);
            url.Append(page).Append("?lang=").Append(Uri.EscapeDataString(BidiUtils.getLocale(Settings.Instance.UILanguageCode)));
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                url.Append('&').Append(parameters[i]).Append('=').Append(Uri.EscapeDataString(parameters[i + 1]));
            }
            return url.ToString();
        }

        /// <summary>
        /// The search page for the captured or typed text, the selected classes, the result count
        /// and the font size.
        /// </summary>
        public string CreateSearchStr(IScraperResult scrapeResult, bool wasAutoScrape, bool exactMatch)
        {
            return PageUrl(SEARCH_PAGE,
                TEXT_PARAM, scrapeResult.GetScrapedText(),
                "exact", exactMatch.ToString().ToLower(),
                "auto", wasAutoScrape.ToString().ToLower(),
                "classes", String.Join(",", Settings.Instance.SelectedSearchClasses.ToArray()),
                "count", Settings.Instance.InitialResultCount,
                "fontSize", Settings.Instance.FontSize);
        }

        public string CreateNoCaptureStr()
        {
            return PageUrl(NO_CAPTURE_PAGE);
        }

        public string CreateWelcomePage(string settingsJson)
        {
            return PageUrl(WELCOME_PAGE, "settings", settingsJson);
        }

        /// <summary>
        /// The searched text of a search page's address; empty for any other address.
        /// </summary>
        public string GetSearchStrFromUrl(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.AbsolutePath.EndsWith("/" + SEARCH_PAGE))
                return String.Empty;
            foreach (string pair in uri.Query.TrimStart('?').Split('&'))
            {
                if (pair.StartsWith(TEXT_PARAM + "="))
                    return Uri.UnescapeDataString(pair.Substring(TEXT_PARAM.Length + 1).Replace('+', ' '));
            }
            return String.Empty;
        }

        public string GetFullContextUrl(string relativeUrl)
        {
            return new Uri(new Uri(Settings.Instance.SearchUrl), relativeUrl).AbsoluteUri;
        }

        /// <summary>
        /// Only links into the glossary may be opened in the external browser.
        /// </summary>
        public bool AllowLinkInExternalBrowser(HtmlElement link)
        {
            Uri target = new Uri(GetFullContextUrl(link.GetAttribute("href")));
            Uri server = new Uri(Settings.Instance.SearchUrl);
            return Uri.Compare(target, server, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// The name/value pairs of the build information page (name="..." value="...").
        /// </summary>
        public IDictionary<String, String> GetServerPropertiesFromHtml(string html)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            foreach (Match match in fPropertyPattern.Matches(html ?? String.Empty))
            {
                properties[match.Groups[1].Value] = match.Groups[2].Value;
            }
            return properties;
        }
    }
}
