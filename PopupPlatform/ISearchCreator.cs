using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PopupPlatform
{
    /// <summary>
    /// Builds the glossary's addresses and reads its pages; the program hands its implementation
    /// to frmMain.
    /// </summary>
    public interface ISearchCreator
    {
        string CreateSearchStr(IScraperResult scrapeResult, bool wasAutoScrape, bool exactMatch);
        string CreateNoCaptureStr();
        string CreateWelcomePage(string settingsJson);
        string GetSearchStrFromUrl(string url);
        string GetFullContextUrl(string relativeUrl);
        bool AllowLinkInExternalBrowser(HtmlElement link);
        IDictionary<String, String> GetServerPropertiesFromHtml(string html);
    }
}
