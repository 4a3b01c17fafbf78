namespace PopupPlatform
{
    /// <summary>
    /// One way of capturing text from another application's window.
    /// </summary>
    public interface IScraper
    {
        bool HandlesTarget(int hWnd, InputCapture.InputCaptureType captureType);
        bool Capture(int hWnd, int x1, int y1, int x2, int y2, out IScraperResult result);
    }

    public interface IScraperResult
    {
        string GetScrapedText();
        bool IsEmptyResult();
        string GetScrapeDebugReport();
    }
}
