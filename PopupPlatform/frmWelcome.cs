/*
 * Shows a borderless welcome window that hosts a local HTML page in an embedded browser and
 * connects the page's elements back to the form. Load navigates to welcome.html beside the
 * executable, or closes the form if that file is absent. When the document completes, the form
 * reveals the install message, runs dynamic HTML rendering, attaches mouse handlers and sizes
 * itself to the page's "wrap" element. On close, the checkbox state read from the page is written
 * to settings and saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using PopupPlatform.Win32;

namespace PopupPlatform
{
    public partial class frmWelcome : FadeInOutWindow
    {
        /// <summary>
        /// Built from the startup folder, so the page must sit next to the executable.
        /// </summary>
        String fWelcomePagePath = Application.StartupPath + Path.DirectorySeparatorChar + "welcome.html";
        /// <summary>
        /// Set in DocumentCompleted; if the page never finishes loading it stays null and closing
        /// leaves the setting untouched.
        /// </summary>
        HtmlElement fChkShowWelcome = null;

        public frmWelcome()
        {
            this.InitializeComponent();
        }

        private void frmWelcome_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (fChkShowWelcome != null)
            {
                // The Checked attribute must equal the string "True" exactly; any other value
                // stores false.
                Settings.Instance.ShowWelcomeScreen = fChkShowWelcome.GetAttribute("Checked").Equals("True");
                Settings.Instance.SaveSettings();
            }
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            fChkShowWelcome = this.webBrowser1.Document.GetElementById("chkShowWelcome");
            // The firstInstallerMessage block is made visible only on a first install or update.
            if (Deployment.IsFirstInstallOrUpdate())
            {
                this.webBrowser1.Document.GetElementById("firstInstallerMessage").Style = "display:block";
            }
            DynamicHtmlUtils.RenderHtml(this.webBrowser1.Document, this.webBrowser1.DocumentText);
            AttachWebBrowserHandlers();
            DebugOut.WriteToLog("Replacing tags", this);
            HtmlElement wrap = this.webBrowser1.Document.GetElementById("wrap");
            if (wrap != null)
            {
                // The form takes the size of the wrap element so the window fits the page; without
                // wrap it keeps its resource size.
                this.Width = wrap.ClientRectangle.Width;
                this.Height = wrap.ClientRectangle.Height;
            }
        }

        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

        }

        private void frmWelcome_Load(object sender, EventArgs e)
        {
            DebugOut.WriteToLog("Welcome Load", this);
            if (File.Exists(fWelcomePagePath))
            {
                DebugOut.WriteToLog("Navigating to: " + fWelcomePagePath, this);
                webBrowser1.Navigate(fWelcomePagePath);
            }
            else
            {
                DebugOut.WriteToLog(TraceLevel.Error, "Navigating to error page", this);
                this.Close();
            }
        }

        private void btnHiddenClose_Click(object sender, EventArgs e)
        {
            DebugOut.WriteToLog("btnHiddenClose_Click", this);
            this.Close();
        }

        private void Document_MouseDown(object sender, HtmlElementEventArgs e)
        {
            DebugOut.WriteToLog("Document MouseDown", this);
            // Stops the mouse-down from passing to parent elements, so only a press whose sender
            // is wrap starts a drag.
            e.BubbleEvent = false;
            if ("wrap".Equals((sender as HtmlElement).Id))
            {
                if (e.MouseButtonsPressed == MouseButtons.Left)
                {
                    // Releasing capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows
                    // treat the press as a title-bar press, so the borderless window can be
                    // dragged.
                    WindowsAPI.ReleaseCapture();
                    WindowsAPI.SendMessage(Handle, WindowsAPI.WM_NCLBUTTONDOWN, WindowsAPI.HT_CAPTION, 0);
                }
            }

        }

        private void btnOk_Click(object sender, HtmlElementEventArgs e)
        {
            DebugOut.WriteToLog("btnOk_Click", this);
            this.Close();
        }

        private void AttachWebBrowserHandlers()
        {
            // Mirror the page for RTL languages
            if (Settings.Instance.UILanguageCode.Equals("ar") || Settings.Instance.UILanguageCode.Equals("he-IL"))
            {
                // Mirroring expects at least three img elements and the bottom, noshowholder and
                // buttonholder ids; if any is missing the exception is caught below and the
                // remaining styles are not applied.
                try
                {
                    this.webBrowser1.Document.Body.SetAttribute("dir", "rtl");
                    this.webBrowser1.Document.Body.Style = "text-align:right;";
                    HtmlElementCollection imgs = this.webBrowser1.Document.GetElementsByTagName("img");
                    imgs[0].SetAttribute("src", "longNameWelcome_rtl.gif");
                    imgs[0].Style = "display:none";
                    imgs[1].Style = "display:inline";
                    imgs[2].Style = "float:left;";

                    HtmlElement bottom = this.webBrowser1.Document.GetElementById("bottom");
                    bottom.Style = "direction:ltr;";
                    HtmlElement noshowholder = this.webBrowser1.Document.GetElementById("noshowholder");
                    noshowholder.Style = "direction:rtl;float:right;";
                    HtmlElement btnholder = this.webBrowser1.Document.GetElementById("buttonholder");
                    btnholder.Style = "float:left;";
                } catch
                {
                    DebugOut.WriteToLog("Mirroring problems", this);
                }
            }

            DebugOut.WriteToLog("Attaching handlers", this);
            HtmlElement wrap = this.webBrowser1.Document.GetElementById("wrap");
            wrap.MouseDown += new HtmlElementEventHandler(Document_MouseDown);

            HtmlElement chkShowWelcome = this.webBrowser1.Document.GetElementById("chkShowWelcome");
            chkShowWelcome.MouseDown += new HtmlElementEventHandler(Document_MouseDown);

            HtmlElement lblShowWelcome = this.webBrowser1.Document.GetElementById("lblShowWelcome");
            lblShowWelcome.MouseDown += new HtmlElementEventHandler(Document_MouseDown);

            // btnOk is hooked to both MouseDown and Click, so the form closes as soon as the
            // button is pressed.
            HtmlElement btnOk = this.webBrowser1.Document.GetElementById("btnOk");
            btnOk.MouseDown += new HtmlElementEventHandler(btnOk_Click);
            btnOk.Click += new HtmlElementEventHandler(btnOk_Click);
            DebugOut.WriteToLog("Attaching complete", this);
        }

        private void frmWelcome_Shown(object sender, EventArgs e)
        {
            // Brings the form to the foreground once it is first displayed.
            this.Activate();
        }
    }
}
