using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace DispatchCore
{
    public delegate void OnVolumeChangeDel();

    /// <summary>
    /// A vertical volume slider (0..1, steps of 1/100) for a popup; OnVolumeChange follows every change, also one
    /// made through Volume.
    /// </summary>
    public class RadioVolumeCtrl : UserControl
    {
        private readonly KryptonTrackBar trackBar = new KryptonTrackBar();

        public event OnVolumeChangeDel OnVolumeChange;

        public RadioVolumeCtrl()
        {
            trackBar.Orientation = Orientation.Vertical;
            trackBar.Maximum = 100;
            trackBar.TickStyle = TickStyle.None;
            trackBar.Dock = DockStyle.Fill;
            trackBar.ValueChanged += (s, e) =>
            {
                if (OnVolumeChange != null) OnVolumeChange();
            };
            Controls.Add(trackBar);
            Size = new Size(45, 120);
        }

        public float Volume
        {
            get { return TrackbarHelper.GetPercentFromTrackbar(trackBar); }
            set { TrackbarHelper.SetTrackbarFromPercent(trackBar, value); }
        }
    }
}
