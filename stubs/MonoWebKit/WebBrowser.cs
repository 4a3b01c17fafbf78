// Stand-in for the browser engine that Mono's WinForms WebBrowser loads when
// MONO_BROWSER_ENGINE=webkit: these machines have none, and without it no page loads and no
// WebBrowser event fires. It loads pages over http and from files, parses them with
// HtmlAgilityPack, keeps the DOM that Mono's HtmlDocument and HtmlElement read and change, keeps
// the history for back and forward, and raises LoadStarted, LoadCommited and LoadFinished. It
// paints nothing and runs no script. Members that nothing reaches throw NotSupportedException.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser
    {
        // The WinForms control that hosts the engine.
        private System.Windows.Forms.Control fHost;
        private Document fDocument;
        private Navigation fNavigation;

        public WebBrowser()
        {
            fNavigation = new Navigation(this);
            fDocument = new Document(this, "about:blank", "<html><head></head><body></body></html>");
        }

        public bool Load(IntPtr handle, int width, int height)
        {
            fHost = System.Windows.Forms.Control.FromHandle(handle);
            return true;
        }

        public bool Initialized { get { return true; } }
        public IDocument Document { get { return fDocument; } }
        public INavigation Navigation { get { return fNavigation; } }
        public bool Offline { get { return false; } set { } }
        public IWindow Window { get { throw new NotSupportedException(); } }

        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }

        public void Render(byte[] data)
        {
            Render(Encoding.UTF8.GetString(data));
        }

        public void Render(string html)
        {
            Render(html, "about:blank", "text/html");
        }

        /// <summary>
        /// Shows html as a new page, as setting WebBrowser.DocumentText does.
        /// </summary>
        public void Render(string html, string uri, string contentType)
        {
            Later(delegate { LoadPage(uri, html); });
        }

        public void ExecuteScript(string script)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Loads url as a page load does: LoadStarted (a cancel stops it), the page, LoadCommited,
        /// LoadFinished. Returns false when the load was cancelled.
        /// </summary>
        internal bool LoadPage(string url, string html = null)
        {
            LoadStartedEventArgs started = new LoadStartedEventArgs(url, "");
            if (LoadStarted != null)
                LoadStarted(this, started);
            if (started.Cancel)
                return false;
            Show(url, html ?? Fetch(url));
            return true;
        }

        /// <summary>
        /// Makes html the document at url and raises the events of a finished load.
        /// </summary>
        private void Show(string url, string html)
        {
            fDocument = new Document(this, url, html);
            if (LoadCommited != null)
                LoadCommited(this, new LoadCommitedEventArgs(url));
            if (LoadFinished != null)
                LoadFinished(this, new LoadFinishedEventArgs(url));
        }

        /// <summary>
        /// Runs action from the host control's message loop, after the caller has returned.
        /// </summary>
        internal void Later(System.Windows.Forms.MethodInvoker action)
        {
            if (fHost != null && fHost.IsHandleCreated)
                fHost.BeginInvoke(action);
            else
                action();
        }

        private static string Fetch(string url)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
                return File.Exists(uri.LocalPath) ? File.ReadAllText(uri.LocalPath) : ErrorPage("File not found: " + uri.LocalPath);
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return "<html><head></head><body></body></html>";
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(uri);
                }
            }
            catch (WebException ex)
            {
                // An error status shows the server's own page, as a browser does.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        return reader.ReadToEnd();
                }
                return ErrorPage("The page cannot be displayed: " + ex.Message);
            }
        }

        private static string ErrorPage(string message)
        {
            return "<html><head><title>Error</title></head><body><p>" + WebUtility.HtmlEncode(message) + "</p></body></html>";
        }

        /// <summary>
        /// Mono's WinForms WebBrowser never raises CanGoBackChanged or CanGoForwardChanged itself,
        /// so the engine raises them on the control that hosts it.
        /// </summary>
        internal void RaiseHistoryChanged()
        {
            if (fHost == null)
                return;
            foreach (string name in new[] { "OnCanGoBackChanged", "OnCanGoForwardChanged" })
            {
                MethodInfo method = fHost.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(fHost, new object[] { EventArgs.Empty });
            }
        }

        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
    }

    /// <summary>
    /// Page loads and the history. A load runs after the caller returns, from the caller's
    /// message loop, as a real engine's does.
    /// </summary>
    internal class Navigation : INavigation
    {
        private readonly WebBrowser fBrowser;
        private readonly System.Collections.Generic.List<string> fHistory = new System.Collections.Generic.List<string>();
        private int fCurrent = -1;

        public Navigation(WebBrowser browser)
        {
            fBrowser = browser;
        }

        public bool CanGoBack { get { return fCurrent > 0; } }
        public bool CanGoForward { get { return fCurrent < fHistory.Count - 1; } }
        public int HistoryCount { get { return fHistory.Count; } }

        public void Go(string url)
        {
            Uri uri;
            // A plain path is a file, as in a browser's address bar.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                uri = new Uri(Path.GetFullPath(url));
            string address = uri.AbsoluteUri;
            fBrowser.Later(delegate
            {
                if (!fBrowser.LoadPage(address))
                    return;
                fHistory.RemoveRange(fCurrent + 1, fHistory.Count - fCurrent - 1);
                fHistory.Add(address);
                fCurrent++;
                fBrowser.RaiseHistoryChanged();
            });
        }

        public void Go(string url, LoadFlags flags)
        {
            Go(url);
        }

        private bool GoTo(int index)
        {
            if (index < 0 || index >= fHistory.Count)
                return false;
            fBrowser.Later(delegate
            {
                if (fBrowser.LoadPage(fHistory[index]))
                {
                    fCurrent = index;
                    fBrowser.RaiseHistoryChanged();
                }
            });
            return true;
        }

        public bool Back() { return GoTo(fCurrent - 1); }
        public bool Forward() { return GoTo(fCurrent + 1); }
        public void Go(int offset) { GoTo(fCurrent + offset); }
        public void Go(int offset, bool relative) { GoTo(relative ? fCurrent + offset : offset); }
        public void Reload() { GoTo(fCurrent); }
        public void Reload(ReloadOption option) { GoTo(fCurrent); }
        public void Home() { throw new NotSupportedException(); }
        public void Stop() { }
    }
}
