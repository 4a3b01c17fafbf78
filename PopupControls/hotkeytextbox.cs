namespace PopupControls
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;


    public class HotkeyTextBox : TextBox
    {
        public const string ALT_KEY_DESC = "Alt";
        public const string SHIFT_KEY_DESC = "Shift";
        public const string CTRL_KEY_DESC = "Ctrl";

        /// <summary>
        /// A defaulted SelectedModifiers is the Ctrl key mask.
        /// </summary>
        public const int DEFAULT_MODIFIER = (int)Keys.Control;
        public const string DEFAULT_MODIFIER_DESC = CTRL_KEY_DESC;



        public const Keys DEFAULT_KEY = Keys.A;

        /// <summary>
        /// Modifier bits are independent of Keys values; they may be replaced through the mask
        /// properties but must stay distinct.
        /// </summary>
        private int fAltKeyMask = 1;
        private int fCtrlKeyMask = 2;
        private int fShiftKeyMask = 4;

        private bool fAllowModifiersOnly = false;
        private bool fAllowEmpty = false;
        private bool fAllowEmptyModifiers = false;
        private bool fAllowOnlyOneModifier = false;
        private bool fShowInputHints = true;
        private bool fIsFirstHint = true;

        private int fSelectedModifiers = 0;
        private int fSelectedKey = 0;

        public delegate void InvalidKeyEvent( KeyEventArgs e );
        private InvalidKeyEvent fOnInvalidKey = null;

        ToolTip fInvalidKeyToolTip = new ToolTip();

        private void AddKeyDescToStr( string KeyDesc, ref string ResultStr )
        {
            if ( KeyDesc == "" ) return;
            if ( ResultStr != "" ) ResultStr = ResultStr + " + ";
            ResultStr = ResultStr + KeyDesc;
        }

        private void AddModifierKeyToSelection( string KeyDesc, int KeyCode, ref int ResultMask, ref string ResultStr )
        {
            AddKeyDescToStr( KeyDesc, ref ResultStr );
            // With only one modifier allowed, the first one added wins; later ones still appear in
            // the description text.
            if ( !fAllowOnlyOneModifier || ResultMask == 0 )
                ResultMask = ResultMask | KeyCode;
        }

        private void AddModifierToStr( int Modifiers, int ModifierMask, string ModifierDesc, ref string ResultStr )
        {
            if ( ( Modifiers & ModifierMask ) != 0 )
                AddKeyDescToStr( ModifierDesc, ref ResultStr );
        }

        private string GetModifiersDesc( int Modifiers )
        {
            string result = string.Empty;
            AddModifierToStr( Modifiers, fCtrlKeyMask, CTRL_KEY_DESC, ref result );
            AddModifierToStr( Modifiers, fShiftKeyMask, SHIFT_KEY_DESC, ref result );
            AddModifierToStr( Modifiers, fAltKeyMask, ALT_KEY_DESC, ref result );
            return result;
        }

        private string KeyToStr( int KeyCode )
        {
            try
            {
                KeysConverter kc = new KeysConverter();
                // Any conversion failure yields empty text, so an unknown key code simply drops
                // out of the displayed shortcut.
                Keys tk = (Keys)kc.ConvertFrom( KeyCode.ToString() );
                if ( tk == Keys.None ) return string.Empty;
                return tk.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        private void RefreshText()
        {
            string AText = GetModifiersDesc( fSelectedModifiers );
            if ( !fAllowModifiersOnly ) AddKeyDescToStr( KeyToStr( fSelectedKey ), ref AText );
            Text = AText;
        }

        private Dictionary<Keys, bool> fInvalidKeys = new Dictionary<Keys, bool>();
        private Dictionary<Keys, bool> fIgnoredKeys = new Dictionary<Keys, bool>();

        public HotkeyTextBox()
        {
            // these keys won't be processed as hotkey
            // in pressing these keys they event won't be called at all
            // but if we have modifiers pressed 
            fInvalidKeys.Add( Keys.Delete, true );

            fInvalidKeys.Add( Keys.Print, true );

            fInvalidKeys.Add( Keys.Back, true );

            // Escape, Enter and Tab are swallowed without changing the shortcut, so they cannot be
            // recorded.
            fIgnoredKeys.Add( Keys.Escape, true );  // ignor this key ezp to cancel windows
            fIgnoredKeys.Add( Keys.Return, true );  // ignor this key ezp to acept windows
            fIgnoredKeys.Add( Keys.Execute, true );  // ignor this key eg to cancle windows

            // non interactive key , but some of them lock CAPS , NUM etc 
            // keys
            fIgnoredKeys.Add( Keys.NumLock, true );
            fIgnoredKeys.Add( Keys.Scroll, true );
            fIgnoredKeys.Add( Keys.Capital, true );

            // usally we need to switch focus by this key , 
            // also this is not an interactive key for hotkeys
            fIgnoredKeys.Add( Keys.Tab, true );

            fIgnoredKeys.Add( Keys.Apps, true );  // hide applications

            // these are invalid key since currently users should
            // not be able to type command and win keys
            fInvalidKeys.Add( Keys.LWin, true );
            fInvalidKeys.Add( Keys.RWin, true );
   
       }

        public void HideAllInputHints()
        {
            HideInvalidKeyToolTip();
        }

        protected override void OnLeave( EventArgs e )
        {
            base.OnLeave( e );
            fInvalidKeyToolTip.Active = false;
        }

        protected override void OnEnter( EventArgs e )
        {
            base.OnEnter( e );
            fInvalidKeyToolTip.Active = false;
        }

        // user invalid keys can be intercpted be registering events also
        public HotkeyTextBox.InvalidKeyEvent OnInvalidKey
        {
            get
            {
                return fOnInvalidKey;
            }

            set
            {
                fOnInvalidKey = value;
            }
        }

        private void ShowInvalidKeyToolTip()
        {
            if ( !fShowInputHints )
                return;

            if ( fIsFirstHint )
            {
                fInvalidKeyToolTip.IsBalloon = true;
                fInvalidKeyToolTip.ToolTipIcon = ToolTipIcon.Info;
                fInvalidKeyToolTip.ToolTipTitle = ControlStrings.ToolTipInvalidKeyTitle;
                fInvalidKeyToolTip.Show(ControlStrings.InvalidHotKey, this, this.Left, this.Height, 10 );
                fIsFirstHint = false;
            }

            // Toggling Active off and on restarts the tooltip so repeated invalid keys show it
            // again.
            fInvalidKeyToolTip.Active = false;
            fInvalidKeyToolTip.Active = true;
            fInvalidKeyToolTip.Show(ControlStrings.InvalidHotKey, this, this.Left, this.Height, 3000 );
        }

        private void HideInvalidKeyToolTip()
        {
            fInvalidKeyToolTip.Active = false;
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
                fInvalidKeyToolTip.Dispose();
            base.Dispose( disposing );
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            // force hot key processing by us
            e.SuppressKeyPress = true;
            e.Handled = true;

            bool dummy;

            // non interactive keys , just like CMD key , or CAPSLock
            // we just ignore them 
            if ( fIgnoredKeys.TryGetValue( e.KeyCode, out dummy ) )
            {             
                return;
            }

            // incorrect keys can be like del , print etc
            // or any keys that is not modifier in only modifeirs state
            if ( fInvalidKeys.TryGetValue( e.KeyCode, out dummy ) || 
                 ( fAllowModifiersOnly && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Menu ) )
            {
                if ( fOnInvalidKey != null )
                    fOnInvalidKey( e );

                // other wise normall flow will be executed and we see the invalid inputted key 
                ShowInvalidKeyToolTip();
                return;
            }

            HideInvalidKeyToolTip();

            int LModifiers = 0;
            string LModifiersDesc = "";

            // get key modifiers currently pressed
            if ( e.Alt ) AddModifierKeyToSelection( ALT_KEY_DESC, fAltKeyMask, ref LModifiers, ref LModifiersDesc );
            if ( e.Shift ) AddModifierKeyToSelection( SHIFT_KEY_DESC, fShiftKeyMask, ref LModifiers, ref LModifiersDesc );
            // With empty modifiers disallowed, a bare key press on a box with no saved modifiers
            // gets Ctrl added automatically.
            if ( e.Control || ( !fAllowEmptyModifiers && e.Modifiers == Keys.None && fSelectedModifiers == 0 ) )
                AddModifierKeyToSelection( CTRL_KEY_DESC, fCtrlKeyMask, ref LModifiers, ref LModifiersDesc );
            // selected modifiers specified&changed
            if ( LModifiers != 0 ) fSelectedModifiers = LModifiers;


            // Pressing a modifier alone updates only the modifiers and keeps the last main key.
            if ( !fAllowModifiersOnly && e.KeyCode != Keys.Menu && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey )
            {
                fSelectedKey = (int)e.KeyCode;
            }

            RefreshText();
        }

        // mask for alt key
        public int AltKeyMask
        {
            get
            {
                return fAltKeyMask;
            }

            set
            {
                fAltKeyMask = value;
            }
        }

        // mask for ctrl key
        public int CtrlKeyMask
        {
            get
            {
                return fCtrlKeyMask;
            }

            set
            {
                fCtrlKeyMask = value;
            }
        }

        // mask for shift key
        public int ShiftKeyMask
        {
            get
            {
                return fShiftKeyMask;
            }

            set
            {
                fShiftKeyMask = value;
            }
        }

        // currently selected modifiers
        public int SelectedModifiers
        {
            get
            {
                return fSelectedModifiers;
            }

            set
            {
                // Zero becomes the Ctrl mask (DEFAULT_MODIFIER_DESC) when empty modifiers are not
                // allowed; with one modifier only, priority is Ctrl, then Alt, then Shift,
                // defaulting to Shift.
                if ( value == 0 && !fAllowEmptyModifiers )    // empty modifiers not allowed
                { // set default modifier
                    fSelectedModifiers = fCtrlKeyMask;
                }
                else
                {
                    if ( fAllowOnlyOneModifier )      // only one modifier allowed
                        if ( ( value & fCtrlKeyMask ) != 0 )
                            fSelectedModifiers = fCtrlKeyMask;
                        else if ( ( value & fAltKeyMask ) != 0 )
                            fSelectedModifiers = fAltKeyMask;
                        else
                            fSelectedModifiers = fShiftKeyMask;
                    else            // all modifiers combination allowed
                        fSelectedModifiers = value;
                }

                RefreshText();
            }

        }

        // currently selected key
        public int SelectedKey
        {
            get
            {
                return fSelectedKey;
            }

            set
            {
                // In modifiers-only mode the key is always cleared; otherwise zero means
                // DEFAULT_KEY.
                if ( fAllowModifiersOnly )
                    fSelectedKey = 0;
                else if ( value == 0 )
                    fSelectedKey = (int)DEFAULT_KEY;
                else
                    fSelectedKey = value;
                RefreshText();
            }
        }

        // only modifiers are valid
        public bool AllowModifiersOnly
        {
            get
            {
                return fAllowModifiersOnly;
            }

            set
            {
                fAllowModifiersOnly = value;
            }
        }

        public bool AllowEmpty
        {
            get
            {
                return fAllowEmpty;
            }

            set
            {
                fAllowEmpty = value;
            }
        }

        public bool AllowEmptyModifiers
        {
            get
            {
                return fAllowEmptyModifiers;
            }

            set
            {
                fAllowEmptyModifiers = value;
            }
        }

        public bool AllowOnlyOneModifier
        {
            get
            {
                return fAllowOnlyOneModifier;
            }

            set
            {
                fAllowOnlyOneModifier = value;
            }
        }

        public bool ShowInputHints
        {
            get
            {
                return fShowInputHints;
            }

            set
            {
                fShowInputHints = value;
                HideInvalidKeyToolTip();
            }
        }
    }
}
