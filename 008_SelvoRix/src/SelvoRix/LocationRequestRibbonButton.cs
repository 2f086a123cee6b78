/*
 * Ribbon button that mirrors the state of a GPS immediate location request. Each requester state
 * change records the state, refreshes the button and starts a half-second timer. The timer keeps
 * refreshing while a request runs, so the countdown ticks. Once no request is running and more
 * than eight seconds have passed since a non-Requesting state, the timer stops and the button
 * returns to its normal look. Every visual change is posted through
 * UIHandler.Instance.BeginInvoke.
 */
using System;
using ComponentFactory.Krypton.Ribbon;
using Shared;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;

namespace SelvoRix
{
    public class LocationRequestRibbonButton : KryptonRibbonGroupButton
    {
        GPSImmediateLocationRequester requester;
        Control invokeObj;
        System.Timers.Timer updateTimer = new System.Timers.Timer();
        
        Stopwatch stopWatch = new Stopwatch();

        /// <summary>
        /// SetButtonProperties reads this to choose the image and text.
        /// </summary>
        RequestAndWaitState lastState = RequestAndWaitState.Success;

        string normalText = "";

        public LocationRequestRibbonButton(string text, GPSImmediateLocationRequester requester, Control invokeObj)
        {
            this.requester = requester;
            this.invokeObj = invokeObj;

            this.MinWidth = 75;

            normalText = text;

            // Without a requester no state change ever arrives, so the timer never starts and the
            // button keeps its normal look.
            if (requester != null)
            {
                requester.OnStateChange += new RequestAndWaitStateChangeDel<TurboVUi.GPSHistoryEventV2>(requester_OnStateChange);
            }

            // No SynchronizingObject is set, so System.Timers.Timer raises Elapsed on a
            // thread-pool thread; the setters below therefore post their work through BeginInvoke.
            updateTimer.Interval = 500;
            updateTimer.Elapsed += new ElapsedEventHandler(updateTimer_Elapsed);

            SetButtonPropertiesNormal();
        }

        private void requester_OnStateChange(RequestAndWaitState state, TurboVUi.GPSHistoryEventV2 response)
        {
            lastState = state;
            

            SetButtonProperties();
            updateTimer.Start();
            // The stopwatch measures how long ago the request ended. It is stopped while
            // Requesting and restarted from zero on any other state.
            if (state == RequestAndWaitState.Requesting)
            {
                stopWatch.Stop();
            }
            else
            {
                stopWatch.Reset();
                stopWatch.Start();
            }
        }

        void updateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (requester.IsRequesting)
            {
                SetButtonProperties();
            }
            else
            {
                // Example: Success arrives at t=0 and the timer ticks every 0.5 s; the first tick
                // past 8 s, around 8.5 s, restores the normal look.
                if (stopWatch.Elapsed.TotalSeconds > 8)
                {
                    updateTimer.Stop();
                    stopWatch.Stop();
                    SetButtonPropertiesNormal();
                }
            }
        }

        private void SetButtonProperties()
        {
            UIHandler.Instance.BeginInvoke(new MethodInvoker(delegate()
            {

                if (lastState == RequestAndWaitState.Requesting)
                {
                    this.Visible = true;
                    this.ImageLarge = CommonImages.GetImage(CommonImageEnum.StatusBusy);
                    this.TextLine1 = requester.User.ToString();
                    // Seconds left, rounded and in brackets: 12.6 s gives "(13)".
                    this.TextLine2 = "(" + Math.Round(requester.TimeLeftForRequest.TotalSeconds).ToString() + ")";
                }
                else if (lastState == RequestAndWaitState.Success)
                {
                    // After a request ends only the image and the second line change; TextLine1
                    // keeps showing the user until SetButtonPropertiesNormal restores normalText.
                    this.ImageLarge = CommonImages.GetImage(CommonImageEnum.StatusOutOfMatrix);
                    this.TextLine2 = "";
                }
                else if (lastState == RequestAndWaitState.TimedOut)
                {
                    this.ImageLarge = CommonImages.GetImage(CommonImageEnum.StatusOutOfMatrix);
                    this.TextLine2 = "";
                }
                else if (lastState == RequestAndWaitState.Canceled)
                {
                    this.ImageLarge = CommonImages.GetImage(CommonImageEnum.StatusLost);
                    this.TextLine2 = "";
                }

            }));
        }

        private void SetButtonPropertiesNormal()
        {
            // Resting look: the disabled-radio image, the constructor's text and an empty second
            // line.
            UIHandler.Instance.BeginInvoke(new MethodInvoker(delegate()
            {
                this.ImageLarge = CommonImages.GetImage(CommonImageEnum.RadioDisabled);
                this.TextLine1 = normalText;
                this.TextLine2 = "";
            }));
        }

    }
}
