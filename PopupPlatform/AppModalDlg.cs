/*
 * Fixed-size, centred, topmost dialogs with a single OK button, plus two dialogs built on them: a
 * message box and an About box. The base class sets up the window and the button; subclasses add
 * their text with AddText at a top they choose, and each label spans the width less a 12-pixel
 * margin on both sides.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PopupPlatform
{
    /// <summary>
    /// Base of the program's modal dialogs: fixed, centred, on top, with an OK button.
    /// </summary>
    public class AppModalDlg : Form
    {
        protected Button btnOk;

        public AppModalDlg()
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(320, 120);
            this.btnOk = new Button();
            this.btnOk.Text = "OK";
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Placed 85 pixels from the right and 35 from the bottom, and anchored there if the
            // client size changes.
            this.btnOk.Location = new Point(this.ClientSize.Width - 85, this.ClientSize.Height - 35);
            this.Controls.Add(this.btnOk);
            // OK is both the accept and the cancel button, so Enter and Escape both close the
            // dialog with DialogResult.OK.
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
        }

        /// <summary>
        /// Adds a label of text above the button.
        /// </summary>
        protected Label AddText(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(12, top);
            // Labels are 30 pixels tall, so the About box puts its second label at 44 to clear the
            // first one at 12.
            label.Size = new Size(this.ClientSize.Width - 24, 30);
            this.Controls.Add(label);
            return label;
        }
    }

    public class MessageBoxDialog : AppModalDlg
    {
        public MessageBoxDialog(string message, string title)
        {
            this.Text = title;
            AddText(message, 12).Name = "lblMessage";
        }
    }

    public class DlgAbout : AppModalDlg
    {
        public DlgAbout()
        {
            this.Text = AppStrings.AboutTitle;
            AddText(AppSettings.Instance.ApplicationName, 12).Name = "lblName";
            AddText(string.Format(AppStrings.AboutVersion, typeof(DlgAbout).Assembly.GetName().Version), 44).Name = "lblVersion";
        }
    }
}
