/*
 * Wraps captured text for IScraperResult; it stores null as empty text and treats text made only
 * of whitespace as an empty result.
 */
using System;

namespace PopupPlatform
{
    /// <summary>
    /// A captured text held as it was given.
    /// </summary>
    public class StringScrapeResult : IScraperResult
    {
        private string fText;

        public StringScrapeResult(string text)
        {
            fText = text ?? String.Empty;
        }

        public string GetScrapedText()
        {
            return fText;
        }

        public bool IsEmptyResult()
        {
            return fText.Trim().Length == 0;
        }

        public string GetScrapeDebugReport()
        {
            // The count is of the untrimmed text.
            return "Captured " + fText.Length + " characters: " + fText;
        }
    }
}
