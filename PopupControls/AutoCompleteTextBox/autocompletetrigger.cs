/*
 * Decides from typing or command keys whether the completion list should show or hide: the base
 * trigger answers None to both events, and the text-length trigger overrides only text changes,
 * comparing the text's length with a threshold.
 */
namespace PopupControls.AutoCompleteTextBox
{
    using System;
    using System.Windows.Forms;

    [Serializable]
    public abstract class AutoCompleteTrigger
    {
        public virtual TriggerState OnTextChanged( string text )
        {
            return TriggerState.None;
        }

        public virtual TriggerState OnCommandKey( Keys keyData )
        {
            return TriggerState.None;
        }
    }

    [Serializable]
    public class TextLengthTrigger : AutoCompleteTrigger
    {
        public TextLengthTrigger()
        {
        }

        public TextLengthTrigger( int length )
        {
            fTextLength = length;
        }

        /// <summary>
        /// Threshold used by the parameterless constructor.
        /// </summary>
        private int fTextLength = 2;
        public int TextLength
        {
            get
            {
                return fTextLength;
            }
            set
            {
                fTextLength = value;
            }
        }

        public override TriggerState OnTextChanged( string text )
        {
            // Text at least TextLength long gives Show and shorter text gives Hide; with the
            // default 2, "a" hides and "ab" shows.
            if (text.Length >= TextLength)
                return TriggerState.Show;
            else if (text.Length < TextLength)
                return TriggerState.Hide;
            else
                return TriggerState.None;
        }
    }
}
