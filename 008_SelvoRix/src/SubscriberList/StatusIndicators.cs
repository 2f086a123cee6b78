using System;
using System.Collections.Generic;
using System.Drawing;
using TurboVUi;

namespace Selravel.DispatchCore.UI.Subscribers.SubscriberList
{
    public delegate void SubsriberIconClickedDel(SubscriberItem item, IStatusIndicatorUI icon);

    /// <summary>An icon on a subscriber's row; the row shows its status icons by RenderOrder, lowest first.</summary>
    public interface IStatusIndicatorUI
    {
        object Tag { get; set; }
        int RenderOrder { get; set; }
    }

    public abstract class AbstractStatusIcon : IStatusIndicatorUI
    {
        public object Tag { get; set; }
        public int RenderOrder { get; set; }

        /// <summary>What the row draws now.</summary>
        public abstract Image Image { get; }

        /// <summary>Called when the user clicks the icon, before the list raises OnSubscriberStatusUIClicked.</summary>
        public virtual void OnClick()
        {
        }
    }

    public class StatusIndicatorImage : AbstractStatusIcon
    {
        private readonly Image image;

        public StatusIndicatorImage(Image image)
        {
            this.image = image;
        }

        public override Image Image
        {
            get { return image; }
        }
    }

    /// <summary>A check box drawn as one of two images; a click flips it.</summary>
    public class CheckStatusIndicatorUI : AbstractStatusIcon
    {
        private readonly Image checkedImage, uncheckedImage;

        public CheckStatusIndicatorUI(Image checkedImage, Image uncheckedImage, bool isChecked)
        {
            this.checkedImage = checkedImage;
            this.uncheckedImage = uncheckedImage;
            Checked = isChecked;
        }

        public bool Checked { get; set; }

        public override Image Image
        {
            get { return Checked ? checkedImage : uncheckedImage; }
        }

        public override void OnClick()
        {
            Checked = !Checked;
        }
    }

    /// <summary>One subscriber as the lists show it: the status icon before the name and the indicators after it.</summary>
    public class SubscriberItem
    {
        /// <summary>Raised by Refresh, for the lists that show the item.</summary>
        internal event Action Changed;

        public SubscriberItem(User user)
        {
            User = user;
            StatusIcons = new List<IStatusIndicatorUI>();
        }

        public User User { get; private set; }
        public AbstractStatusIcon Icon { get; set; }
        public List<IStatusIndicatorUI> StatusIcons { get; private set; }

        /// <summary>Redraws the item wherever it is shown (from any thread).</summary>
        public void Refresh()
        {
            Action changed = Changed;
            if (changed != null) changed();
        }
    }
}
