/*
 * Maps one exact key combination to a chosen trigger state, so a shortcut can open or close the
 * completion list, while every other key yields None.
 */
namespace PopupControls.AutoCompleteTextBox
{
    using System;
    using System.Windows.Forms;

    [Serializable]
    public class ShortCutTrigger : AutoCompleteTrigger
    {
        private Keys fShortCut;
        public Keys ShortCut
        {
            get
            {
                return fShortCut;
            }
            set
            {
                fShortCut = value;
            }
        }

        private TriggerState fResult;
        public TriggerState ResultState
        {
            get
            {
                return fResult;
            }
            set
            {
                fResult = value;
            }
        }

        public ShortCutTrigger()
        {
        }

        public ShortCutTrigger( Keys shortCutKeys, TriggerState resultState )
        {
            fShortCut = shortCutKeys;
            fResult = resultState;
        }

        public override TriggerState OnCommandKey( Keys keyData )
        {
            // Equality is on the whole Keys value, modifier bits included, so a shortcut of
            // Ctrl+Space does not match a plain Space press.
            if (keyData == fShortCut)
                return ResultState;
            else
                return TriggerState.None;
        }
    }
}
