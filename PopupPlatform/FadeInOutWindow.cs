using System;

namespace PopupPlatform
{
    using System.Windows.Forms;
    /// <summary>
    /// Base form that fades in on load and fades out on close. Fading is on by default; set
    /// UseFadeInOut before the form loads for it to apply on open.
    /// </summary>
    public class FadeInOutWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FadeInOutWindow()
        {
            // Set up the timer; a fade-out may start even when the form did not fade in.
            tmrFade.Tick += new EventHandler(tmrFade_Tick);
            tmrFade.Interval = FADE_TIMER_INTERVAL;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (fUseFadeInOut)
            {
                // Starts just above zero so the form is effectively invisible at first show; at
                // 0.1 per tick it reaches full opacity in about 10 ticks.
                Opacity = 0.01;
                tmrFade.Start();
            }
        }

        // event handler for fadein/out-timer        
        private void tmrFade_Tick(object sender, EventArgs e)
        {
            // calculate opacity           
            if (fOpacityIncrement > 0.0)
            {
                // fade in...
                if (Opacity < 1.0)
                {
                     Opacity += fOpacityIncrement;
                }
                else
                {
                     tmrFade.Stop();
                     // Focus is taken only once fully shown.
                     Activate(); 
                }

            }
            else
            {
                // fade out...
                if (this.Opacity > 0)
                {
                    Opacity += fOpacityIncrement;

                }
                else
                {
                    tmrFade.Stop();
                    // Opacity is now zero, so OnClosing lets this close go through.
                    Close();    // call Close once the opacity goes to zero!             
                }
            }
        }

        #region Properties

        /// <summary>
        /// User wants to use Fade in/out feature or turn it off?
        /// </summary>
        public bool UseFadeInOut
        {
            get
            {
                return fUseFadeInOut;
            }

            set
            {
                fUseFadeInOut = value;
            }
        }


        #endregion

        #region Private Fields

        const int FADE_TIMER_INTERVAL = 50; // (in milliseconds)
        private double fOpacityIncrement = .1;  // positive to fade in; negative to fade out
        private double fOpacityDecrement = .24;

        System.Windows.Forms.Timer tmrFade = new System.Windows.Forms.Timer();
        /// <summary>
        /// Turns the first close into a fade-out: the close is cancelled and the timer steps
        /// opacity down, then calls Close again once opacity reaches zero, which lets that second
        /// close through.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {        
            base.OnClosing(e);        
            // Skipped when another handler already cancelled the close, so a vetoed close does not
            // start a fade.
            if (e.Cancel == false && fUseFadeInOut == true)
            {
                // start fading...                    
                if (this.Opacity > 0)
                {
                    // A negative step flips the tick handler into fade-out; at 0.24 per 50 ms
                    // tick, full opacity reaches zero in about five ticks.
                    fOpacityIncrement = - fOpacityDecrement;
                    tmrFade.Start();

                    // cancel closing and rely on timer now to close...
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;     // this will close the form
                }
            }
        }

        /// <summary>
        /// User wants to use Fade In and Fade Out Window?
        /// </summary>
        private bool fUseFadeInOut = true;
        #endregion
    }
}
