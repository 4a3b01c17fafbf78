/*
 * Runs a tray-resident popup search window. Input captured from other applications, dropped text
 * or a typed query is turned into a URL by the injected ISearchCreator, and the embedded
 * WebBrowser loads it. Closing or minimizing sends the form to the tray, and RestoreForm brings it
 * back; InputCapture is re-registered on the window handle in both directions. While server
 * information is not yet retrieved, or credentials are marked invalid, a completed page triggers a
 * synchronous server check, and queued post-navigation work runs only after an error-free
 * completion. Loaded pages call the public external_ methods through ObjectForScripting, and the
 * borderless frame is moved and resized through the tagged edge panels wired to the pnl_ mouse
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using PopupPlatform;
using PopupPlatform.Win32;
using PopupControls.AutoCompleteTextBox;

namespace PopupPlatform {
	/// <summary>
    /// This class is responsible for the main form of the BG Anywhere Application. 
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class frmMain : RectangularShapedForm {

		#region static consts 
		/// <summary>
		/// Milliseconds NavigateToUrl sleeps before navigating when a server check is flagged as
		/// running; it is a single fixed wait, not a polling loop.
		/// </summary>
		private const Int32 CHECK_LICENSE_TIMEOUT = 3000;
		#endregion

		#region delegates
		/// <summary>
		/// Matches SetStringsDirection; InternalCheckServerConnection passes it to Invoke, so the
		/// search box direction is changed through the form's own thread.
		/// </summary>
		public delegate void DelegateSetStringsDirection();
		/// <summary>
		/// Signature of the loader passed to the constructor: it fills the cache it is given, and
		/// on failure it returns false with errorStr set.
		/// </summary>
		public delegate bool LoadSearchValuesEvent(AutoCompleteCache writeableCache, out string errorStr);
		/// <summary>
		/// Work stored in postNavigateAction, which webBrowser1_DocumentCompleted runs once after
		/// an error-free page.
		/// </summary>
		private delegate void PostNavigateActionMethod();
		#endregion

		#region private members 
        /// <summary>
        /// True only while the exit handler runs, so frmMain_FormClosing lets the close through
        /// instead of minimizing to the tray.
        /// </summary>
        private bool fExitFromMenu = false;
        /// <summary>
        /// Guards the About and Settings dialogs: while it is true a second dialog is refused,
        /// RestoreForm does nothing and CheckActiveDialogs steps in on capture.
        /// </summary>
        private bool fModalDlgActive = false;
        /// <summary>
        /// The user's pin choice. UpdatePinning and RenewLookAndFeel copy it into TopMost, while
        /// DisablePinning overrides TopMost for a while without changing it.
        /// </summary>
        private bool fIsWindowPinned = false;
        /// <summary>
        /// True when the mouse, caret or clipboard capture setting is on, as computed by
        /// RenewLookAndFeel; while it is false, EnableCapture and EnableDisableTrayIcon do nothing.
        /// </summary>
        private bool fAreCaptureSettingsEnabled = false;
        /// <summary>
        /// Set after Application.Exit returns, so ExecuteSettingsDlg does not reapply settings or
        /// pinning when an exit ran while its dialog was open.
        /// </summary>
        private bool fApplicationWasTerminated = false;
        private string fNavString = string.Empty;
        private Point fPrevLocation;

		/// <summary>
		/// Indicates if this is the first time that the components are being shown.
		/// </summary>
		private Boolean fFirstShown = true;

        //About form singelton
        private DlgAbout fAboutDlg;

        //Settings dialog singelton
        private SettingsDlg fSettingsDlg;

        /// <summary>
        /// True between btnMainMenu's BeforeMenuOpen and AfterMenuOpen, which tells mnuMain_Opening
        /// that the menu came from the button rather than from a tray icon.
        /// </summary>
        private bool fShowingMenuFromButton = false;

		// The capturing methods
		private List<IScraper> fScrapers = new List<IScraper>();
		/// <summary>
		/// Fallback that OnInputCapture uses when no scraper in fScrapers claims the target window.
		/// </summary>
		private IScraper fDefaultScraper = new TextCapture();

		// The last captured stuff.
		private IScraperResult fScraperResult = null;

		// hide status progress control
        private bool fHideProgressStatus = false;
		
		private LoadSearchValuesEvent fOnLoadSearchValues;
        /// <summary>
        /// Absolute link URL taken from the last right click on an anchor; while it is empty, the
        /// open-in-browser item does nothing.
        /// </summary>
        private string fRightClickItemUrl = string.Empty;

        /// <summary>
        /// Builds every search, welcome and no-capture URL and parses server replies; the Get*Str
        /// helpers return an empty string when it is null.
        /// </summary>
        private ISearchCreator fPopupSearchCreator;

        /// <summary>
        /// One-shot flag set by the back and forward buttons; the next Navigated event clears it
        /// and rewrites the search box from the history URL.
        /// </summary>
        private bool fUpdateSearchBox = false;

		// Indicates if the automatic suggestion windows were visible at the moment that the main window was deactivated
		private bool fAutoCompleteVisible = false;

        /// <summary>
        /// Set when the server check fails or the page reports missing roles. While it is true,
        /// NavigateToUrl shows the error screen instead of loading, suggestions stay off and the
        /// login callbacks return null.
        /// </summary>
        private bool fInvalidUserPassword = false;
        /// <summary>
        /// Re-entrance guard: it stays set while the HTTPS configuration message box is open, so a
        /// check that fails again meanwhile opens no second box.
        /// </summary>
        private bool fHttpsMessageShown = false;

        /// <summary>
        /// decide if it is necessary to make a query to update information about the server (whether automatic search is enabled or not, direction of UI)
        /// </summary>
        private bool fRetrievedCurrentServerInformation = false;
        /// <summary>
        /// True once a server check succeeded after a page load; ReInitializeSettings reads it to
        /// decide whether a browser logout must come first.
        /// </summary>
        private bool fUserHasActiveSession = false;
        /// <summary>
        /// Cleared before it runs, so each queued action runs at most once.
        /// </summary>
        private PostNavigateActionMethod postNavigateAction = null;
        /// <summary>
        /// While set, webBrowser1_Navigating cancels every navigation whose absolute URI differs
        /// from it; DocumentCompleted clears it.
        /// </summary>
        private String urlWaitComplete = null;
        /// <summary>
        /// Lock for fBuildChecking; CheckServerConnection tests and sets the flag under it, so only
        /// one server check runs at a time.
        /// </summary>
        private object fBuildCheckingLock = new object();
        private bool fBuildChecking = false;
        /// <summary>
        /// Index restoreToolStripMenuItem had before it was removed from a button-opened menu; -1
        /// means the item is in place.
        /// </summary>
        private int fOpenMenuIndex = -1;

		#endregion
		#region Constructor

		/// <summary>
		/// The order of fScrapers is the order in which OnInputCapture asks them: the first scraper
		/// whose HandlesTarget returns true wins, and TextCapture is used only when none does.
		/// </summary>
		public frmMain(List<AutoCompleteSearchInterface> autoCompleteIntf, LoadSearchValuesEvent onLoadSearchValues, ISearchCreator popupSearchCreator) {
			this.InitializeComponent();

            fScrapers.Add(new LotusNotesScraper());
            fScrapers.Add(new AdobeAcrobatScraper());
            fScrapers.Add(new ClipboardCapture());
            fScrapers.Add(new IEScraper());
            fPopupSearchCreator = popupSearchCreator;
            // Both buttons start disabled; the CanGoBackChanged and CanGoForwardChanged handlers
            // enable them once history exists.
            btnPrevious.Enabled = false;
            btnNext.Enabled = false;
            this.webBrowser1.CanGoBackChanged += new EventHandler(webBrowser1_CanGoBackChanged);
            this.webBrowser1.CanGoForwardChanged += new EventHandler(webBrowser1_CanGoForwardChanged);

            // Captured input arrives in OnInputCapture, but capture itself starts only when
            // StartCapture or RenewCapture is called with the window handle.
            InputCapture.Instance.OnInputCapture += new InputCapture.InputCaptureEvent(OnInputCapture);
			
			txtSearch.SearchInterfaces.AddRange(autoCompleteIntf);
			// Suggestions stay off until a server check confirms the credentials and finds
			// auto-suggest allowed.
			txtSearch.DisablePopup = true;
			txtSearch.OnItemsReload = txtSearch_ItemsReload;
			fOnLoadSearchValues = onLoadSearchValues;

			SetApplicationTooltip();

            // Only the exact codes "ar" and "he-IL" mirror the menu; "he" alone, for example,
            // leaves it left-to-right.
            if (Settings.Instance.UILanguageCode.Equals("ar") || Settings.Instance.UILanguageCode.Equals("he-IL"))
            {
                this.mnuMain.RightToLeft = RightToLeft.Yes;
            }

			txtSearch.UpdateItemsInterval = Settings.Instance.UpdateAutoSuggestInterval;
		}

		/// <summary>
		/// Applies the server's text direction to the search box only. RTL and LTR switch the box
		/// when its direction differs; the contextual value leaves the box as it is.
		/// </summary>
		private void SetStringsDirection() {
			if (BidiTextDirection.BidiTextDir == BidiTextDirection.BIDI_DIR_RTL) {
				if(this.txtSearch.RightToLeft == RightToLeft.No) {
					this.txtSearch.RightToLeft = RightToLeft.Yes;
				}
			} else if (BidiTextDirection.BidiTextDir == BidiTextDirection.BIDI_DIR_LTR) {
				if(this.txtSearch.RightToLeft == RightToLeft.Yes) {
					this.txtSearch.RightToLeft = RightToLeft.No;
				}
			}		
		}

		#endregion

		#region Form Events

		// Close this window
		private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
			this.fExitFromMenu = true;
			
			// Capture ends and the browser's server session is logged out before the application
			// exits.
			InputCapture.Instance.EndCapture();
            PopupNetUtils.LogoutWebbrowserSession(this.webBrowser1);
            // Hidden and disposed here, while the desktop connection is still open, the tray icons
            // are not left to a finalizer; hidden first, FormClosed finds nothing left to hide.
            this.HideTrayIcons();
            this.notifyIconEnabled.Dispose();
            this.notifyIconDisabled.Dispose();
            // A fading window cancels its first close, and with it the whole exit.
            foreach (Form form in Application.OpenForms)
                if (form is FadeInOutWindow) ((FadeInOutWindow)form).UseFadeInOut = false;

            // Application.Exit closes the form with CloseReason.ApplicationExitCall, which
            // frmMain_FormClosing never cancels.
            Application.Exit();
			this.fExitFromMenu = false;
            fApplicationWasTerminated = true;
		}

		// When the user hides the form
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
			// Every other close is cancelled and turned into minimizing to the tray, so the
			// process and capture stay alive. This covers the close button, Esc (btnClose is the
			// CancelButton) and Alt+F4 from the browser.
			if (e.CloseReason != CloseReason.ApplicationExitCall && e.CloseReason != CloseReason.WindowsShutDown &&
			  !this.fExitFromMenu) {
				e.Cancel = true;
				this.fPrevLocation = new Point(this.Location.X, this.Location.Y);
				this.MinimizeToTray();
			}	        
		}


        // When the user wants to open the form.
        private void restoreToolStripMenuItem_Click(object sender, EventArgs e) {
			this.RestoreForm(true);
		}

		/// <summary>
		/// Ends with the form minimized in the tray; it first appears when captured input, a drop,
		/// a tray double-click or a menu item calls RestoreForm.
		/// </summary>
		private void frmMain_Load(object sender, EventArgs e) {
			this.pnlBrowser.BorderStyle = BorderStyle.None;
			this.pnlMain.BorderStyle = BorderStyle.None;
			// Lets script in loaded pages call this form's public members, such as the external_
			// methods; the class's ComVisible attribute is required for that.
			this.webBrowser1.ObjectForScripting = this;
            // Ending the Windows session runs the same path as the Exit menu item.
            Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(OnSessionEnding);
            // set form's texts
            this.lblTitle.Text = Settings.Instance.CustomizedText;
		
			this.SetToolTips();
			this.RenewLookAndFeel();
			this.MinimizeToTray();

            // The stored code is normalized through BidiUtils.getLocale and copied as the current
            // language. The constructor has already read the raw code for the menu direction.
            Settings.Instance.UILanguageCode = BidiUtils.getLocale(Settings.Instance.UILanguageCode);
            Settings.Instance.CurrentUILanguage = Settings.Instance.UILanguageCode;

        }

		private void btnCapture_Click(object sender, EventArgs e) {
			this.FlipCaptureMode();
		}

		private void frmMain_FormClosed(object sender, FormClosedEventArgs e) {
			this.HideTrayIcons();
		}

		private void mnuEnableDisableCapture_Click(object sender, EventArgs e) {
			this.FlipCaptureMode();
		}

		/// <summary>
		/// Minimizes without going to the tray: the taskbar button and border style stay as they
		/// are, unlike in MinimizeToTray.
		/// </summary>
		private void btnMinimize_Click(object sender, EventArgs e) {
            if (WindowState != FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Minimized;
            }
		}

        private void btnExternalBrowser_Click(object sender, EventArgs e)
        {
			// Before any page has loaded there is no Url, and nothing is opened.
			if (this.webBrowser1.Url == null) {
				return;
			}            
			string linkstr = this.webBrowser1.Url.ToString();
			if (linkstr != null) {
				var proc = new Process();
				proc.StartInfo.FileName = linkstr;
				proc.StartInfo.UseShellExecute = true;
				proc.Start();
			}            
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
			// Only one modal dialog at a time. TopMost is dropped while the dialog is open, and
			// the finally block restores pinning and the flag even if the dialog throws.
			if (this.fModalDlgActive) {
				return;	
			}
            this.fModalDlgActive = true;
            DisablePinning();
			try {
				fAboutDlg = new DlgAbout();
				fAboutDlg.ShowDialog();
			} finally {				
			    UpdatePinning();
                this.fModalDlgActive = false;				
			}
		}

        /// <summary>
        /// Shows the unpinned state without touching fIsWindowPinned, so UpdatePinning can later
        /// restore the user's choice.
        /// </summary>
        private void DisablePinning() {
            this.TopMost = false;
            this.btnPinning.Image = PopupPlatform.AppStrings.popIke_not_always_on_top;
        }

        /// <summary>
        /// The tooltip names what a click would do: a pinned window offers unpin, an unpinned one
        /// offers pin.
        /// </summary>
        private void UpdatePinning() {
            this.TopMost = this.fIsWindowPinned;
			if (this.fIsWindowPinned) {
				ToolTipDefault.SetToolTip(this.btnPinning, PopupPlatform.AppStrings.ToolTipUnpin);
				this.btnPinning.Image = PopupPlatform.AppStrings.popIke_always_on_top;
			} else {
				ToolTipDefault.SetToolTip(this.btnPinning, PopupPlatform.AppStrings.ToolTipPin);
				this.btnPinning.Image = PopupPlatform.AppStrings.popIke_not_always_on_top;
			}
        }

        private void btnPinning_Click(object sender, EventArgs e) {
            this.fIsWindowPinned = !this.fIsWindowPinned;
            this.UpdatePinning();
        }

        /// <summary>
        /// The designer turns off the browser's own shortcuts, so Alt+F4 and Ctrl+C are handled
        /// here. Alt+F4 goes through Close and therefore ends in the tray.
        /// </summary>
        private void webBrowser1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            if (e.Alt && e.KeyCode == Keys.F4) {
                this.Close();
            } else if (e.Control && e.KeyCode == Keys.C) {
                webBrowser1.Document.ExecCommand("Copy", false, null);
            }
        }

		private void notifyIconEnabled_MouseDoubleClick(object sender, MouseEventArgs e) {
			RestoreForm(true);
		}

		private void notifyIconDisabled_MouseDoubleClick(object sender, MouseEventArgs e) {
			RestoreForm(true);
		}				        

		private void btnPrevious_Click(object sender, EventArgs e) {
			// Marks the coming navigation as a history move, so Navigated puts that page's search
			// text back into the box.
			this.fUpdateSearchBox = true;
            this.webBrowser1.GoBack();
        }
        
        private void btnNext_Click(object sender, EventArgs e) {
			this.fUpdateSearchBox = true;
            this.webBrowser1.GoForward();
        }

        private void webBrowser1_CanGoBackChanged(object sender, EventArgs e) {
            this.btnPrevious.Enabled = this.webBrowser1.CanGoBack;
		}

        private void webBrowser1_CanGoForwardChanged(object sender, EventArgs e) {
            this.btnNext.Enabled = this.webBrowser1.CanGoForward;
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e) {
            this.ExecuteSettingsDlg(SettingsTabs.TextCapture);
        }

        private void timerNavStatus_Tick(object sender, EventArgs e) {
            // Adds one step per 200 ms tick while the navigating panel is visible and stops below
            // Maximum - 2. With the designer's Maximum of 15, the timer stops once Value reaches
            // 13, so it never fills the bar.
            if ((this.pnlNavigating.Visible) && (this.progBarNavigating.Value < this.progBarNavigating.Maximum - 2)) {
                this.progBarNavigating.Value++;
            } else {
                this.timerNavStatus.Stop();
            }
        }

		/// <summary>
		/// Attached to each loaded document by DocumentCompleted. It acts only on a right click: it
		/// walks from the element under the pointer up through its parents to the nearest anchor,
		/// and shows the menu only if the search creator allows that link.
		/// </summary>
		public void WebDocumentMouseDown(Object sender, HtmlElementEventArgs e) {
			if (e.MouseButtonsPressed != MouseButtons.Right) 
				return;
			HtmlElement curElem = this.webBrowser1.Document.GetElementFromPoint(e.MousePosition);
			while (curElem != null && curElem.TagName != "A") {
				curElem = curElem.Parent;
			}
            if (curElem != null && curElem.TagName == "A" && fPopupSearchCreator.AllowLinkInExternalBrowser(curElem)) {
				String outerHtmlStr = curElem.OuterHtml;
				// Copies the href value from the outer HTML up to the next double quote and then
				// unescapes &amp;. For example, href="t?a=1&amp;b=2" gives t?a=1&b=2. Without a
				// double-quoted href, the text taken is empty.
				int offset = outerHtmlStr.IndexOf("href=\"");
				StringBuilder htmlRef = new StringBuilder();
				if (offset > 0) {
					offset += "href=\"".Length;
					while (outerHtmlStr[offset] != '\"') {
						htmlRef.Append(outerHtmlStr[offset++]);
					}
				}
				fRightClickItemUrl = htmlRef.ToString().Replace("&amp;", "&");
                // A relative href becomes the absolute URL that OpenURLInBrowser later checks for
                // an http or https scheme.
                fRightClickItemUrl = fPopupSearchCreator.GetFullContextUrl(fRightClickItemUrl);
				contextMenuStrip1.Show(this.webBrowser1.PointToScreen(e.MousePosition));
			}
		}		       

		private void webBrowser1_NewWindow(object sender, System.ComponentModel.CancelEventArgs e) {
		}

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
			DebugOut.WriteToLog("Doc complete");
			// The fallback progress timer stops and the ready icon shows on every completed
			// document, error pages included.
			tmrUpdateProgress.Enabled = false;
			UpdateStatusIcon();
            // Releases the lock set by ReInitializeSettings, so webBrowser1_Navigating stops
            // cancelling other URLs.
            urlWaitComplete = null;
            bool errorHappened = false;
			if (DynamicHtmlUtils.IsInSecurityErrorPage(this.webBrowser1)) {
				// A security error page resets the server information so the next completed page
				// checks again; it also ends the session and turns suggestions off.
				this.fRetrievedCurrentServerInformation = false;
                errorHappened = true;
                fUserHasActiveSession = false;
                ShowErrorScr();
                this.txtSearch.DisablePopup = true;
			} else if (!DynamicHtmlUtils.IsInInternalErrorPage(this.webBrowser1)) {
				if (!fRetrievedCurrentServerInformation || fInvalidUserPassword) {
					// check if the user and password are correct (and hence, the main page was loaded).
					// If not, status is set to action required.
					CheckServerConnection();	
                    // The check runs synchronously and sets fInvalidUserPassword on failure, so
                    // this reads its result. If another check is already running, the call returns
                    // at once and the previous value is read.
                    if (!fInvalidUserPassword)
                    {
                        fRetrievedCurrentServerInformation = true;
                        fUserHasActiveSession = true;
                    }
                    else
                    {
                        errorHappened = true;
                        fUserHasActiveSession = false;
                        ShowErrorScr();
                    }
				}
                // Each page has a document of its own, so the document mouse handler is attached
                // on every completed page that is not an error page; removed first, it is never
                // attached twice to one document.
                this.webBrowser1.Document.MouseDown -= WebDocumentMouseDown;
                this.webBrowser1.Document.MouseDown += WebDocumentMouseDown;
			}
            DynamicHtmlUtils.RenderHtml(webBrowser1.Document, null);
            // The action is cleared before it runs, so the navigation it starts does not trigger
            // it a second time. After an error it stays queued for a later error-free page.
            if ((this.postNavigateAction != null) && (!errorHappened))
            {
                PostNavigateActionMethod nextPostAction = postNavigateAction;
                postNavigateAction = null;
                nextPostAction();
            }
		}

		private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e) {
			DebugOut.WriteToLog("Navigating event. url=" + e.Url);
            // After a settings change with an open session, for example, only the logout URL may
            // load; a redirect to anything else is cancelled until that page completes.
            if ((this.urlWaitComplete != null) && (!(e.Url.AbsoluteUri == this.urlWaitComplete)))
            {
                e.Cancel = true;
            }
            tmrUpdateProgress.Enabled = false;
            if (!e.Cancel)
            {
                // mailto navigations leave the status icon unchanged.
                bool isMail = (e.Url.AbsoluteUri != null) && e.Url.AbsoluteUri.StartsWith("mailto");
                if (!isMail)
                {
                    ShowProcessingStatusIcon();
                }
            }
		}

		private void timerHideNavProg_Tick(object sender, EventArgs e) {
			// Hides the panel on the second tick after a start with the flag clear. With the 700
			// ms interval that is about 1400 ms after Start, and the flag is cleared again for the
			// next run.
			if (!this.fHideProgressStatus) {
                this.fHideProgressStatus = true;
            } else {
                this.fHideProgressStatus = false;
                this.pnlNavigating.Visible = false;
                this.Refresh();
                this.timerHideNavProg.Stop();
            }
		}

		/// <summary>
		/// Each status helper sets the bottom-bar icon and its tooltip together.
		/// </summary>
		private void ShowReadyStatusIcon() {
			this.pbStatus.Image = AppStrings.ready;
			ToolTipDefault.SetToolTip(this.pbStatus, AppStrings.ToolTipReady);
		}

		private void ShowProcessingStatusIcon() {
			this.pbStatus.Image = AppStrings.processing;
			ToolTipDefault.SetToolTip(this.pbStatus, AppStrings.ToolTipProcessing);
		}

		private void ShowErrorStatusIcon() {
			this.pbStatus.Image = AppStrings.error;
			ToolTipDefault.SetToolTip(this.pbStatus, AppStrings.ToolTipError);
		}

		private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e) {
			DebugOut.WriteToLog("Navigated event");
			if (this.fUpdateSearchBox) {
				this.fUpdateSearchBox = false;
                // The search creator recovers the query from the history URL.
                this.txtSearch.Text = fPopupSearchCreator.GetSearchStrFromUrl(this.webBrowser1.Url.AbsoluteUri);
            }
        }

        #endregion

		#region private methods
		/// <summary>
		/// Runs after the logout page completes, or directly when no session was open, and reloads
		/// the current content under the new settings.
		/// </summary>
		private void PostLogoutAction() 
		{
			ReNavigate();
		}


        /// <summary>
        /// Clears the credential and server flags so the next completed page checks the server
        /// again, then refreshes the tray tooltip, pin state and capture. With an open session, the
        /// browser first logs out of the previous domain; its logout URL goes into urlWaitComplete,
        /// and PostLogoutAction runs from DocumentCompleted once that page is done.
        /// </summary>
        private void ReInitializeSettings(String previousDomain)
        {
            this.fInvalidUserPassword = false;
            this.fRetrievedCurrentServerInformation = false;
            SetApplicationTooltip();
            RenewLookAndFeel();
            RenewCapture();
            if (fUserHasActiveSession)
            {
                this.postNavigateAction = new PostNavigateActionMethod(PostLogoutAction);
                this.urlWaitComplete = PopupNetUtils.LogoutWebbrowserSession(webBrowser1, previousDomain);
            }
            else
            {
                PostLogoutAction();
            }
        }
            
        private void ShowErrorScr()
        {
            DebugOut.WriteToLog(TraceLevel.Error, "Showing the error screen. url: " + this.webBrowser1.Url);
            // Setting DocumentText loads a new document, so DocumentCompleted runs again, this
            // time for the error page.
            this.webBrowser1.DocumentText = DynamicHtmlUtils.GetErrorPage();
        }

        private void setInvalidUserOrPassword()
        {
            this.fInvalidUserPassword = true;
            this.txtSearch.DisablePopup = true;
        }
		
		/// <summary>
		/// Loads search, welcome and no-capture pages. Invalid credentials or an address
		/// PopupNetUtils rejects show the error screen instead, and any exception during the
		/// attempt is logged and does the same.
		/// </summary>
		private void NavigateToUrl(string url) {
            try {                
                // Waits once while a check is flagged, then navigates whatever the check's
                // outcome.
                if (fBuildChecking) {
                    System.Threading.Thread.Sleep(CHECK_LICENSE_TIMEOUT);
                }
                DebugOut.WriteToLog("Navigating to Url: " + url);
                // NavigateToUrl("error") elsewhere depends on this: with the flag set, the string
                // is never treated as an address and the error screen is shown.
                if (fInvalidUserPassword) {
                    DebugOut.WriteToLog(TraceLevel.Error, "Error: BG User or Password are invalid.");
                    ShowErrorScr();
                    return;
                }
                if (!PopupNetUtils.ValidUriAddress(url)) {
                    DebugOut.WriteToLog(TraceLevel.Error, "Invalid address format: " + url);
                    ShowErrorScr();
                    return;
                }
                this.webBrowser1.Navigate(url);
            } catch (Exception ex) {
				DebugOut.WriteToLog(TraceLevel.Error, "An exception while navigating. Possible reason: Server / Port might be invalid. URL=" + url + " . Exception= " + ex.Message);
                ShowErrorScr();
            }
		}


		private void RemoveFromTaskSwitch() {
			// The tool-window border style keeps the hidden form out of the Alt+Tab list;
			// AddToTaskSwitch returns to the borderless style the designer sets.
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
		}

		private void AddToTaskSwitch() {
			FormBorderStyle = FormBorderStyle.None;
		}

		/// <summary>
		/// Does nothing while a modal dialog is open. It leaves the tray state only when the form
		/// is minimized. A tray double-click with no earlier capture loads the welcome page, while
		/// a restore for a capture (navigateToDefault false) leaves navigation to the caller.
		/// </summary>
		private void RestoreForm(bool navigateToDefault) {
			if (this.fModalDlgActive)
				return;

            if (this.WindowState == FormWindowState.Minimized) 
			{
				DebugOut.WriteToLog("Restoring window", this);

                AddToTaskSwitch();
				if (navigateToDefault) 
				{					
					if (this.fScraperResult == null || this.fScraperResult.IsEmptyResult()) 
					{
						this.fNavString = GetWelcomePageStr();
						this.NavigateToUrl(this.fNavString);
					}					
				}
				this.ShowReadyStatusIcon();
				this.ShowInTaskbar = true;
				DebugOut.WriteToLog("ShowInTaskbar done", this);
				// Changing ShowInTaskbar recreates the WinForms window handle, so capture is
				// re-registered with the current Handle afterwards.
				InputCapture.Instance.RenewCapture(Handle);
				DebugOut.WriteToLog("RenewCapture done", this);
            }                    
            
			this.WindowState = FormWindowState.Normal;

			DebugOut.WriteToLog("WindowState done", this);
			
			// The two Win32 calls plus Activate bring the window forward while another application
			// has the focus.
			WindowsAPI.SetForegroundWindow(Handle);
			WindowsAPI.BringWindowToTop(Handle);
            // When unpinned, briefly making the form topmost lifts it above other windows without
            // leaving it pinned.
            if (!TopMost)
            {
                this.TopMost = true;
                this.TopMost = false;
            }
            this.Activate();
            this.Focus();
            this.Refresh();

            // Focus ends in the search box, so typing goes straight into a query.
            this.txtSearch.Focus();
		}

		private void RestoreForm() {
			this.RestoreForm(false);
		}

        public void OnSessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            this.exitToolStripMenuItem_Click(this, null);
        }

		#endregion

		/// <summary>
		/// The order matters: the form is minimized and the icon updated first, the location saved,
		/// and capture renewed last, after the ShowInTaskbar and border-style changes that can
		/// replace the handle.
		/// </summary>
		private void MinimizeToTray()
		{
			WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.EnableDisableTrayIcon();
            ShowInTaskbar = false;
            fPrevLocation = new Point(Location.X, Location.Y);
            this.RemoveFromTaskSwitch();
            InputCapture.Instance.RenewCapture(Handle);
		}

        /// <summary>
        /// The custom exit message runs the full exit path. Every other message goes to
        /// InputCapture first and reaches default processing only when InputCapture does not handle
        /// it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Messages.WM_EXITBGA)
            {
                exitToolStripMenuItem_Click(null, null);
            }
            else if (!InputCapture.Instance.ProcessWndMessage(m))
            {
                base.WndProc(ref m);
            }
        }
		
		/// <summary>
		/// Runs before a capture or drop is acted on. An open About dialog is closed and the
		/// capture goes ahead; an open settings dialog blocks it with a warning, and the method
		/// returns false.
		/// </summary>
		private bool CheckActiveDialogs(InputCapture.InputCaptureType captureType) {			
			if (this.fAboutDlg != null && this.fModalDlgActive) {
				this.fAboutDlg.Close();
			}
			if (fSettingsDlg != null && this.fModalDlgActive) {
                AppModalDlg dlg = new MessageBoxDialog(AppStrings.CaptureDisabledWarning, AppStrings.CaptureDisabledWarningTitle);
				dlg.ShowDialog();
				return false;
			}
			return true;
        }
		
		/// <summary>
		/// ExactMatch is true when a suggestion was picked, or when Enter was pressed while the
		/// list was showing.
		/// </summary>
		private void DoSearch(bool WasAutoScrape, bool ExactMatch) {
            this.fScraperResult = new StringScrapeResult(this.txtSearch.Text.Trim());
            this.fNavString = GetSearchNavStr(this.fScraperResult, WasAutoScrape, ExactMatch);
			NavigateToUrl(this.fNavString);
		}

		private void SearchScrapeResult(IScraperResult scrapeResult) {
            if ((scrapeResult != null) && (!scrapeResult.IsEmptyResult())) {
				DebugOut.WriteToLog(scrapeResult.GetScrapeDebugReport(), this);
				string textToSearch = scrapeResult.GetScrapedText();

				// replace carriage return and EOL by blank. 
				// Autincompletion will remove any series of blanks (>1) by a single one. 
				textToSearch = textToSearch.Replace("\r\n", " ");
				// Only the pairs are replaced: "a\r\nb" becomes "a b", but a lone "\n" or "\r"
				// stays in the text.
				textToSearch = textToSearch.Replace("\n\r", " ");

				this.txtSearch.Text = textToSearch;
				// Lets the search box repaint with the captured text before navigation starts.
				Application.DoEvents();
				DebugOut.WriteToLog("Searching for text: " + textToSearch, this);
				this.DoSearch(true, false);
			} else {
				// A missing or empty capture clears the box and loads the no-capture page.
				this.txtSearch.Clear();
				NavigateToUrl(GetNoCaptureStr());
				DebugOut.WriteToLog("No text was captured", this);
			}
		}
       
		/// <summary>
		/// Calls GetParent until it returns zero, keeping the last non-zero handle, and returns
		/// that top-level window's title; a handle with no parent returns its own title.
		/// </summary>
		private string GetWindowTitle(IntPtr hwnd)
		{
			IntPtr p = hwnd;
			while (p != IntPtr.Zero)
			{
				p = WindowsAPI.GetParent(p);
				if (p != IntPtr.Zero)
					hwnd = p;
			}

			return WindowsAPI.GetWindowTextStr(hwnd);
		}

		private void OnInputCapture(int hWnd, int x1, int y1, int x2, int y2, InputCapture.InputCaptureType captureType)
		{
			// A blocked capture returns before transparency or restore is touched.
			if (!CheckActiveDialogs(captureType)) return;
			try
			{
				DisableTransparency();
				DebugOut.WriteToLog("Captured input", this);

				this.RestoreForm();

				// If Capture throws, the field stays null instead of holding the previous result
				// that ReNavigate would search again.
				this.fScraperResult = null;

				IScraper currentScraper = null;
				foreach (IScraper scraper in fScrapers)
				{
					if (scraper.HandlesTarget(hWnd, captureType))
					{
						currentScraper = scraper;
						break;
					}
				}
				if (currentScraper == null)
					currentScraper = fDefaultScraper;
				// The out parameter writes the result straight into fScraperResult.
				currentScraper.Capture(hWnd, x1, y1, x2, y2, out this.fScraperResult);				
				this.SearchScrapeResult(this.fScraperResult);				
			}
			finally 
			{
				// Transparency comes back even when a scraper throws.
				EnableTransparency();
			}
		}

		#region Capturing
		private void EnableCapture()
		{
			// With every capture setting off, enabling does nothing, so a flip leaves capture off.
			if (fAreCaptureSettingsEnabled)
			{
				this.EnableTrayIcon();

				InputCapture.Instance.StartCapture(Handle);
			}
		}

		private void DisableCapture()
		{		    
            // Always stops capture and shows the disabled icon, whatever the settings.
            this.DisableTrayIcon();
            InputCapture.Instance.EndCapture();		
		}

		private void RenewCapture()
		{
			// Stops first so StartCapture binds to the current handle; the settings dialog also
			// receives this method as a callback.
			InputCapture.Instance.EndCapture();
			InputCapture.Instance.StartCapture(Handle);
		}

		private void FlipCaptureMode()
		{
			// Toggles on InputCapture's actual state, not on the settings.
			if (InputCapture.Instance.Capturing)
				this.DisableCapture();
			else
				this.EnableCapture();
		}               
        #endregion

        #region URL generation,server connection
        private string GetSearchNavStr(IScraperResult ScrapeResult, bool WasAutoScrape, bool ExactMatch)
        {
            // All three URL builders share this guard: with no search creator, they log and return
            // an empty string, which NavigateToUrl then validates like any other address.
            if (fPopupSearchCreator == null)
            {
                DebugOut.WriteToLog("PopupSearchCreator not set", this);
                return "";
            }
            return fPopupSearchCreator.CreateSearchStr(ScrapeResult, WasAutoScrape, ExactMatch);
        }

        private string GetNoCaptureStr()
        {
            if (fPopupSearchCreator == null)
            {
                DebugOut.WriteToLog("PopSearchCreator not set", this);
                return "";
            }
            return fPopupSearchCreator.CreateNoCaptureStr();
        }

        private string GetWelcomePageStr()
        {
            if (fPopupSearchCreator == null)
            {
                DebugOut.WriteToLog("PopupSearchCreator not set", this);
                return "";
            }
            // The welcome page receives DynamicHtmlUtils' welcome settings as a JSON string.
            return fPopupSearchCreator.CreateWelcomePage(DynamicHtmlUtils.getWelcomeSettingsAsJsonString());
        }
        #endregion

        #region Tray icon stuff
        /// <summary>
        /// The two tray icons are switched as a pair, so one shows and the other hides.
        /// </summary>
        private void EnableTrayIcon()
        {
            this.notifyIconEnabled.Visible = true;
            this.notifyIconDisabled.Visible = false;
        }

        private void DisableTrayIcon()
        {
            this.notifyIconEnabled.Visible = false;
            this.notifyIconDisabled.Visible = true;
        }

        private void EnableDisableTrayIcon()
        {
            // Only ever switches to the enabled icon, when capture settings are on and capture is
            // running; in other cases both icons keep their current visibility.
            if (this.fAreCaptureSettingsEnabled)
            {
                if (InputCapture.Instance.Capturing)
                {
                    this.EnableTrayIcon();
                }
            }
        }
        #endregion

		#region txtSearch Events        
        private bool txtSearch_ItemsReload(object sender, out string errorStr) {
            // Forwards the text box's own cache to the loader, which fills it.
            if (this.fOnLoadSearchValues != null) {
                return this.fOnLoadSearchValues(this.txtSearch.ItemsCache, out errorStr);
            } 
            errorStr = "No ItemsReload event handler assigned";
            return false;
        }
		#endregion

        private void ReNavigate()
        {
            // With invalid credentials, the "error" string reaches NavigateToUrl, which shows the
            // error screen.
            DynamicHtmlUtils.UpdateDynamicHash();
            if (fInvalidUserPassword)
            {
                this.NavigateToUrl("error");
                return;
            }
            this.webBrowser1.Refresh();
            if (this.fScraperResult == null)
            {
                this.fNavString = GetWelcomePageStr();
            }
            else
            {
                // A stored result is searched again with WasAutoScrape and ExactMatch both false,
                // whatever flags the original search used.
                this.fNavString = GetSearchNavStr(this.fScraperResult, false, false);
            }
            this.NavigateToUrl(this.fNavString);
        }

        private void RenewLookAndFeel()
        {

            // Reapplies the pin state and recomputes whether any capture method is configured.
            this.TopMost = fIsWindowPinned;
            fAreCaptureSettingsEnabled = Settings.Instance.MouseCapture || Settings.Instance.CaptureAtCaret || Settings.Instance.CaptureFromClipboard;
        }

        private void SetToolTips()
        {
            ToolTipDefault.SetToolTip(this.btnMainMenu, PopupPlatform.AppStrings.ToolTipMenu);
            this.ToolTipDefault.SetToolTip(this.btnMinimize, PopupPlatform.AppStrings.ToolTipMinimize);
            // The pin tooltip starts at Pin, matching the unpinned default of fIsWindowPinned.
            this.ToolTipDefault.SetToolTip(this.btnPinning, PopupPlatform.AppStrings.ToolTipPin);            
            this.ToolTipDefault.SetToolTip(this.btnPrevious, AppStrings.ToolTipBack);
            this.ToolTipDefault.SetToolTip(this.btnNext, AppStrings.ToolTipForward);
            this.ToolTipDefault.SetToolTip(this.pbStatus, AppStrings.ToolTipReady);            
            this.ToolTipDefault.SetToolTip(this.btnClose, AppStrings.ToolTipClose);
            this.ToolTipDefault.SetToolTip(this.btnSearch, AppStrings.ToolTipSearch);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {

        }

		private void AutoCompleteTextSearch(object sender, EventArgs e) {
			// The search button never asks for an exact match.
			this.DoSearch(false, false);
		}

        private void btnClose_Click(object sender, EventArgs e) {
            this.Close();
        }

		private void txtSearch_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter searches, as an exact match when the suggestion list is visible; KeyPress
			// separately swallows the matching '\r'.
			if (e.KeyCode == Keys.Enter)
			{
				this.DoSearch(false, this.txtSearch.ListVisible);			
				e.Handled = true;
			}
		}


		#region IExternalMethods Members
		private void HideTrayIcons() {
			// Hides both icons without disposing them; the exit path disposes them afterwards.
			this.notifyIconEnabled.Visible = false;
			this.notifyIconDisabled.Visible = false;
		}
		/// <summary>
		/// Runs on the caller's thread and clears fBuildChecking in every case. A failed request
		/// marks the credentials invalid; on success, it reads the text direction, the basic-user
		/// flag and the auto-suggest switch from the server properties. An authentication failure
		/// is passed to the outer handler, which shows the HTTPS configuration message.
		/// </summary>
		private void InternalCheckServerConnection()
        {
            try
            {
                lock (this.fBuildCheckingLock)
                {
                    this.fBuildChecking = true;
                }
                // Suggestions stay off for the whole check and come back only through the
                // auto-suggest step at its end.
                this.txtSearch.DisablePopup = true;
                CommonUtils.SetCurrentThreadUICulture();
                String serverDetailsResponse = null;
                try
                {
                    // The request has a 7000 ms timeout. Any failure here but a failed secure
                    // connection marks the user or password invalid and disables suggestions, not
                    // only bad credentials.
                    serverDetailsResponse = PopupNetUtils.MakeServiceRequest("com.ibm.is.bg.services.BGAResource", "retrieveBuildInformation", new String[] { }, 7000);
                }
                catch (System.Security.Authentication.InvalidCredentialException)
                {
                    setInvalidUserOrPassword();
                    DebugOut.WriteToLog(TraceLevel.Error, "Error getting server information: BG User or Password are invalid.");
                    return;
                }
                catch (System.Security.Authentication.AuthenticationException)
                {
                    // Shown by the HTTPS configuration message below.
                    throw;
                }
                catch (Exception e)
                {
                    setInvalidUserOrPassword();
                    DebugOut.WriteToLog(TraceLevel.Error, "Error getting server information: " + e.StackTrace);
                    return;
                }
                fInvalidUserPassword = false;
                IDictionary<String, String> serverProperties = fPopupSearchCreator.GetServerPropertiesFromHtml(serverDetailsResponse);
                String titleSuffix = Settings.Instance.CustomizedText == String.Empty ? AppStrings.WarningTitle : Settings.Instance.CustomizedText + " - " + AppStrings.WarningTitle;
                String value = null;
                if (serverProperties.TryGetValue("bidiTextDirection", out value))
                {
                    if (value != String.Empty)
                    {
                        // Checked by substring in the order RTL, contextual, LTR, so a value
                        // containing the RTL constant wins. SetStringsDirection runs for any
                        // non-empty value, even when none of them matched.
                        if (value.Contains(BidiTextDirection.BIDI_CONST_RTL))
                        {
                            BidiTextDirection.BidiTextDir = BidiTextDirection.BIDI_DIR_RTL;
                        }
                        else if (value.Contains(BidiTextDirection.BIDI_CONST_CONTEXTUAL))
                        {
                            BidiTextDirection.BidiTextDir = BidiTextDirection.BIDI_DIR_CONTEXTUAL;
                        }
                        else if (value.Contains(BidiTextDirection.BIDI_CONST_LTR))
                        {
                            BidiTextDirection.BidiTextDir = BidiTextDirection.BIDI_DIR_LTR;
                        }                        
				        this.Invoke(new DelegateSetStringsDirection(this.SetStringsDirection));
                    }
                }
                
                if (serverProperties.TryGetValue("basicUser", out value))
                {
                    if (value != String.Empty)
                    {
                        // Boolean.Parse throws on anything but "true" or "false". The catch
                        // below logs that, and the auto-suggest step is then skipped.
                        Settings.Instance.IsBasicUser = Boolean.Parse(value);
                    }
                }

                // Auto-suggest counts as on unless the property is exactly "false": a missing
                // property, "False" or "0" all take the enabled branch.
                if (!serverProperties.TryGetValue("autoSuggestEnabled", out value) || value != "false")
                {
                    DebugOut.WriteToLog(TraceLevel.Info, "Auto suggest is enabled");
                    // Suggestions turn on only when the business-term class is among the selected
                    // search classes; the items are then reloaded through the loader.
                    this.txtSearch.DisablePopup = 
                        (!Settings.Instance.SelectedSearchClasses.Contains(BGConsts.BUSINESS_TERM_CLASS));
                    if (!this.txtSearch.DisablePopup)
                    {
                        this.txtSearch.RefreshItems();
                    }
                }
                else
                {
                    DebugOut.WriteToLog(TraceLevel.Info, "Auto suggest is set to disabled in the server");
                }
            }            
            catch (System.Security.Authentication.AuthenticationException)
            {
                if (!fHttpsMessageShown)
                {                    
                    fHttpsMessageShown = true;
                    MessageBox.Show(AppStrings.ErrorHttpsConfigruationMessage,
                        AppStrings.ErrorHttpsConfigurationTitle);
                    fHttpsMessageShown = false;
                }
            }            
            catch (Exception e)
            {
                // Other failures are logged, for example a property that fails to parse, and any
                // flags already set stay as they are.
                DebugOut.WriteToLog(e);
            }
            finally
            {
                // The flag is always cleared here, including after the early returns on a failed
                // request and after any logged exception.
                lock (this.fBuildCheckingLock)
                {
                    this.fBuildChecking = false;
                }
            }
        }
		/// <summary>
		/// Test-and-set under the lock: a second call while a check is flagged returns at once
		/// without checking.
		/// </summary>
		private void CheckServerConnection()
		{
            lock (this.fBuildCheckingLock)
            {
                if (this.fBuildChecking)
                {
                    return;
                }
                this.fBuildChecking = true;
            }
            this.InternalCheckServerConnection();           
		}
		
		private void UpdateStatusIcon() 
		{
            // The status always returns to ready here; errors are reported through the error page,
            // not through this icon.
            this.ShowReadyStatusIcon(); 
        }
		#endregion

		#region ExternalBrowserMethods
		/// <summary>
		/// Page script calls this through ObjectForScripting to end the loading state: the fallback
		/// timer stops and the ready icon shows.
		/// </summary>
		public void external_LoadingHide() {
			this.tmrUpdateProgress.Enabled = false;
		    this.UpdateStatusIcon();
		}

		public void external_LoadingShow() {
			// Only switches the icon; tmrUpdateProgress is not started here.
			this.ShowProcessingStatusIcon();
		}

		public void external_ChangeSettings() {
            this.ExecuteSettingsDlg(SettingsTabs.ServerConfig);
		}

		public void external_OpenInNewWindow(string navString) {
			// Goes through OpenURLInBrowser, so only absolute http or https addresses open.
			OpenURLInBrowser(navString);
        }

        public String external_GetAutomaticLoginUsername()
        {
            // With invalid credentials, the page gets no username and the error screen replaces
            // it.
            if (fInvalidUserPassword)
            {
                this.NavigateToUrl("error");
                return null;
            }            
            return Settings.Instance.UserName;
        }

        public String external_GetAutomaticLoginPassword()
        {
            // Returns null without navigating when the credentials are invalid, and also when the
            // loaded page is not on the configured server.
            if (fInvalidUserPassword)
            {                
                return null;
            }            
            if (!IsServerPageLoaded())
            {
                DebugOut.WriteToLog(TraceLevel.Error, "Login password requested by a page outside the configured server: " + this.webBrowser1.Url);
                return null;
            }
            return Settings.Instance.Password;
        }

        private bool IsServerPageLoaded()
        {
            Uri current = this.webBrowser1.Url;
            Uri server;
            if (current == null || !Uri.TryCreate(Settings.Instance.SearchUrl, UriKind.Absolute, out server))
            {
                return false;
            }
            return Uri.Compare(current, server, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public void external_handleAppAccessResponse()
        {
            DebugOut.WriteToLog(TraceLevel.Error, "Error: User does not have required BG roles.");
            setInvalidUserOrPassword();
            this.NavigateToUrl("error");
        }

		#endregion

        private void pnl_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The cursor follows the panel under the pointer only while no move or resize is in
            // progress.
            if (ActiveResizeState == MouseBorderPos.peNone)
            {
                MouseBorderPos CurState = GetEnumeratedValue((sender as Control).Tag);
                SetMouseCursor(CurState);
            }
        }

        private void pnl_MouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the button ends whichever move or resize is active.
            if (ActiveResizeState == MouseBorderPos.peWindowMove)
            {
                this.EndMove();
            }else
            if (ActiveResizeState != MouseBorderPos.peNone)
            {
                this.EndResize();
            }
        }

        private void pnl_MouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A left press starts a move or resize according to the panel's Tag; any other button
            // ends an active one.
            if (e.Button == MouseButtons.Left)
            {
                MouseBorderPos CurState = GetEnumeratedValue((sender as Control).Tag);
                if (CurState == MouseBorderPos.peWindowMove)
                {
                    this.StartMove();
                }
                else if (CurState != MouseBorderPos.peNone)
                {
                    this.StartResize(CurState);
                }
            } else {
                if (ActiveResizeState == ShapedForm.MouseBorderPos.peWindowMove) {
                    this.EndMove();
                }
                else if (ActiveResizeState != ShapedForm.MouseBorderPos.peNone) {
                    this.EndResize();
                }
            }
        }

        private void pnl_MouseLeave(object sender, EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving a tagged panel resets the cursor.
            this.SetMouseCursor(MouseBorderPos.peNone);
        }

        //this methods searches the object to search for a value from the enum. 
        //if the object's text is empty - peNone is returned
        private MouseBorderPos GetEnumeratedValue(Object oTag) {
            String sTag = oTag.ToString();
            if (sTag.Equals(string.Empty)) {
                return MouseBorderPos.peNone;
            }
            // Parsed case-insensitively as a MouseBorderPos name such as "peResizeTopLeft". Every
            // control the designer wires to the pnl_ handlers carries such a Tag, and an unknown
            // name makes Enum.Parse throw.
            return (MouseBorderPos)System.Enum.Parse(typeof(MouseBorderPos), sTag, true);
        }

		private void frmMain_DragOver(object sender, DragEventArgs e)
		{
			// Only text drops are offered, with the link effect.
			if (e.Data.GetDataPresent(DataFormats.Text)) {
				e.Effect = DragDropEffects.Link;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void frmMain_DragDrop(object sender, DragEventArgs e)
		{
			// A drop is handled like a capture: the dialog check first, then restore, then a
			// search for the dropped text.
			if (!CheckActiveDialogs(InputCapture.InputCaptureType.None))
				return;
			RestoreForm();
			DebugOut.WriteToLog("Drag drop was made", this);
			this.fScraperResult = new StringScrapeResult(e.Data.GetData(DataFormats.Text).ToString());
			this.SearchScrapeResult(this.fScraperResult);
		}

		private void gettingStartedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clears the last result, so a later ReNavigate also returns to the welcome page.
			this.fScraperResult = null;
			this.txtSearch.Clear();
			this.fNavString = GetWelcomePageStr();
			this.NavigateToUrl(this.fNavString);
			// Restores with navigateToDefault false, since the welcome page is already loading.
			this.RestoreForm();
		}

        /// <summary>
        /// With both mouse and clipboard capture on, the two descriptions are joined through
        /// AppStrings.OrString and then wrapped in ApplicationCaptureTooltip; with neither on, the
        /// default tooltip is used. Only the enabled tray icon gets the text, and any failure is
        /// just logged.
        /// </summary>
        private void SetApplicationTooltip() {
            try {
                List<string> DescriptionItems = new List<string>();

                if (Settings.Instance.MouseCapture) {
                    string modifiers = CommonUtils.ModifierKeysToText(Settings.Instance.MouseCaptureModifiers);
                    string mouseButton = CommonUtils.MouseButtonToText(Settings.Instance.MouseCaptureButton);
                    DescriptionItems.Add(string.Format(AppStrings.ApplicationMouseToolTip, modifiers, mouseButton));
                }

                if (Settings.Instance.CaptureFromClipboard) {
                    string modifiers = CommonUtils.ModifierKeysToText((int)Settings.Instance.CaptureFromClipboardModifiers);
                    if (!modifiers.Equals(string.Empty))
                        modifiers += "+";
                    string keyboardKey = Settings.Instance.CaptureFromClipboardKeyDesc.ToString();
                    DescriptionItems.Add(string.Format(AppStrings.ApplicationKeyboardTooltip, modifiers, keyboardKey));
                }

                string toolTipText;

                if (DescriptionItems.Count == 0) {
                    toolTipText = AppStrings.ApplicationDefaultToolTip;
                }
                else {
                    string tmpStr = string.Empty;
                    foreach (var desc in DescriptionItems) {
                        if (tmpStr == string.Empty)
                            tmpStr = desc;
                        else
                            tmpStr = string.Format(AppStrings.OrString, tmpStr, desc);
                    }

                    toolTipText = string.Format(AppStrings.ApplicationCaptureTooltip, tmpStr);
                }

                GuiUtils.SetNotifyIconText(notifyIconEnabled, toolTipText);
            }
            catch (Exception e) {
                DebugOut.WriteToLog(TraceLevel.Error, "Error Setting the application tooltip: " + e.Message);
            }
		}

        private void ExecuteSettingsDlg(SettingsTabs activePage)
        {
            if (this.fModalDlgActive) {
                return;
            }
            this.fModalDlgActive = true;
            bool changedSettings = false;
            // Read before the dialog opens, so a logout after a change targets the previous
            // server.
            String previouseUrl = Settings.Instance.SearchUrl;
            try
            {
                this.DisablePinning();
                // The dialog receives DisableCapture and RenewCapture as callbacks it can call
                // while open.
                this.fSettingsDlg = new SettingsDlg(this.DisableCapture, this.RenewCapture);
                changedSettings = this.fSettingsDlg.ExecuteDialog(activePage);
                if (changedSettings)
                {
                    this.fSettingsDlg.ApplySettings();
                }
            }
            finally
            {
                this.fModalDlgActive = false;
                // Nothing is reapplied when an exit ran while the dialog was open.
                if (!fApplicationWasTerminated)
                {
                    if (changedSettings)
                    {
                        this.ReInitializeSettings(previouseUrl);
                    }
                    this.UpdatePinning();
                }                        
            }
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
			// On the first show, the form takes the tool-window style, and a failed module check
			// exits the application.
			if (this.fFirstShown) {
				RemoveFromTaskSwitch();
            }

            this.Activate();

            if (this.fFirstShown) {
			    this.fFirstShown = false;
                ModulesVersionVertification mod = new ModulesVersionVertification();
                if (!mod.VerifyModules(true)) { 
                    this.exitToolStripMenuItem_Click(this, null);
                }
            }
        }

        private void txtSearch_OnItemSelected(object sender)
        {
            this.DoSearch(false, true);
        }

        private void txtSearch_OnShowSettingsClicked(object sender)
        {
            this.ExecuteSettingsDlg(SettingsTabs.ServerConfig);            
        }

        private void frmMain_Deactivate(object sender, EventArgs e)
        {
            // Remembers whether suggestions were visible when the form lost focus;
            // txtSearch_OnPopupActivated resets it.
            this.fAutoCompleteVisible = this.txtSearch.ListVisible;
        }

        private void txtSearch_OnPopupActivated(object sender)
        {
            this.fAutoCompleteVisible = false;
        }

        /// <summary>
        /// Removes the Restore item only from a button-opened menu and puts it back at the same
        /// index on the next tray opening. If Restore sits at index 2, for example, the button menu
        /// removes it and stores 2, and the next tray menu inserts it at index 2 again.
        /// </summary>
        private void mnuMain_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.fShowingMenuFromButton)
            {
                if (this.mnuMain.Items.IndexOf(this.restoreToolStripMenuItem) != -1)
                {
                    this.fOpenMenuIndex = this.mnuMain.Items.IndexOf(this.restoreToolStripMenuItem);
                    this.mnuMain.Items.Remove(this.restoreToolStripMenuItem);
                }
            }
            else
            {
                if (this.fOpenMenuIndex != -1)
                {
                    this.mnuMain.Items.Insert(this.fOpenMenuIndex, this.restoreToolStripMenuItem);
                }
                this.fOpenMenuIndex = -1;
            }
        }

        private void tmrUpdateProgress_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer disables itself before showing the ready icon.
            this.tmrUpdateProgress.Enabled = false;
            this.UpdateStatusIcon(); 
        }

        private void btnMainMenu_BeforeMenuOpen(object sender)
        {
            this.fShowingMenuFromButton = true;
        }

        private void btnMainMenu_AfterMenuOpen(object sender)
        {
            this.fShowingMenuFromButton = false; 
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows the carriage return, so Enter produces no character; the search itself runs
            // from KeyDown.
            if (e.KeyChar == '\r') {
                e.Handled = true;
            }
        }

        private void OpenURLInBrowser(string url)
        {
            try
            {
                Uri target;
                if (!Uri.TryCreate(url, UriKind.Absolute, out target) ||
                    (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps))
                {
                    DebugOut.WriteToLog(TraceLevel.Error, "Refused to open a non-web address in the browser: " + url);
                    return;
                }
                Process.Start(url);
            }
            catch (Exception ex)
            {
                DebugOut.WriteToLog(TraceLevel.Error, "Error when clicked the open in browser button: " + ex);
            }
        }

        private void openInBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty URL means the last right click found no allowed link.
            if (this.fRightClickItemUrl != string.Empty)
            {
                OpenURLInBrowser(this.fRightClickItemUrl);
            }
        }


        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see these Alt shortcuts before the focused control: Alt+M
            // opens the menu, Alt+/ focuses the search box, and Alt+Left and Alt+Right move
            // through history.
            if (e.KeyCode == Keys.M && e.Alt)
            {
                this.btnMainMenu.PerformClick();
            }
            if (e.KeyCode == Keys.OemQuestion && e.Alt)
            {
                this.txtSearch.Focus();
            }
            if (e.KeyCode == Keys.Left && e.Alt)
            {
                this.btnPrevious.PerformClick();
            }
            if (e.KeyCode == Keys.Right && e.Alt)
            {
                this.btnNext.PerformClick();
            }
        }
    }
}
