/*
 * Builds an XPTable grid for history events: HistoryEventTable sets up six columns, a named custom
 * cell renderer and two size presets, and turns each HistoryEventV2 and its notes into a
 * TurboVuiRow with alternating background colours. Cells whose column asks for the renderer named
 * CustomRenderer.NAME are painted by looking up a PresentationModel for the cell data's runtime
 * type in a TypeModelMap and handing its render information to a SubitemRenderer. Setting
 * DisplaySize pushes a preset's font and row height into that renderer and into every existing
 * row. The remaining classes are read-only column types and a small pair of row height and font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using DBManagerLib;
using XPTable.Editors;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Sorting;
using TurboVUi;
using SelvoRix;

namespace DatabaseViewer
{
    public class HistoryEventTable : XPTable.Models.Table
    {
        /// <summary>
        /// Starts true and flips on every InsertEvent call, so colours alternate in the order rows
        /// are added, not by their final position in the table.
        /// </summary>
        private bool alternateColor;
        private CustomRenderer renderer;
        private CustomColumn colDescription;
        private ImageColumn colTimestamp;
        private TextColumn colGateway;
        private TextColumn colChannel;
        private TextColumn colZone;
        private TextColumn colChannelZone;

        /// <summary>
        /// Fixed presets chosen through DisplaySize; they are built once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly TableDisplayDetails smallDisplay;
        private readonly TableDisplayDetails largeDisplay;
        private TableDisplaySize displaySize;
        private TypeModelMap typeMap;

        public HistoryEventTable() : base()
        {
            // Small preset uses 15-pixel rows with an 8pt font, large uses 30-pixel rows with a
            // 10pt font.
            smallDisplay = new TableDisplayDetails(15, new Font(FontFamily.GenericSansSerif, 8));
            largeDisplay = new TableDisplayDetails(30, new Font(FontFamily.GenericSansSerif, 10));
            this.EmptyTableFont = new Font(FontFamily.GenericSansSerif, 24f, System.Drawing.FontStyle.Bold);
            // Copies the focused selection colours, so a selected row looks the same when the
            // table loses focus.
            this.UnfocusedSelectionBackColor = SelectionBackColor;
            this.UnfocusedSelectionForeColor = SelectionForeColor;
            alternateColor = true;
            AlternateColor1 = Color.White;
            AlternateColor2 = Color.AliceBlue;
            this.NoItemsText = "No Data to display";

            // Both models are created here because InsertEvent and ClearRows throw when TableModel
            // is null.
            this.TableModel = new TableModel();
            this.ColumnModel = new ColumnModel();
            this.ShowSelectionRectangle = false;
            this.EnableWordWrap = true;
            this.FamilyRowSelect = true;
            this.FullRowSelect = true;
            this.HeaderRenderer = new GradientHeaderRenderer(
                Color.FromArgb(230, 240, 255),
                Color.FromArgb(217, 229, 243),
                Color.Empty);
            this.SortedColumnBackColor = Color.Transparent;


            // The 6pt font is only a starting value; the DisplaySize assignment at the end of the
            // constructor replaces it with the preset's font.
            SubitemRenderer r = new SubitemRenderer(
                new Font(FontFamily.GenericSansSerif, 6), 
                new SolidBrush(Color.Black));

            typeMap = new TypeModelMap();
            renderer = new CustomRenderer(r, typeMap);
            // The key must equal CustomRenderer.NAME, because the Font override looks the renderer
            // up by that constant.
            this.ColumnModel.SetCellRenderer("TRBO_CUSTOM_RENDERER", renderer);

            TypeModelMap tmap = new TypeModelMap();
            colDescription = new CustomColumn("Description", tmap);
            colDescription.Width = 460;
            this.Resize += new EventHandler(HistoryEventTable_Resize);
            colTimestamp = new ImageColumn("Timestamp");
            colTimestamp.Width = 150;
            colGateway = new LockedTextColumn("Gateway");
            colChannel = new LockedTextColumn("Channel");
            colZone = new LockedTextColumn("Zone");
            colChannelZone = new LockedTextColumn("Ch / Zn");

            // Order matters: the Resize handler treats indices 0 and 1 (Timestamp, Description) as
            // fixed-width and resizes everything from index 2 on.
            this.ColumnModel.Columns.Add(colTimestamp);
            this.ColumnModel.Columns.Add(colDescription);
            this.ColumnModel.Columns.Add(colGateway);
            this.ColumnModel.Columns.Add(colChannel);
            this.ColumnModel.Columns.Add(colZone);
            this.ColumnModel.Columns.Add(colChannelZone);
            
            // Must run last, since the DisplayDetails setter uses the renderer and TableModel
            // created above.
            DisplaySize = TableDisplaySize.LARGE;
        }

        /// <summary>
        /// Forwards to the map held by the registered renderer; the Description column's own
        /// default renderer gets a separate map.
        /// </summary>
        public SelvoRix.DistanceUnit SpeedUnits
        {
            get
            {
                return typeMap.SpeedUnits;
            }
            set
            {
                typeMap.SpeedUnits = value;
            }
        }

        public TableDisplaySize DisplaySize
        {
            get
            {
                return displaySize;
            }
            set
            {
                // The value is stored before the switch, so an unknown mode stays stored even
                // though the exception is thrown.
                displaySize = value;
                switch (displaySize)
                {
                    case TableDisplaySize.LARGE:
                        DisplayDetails = largeDisplay;
                        break;
                    case TableDisplaySize.SMALL:
                        DisplayDetails = smallDisplay;
                        break;
                    default:
                        throw new NotImplementedException("Did not implement this display mode " + displaySize + " in " + GetType().Name);
                }
            }
        }

        /// <summary>
        /// Write-only; applying a preset changes the subitem font, the model row height and the
        /// height of each row already present, then repaints.
        /// </summary>
        private TableDisplayDetails DisplayDetails
        {
            set
            {
                renderer.SubitemRenderer.Font = value.Font;
                this.TableModel.RowHeight = value.RowHeight;
                // Existing rows keep their own height, so each one is set to the new RowHeight
                // explicitly.
                for (int i = 0; i < TableModel.Rows.Count; i++)
                {
                    var r = TableModel.Rows[i];
                    r.Height = TableModel.RowHeight;
                }
                Invalidate();
            }
        }

        public ImageColumn ColumnTimestamp
        {
            get
            {
                return colTimestamp;
            }
        }

        public TextColumn ColumnChannel
        {
            get
            {
                return colChannel;
            }
        }

        public TextColumn ColumnZone
        {
            get
            {
                return colZone;
            }
        }

        public TextColumn ColumnChannelZone
        {
            get
            {
                return colChannelZone;
            }
        }

        public CustomColumn ColumnDescription
        {
            get
            {
                return colDescription;
            }
        }

        /// <summary>
        /// Unlike the other column visibility setters, this one does not call Invalidate.
        /// </summary>
        public bool ColumnDescriptionVisible
        {
            get
            {
                return colDescription.Visible;
            }
            set
            {
                colDescription.Visible = value;
            }
        }

        public bool ColumnTimestampVisible
        {
            get
            {
                return colTimestamp.Visible;
            }
            set
            {
                colTimestamp.Visible = value;
                this.Invalidate();
            }
        }

        public bool ColumnGatewayVisible
        {
            get
            {
                return colGateway.Visible;
            }
            set
            {
                colGateway.Visible = value;
                this.Invalidate();
            }
        }

        public bool ColumnChannelVisible
        {
            get
            {
                return colChannel.Visible;
            }
            set
            {
                colChannel.Visible = value;
                this.Invalidate();
            }
        }

        public bool ColumnZoneVisible
        {
            get
            {
                return colZone.Visible;
            }
            set
            {
                colZone.Visible = value;
                this.Invalidate();
            }
        }

        public bool ColumnChannelZoneVisible
        {
            get
            {
                return colChannelZone.Visible;
            }
            set
            {
                colChannelZone.Visible = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Example: Width 1000 minus the fixed 150 + 460 leaves 390, which is over 200, so each
        /// column from index 2 onward, hidden or not, gets 390 / 3 = 130; at 200 or less the widths
        /// are left unchanged.
        /// </summary>
        void HistoryEventTable_Resize(object sender, EventArgs e)
        {
            int nCols = this.ColumnModel.VisibleColumnCount;
            int fixedWidth = colTimestamp.Width + colDescription.Width;
            int leftover = this.Width - fixedWidth;
            if (leftover > 200)
            {
                int newWidth = leftover / 3;
                for (int i = 2; i < this.ColumnModel.Columns.Count; i++)
                {
                    this.ColumnModel.Columns[i].Width = newWidth;
                }
            }
        }

        /// <summary>
        /// Besides the control font, sets the font of the renderer registered under
        /// CustomRenderer.NAME in the constructor.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                ICellRenderer r = ColumnModel.GetCellRenderer(CustomRenderer.NAME);
                r.Font = value;
            }
        }

        /// <summary>
        /// Read on each insert, so changing a colour affects only rows added afterwards.
        /// </summary>
        public Color AlternateColor1
        {
            get;
            set;
        }

        public Color AlternateColor2
        {
            get;
            set;
        }

        /// <summary>
        /// Removes the row without touching the colour toggle, so later rows keep alternating from
        /// the current state.
        /// </summary>
        public void RemoveAt(int idx)
        {
            this.TableModel.Rows.RemoveAt(idx);
        }

        /// <summary>
        /// Delegates to InsertEvent with int.MaxValue, the largest int, as the position.
        /// </summary>
        public void AddEvent(DBObject obj, HistoryEventV2 evt, IEnumerable<Note> notes)
        {
            this.InsertEvent(obj, evt, notes, int.MaxValue);
        }

        /// <summary>
        /// The new row is not kept here; it receives the table model, height, colour and index, so
        /// placing it in the model is left to the TurboVuiRow constructor.
        /// </summary>
        public void InsertEvent(DBObject obj, HistoryEventV2 evt, IEnumerable<Note> notes, int insertIdx)
        {
            if(this.TableModel == null) 
            {
                throw new ArgumentNullException("Table model must be set before adding events.");
            }
            // With the toggle starting true, the first row gets AlternateColor1 (White), the
            // second AlternateColor2 (AliceBlue), and so on.
            var c = alternateColor ? AlternateColor1 : AlternateColor2;
            alternateColor = !alternateColor;
            TurboVuiRow row = new TurboVuiRow(this.TableModel, obj, evt, notes, TableModel.RowHeight, c, insertIdx);
        }

        /// <summary>
        /// For callers without a DBObject, one is built from the event's timestamp and the event
        /// itself, with the other two arguments null.
        /// </summary>
        public void AddEvent(HistoryEventV2 evt, IEnumerable<Note> notes)
        {
            this.AddEvent(new DBObject(evt.timestamp, evt, null, null), evt, notes);
        }

        public void InsertEvent(HistoryEventV2 evt, IEnumerable<Note> notes, int insertIdx)
        {
            this.InsertEvent(new DBObject(evt.timestamp, evt, null, null), evt, notes, insertIdx);
        }

        /// <summary>
        /// Only rows are cleared; the colour toggle is not reset, so the next row continues from
        /// whichever colour is due.
        /// </summary>
        public void ClearRows()
        {
            if(this.TableModel == null)
            {
                throw new ArgumentNullException("Table Model was null.");
            }
            TableModel.Rows.Clear();
        }

        public Font EmptyTableFont
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Text column that cannot be edited and uses AutoResizeToFill to fill available width.
    /// </summary>
    public class LockedTextColumn : XPTable.Models.TextColumn
    {
        public LockedTextColumn(string title) : base(title)
        {
            this.Editable = false;
            this.AutoResizeMode = ColumnAutoResizeMode.AutoResizeToFill;
        }
    }
    
    /// <summary>
    /// Read-only column that asks for the renderer named CustomRenderer.NAME, reports no comparer
    /// type and supplies no editor.
    /// </summary>
    public class CustomColumn : XPTable.Models.Column
    {
        TypeModelMap map;
        public CustomColumn(string col, TypeModelMap map)
            : base(col)
        {
            this.Editable = false;
            this.map = map;
        }

        public override Type DefaultComparerType
        {
            get
            {
                return null;
            }
        }

        public override string GetDefaultRendererName()
        {
            return CustomRenderer.NAME;
        }

        /// <summary>
        /// Builds a fresh renderer with an 8pt font that shares this column's map, not the map of
        /// the renderer HistoryEventTable registers.
        /// </summary>
        public override XPTable.Renderers.ICellRenderer CreateDefaultRenderer()
        {
            var r = new SubitemRenderer(
                new Font(FontFamily.GenericSansSerif, 8),
                new SolidBrush(Color.Black));
            return new CustomRenderer(r, map);
        }

        public override string GetDefaultEditorName()
        {
            return null;
        }

        public override ICellEditor CreateDefaultEditor()
        {
            return null;
        }
    }

    /// <summary>
    /// Paints cell data through a PresentationModel chosen by the data's runtime type, delegating
    /// the drawing to a SubitemRenderer.
    /// </summary>
    public class CustomRenderer : XPTable.Renderers.CellRenderer
    {
        public const string NAME = "TRBO_CUSTOM_RENDERER";
        private const int INDENT = 25;

        private SubitemRenderer subitemRenderer;
        private TypeModelMap typeMap;

        public CustomRenderer(SubitemRenderer renderer, TypeModelMap typeMap) : base()
        {
            subitemRenderer = renderer;
            this.typeMap = typeMap;
        }

        public SubitemRenderer SubitemRenderer
        {
            get
            {
                return subitemRenderer;
            }
            set
            {
                subitemRenderer = value;
            }
        }

        /// <summary>
        /// Nothing is drawn beyond the background when the cell data is null or the map has no
        /// model for its type; otherwise the model's render information is drawn into the whole
        /// client rectangle, with selection passed along.
        /// </summary>
        protected override void OnPaint(XPTable.Events.PaintCellEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            object o = e.Cell.Data;
            bool selected = e.Selected;
            if (o != null)
            {
                Type t = o.GetType();
                PresentationModel m = typeMap.GetModel(t);
                if(m != null)
                {
                    subitemRenderer.Render(g, r, m.GetRenderInformation(o), selected);
                }
            }
        }

        /// <summary>
        /// Only the base background is painted here, so selection and row colours come from the
        /// base renderer.
        /// </summary>
        protected override void OnPaintBackground(XPTable.Events.PaintCellEventArgs e)
        {
            base.OnPaintBackground(e);
        }
    }

    /// <summary>
    /// Pairs a row height with a font so one value can switch both at once through
    /// HistoryEventTable.DisplaySize.
    /// </summary>
    public class TableDisplayDetails
    {
        public TableDisplayDetails(int rowHeight, Font font)
        {
            this.Font = font;
            this.RowHeight = rowHeight;
        }

        public Font Font
        {
            get;
            set;
        }

        public int RowHeight
        {
            get;
            set;
        }
    }
}
