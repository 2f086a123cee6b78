namespace DatabaseViewer
{
    partial class HistoryEventListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder = new XPTable.Models.DataSourceColumnBinder();
            XPTable.Renderers.DragDropRenderer dragDropRenderer = new XPTable.Renderers.DragDropRenderer();
            this.table = new HistoryEventTable();
            ((System.ComponentModel.ISupportInitialize)(this.table)).BeginInit();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.AlternateColor1 = System.Drawing.Color.White;
            this.table.AlternateColor2 = System.Drawing.Color.AliceBlue;
            this.table.BorderColor = System.Drawing.Color.Black;
            this.table.ColumnChannelVisible = true;
            this.table.ColumnChannelZoneVisible = true;
            this.table.ColumnDescriptionVisible = true;
            this.table.ColumnGatewayVisible = true;
            this.table.ColumnTimestampVisible = true;
            this.table.ColumnZoneVisible = true;
            this.table.DataMember = null;
            this.table.DataSourceColumnBinder = dataSourceColumnBinder;
            this.table.DisplaySize = TableDisplaySize.LARGE;
            this.table.Dock = System.Windows.Forms.DockStyle.Fill;
            dragDropRenderer.ForeColor = System.Drawing.Color.Red;
            this.table.DragDropRenderer = dragDropRenderer;
            this.table.EmptyTableFont = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold);
            this.table.EnableWordWrap = true;
            this.table.FamilyRowSelect = true;
            this.table.FullRowSelect = true;
            this.table.GridLinesContrainedToData = false;
            this.table.Location = new System.Drawing.Point(0, 0);
            this.table.Name = "table";
            this.table.NoItemsText = "No Data to display";
            this.table.ShowSelectionRectangle = false;
            this.table.Size = new System.Drawing.Size(804, 405);
            this.table.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.table.TabIndex = 0;
            this.table.UnfocusedBorderColor = System.Drawing.Color.Black;
            this.table.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.table.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            // 
            // HistoryEventListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.table);
            this.Name = "HistoryEventListControl";
            this.Size = new System.Drawing.Size(804, 405);
            ((System.ComponentModel.ISupportInitialize)(this.table)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private HistoryEventTable table;

        public event OnHistoryEventSelected HistoryEventSelected;

        public event OnHistoryEventSelected HistoryEventDoubleClicked;

    }

}
