/*
 * Edits one image overlay on a map. The ImageOverlayData setter loads the image, opacity, corner
 * bounds and name into an ImageOverlayEdit renderable drawn on the map control. FormToSettings
 * copies the renderable's bounds, the spinner's opacity and the stored path and name back out.
 * SettingsToForm is the entry point for showing an object: it runs the setter, refreshes map
 * types, presets and overlays through UpdateSettings, then zooms to the image. The browse button,
 * opacity spinner and name box change the preview at once, and the browse and name handlers also
 * write into the held ImageOverlayData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GPSDisplay;
using GPSDisplay.MapGUI;
using SelvoRix;

using GMap.NET;
using GMap.NET.WindowsForms;
using ComponentFactory.Krypton.Toolkit;

namespace SettingsEditor.UserControls
{
    /// <summary>
    /// Handles gui configuration changes for an image overlay placed on the map
    /// </summary>
    public partial class ImageOverlayEditor : UserControl, ISettingsControl<ImageOverlayData>
    {
        /// <summary>
        /// The renderable that shows the image on the map. The setter, the browse button and the
        /// spinner all change it, and FormToSettings reads its bounds.
        /// </summary>
        private ImageOverlayEdit imageEdit;

        private IDispatchControl dispatchControl = null;
        private GPSFileSettings settings;
        private ImageOverlayData imageOverlayData;

        /// <summary>
        /// Set while UpdateSettings refills the buttons and map, so a nested call made during that
        /// refill does nothing.
        /// </summary>
        private bool updatingSettings = false;

        /// <summary>
        /// Raised from LoadImage with the file name of each path loaded, including when loading
        /// fails.
        /// </summary>
        public event Rename OnRenamed;

        public ImageOverlayEditor(GPSFileSettings settings, ImageOverlayData data)
        {
            InitializeComponent();
            MinimumSize = Size;
            this.settings = settings;

            // Starts with no image and placeholder bounds; the ImageOverlayData setter below
            // replaces both.
            imageEdit = new ImageOverlayEdit(map.Map, null, 0, 0, 1, 1);
            imageEdit.ZOrder = 1000;

            // Must run before the map is centred, because the centre is taken from the bounds this
            // setter gives imageEdit.
            ImageOverlayData = data;

            this.map.Zoom = 10;
            this.map.Position = imageEdit.GlobalBounds.LocationMiddle;

            btnBrowse.Click += new EventHandler(btnBrowse_Click);

            NullDispatchControl nullDispatchControl = new NullDispatchControl();
            nullDispatchControl.GPSController = new GPSHandler.DefaultGPSControl();
            dispatchControl = nullDispatchControl;

            {
                // LoadOverlays runs while this image is out of the settings list. The image is put
                // back only if it was there, so its membership is unchanged, and imageEdit is
                // added to the map separately afterwards.
                bool imageInSettings = settings.RemoveImageOverlay(imageOverlayData);
                map.LoadOverlays();
                if (imageInSettings)
                    settings.AddImageOverlay(imageOverlayData);
            }

            map.AddRenderable(imageEdit);

            btnMapType.MapTypes = settings.AllowedMapTypesCopy.ToArray();
            btnMapType.SelectedMapType = settings.SelectedMapType;
            btnMapType.OnMapTypeSelected += new MapTypeSelected(btnMapType_OnMapTypeSelected);

            btnViewPreset.Presets = settings.PresetsCopy.ToArray();
            btnViewPreset.OnPresetSelected += new GPSDisplay.PresetSelected(btnViewPreset_OnPresetSelected);

            map.ShowStatusToolbar = false;

            map.MapType = settings.SelectedMapType;
        }

        private void UpdateSettings()
        {
            // Skips the refresh until the control is shown with a window handle. SettingsToForm
            // calls this right after the setter.
            if (!this.Visible || !this.IsHandleCreated || this.IsDisposed)
            {
                return;
            }

            if (!updatingSettings)
            {
                updatingSettings = true;


                // Reload overlay list if it changed:
                if (dispatchControl != null)
                {
                    // try to remove the image from the list:
                    // if the image is in the list, then assume it should be in the list and the settings have already been applied
                    // if the image was not in the list, then assume it should not be in the list, and the settings need to be applied.
                    bool imageInSettings = settings.RemoveImageOverlay(imageOverlayData);

                    map.LoadOverlays();
                    if (imageInSettings)
                        settings.AddImageOverlay(imageOverlayData);

                    // Add renderable wrappers:
                    map.AddRenderable(imageEdit);
                }

                btnMapType.MapTypes = settings.AllowedMapTypesCopy.ToArray();
                btnMapType.SelectedMapType = settings.SelectedMapType;
                map.MapType = settings.SelectedMapType;

                btnViewPreset.Presets = settings.PresetsCopy.ToArray();

                updatingSettings = false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageOverlayData ImageOverlayData
        {
            set
            {
                imageOverlayData = value;

                // Stored opacity is a fraction; it is scaled to percent and clamped, so 0.75 shows
                // 75 and 1.3 shows 100.
                spnOpacity.Value = (int)Math.Max(0, Math.Min(100, imageOverlayData.Opacity * 100));

                Image image = LoadImage(imageOverlayData.ImagePath);
                if (image == null)
                {
                    image = global::SettingsEditor.Properties.Resources.image_missing;
                }
                imageEdit.Image = new ImageWrapper(image);
                // Any spinner change made above only reaches the image held before, so the new
                // wrapper gets its opacity here, unclamped.
                imageEdit.Image.Opacity = (float)(imageOverlayData.Opacity);

                // TopLeft and BottomRight keep latitude in x and longitude in y, as FormToSettings
                // stores them, so y is passed as lng and x as lat.
                RectLatLng latLng = RectLatLng.FromLTRB(
                    imageOverlayData.TopLeft.y,
                    imageOverlayData.TopLeft.x,
                    imageOverlayData.BottomRight.y,
                    imageOverlayData.BottomRight.x);
                imageEdit.GlobalBounds = latLng;
                txtName.Text = imageOverlayData.name;
                imageEdit.Name = imageOverlayData.name;
            }
        }

        void btnViewPreset_OnPresetSelected(ViewItem preset)
        {
            map.GoToPreset(preset);
        }

        void btnMapType_OnMapTypeSelected(MapType mapType)
        {
            map.MapType = mapType;
        }

        private Image LoadImage(string path)
        {
            // If GetFileName throws, the full path is passed to OnRenamed instead.
            string shortName = path;
            try
            {
                shortName = System.IO.Path.GetFileName(path);
            }
            catch { }
            // invoke the renamed event:
            if (OnRenamed != null)
            {
                OnRenamed(shortName);
            }

            Image image = null;
            // The placeholder text means no image: null is returned without touching the disk, and
            // callers show the image_missing resource instead.
            if (!path.Equals("<No Image>"))
            {
                try
                {
                    image = System.Drawing.Image.FromFile(path);
                    // recopy the image because the loaded image is still locked to the file.
                    // when the user tries to change the image, they get a file locked error!!
                    Image copy = new Bitmap(image.Width, image.Height);
                    using (Graphics g = Graphics.FromImage(copy))
                    {
                        g.DrawImage(image, 0, 0, image.Width, image.Height);
                    }
                    image.Dispose();
                    image = copy;
                }
                catch (Exception ex) { System.Console.WriteLine("While loading '" + path + "' " + ex.ToString()); }
            }

            // Null when the path is the placeholder or loading failed; the exception is only
            // written to the console.
            return image;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if (imageOverlayData != null)
            {
                if (System.IO.File.Exists(imageOverlayData.ImagePath))
                {
                    ofd.FileName = imageOverlayData.ImagePath;
                }
            }
            DialogResult result = ofd.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // img stays null on failure so the message and the path update can tell it apart,
                // while image carries the fallback shown on the map.
                Image img = LoadImage(ofd.FileName);

                Image image = img;
                if (image == null)
                    image = global::SettingsEditor.Properties.Resources.image_missing;


                // The new wrapper takes the spinner's current opacity, so the chosen transparency
                // carries over to the new image.
                float opacity = getOpacity();

                ImageWrapper image1 = new ImageWrapper(image, opacity);

                if (imageEdit.Image != null)
                    imageEdit.Image.Dispose();
                imageEdit.Image = image1;
                map.Map.Invalidate();

                if (img == null)
                {
                    KryptonMessageBox.Show(this, "Unable to load image.", "IO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The path changes only on a successful load; after a failure the map shows
                    // the placeholder but the data keeps its previous path.
                    imageOverlayData.imagePath = ofd.FileName;
                }
            }
        }

        private float getOpacity()
        {
            // Converts percent back to a fraction: with a Maximum of 100, a spinner value of 75
            // gives 0.75.
            float opacity = (float)(((float)spnOpacity.Value) / (float)(spnOpacity.Maximum));
            return opacity;
        }

        /// <summary>
        /// Fills form from given Settings object.
        /// </summary>
        public void SettingsToForm(ImageOverlayData settingsObject)
        {
            ImageOverlayData = settingsObject;

            UpdateSettings();

            // update the map bounds:
            PointDoubleData topLeft = imageOverlayData.TopLeft;
            PointDoubleData botRight = imageOverlayData.BottomRight;

            // Min and max make the fit independent of which corner holds the larger value; for
            // example, x values 51.5 and 51.4 give left 51.4 and right 51.5.
            double left = Math.Min(topLeft.x, botRight.x);
            double right = Math.Max(topLeft.x, botRight.x);

            double top = Math.Min(topLeft.y, botRight.y);
            double bottom = Math.Max(topLeft.y, botRight.y);

            RectLatLng latLng = RectLatLng.FromLTRB(top, right, bottom, left);

            // Zooms the map so the whole image is in view.
            map.Map.SetZoomToFitRect(latLng);
        }

        /// <summary>
        /// Fills given setting object with options from form
        /// </summary>
        public void FormToSettings(ImageOverlayData settingsObject)
        {
            // Reads the bounds from imageEdit, not from imageOverlayData, so the rectangle shown
            // on the map is what gets saved.
            RectLatLng globalBounds = imageEdit.GlobalBounds;

            // Lat goes into x and Lng into y here, the order the setter reads.
            settingsObject.TopLeft = new PointDoubleData(globalBounds.LocationTopLeft.Lat, globalBounds.LocationTopLeft.Lng);
            settingsObject.BottomRight = new PointDoubleData(globalBounds.LocationRightBottom.Lat, globalBounds.LocationRightBottom.Lng);
            settingsObject.Opacity = (((float)spnOpacity.Value) / (float)(spnOpacity.Maximum));
            // Path and name come from the held data, which the browse and name handlers keep
            // current.
            settingsObject.imagePath = imageOverlayData.imagePath;
            settingsObject.name = imageOverlayData.name;
        }

        private void spnOpacity_ValueChanged(object sender, EventArgs e)
        {
            // Also runs when the setter assigns the spinner, so it can change the image that is
            // about to be replaced.
            if (imageEdit.Image != null)
            {
                float opacity = (float)(((float)spnOpacity.Value) / (float)(spnOpacity.Maximum));
                imageEdit.Image.Opacity = opacity;
                map.Invalidate();
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Keeps the map label and the held data in step as each character is typed; it also
            // fires when the setter fills the box.
            imageEdit.Name = txtName.Text;
            imageOverlayData.name = txtName.Text;
            map.Invalidate();
        }
    }
}
