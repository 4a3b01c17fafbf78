// Stand-in for the business-glossary web server that the program looks terms up on, which cannot
// be had on these machines. It serves, on 127.0.0.1 and localhost at the port it is given, the
// pages the program opens (search, term, welcome, no-capture, logout) and the two services the
// program calls (build information and the suggestion cache), computed from terms.txt; the
// services ask for basic authentication against the users of server.ini.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GlossaryServer
{
    public class GlossaryServer
    {
        public const string SERVICES = "/services/com.ibm.is.bg.services.BGAResource/";
        private const string TERM_CLASS = "eclass:ASCLModel*BusinessTerm";
        private const string CATEGORY_CLASS = "eclass:ASCLModel*BusinessCategory";

        private readonly HttpListener fListener = new HttpListener();
        private readonly List<string[]> fTerms = new List<string[]>();
        private readonly Dictionary<string, string> fSettings = new Dictionary<string, string>();
        private readonly string fTimestamp;

        public GlossaryServer(int port, string dataFolder)
        {
            string termsFile = Path.Combine(dataFolder, "terms.txt");
            foreach (string line in File.ReadAllLines(termsFile))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                    fTerms.Add(line.Split('|'));
            }
            foreach (string line in File.ReadAllLines(Path.Combine(dataFolder, "server.ini")))
            {
                int pos = line.IndexOf('=');
                if (pos > 0)
                    fSettings[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
            }
            fTimestamp = File.GetLastWriteTimeUtc(termsFile).ToString("yyyyMMddHHmmss");
            fListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            fListener.Prefixes.Add("http://localhost:" + port + "/");
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9080;
            string folder = args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory;
            GlossaryServer server = new GlossaryServer(port, folder);
            server.Start();
            Console.WriteLine("Glossary server stand-in on http://localhost:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            fListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            fListener.Close();
        }

        private void Serve()
        {
            while (fListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = fListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Answer(context); });
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string body;
            int status = 200;
            string type = "text/html; charset=utf-8";
            if (path.StartsWith(SERVICES) && !Authenticated(request))
            {
                status = 401;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"glossary\"");
                body = "Unauthorized";
            }
            else if (path == SERVICES + "retrieveBuildInformation")
            {
                body = Page("Build information",
                    Property("bidiTextDirection") + Property("basicUser") + Property("autoSuggestEnabled"));
            }
            else if (path == SERVICES + "retrieveAutoCompleteCacheIfNewer")
            {
                type = "text/plain; charset=utf-8";
                body = SuggestionCache(request.QueryString["p0"]);
            }
            else if (path == "/bg/search")
                body = SearchPage(request.QueryString);
            else if (path == "/bg/term")
                body = TermPage(request.QueryString["id"]);
            else if (path == "/bg/welcome")
                body = Page("Getting started", "<p>Look terms up from any application.</p><pre id=\"settings\">" + WebUtility.HtmlEncode(request.QueryString["settings"]) + "</pre>");
            else if (path == "/bg/nocapture")
                body = Page("No text was captured", "<p>Select text in an application, then capture it again.</p>");
            else if (path == "/logout")
                body = Page("Logged out", "<p>You are logged out of the glossary.</p>");
            else
            {
                status = 404;
                body = Page("Not found", WebUtility.HtmlEncode(path));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private bool Authenticated(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic "))
                return false;
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6)));
            }
            catch (FormatException)
            {
                return false;
            }
            int pos = pair.IndexOf(':');
            string password;
            return pos > 0 && fSettings.TryGetValue("user." + pair.Substring(0, pos), out password) && password == pair.Substring(pos + 1);
        }

        private string Property(string name)
        {
            string value;
            fSettings.TryGetValue(name, out value);
            return "<input type=\"hidden\" name=\"" + name + "\" value=\"" + WebUtility.HtmlEncode(value ?? "") + "\"/>\n";
        }

        private static string Page(string title, string content)
        {
            return "<html><head><title>" + title + "</title></head><body><h3>" + title + "</h3>\n" + content + "</body></html>";
        }

        /// <summary>
        /// The cache in the loader's format: timestamp, start tag, records split by "^&lt;br&gt;",
        /// fields by "!^". A caller whose timestamp is current gets the timestamp alone.
        /// </summary>
        private string SuggestionCache(string callerTimestamp)
        {
            if (callerTimestamp == fTimestamp)
                return fTimestamp;
            List<string> records = new List<string>();
            foreach (string[] term in fTerms)
                records.Add(term[0] + "!^" + term[1] + "!^" + term[2] + "!^" + term[3]);
            return fTimestamp + "*^*" + String.Join("^<br>", records.ToArray());
        }

        private static bool Matches(string value, string text, bool exact)
        {
            return exact ? String.Equals(value, text, StringComparison.OrdinalIgnoreCase)
                : value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private string SearchPage(System.Collections.Specialized.NameValueCollection query)
        {
            string text = (query["text"] ?? "").Trim();
            bool exact = query["exact"] == "true";
            List<string> classes = new List<string>((query["classes"] ?? "").Split(','));
            int count;
            if (!int.TryParse(query["count"], out count))
                count = 20;
            StringBuilder list = new StringBuilder();
            int found = 0;
            List<string> categories = new List<string>();
            for (int i = 0; i < fTerms.Count && found < count; i++)
            {
                string[] term = fTerms[i];
                if (text.Length > 0 && classes.Contains(TERM_CLASS) &&
                    (Matches(term[0], text, exact) || Matches(term[1], text, exact) || Matches(term[2], text, exact)))
                {
                    list.Append("<li class=\"term\"><a href=\"/bg/term?id=" + i + "\">" + WebUtility.HtmlEncode(term[0]) + "</a> (" + WebUtility.HtmlEncode(term[3]) + ")</li>\n");
                    found++;
                }
                if (text.Length > 0 && classes.Contains(CATEGORY_CLASS) && Matches(term[3], text, exact) && !categories.Contains(term[3]) && found < count)
                {
                    categories.Add(term[3]);
                    list.Append("<li class=\"category\">" + WebUtility.HtmlEncode(term[3]) + "</li>\n");
                    found++;
                }
            }
            string content = "<p id=\"count\">" + found + " results</p><ul id=\"results\" class=\"font-" + WebUtility.HtmlEncode(query["fontSize"]) + "\">\n" + list + "</ul>";
            return Page("Results for " + WebUtility.HtmlEncode(text), content);
        }

        private string TermPage(string id)
        {
            int index;
            if (!int.TryParse(id, out index) || index < 0 || index >= fTerms.Count)
                return Page("Not found", "");
            string[] term = fTerms[index];
            return Page(WebUtility.HtmlEncode(term[0]), "<p>" + WebUtility.HtmlEncode(term[4]) + "</p><p>Category: " + WebUtility.HtmlEncode(term[3]) + "</p>");
        }
    }
}
