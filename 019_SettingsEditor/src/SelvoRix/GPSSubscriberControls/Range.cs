/*
 * Models inclusive ranges of subscriber ids and a sorted collection that keeps them disjoint, plus
 * a small dialog that reads one range from two spin boxes. The dialog's GetRange builds a Range,
 * which puts its ends in order. RangeCollection.Add accepts that range only if it shares no id
 * with a range already held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelvoRix.GPSSubscriberControls
{
    /// <summary>
    /// Subscriber ids Min to Max, both included.
    /// </summary>
    public class Range
    {
        public Range(ulong min, ulong max)
        {
            // Ends may come in either order: Range(10, 5) gives Min 5 and Max 10.
            Min = Math.Min(min, max);
            Max = Math.Max(min, max);
        }

        public ulong Min { get; private set; }
        public ulong Max { get; private set; }

        public ulong Size
        {
            // Both ends are counted: 5..10 has a Size of 6.
            get { return Max - Min + 1; }
        }
    }

    /// <summary>
    /// Ranges that do not overlap; Add refuses one that overlaps a range already held.
    /// </summary>
    public class RangeCollection : IEnumerable<Range>
    {
        private readonly List<Range> ranges = new List<Range>();

        public bool Add(Range range)
        {
            // Inclusive overlap test: with 10..20 held, 20..30 is refused because both contain 20,
            // while 21..30 is accepted.
            if (ranges.Any(r => range.Min <= r.Max && r.Min <= range.Max)) return false;
            ranges.Add(range);
            // The list is re-sorted by Min after each add, so enumeration is in ascending order.
            ranges.Sort((a, b) => a.Min.CompareTo(b.Min));
            return true;
        }

        public void AddRange(IEnumerable<Range> range)
        {
            // The input is copied first, so passing this collection itself is allowed. Ranges that
            // overlap are dropped without notice, since Add's result is ignored.
            foreach (Range r in range.ToArray()) Add(r);
        }

        public void Remove(Range range)
        {
            // Range does not override Equals, so only the same instance is removed; a new Range
            // with equal bounds is not.
            ranges.Remove(range);
        }

        public void Clear()
        {
            ranges.Clear();
        }

        public ulong RangeArea
        {
            // Sizes are summed as decimal so the running total cannot wrap around ulong before the
            // cast back; 1..10 and 21..25 give 15.
            get { return (ulong)ranges.Sum(r => (decimal)r.Size); }
        }

        public IEnumerator<Range> GetEnumerator()
        {
            return ranges.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Asks for the first and last id of a range.
    /// </summary>
    public class SubscriberRangeEditorForm : Form
    {
        /// <summary>
        /// Ids are limited to 0..16777215.
        /// </summary>
        private readonly NumericUpDown from = new NumericUpDown { Name = "from", Location = new Point(60, 12), Maximum = 16777215, Width = 100 };
        private readonly NumericUpDown to = new NumericUpDown { Name = "to", Location = new Point(60, 42), Maximum = 16777215, Width = 100 };

        public SubscriberRangeEditorForm()
        {
            Text = "Subscriber IDs";
            ClientSize = new Size(240, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(60, 75), Name = "ok" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(145, 75) };
            Controls.Add(new Label { Text = "From:", Location = new Point(10, 14), Width = 48 });
            Controls.Add(new Label { Text = "To:", Location = new Point(10, 44), Width = 48 });
            Controls.AddRange(new Control[] { from, to, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Range GetRange()
        {
            // From and To may be entered in either order, because the Range constructor orders
            // them.
            return new Range((ulong)from.Value, (ulong)to.Value);
        }

        public void SetRange(ulong min, ulong max)
        {
            // Values above 16777215 are outside the spin boxes' range, and NumericUpDown rejects
            // them with an exception.
            from.Value = min;
            to.Value = max;
        }
    }
}
