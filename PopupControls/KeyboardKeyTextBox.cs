/*
 * A text box that captures one key choice. OnKeyDown silently swallows keys in fIgnoredKeys,
 * rejects anything outside A–Z and F1–F15 with a balloon tip, and otherwise stores the key in
 * fSelectedKeyCode and shows its enum name. For letters, OnKeyPress then rewrites the text as the
 * typed character upper-cased. Entering the box selects all and shows a hint balloon, and leaving
 * hides it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PopupPlatform;

namespace PopupControls
{
  public class KeyboardKeyTextBox : TextBox
  {
    private Keys fSelectedKeyCode;
    private ToolTip fInvalidKeyToolTip = new ToolTip();
    
    /// <summary>
    /// Only the presence of a key matters, since OnKeyDown tests it with TryGetValue and the bool
    /// values are never read. A second Add of the same key would throw.
    /// </summary>
    private Dictionary<Keys, bool> fIgnoredKeys = new Dictionary<Keys, bool>();
    
    
    public KeyboardKeyTextBox()
      : base()
    {
      fIgnoredKeys.Add(Keys.Escape, true);
      fIgnoredKeys.Add(Keys.Return, true);
      fIgnoredKeys.Add(Keys.Execute, true);
      fIgnoredKeys.Add(Keys.NumLock, true);
      fIgnoredKeys.Add(Keys.Scroll, true);
      fIgnoredKeys.Add(Keys.Capital, true);
      fIgnoredKeys.Add(Keys.Tab, true);
      fIgnoredKeys.Add(Keys.Apps, true);
      fIgnoredKeys.Add(Keys.LWin, true);
      fIgnoredKeys.Add(Keys.RWin, true);
    }

    private bool isValidKey(Keys key)
    {
      bool result = false;
      // Both enum ranges are contiguous (A..Z and F1..F15), so digits, arrows and F16–F24 are
      // rejected.
      if ((key >= Keys.A) && (key <= Keys.Z))
      {
        result = true;
      }
      else if ((key >= Keys.F1) && (key <= Keys.F15))
      {
        result = true;
      }

      return result;
    }

    private void ShowKeyToolTip(bool valid)
    {
      fInvalidKeyToolTip.IsBalloon = true;
      // The message and its corner position (Width, Height) are the same in both cases; valid only
      // picks the title and icon. Those are set after this brief 10 ms show, and the balloon is
      // shown again below for 3000 ms.
      fInvalidKeyToolTip.Show(String.Format(ControlStrings.ToolTipInvalidKeyMessage, "\n"), this, this.Width, this.Height, 10);
      if (valid)
      {
        fInvalidKeyToolTip.ToolTipTitle = String.Empty;
        fInvalidKeyToolTip.ToolTipIcon = ToolTipIcon.None;
      }
      else
      {
        fInvalidKeyToolTip.ToolTipTitle = ControlStrings.ToolTipInvalidKeyTitle;
        fInvalidKeyToolTip.ToolTipIcon = ToolTipIcon.Info;
      }
      // Turning Active off hides any balloon still visible before the new one is shown.
      fInvalidKeyToolTip.Active = false;
      fInvalidKeyToolTip.Active = true;
      fInvalidKeyToolTip.Show(String.Format(ControlStrings.ToolTipInvalidKeyMessage, "\n"), this, this.Width, this.Height, 3000);
    }

    private void HideInvalidKeyToolTip()
    {
      fInvalidKeyToolTip.Active = false;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        fInvalidKeyToolTip.Dispose();
      base.Dispose(disposing);
    }
    
    
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      this.SelectAll();
    }
    
    protected override void OnLeave(EventArgs e)
    {
      base.OnLeave(e);
      fInvalidKeyToolTip.Active = false;
    }

    protected override void OnEnter(EventArgs e)
    {
      base.OnEnter(e);
      this.SelectAll();
      fInvalidKeyToolTip.Active = false;
      ShowKeyToolTip(true);
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      base.OnKeyPress(e);
      // Runs only for keys whose press was not suppressed in OnKeyDown, that is valid letters; it
      // shows the typed character upper-cased. With Control held the character is a control code,
      // and the letter OnKeyDown showed stays.
      if (!Char.IsControl(e.KeyChar))
        this.Text = e.KeyChar.ToString().ToUpper();
      this.SelectAll();
      e.Handled = true;
    }


    protected override void OnKeyDown(KeyEventArgs e)
    {
      // see if we have a key we should ignore. if so, we dont want to show the tooltip
      // we just basically ignore that user input
      bool ignoreThisKey;
      // Returns before e.Handled is set, so an ignored key shows no tip and leaves Text and
      // fSelectedKeyCode as they were.
      if (fIgnoredKeys.TryGetValue(e.KeyCode, out ignoreThisKey))
      {
        e.SuppressKeyPress = true;
        return;
      }

      e.Handled = true;
      if (!isValidKey(e.KeyCode))
      {
        e.SuppressKeyPress = true;
        ShowKeyToolTip(false);
        return;
      }
           
      HideInvalidKeyToolTip();
     
      string lKeyText = String.Empty;
      fSelectedKeyCode = Keys.None;
      try
      {
        KeysConverter lKeysConverter = new KeysConverter();
        // Turns the key code into its name and back, e.g. Keys.F5 → "F5" → Keys.F5.
        fSelectedKeyCode = (Keys)lKeysConverter.ConvertFrom(e.KeyCode.ToString());

        if (fSelectedKeyCode != Keys.None)
        {
          lKeyText = CommonUtils.KeyToText(fSelectedKeyCode);
        }
      }
      catch (Exception f)
      {
        DebugOut.WriteToLog(f);
      }
      finally
      {
        // Runs even if the conversion threw, in which case the text reads "None".
        this.Text = fSelectedKeyCode.ToString();
        this.SelectAll();
      }
    }


    public void HideAllInputHints()
    {
      HideInvalidKeyToolTip();
    }
    
    public Keys SelectedKeyCode
    {
    	get { return fSelectedKeyCode; }
      // Setting this does not update Text.
      set { fSelectedKeyCode = value; }
    }

  }
}
