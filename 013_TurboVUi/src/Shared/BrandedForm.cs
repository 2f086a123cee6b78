/*
 * Base form that, once loaded, swaps its window icon for the image file named by
 * BrandingOptions.ApplicationIcon, provided the path is set and the file exists; forms get this by
 * deriving from it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Shared
{
    public class BrandedForm : Form
    {
        public BrandedForm()
        {
            Load += new EventHandler(BrandedForm_Load);
        }


        private void BrandedForm_Load(object sender, EventArgs e)
        {
            SetBrandedIcon();
        }

        private void SetBrandedIcon()
        {
            BrandingOptions opts = new BrandingOptions();

            if (!String.IsNullOrEmpty(opts.ApplicationIcon))
            {
                if (File.Exists(opts.ApplicationIcon))
                {
                    // A missing, empty or unreadable icon path leaves the default icon, because
                    // load errors are swallowed.
                    try
                    {
                        this.Icon = new Icon(opts.ApplicationIcon);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
    }
}
