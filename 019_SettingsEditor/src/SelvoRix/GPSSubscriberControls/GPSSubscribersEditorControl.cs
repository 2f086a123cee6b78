/*
 * Keeps an editable list of subscriber ID ranges and shows how many IDs are left under a licence
 * limit. The ranges live in one RangeCollection. Callers load it with SetLicensedSubscriberIds and
 * read it back with GetLicensedSubscriberIds. The add, edit and remove buttons change that
 * collection and then rebuild or trim the list box. Every change ends in UpdateLicenseStatusText,
 * which compares MaximumAllowedIds with the collection's RangeArea. Each list entry is a NamedItem
 * that pairs a Range with its display text, so a selected entry can be mapped back to its Range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.GPSSubscriberControls
{
    public class GPSSubscribersEditorControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor and never replaced. The getter hands out this same
        /// instance, so callers get the live collection the buttons edit, not a copy.
        /// </summary>
        private readonly RangeCollection ranges;
        private int maxIDs;
        private KryptonButton btnAdd;
        private KryptonButton btnRemove;
        private KryptonListBox lstRanges;
        private KryptonButton btnEdit;
        private KryptonLabel lblLicenseStatus;
        private System.Data.DataSet dataSet1;
        private ButtonSpecAny buttonSpecAny1;
        private System.ComponentModel.IContainer components = null;

        public GPSSubscribersEditorControl()
        {
            InitializeComponent();
            ranges = new RangeCollection();
        }
        public RangeCollection GetLicensedSubscriberIds()
        {
            return ranges;
        }
        /// <summary>
        /// Replaces the whole content rather than merging, then rebuilds the list box and the
        /// status label.
        /// </summary>
        public void SetLicensedSubscriberIds(IEnumerable<Range> range)
        {
            ranges.Clear();
            ranges.AddRange(range);
            UpdateRangeList();
        }
        /// <summary>
        /// Can go negative: with MaximumAllowedIds at 100 and 120 consumed IDs it returns -20.
        /// </summary>
        private int GetLicenseRemaining()
        {
            int max = MaximumAllowedIds;
            int ids = (int)ConsumedIDs;
            return max - ids;
        }
        /// <summary>
        /// Setting the limit refreshes the status label at once, so it can be set before or after
        /// the ranges are loaded.
        /// </summary>
        public int MaximumAllowedIds
        {
            get
            {
                return maxIDs;
            }
            set
            {
                maxIDs = value;
                UpdateLicenseStatusText();
            }
        }
        public ulong ConsumedIDs
        {
            get
            {
                return ranges.RangeArea;
            }
        }

        #region User Events
        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (SubscriberRangeEditorForm form = new SubscriberRangeEditorForm())
            {
                if (DialogResult.OK == form.ShowDialog())
                {
                    Range range = form.GetRange();
                    // When the collection rejects the range, Add returns false and the list is
                    // left as it was.
                    bool added = ranges.Add(range);
                    if (added)
                    {
                        UpdateRangeList();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds every entry from the collection and tries to keep the old selection by index.
        /// If entry 3 was selected and only 2 entries remain, nothing stays selected.
        /// </summary>
        private void UpdateRangeList()
        {
            int selectedIndex = lstRanges.SelectedIndex;
            lstRanges.Items.Clear();
            foreach (Range range in ranges)
            {
                string name = range.Min + " to " + range.Max;
                // A one-ID range shows just its number, for example "7" instead of "7 to 7".
                if (range.Size == 1) name = range.Min + "";
                lstRanges.Items.Add(new NamedItem(range, name));
            }
            if (selectedIndex > -1 && selectedIndex < lstRanges.Items.Count)
            {
                lstRanges.SelectedIndex = selectedIndex;
            }
            UpdateLicenseStatusText();
        }
        private void UpdateLicenseStatusText()
        {
            int left = GetLicenseRemaining();
            // Zero counts as within the limit and shows "0 remaining ID's" in green. A value of
            // -20 shows "20 too many ID's" in red.
            if (left > -1)
            {
                lblLicenseStatus.Text = left + " remaining ID's";
                lblLicenseStatus.StateCommon.ShortText.Color1 = Color.Green;
            }
            else
            {
                int count = Math.Abs(left);
                lblLicenseStatus.Text = count + " too many ID's";
                lblLicenseStatus.StateCommon.ShortText.Color1 = Color.Red;
            }
        }
        /// <summary>
        /// Edit and remove only make sense with a selected range, so both buttons follow the
        /// selection.
        /// </summary>
        private void lstRanges_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = lstRanges.SelectedIndex;
            btnEdit.Enabled = index > -1;
            btnRemove.Enabled = index > -1;
        }
        /// <summary>
        /// Returns null when nothing is selected, and the callers check for this before acting.
        /// </summary>
        private Range GetSelectedRange()
        {
            int index = lstRanges.SelectedIndex;
            if (index > -1)
            {
                NamedItem named = (NamedItem)lstRanges.Items[index];
                Range range = named.item as Range;
                return range;
            }
            return null;
        }
        /// <summary>
        /// Removes the range from the collection and drops only the matching list entry, found by
        /// reference, instead of rebuilding the list. Other entries and their indices stay as they
        /// are.
        /// </summary>
        private void RemoveRangeItem(Range range)
        {
            ranges.Remove(range);
            for (int i = 0; i < lstRanges.Items.Count; i++)
            {
                object value = lstRanges.Items[i];
                NamedItem item = value as NamedItem;
                if (item != null)
                {
                    if (item.item == range)
                    {
                        lstRanges.Items.Remove(value);
                        break;
                    }
                }
            }
            UpdateLicenseStatusText();
        }
        private void btnRemove_Click(object sender, EventArgs e)
        {
            Range range = GetSelectedRange();
            if (range != null)
            {
                RemoveRangeItem(range);
            }
        }
        /// <summary>
        /// The form opens prefilled with the selected range. On OK the old range is removed before
        /// the new one is added, and the list is then rebuilt from the collection.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            Range range = GetSelectedRange();
            if (range != null)
            {
                using (SubscriberRangeEditorForm form = new SubscriberRangeEditorForm())
                {
                    form.SetRange(range.Min, range.Max);
                    if (DialogResult.OK == form.ShowDialog())
                    {
                        Range newRange = form.GetRange();
                        ranges.Remove(range);
                        ranges.Add(newRange);
                        UpdateRangeList();
                    }
                }
            }
        }
        #endregion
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPSSubscribersEditorControl));
            this.btnAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lstRanges = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
            this.btnEdit = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lblLicenseStatus = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.dataSet1 = new System.Data.DataSet();
            this.buttonSpecAny1 = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(16, 284);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(46, 29);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Values.Image")));
            this.btnAdd.Values.Text = "";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(203, 284);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(46, 29);
            this.btnRemove.TabIndex = 0;
            this.btnRemove.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Values.Image")));
            this.btnRemove.Values.Text = "";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // lstRanges
            // 
            this.lstRanges.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstRanges.ItemStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.BreadCrumb;
            this.lstRanges.Location = new System.Drawing.Point(16, 36);
            this.lstRanges.Name = "lstRanges";
            this.lstRanges.Size = new System.Drawing.Size(233, 242);
            this.lstRanges.TabIndex = 1;
            this.lstRanges.SelectedIndexChanged += new System.EventHandler(this.lstRanges_SelectedIndexChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnEdit.Location = new System.Drawing.Point(112, 284);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(46, 29);
            this.btnEdit.TabIndex = 0;
            this.btnEdit.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Values.Image")));
            this.btnEdit.Values.Text = "";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // lblLicenseStatus
            // 
            this.lblLicenseStatus.Location = new System.Drawing.Point(16, 10);
            this.lblLicenseStatus.Name = "lblLicenseStatus";
            this.lblLicenseStatus.Size = new System.Drawing.Size(99, 16);
            this.lblLicenseStatus.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseStatus.TabIndex = 2;
            this.lblLicenseStatus.Values.Text = "0 ID's Remaining";
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            // 
            // buttonSpecAny1
            // 
            this.buttonSpecAny1.UniqueName = "0DE74B87746B447CFA871AF13067467F";
            // 
            // GPSSubscribersEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblLicenseStatus);
            this.Controls.Add(this.lstRanges);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Name = "GPSSubscribersEditorControl";
            this.Size = new System.Drawing.Size(265, 322);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    /// <summary>
    /// Pairs any object with the text a list shows for it, since list controls display an item's
    /// ToString.
    /// </summary>
    class NamedItem
    {
        public object item;
        private string name;
        public NamedItem(object item, string name)
        {
            this.item = item;
            this.name = name;
        }
        public override string ToString()
        {
            return name;
        }
    }
}
