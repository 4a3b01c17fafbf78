/*
 * A text box that offers matching items in a popup window under it. Each text change and command
 * key goes to the triggers, and their Show or Hide answers open or close the popup. Opening it
 * reruns the search of the cached items against the current Text and passes the matches, with any
 * error from the last reload, to the nested popup form. Reloads run on a thread-pool thread and
 * post their result back to the UI thread. The popup calls back into the box to select a match,
 * hide itself or raise the box's events.
 */
namespace PopupControls.AutoCompleteTextBox
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// A TextBox with a suggestion popup. The triggers decide when the popup shows and hides; the
    /// items of ItemsCache are matched through SearchInterfaces in list order, each item once, and
    /// each match is drawn part by part from its GetTextParts().
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        public delegate void NotifyEvent(object sender);
        /// <summary>
        /// Returns whether the reload worked; when it returns false, errorStr is the text the popup
        /// shows under the matches.
        /// </summary>
        public delegate bool ItemsReloadEvent(object sender, out string errorStr);

        /// <summary>
        /// Raised after the chosen match's search text is in the box, with the caret at its end.
        /// </summary>
        public event NotifyEvent OnItemSelected;
        /// <summary>
        /// Raised on a mouse press in the popup's list or error link, before a click selects
        /// anything.
        /// </summary>
        public event NotifyEvent OnPopupActivated;
        /// <summary>
        /// Raised from the popup's settings link, after the popup has been hidden.
        /// </summary>
        public event NotifyEvent OnShowSettingsClicked;

        /// <summary>
        /// The popup grows to at most this many rows; the list box scrolls through any further
        /// matches.
        /// </summary>
        private const int MAX_VISIBLE_ROWS = 10;

        private List<AutoCompleteSearchInterface> fSearchInterfaces = new List<AutoCompleteSearchInterface>();
        private List<AutoCompleteTrigger> fTriggers = new List<AutoCompleteTrigger>();
        private AutoCompleteCache fItemsCache = new AutoCompleteCache();
        /// <summary>
        /// The matches last shown, in the same order as the popup's rows, so a row index is also an
        /// index into this list.
        /// </summary>
        private List<AutoCompleteElement> fMatches = new List<AutoCompleteElement>();
        /// <summary>
        /// Created on the first ShowPopup that has something to show, and null until then.
        /// </summary>
        private AutoCompletePopup fPopup;
        private System.Windows.Forms.Timer fUpdateTimer = new System.Windows.Forms.Timer();
        private bool fDisablePopup = false;
        private int fUpdateItemsInterval = 0;
        private int fMaxSearchResult = 20;
        /// <summary>
        /// Null after a successful load, otherwise that load's error text; written on the UI thread
        /// once the box has a handle.
        /// </summary>
        private string fLoadError = null;
        /// <summary>
        /// True only while SelectMatch writes Text, so OnTextChanged does not run the triggers for
        /// that write.
        /// </summary>
        private bool fSelecting = false;

        public AutoCompleteTextBox()
        {
            // The triggers are asked in this order on every text change and command key.
            fTriggers.Add(new TextLengthTrigger(2));
            fTriggers.Add(new ShortCutTrigger(Keys.Escape, TriggerState.Hide));
            fTriggers.Add(new ShortCutTrigger(Keys.Control | Keys.Space, TriggerState.Show));
            // A Windows Forms timer ticks on the UI thread; a tick while the popup is disabled
            // skips that reload, and the next tick tries again.
            fUpdateTimer.Tick += delegate
            {
                if (!fDisablePopup)
                    RefreshItems();
            };
            PopupWidth = 200;
            // With gradients turned off only the start colour of each pair is used; setting both
            // ends equal gives a flat row if gradients are turned on later.
            PopupItemBackColor = PopupItemBackColorGradientEnd = SystemColors.Window;
            PopupItemAltBackColor = PopupItemAltBackColorGradientEnd = SystemColors.Control;
            PopupSelectedItemColor = PopupSelectedItemColorGradientEnd = SystemColors.Highlight;
        }

        #region Properties

        /// <summary>
        /// Returns the live list, so interfaces added or removed take part in the next search.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<AutoCompleteSearchInterface> SearchInterfaces
        {
            get { return fSearchInterfaces; }
        }

        /// <summary>
        /// FindMatches reads Items under a lock on this object, so a loader on another thread that
        /// changes it under the same lock cannot change it in the middle of a search.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AutoCompleteCache ItemsCache
        {
            get { return fItemsCache; }
        }

        /// <summary>
        /// Called on a thread-pool thread; if it throws, the load counts as failed and the
        /// exception message becomes the error text.
        /// </summary>
        [Browsable(false)]
        public ItemsReloadEvent OnItemsReload { get; set; }

        /// <summary>
        /// While true the popup stays hidden.
        /// </summary>
        public bool DisablePopup
        {
            get { return fDisablePopup; }
            // Setting true hides the popup at once; setting false does not show it, which is left
            // to the next trigger.
            set
            {
                fDisablePopup = value;
                if (value)
                    HidePopup();
            }
        }

        /// <summary>
        /// Minutes between two reloads of the items; 0 reloads only on RefreshItems().
        /// </summary>
        public int UpdateItemsInterval
        {
            get { return fUpdateItemsInterval; }
            // The timer is stopped first so that a new interval counts from now; value * 60000
            // turns minutes into milliseconds, so 5 gives 300000, and 0 or less leaves the timer
            // off.
            set
            {
                fUpdateItemsInterval = value;
                fUpdateTimer.Enabled = false;
                if (value > 0)
                {
                    fUpdateTimer.Interval = value * 60000;
                    fUpdateTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// FindMatches stops at this count; with 0 or less it finds nothing, and the popup then
        /// shows only a load error, if there is one.
        /// </summary>
        public int MaxSearchResult
        {
            get { return fMaxSearchResult; }
            set { fMaxSearchResult = value; }
        }

        /// <summary>
        /// False before the popup has been created.
        /// </summary>
        [Browsable(false)]
        public bool ListVisible
        {
            get { return fPopup != null && fPopup.Visible; }
        }

        /// <summary>
        /// The popup's shift from the box's bottom-left corner, in pixels.
        /// </summary>
        public Point PopupOffset { get; set; }
        /// <summary>
        /// The popup is at least as wide as the box, so a smaller value has no effect.
        /// </summary>
        public int PopupWidth { get; set; }
        public Color PopupItemBackColor { get; set; }
        public Color PopupItemBackColorGradientEnd { get; set; }
        public Color PopupItemAltBackColor { get; set; }
        public Color PopupItemAltBackColorGradientEnd { get; set; }
        public Color PopupSelectedItemColor { get; set; }
        public Color PopupSelectedItemColorGradientEnd { get; set; }
        public bool UsePopupGradientBrushes { get; set; }
        public bool UsePopupItemsAltColors { get; set; }

        #endregion

        #region Items

        /// <summary>
        /// Reloads the items through OnItemsReload away from the UI thread. A failed load keeps
        /// its error text for the popup to show.
        /// </summary>
        public void RefreshItems()
        {
            // Copied to a local so the worker calls the handler that was set at the time of the
            // call, even if the property changes later.
            ItemsReloadEvent reload = OnItemsReload;
            if (reload == null)
                return;
            // Two calls close together can run at the same time; each posts its result in the
            // order it finishes, so the last to finish sets the error text.
            ThreadPool.QueueUserWorkItem(delegate
            {
                string errorStr;
                bool loaded;
                try
                {
                    loaded = reload(this, out errorStr);
                }
                catch (Exception ex)
                {
                    loaded = false;
                    errorStr = ex.Message;
                }
                // Only the error text is kept here; an open popup keeps its rows until the next
                // ShowPopup searches again.
                MethodInvoker done = delegate { fLoadError = loaded ? null : errorStr; };
                // BeginInvoke needs a window handle, so before the box has one the result is set
                // directly from the pool thread.
                if (IsHandleCreated)
                    BeginInvoke(done);
                else
                    done();
            });
        }

        /// <summary>
        /// The matches of text: for each search interface in turn, the items it matches that no
        /// earlier one did, up to MaxSearchResult.
        /// </summary>
        private List<AutoCompleteElement> FindMatches(string text)
        {
            List<AutoCompleteElement> matches = new List<AutoCompleteElement>();
            // Upper-cased once here and passed along with the original text, so an interface can
            // compare either form without converting it for each item.
            string textUpper = text.ToUpper();
            lock (fItemsCache)
            {
                foreach (AutoCompleteSearchInterface searchInterface in fSearchInterfaces)
                {
                    foreach (AutoCompleteElement item in fItemsCache.Items)
                    {
                        // The check comes before each item, so the limit applies across all
                        // interfaces: with a limit of 20 and 15 matches from the first interface,
                        // the second can add at most 5.
                        if (matches.Count >= fMaxSearchResult)
                            return matches;
                        // Contains keeps an item that an earlier interface already took in its
                        // first place in the list.
                        if (!matches.Contains(item) && searchInterface.Matches(text, textUpper, item))
                        {
                            // Applied only in a right-to-left box, and only to items that are
                            // listed.
                            if (RightToLeft == RightToLeft.Yes)
                                AutoComplemeteElementRightToLeftFix.FixVisualRightToLeft(item);
                            matches.Add(item);
                        }
                    }
                }
            }
            return matches;
        }

        #endregion

        #region Popup

        /// <summary>
        /// TriggerState.None does nothing.
        /// </summary>
        private void ApplyTriggerState(TriggerState state)
        {
            if (state == TriggerState.Show)
                ShowPopup();
            else if (state == TriggerState.Hide)
                HidePopup();
        }

        private void ShowPopup()
        {
            if (fDisablePopup)
                return;
            // The matches are recomputed from the current Text on every show, so they follow each
            // keystroke that a trigger answers with Show.
            fMatches = FindMatches(Text);
            // An empty result still opens the popup when the last load failed, so the error and
            // its settings link can be seen.
            if (fMatches.Count == 0 && fLoadError == null)
            {
                HidePopup();
                return;
            }
            if (fPopup == null)
                fPopup = new AutoCompletePopup(this);
            fPopup.ShowMatches(fMatches, fLoadError);
        }

        private void HidePopup()
        {
            // The popup form is only hidden, not disposed, and is reused by the next show.
            if (fPopup != null && fPopup.Visible)
                fPopup.Hide();
        }

        /// <summary>
        /// Takes the match at index into the box, hides the popup and raises OnItemSelected.
        /// </summary>
        private void SelectMatch(int index)
        {
            // Indexes out of range do nothing, such as the -1 that IndexFromPoint returns for a
            // click below the last row.
            if (index < 0 || index >= fMatches.Count)
                return;
            // The popup is hidden first and fSelecting surrounds the write of Text, so the change
            // reaches no trigger and the popup does not reopen on the chosen text.
            HidePopup();
            fSelecting = true;
            Text = fMatches[index].GetSearchText();
            fSelecting = false;
            SelectionStart = Text.Length;
            if (OnItemSelected != null)
                OnItemSelected(this);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Only the user's typing shows the list, not a text the program puts in the box.
            if (fSelecting || (!Focused && !ListVisible))
                return;
            // Each trigger's answer is applied in turn, so a later trigger's Show or Hide
            // overrides an earlier one's.
            foreach (AutoCompleteTrigger trigger in fTriggers)
                ApplyTriggerState(trigger.OnTextChanged(Text));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The first trigger that answers Show, or answers Hide while the popup is open, takes
            // the key and the rest are not asked; returning true keeps the key from reaching the
            // box. A Hide while the popup is closed lets the key continue to the box.
            foreach (AutoCompleteTrigger trigger in fTriggers)
            {
                TriggerState state = trigger.OnCommandKey(keyData);
                if (state == TriggerState.Hide && ListVisible)
                {
                    HidePopup();
                    return true;
                }
                if (state == TriggerState.Show)
                {
                    ShowPopup();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // While the popup is open, Up and Down move its selection instead of the caret, and
            // Enter takes the selected row.
            if (ListVisible)
            {
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                {
                    fPopup.MoveSelection(e.KeyCode == Keys.Down ? 1 : -1);
                    e.Handled = true;
                    return;
                }
                if (e.KeyCode == Keys.Enter && fPopup.SelectedIndex >= 0)
                {
                    e.Handled = true;
                    // SuppressKeyPress also stops the KeyPress event, so the box does not receive
                    // the Enter that chose the row.
                    e.SuppressKeyPress = true;
                    SelectMatch(fPopup.SelectedIndex);
                    return;
                }
            }
            base.OnKeyDown(e);
            // Enter with no row selected goes to the box as usual and then closes the popup.
            if (e.KeyCode == Keys.Enter)
                HidePopup();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Moving focus into the popup itself does not close it.
            if (fPopup != null && !fPopup.ContainsFocus)
                HidePopup();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                fUpdateTimer.Dispose();
                // The popup is a separate form, not a child control of the box, so it is disposed
                // here together with the timer.
                if (fPopup != null)
                    fPopup.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The borderless window under the box that lists the matches, one owner-drawn row each,
        /// and a failed load's error text with a settings link.
        /// </summary>
        private class AutoCompletePopup : Form
        {
            private AutoCompleteTextBox fOwner;
            private ListBox fList = new ListBox();
            private LinkLabel fError = new LinkLabel();

            public AutoCompletePopup(AutoCompleteTextBox owner)
            {
                fOwner = owner;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
                fList.Dock = DockStyle.Fill;
                fList.BorderStyle = BorderStyle.FixedSingle;
                fList.DrawMode = DrawMode.OwnerDrawFixed;
                // Each row is the font height plus 4, which leaves the 2-pixel top offset that
                // DrawMatch draws its text at.
                fList.ItemHeight = owner.Font.Height + 4;
                fList.Font = owner.Font;
                fList.RightToLeft = owner.RightToLeft;
                // With IntegralHeight off, the list takes exactly the height ShowMatches gives it
                // instead of rounding down to whole rows.
                fList.IntegralHeight = false;
                fList.DrawItem += DrawMatch;
                fList.MouseDown += delegate { RaisePopupActivated(); };
                fList.MouseClick += delegate(object sender, MouseEventArgs e) { fOwner.SelectMatch(fList.IndexFromPoint(e.Location)); };
                fError.Dock = DockStyle.Bottom;
                // Two text lines, one for the error and one for the settings link, plus 6 pixels.
                fError.Height = 2 * owner.Font.Height + 6;
                fError.MouseDown += delegate { RaisePopupActivated(); };
                fError.LinkClicked += delegate
                {
                    fOwner.HidePopup();
                    if (fOwner.OnShowSettingsClicked != null)
                        fOwner.OnShowSettingsClicked(fOwner);
                };
                // The list is added before the error label, so the label, docked to the bottom,
                // takes its strip first and the filled list takes the rest.
                Controls.Add(fList);
                Controls.Add(fError);
            }

            /// <summary>
            /// The popup opens without taking focus, so typing keeps going to the box.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            public int SelectedIndex
            {
                get { return fList.SelectedIndex; }
            }

            /// <summary>
            /// Stops at both ends; with no row selected (-1), Down selects row 0 and Up does
            /// nothing.
            /// </summary>
            public void MoveSelection(int step)
            {
                int index = fList.SelectedIndex + step;
                if (index >= 0 && index < fList.Items.Count)
                    fList.SelectedIndex = index;
            }

            public void ShowMatches(List<AutoCompleteElement> matches, string loadError)
            {
                fList.BeginUpdate();
                fList.Items.Clear();
                foreach (AutoCompleteElement match in matches)
                    fList.Items.Add(match);
                fList.EndUpdate();
                // With no matches only the error label shows.
                fList.Visible = matches.Count > 0;
                fError.Visible = loadError != null;
                if (loadError != null)
                {
                    // The link covers only the last line: for the error "Timeout" the text is
                    // "Timeout", a newline and "Settings", and the link starts at the text's
                    // Length minus 8.
                    string settings = "Settings";
                    fError.Text = loadError + Environment.NewLine + settings;
                    fError.LinkArea = new LinkArea(fError.Text.Length - settings.Length, settings.Length);
                }
                // Example: 25 matches with 17-pixel rows give 10 rows, so 170 pixels plus 2 for
                // the list's one-pixel border at top and bottom, plus the error strip when it is
                // shown.
                int rows = Math.Min(matches.Count, MAX_VISIBLE_ROWS);
                // The popup is a top-level window, so the point under the box is converted to
                // screen coordinates.
                Point location = fOwner.PointToScreen(new Point(fOwner.PopupOffset.X, fOwner.Height + fOwner.PopupOffset.Y));
                Bounds = new Rectangle(location, new Size(Math.Max(fOwner.PopupWidth, fOwner.Width),
                    rows * fList.ItemHeight + 2 + (fError.Visible ? fError.Height : 0)));
                // Only the first show makes the form the popup's owner and gives focus back to the
                // form and the box; later calls only refill and resize the popup.
                if (!Visible)
                {
                    Show(fOwner.FindForm());
                    fOwner.FindForm().Activate();
                    fOwner.Focus();
                }
            }

            private void RaisePopupActivated()
            {
                if (fOwner.OnPopupActivated != null)
                    fOwner.OnPopupActivated(fOwner);
            }

            /// <summary>
            /// Returns a new brush on each call, and the caller disposes it.
            /// </summary>
            private Brush RowBrush(Rectangle bounds, Color start, Color end)
            {
                if (fOwner.UsePopupGradientBrushes)
                    return new LinearGradientBrush(bounds, start, end, LinearGradientMode.Vertical);
                return new SolidBrush(start);
            }

            /// <summary>
            /// The width of a part, the spaces at its end included: some renderers leave trailing
            /// spaces out, so the part is measured with a mark after it, less the mark.
            /// </summary>
            private static int PartWidth(IDeviceContext graphics, string text, Font font)
            {
                const TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
                return TextRenderer.MeasureText(graphics, text + "|", font, Size.Empty, flags).Width - TextRenderer.MeasureText(graphics, "|", font, Size.Empty, flags).Width;
            }

            /// <summary>
            /// Draws one match, part by part, each with its own colour and font style; a
            /// right-to-left box draws the row against its right edge.
            /// </summary>
            private void DrawMatch(object sender, DrawItemEventArgs e)
            {
                // Nothing is drawn without a row or an area; a zero-size rectangle would also make
                // LinearGradientBrush throw.
                if (e.Index < 0 || e.Bounds.Width <= 0 || e.Bounds.Height <= 0)
                    return;
                bool selected = (e.State & DrawItemState.Selected) != 0;
                Brush back;
                if (selected)
                    back = RowBrush(e.Bounds, fOwner.PopupSelectedItemColor, fOwner.PopupSelectedItemColorGradientEnd);
                else if (fOwner.UsePopupItemsAltColors && e.Index % 2 == 1)
                    back = RowBrush(e.Bounds, fOwner.PopupItemAltBackColor, fOwner.PopupItemAltBackColorGradientEnd);
                else
                    back = RowBrush(e.Bounds, fOwner.PopupItemBackColor, fOwner.PopupItemBackColorGradientEnd);
                using (back)
                    e.Graphics.FillRectangle(back, e.Bounds);

                List<AutoCompleteElementTextPart> parts = ((AutoCompleteElement)fList.Items[e.Index]).GetTextParts();
                List<Font> fonts = new List<Font>();
                List<int> widths = new List<int>();
                int total = 0;
                foreach (AutoCompleteElementTextPart part in parts)
                {
                    FontStyle style = (part.bold ? FontStyle.Bold : 0) | (part.italic ? FontStyle.Italic : 0) | (part.underline ? FontStyle.Underline : 0);
                    // A part with textSize 0 or less uses the list font's size.
                    Font font = new Font(e.Font.FontFamily, part.textSize > 0 ? part.textSize : e.Font.Size, style);
                    int width = PartWidth(e.Graphics, part.text, font);
                    fonts.Add(font);
                    widths.Add(width);
                    total += width;
                }
                // The widths are summed first so that a right-to-left row can start at Right - 2 -
                // total: parts 30 and 50 pixels wide in a row 200 pixels wide starting at 0 begin
                // at x = 118, and are still drawn left to right in list order.
                int x = fOwner.RightToLeft == RightToLeft.Yes ? e.Bounds.Right - 2 - total : e.Bounds.Left + 2;
                for (int i = 0; i < parts.Count; i++)
                {
                    // A selected row draws every part in the highlight text colour, whatever each
                    // part's own colour is.
                    Color color = selected ? SystemColors.HighlightText : parts[i].textColor;
                    TextRenderer.DrawText(e.Graphics, parts[i].text, fonts[i], new Point(x, e.Bounds.Top + 2), color, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    x += widths[i];
                    fonts[i].Dispose();
                }
            }
        }

        #endregion
    }
}
