using System.Drawing;

namespace Selravel.GUI
{
    /// <summary>
    /// Raised by ImageBrowser with the newly selected image.
    /// </summary>
    public delegate void ImageSelected(Image image);

    /// <summary>
    /// An image shown in the ImageBrowser together with the caller's object for it.
    /// </summary>
    public class ImageTag
    {
        private Image image;
        private object tag;

        public ImageTag(Image image, object tag) {
            this.image = image;
            this.tag = tag;
        }

        public Image Image
        {
            get {
                return this.image;
            }
        }

        public object Tag
        {
            get {
                return this.tag;
            }
        }
    }
}
