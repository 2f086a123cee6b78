/*
 * Blinks one user's map marker for a set number of seconds by flipping its visibility on a
 * one-second WinForms timer, then leaves it visible and disables the timer. Assigning new marker
 * data makes the old marker visible, resets the elapsed count and re-enables the timer, so the
 * constructor's assignment starts a blink. Stop halts the timer and forces the marker visible. The
 * setter, Stop and each tick share one lock, so a marker switch never interleaves with a tick.
 */
using System;
using System.Windows.Forms;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using SelvoRix;
using GPSDisplay.MapGUI;

namespace GPSDisplay
{
    public class AnimateUser
    {
        private Timer timer;
        /// <summary>
        /// Milliseconds counted so far. Each tick adds the timer interval, and the count is
        /// compared in whole seconds against animateTimeSecs.
        /// </summary>
        private double elapsedAnimateTime;
        private int animateTimeSecs;
        private Control invalidateControl;
        private GPSUserGUIData data;
        object userlock = new object();
        public AnimateUser( Control control, GPSUserGUIData data, int secs )
        {
            this.invalidateControl = control;
            this.timer = new Timer();
            this.UserGUI = data;
            elapsedAnimateTime = 0;
            this.animateTimeSecs = secs;
            timer.Interval = 1000;
            timer.Tick += new EventHandler( timer_Tick );

        }

        public int SecondsToBlink
        {
            get { return this.animateTimeSecs; }
            set { this.animateTimeSecs = value; }
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
            lock ( userlock )
            {
                if ( data != null )
                {
                    data.UserMarker.IsVisible = true;
                }
            }
        }
        public GPSUserGUIData UserGUI
        {
            get { return data; }
            set
            {
                lock ( userlock )
                {
                    if ( this.data != null )
                    {
                        this.data.UserMarker.IsVisible = true;
                    }
                    this.data = value;
                    elapsedAnimateTime = 0;
                    this.timer.Enabled = true;
                }
            }
        }
        private void timer_Tick( object sender, EventArgs e )
        {
            lock ( userlock )
            {
                if ( this.UserGUI != null )
                {

                    // With 3 seconds, the ticks at 0, 1000 and 2000 ms toggle the marker (hidden,
                    // visible, hidden). The tick at 3000 ms shows it and disables the timer.
                    if ( elapsedAnimateTime / 1000 < this.animateTimeSecs )
                    {
                        UserGUI.UserMarker.IsVisible = !UserGUI.UserMarker.IsVisible;
                    }
                    else
                    {
                        UserGUI.UserMarker.IsVisible = true;
                        timer.Enabled = false;
                    }
                    this.invalidateControl.Invalidate( this.UserGUI.UserMarker.InvadateBounds );


                    this.elapsedAnimateTime += timer.Interval;
                }
            }
        }
    }
}
