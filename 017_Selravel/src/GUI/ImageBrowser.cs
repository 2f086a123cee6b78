/*
 * Shows image thumbnails in a grid with a vertical scroll bar, tracks the hovered and the clicked
 * thumbnail, and raises OnImageSelect with the chosen image. AddImage appends to the shared images
 * list, and UpdateScrollBar then sizes the scroll bar from the image count, the rows that fit and
 * the images per row. The scroll bar's Value counts rows, so GetFirstVisibleImageIdx turns it into
 * the first list index that both Paint and GetImageFromPoint start from. Both also use the same
 * cell arithmetic: a spacing margin, then a pitch of thumbnail size plus spacing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Selravel.GUI
{
    public class ImageBrowser : UserControl
    {
        private System.Windows.Forms.VScrollBar vScrollBar1;
        /// <summary>
        /// Invocation list behind OnImageSelect, swapped atomically by the event accessors and read
        /// by RaiseOnSelectEvent.
        /// </summary>
        private ImageSelected _onSelectImage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(386, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 315);
            this.vScrollBar1.TabIndex = 0;
            // 
            // ImageBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.vScrollBar1);
            this.Name = "ImageBrowser";
            this.Size = new System.Drawing.Size(403, 315);
            this.ResumeLayout(false);
        }

        public event ImageSelected OnImageSelect
        {
            add
            {
                ImageSelected handler = _onSelectImage;

                ImageSelected tmpHandler;
                // Combines against a snapshot and stores the result only if the field still holds
                // that snapshot; if another thread changed it in between, CompareExchange returns
                // the newer list and the loop retries with it.
                do
                {
                    tmpHandler = handler;
                    ImageSelected newHandler = (ImageSelected)Delegate.Combine(tmpHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ImageSelected>(ref _onSelectImage, newHandler, tmpHandler);
                } while ((object)handler != (object)tmpHandler);
            }
            remove
            {
                ImageSelected handler = _onSelectImage;

                ImageSelected tmpHandler;
                // Same retry loop as add, removing instead; removing a handler that is not present
                // leaves the list as it was.
                do
                {
                    tmpHandler = handler;
                    ImageSelected newHandler = (ImageSelected)Delegate.Remove(tmpHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ImageSelected>(ref _onSelectImage, newHandler, tmpHandler);
                } while ((object)handler != (object)tmpHandler);
            }
        }

        private System.ComponentModel.IContainer components = null;

        #region Variables
        /// <summary>
        /// Thumbnails in display order, locked while adding, listing and painting.
        /// </summary>
        private List<ImageTag> images = new List<ImageTag>();
        private Size thumbnailSize;
        private Size thumbnailSpacing;
        /// <summary>
        /// Compared by reference in Paint to pick the highlight; null means nothing selected.
        /// </summary>
        private ImageTag _selImageTag;
        private ImageTag _hoveredImage;
        #endregion

        #region Constructor
        public ImageBrowser()
        {
            InitializeComponent();

            // Painting off-screen avoids flicker, since every hover change invalidates the whole
            // control.
            DoubleBuffered = true;

            // Every cell is 32 by 32 with a 10 pixel gap; all layout arithmetic below derives from
            // these two sizes.
            thumbnailSize = new Size(32, 32);
            thumbnailSpacing = new Size(10, 10);

            Paint += new PaintEventHandler(ImageBrowser_Paint);
            MouseDown += new MouseEventHandler(ImageBrowser_MouseDown);
            MouseLeave += new EventHandler(ImageBrowser_MouseLeave);
            MouseMove += new MouseEventHandler(ImageBrowser_MouseMove);

            // Hidden until UpdateScrollBar finds more rows than fit.
            vScrollBar1.Visible = false;
            vScrollBar1.ValueChanged += delegate { Invalidate(); };
            Resize += delegate { UpdateScrollBar(); };
            VisibleChanged += delegate { UpdateScrollBar(); };
        }

        #endregion

        #region Properties
        private ImageTag SelectedImageTag
        {
            get { return _selImageTag; }
            set { _selImageTag = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image SelectedImage
        {
            get
            {
                if (SelectedImageTag != null)
                    return SelectedImageTag.Image;
                else
                    return null;
            }
            set
            {
                // Matches by reference; if no tag holds this image, the previous selection stays
                // and the event is still raised with it.
                lock (images)
                {
                    foreach (ImageTag tag in images)
                        if (tag.Image == value)
                        {
                            SelectedImageTag = tag;
                            break;
                        }
                }
                RaiseOnSelectEvent();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object SelectedTag
        {
            get
            {
                if (SelectedImageTag != null)
                    return SelectedImageTag.Tag;
                else
                    return null;
            }
        }

        public void AddImage(Image image, object tag)
        {
            lock (images)
            {
                images.Add(new ImageTag(image, tag));
            }
            UpdateScrollBar();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image[] Images
        {
            get
            {
                lock (images)
                {
                    List<Image> lst = new List<Image>();

                    foreach (ImageTag tag in images)
                        lst.Add(tag.Image);

                    // A fresh array, so callers can enumerate it while images are being added.
                    return lst.ToArray();
                }
            }
        }

        private ImageTag HoveredImage
        {
            get { return _hoveredImage; }
            set { _hoveredImage = value; }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Rows that fit below the top margin: for height 315, (315 - 10) / 42 = 7. At least 1 is
        /// returned, so a control shorter than one cell still draws a row.
        /// </summary>
        private int GetVisibleRows()
        {
            int rows = 0;
            int totalsize = thumbnailSize.Height + thumbnailSpacing.Height;

            if (totalsize > 0)
            {
                rows = (Height - thumbnailSpacing.Height) / totalsize;
            }

            return Math.Max(1, rows);
        }

        private void UpdateScrollBar()
        {
            int count;
            lock (images) { count = images.Count; }
            int visibleRows = GetVisibleRows();
            // Hidden first so GetImagesPerRow measures the full width without the bar.
            vScrollBar1.Visible = false;
            int rows = (count + GetImagesPerRow() - 1) / GetImagesPerRow();
            // Showing the bar narrows the grid, so rows are recounted with fewer images per row.
            // For a 403 by 315 control with 70 images: 9 per row gives 8 rows, more than the 7
            // visible; with the 17 pixel bar only 8 fit, giving 9 rows.
            if (rows > visibleRows)
            {
                vScrollBar1.Visible = true;
                rows = (count + GetImagesPerRow() - 1) / GetImagesPerRow();
            }
            // Maximum is the last row and LargeChange the visible rows, so the highest reachable
            // top row is rows - visibleRows, here 9 - 7 = 2; Value is clamped to it so shrinking
            // content leaves no blank rows at the bottom.
            vScrollBar1.LargeChange = visibleRows;
            vScrollBar1.Maximum = Math.Max(0, rows - 1);
            vScrollBar1.Value = Math.Min(vScrollBar1.Value, Math.Max(0, rows - visibleRows));
            Invalidate();
        }

        #endregion

        /// <summary>
        /// Removes the margin, divides by the pitch to get column and row, and checks that the
        /// remainder falls on the thumbnail rather than the gap. For (60, 20): ofsx 50 gives column
        /// 1 with remainder 8 and ofsy 10 gives row 0, so the hit is the first visible index plus
        /// 1; at x = 45 the remainder 35 exceeds 32 and the result is null.
        /// </summary>
        private ImageTag GetImageFromPoint(Point loc)
        {
            int ofsx = loc.X - thumbnailSpacing.Width;
            int ofsy = loc.Y - thumbnailSpacing.Height;
            int idxx = ofsx / (thumbnailSize.Width + thumbnailSpacing.Width);
            int idxy = ofsy / (thumbnailSize.Height + thumbnailSpacing.Height);

            ImageTag tag = null;

            if (idxx < GetImagesPerRow())
            {
                if (ofsx % (thumbnailSize.Width + thumbnailSpacing.Width) <= thumbnailSize.Width)
                {
                    if (ofsy % (thumbnailSize.Height + thumbnailSpacing.Height) <= thumbnailSize.Height)
                    {
                        int idx = GetFirstVisibleImageIdx();

                        if (idxy >= 1)
                        {
                            idx += idxy * GetImagesPerRow();
                        }

                        idx += idxx;

                        // Empty cells after the last image give null.
                        if (idx < images.Count)
                        {
                            tag = images[idx];
                        }
                    }
                }
            }

            return tag;
        }

        /// <summary>
        /// Clicking empty space clears the selection and raises the event with null; clicking the
        /// current selection raises nothing.
        /// </summary>
        private void ImageBrowser_MouseDown(object sender, MouseEventArgs e)
        {
            if (SelectedImageTag != GetImageFromPoint(e.Location))
            {
                SelectedImageTag = GetImageFromPoint(e.Location);
                Invalidate();
                RaiseOnSelectEvent();
            }
        }

        /// <summary>
        /// Handlers receive the selected image, or null when there is no selection or its image is
        /// null.
        /// </summary>
        private void RaiseOnSelectEvent()
        {
            if (_onSelectImage != null)
            {
                if ((SelectedImageTag != null) && (SelectedImageTag.Image != null))
                    _onSelectImage(SelectedImageTag.Image);
                else
                    _onSelectImage(null);
            }
        }

        private void ImageBrowser_MouseMove(object sender, MouseEventArgs e)
        {
            // Repaints only when the hovered cell changes, not on every mouse move.
            if (HoveredImage != GetImageFromPoint(e.Location))
            {
                HoveredImage = GetImageFromPoint(e.Location);
                Invalidate();
            }
        }

        private void ImageBrowser_MouseLeave(object sender, EventArgs e)
        {
            // Cleared so no hover outline remains after the pointer leaves.
            HoveredImage = null;
            Invalidate();
        }

        /// <summary>
        /// For width 403: (403 - 10) / 42 = 9 without the bar, (403 - 17 - 10) / 42 = 8 with it; at
        /// least 1 is returned.
        /// </summary>
        private int GetImagesPerRow()
        {
            int delimWidth = (thumbnailSize.Width + thumbnailSpacing.Width);
            int res = 0;

            if (delimWidth > 0)
            {
                int scrollbarWidth = vScrollBar1.Visible ? vScrollBar1.Width : 0;
                res = (Width - scrollbarWidth - thumbnailSpacing.Width) / delimWidth;
            }

            return Math.Max(1, res);
        }

        private int GetFirstVisibleImageIdx()
        {
            // Value counts rows: with top row 2 and 8 per row, drawing starts at index 16.
            return vScrollBar1.Value * GetImagesPerRow();
        }

        private void ImageBrowser_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            if (BackgroundImage != null)
            {
                using (TextureBrush brush = new TextureBrush(BackgroundImage))
                {
                    g.FillRectangle(brush, ClientRectangle);
                }
            }

            using (Brush brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, ClientRectangle);

            // Walks cells row by row from the first visible index; idx advances past the list end
            // too, so trailing cells stay empty.
            int idx = GetFirstVisibleImageIdx();
            lock (images)
            {
                if (images.Count > 0)
                {
                    for (int i = 0; i < GetVisibleRows(); i++)
                    {
                        for (int j = 0; j < GetImagesPerRow(); j++)
                        {
                            int x = thumbnailSpacing.Width + (thumbnailSpacing.Width + thumbnailSize.Width) * j;
                            int y = thumbnailSpacing.Height + (thumbnailSpacing.Height + thumbnailSize.Height) * i;

                            if (idx < images.Count)
                            {
                                ImageTag tag = images[idx];

                                // Selection gets a tinted fill and blue border and wins over
                                // hover, which gets only a grey outline.
                                if (tag == SelectedImageTag)
                                {
                                    using (Brush brush = new SolidBrush(Color.FromArgb(222, 222, 255)))
                                        g.FillRectangle(brush, x, y, thumbnailSize.Width, thumbnailSize.Height);

                                    using (Pen pen = new Pen(Color.SteelBlue, 2))
                                        g.DrawRectangle(pen, x, y, thumbnailSize.Width, thumbnailSize.Height);
                                }
                                else if (tag == HoveredImage)
                                {
                                    using (Pen pen = new Pen(Color.LightGray, 2))
                                        g.DrawRectangle(pen, x, y, thumbnailSize.Width, thumbnailSize.Height);
                                }

                                // Centres the image at natural size in its cell: a 16 pixel wide
                                // image in a 32 pixel cell shifts by 16 - 8 = 8; larger images
                                // spill past the cell.
                                x += thumbnailSize.Width / 2 - (tag.Image.Width / 2);
                                y += thumbnailSize.Height / 2 - (tag.Image.Height / 2);

                                g.DrawImage(tag.Image, x, y, tag.Image.Width, tag.Image.Height);
                            }

                            ++idx;
                        }
                    }
                }
            }
        }
    }
}
