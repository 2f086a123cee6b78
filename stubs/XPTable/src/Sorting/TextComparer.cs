// Stand-in for XPTable's default text comparer (XPTable is not served by NuGet).
using System;
using System.Collections;
using XPTable.Models;

namespace XPTable.Sorting
{
    /// <summary>
    /// Orders two cells by their text, ignoring case; a missing cell or text comes first.
    /// </summary>
    public class TextComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            Cell a = x as Cell;
            Cell b = y as Cell;
            string ta = a == null ? null : a.Text;
            string tb = b == null ? null : b.Text;
            return string.Compare(ta, tb, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
