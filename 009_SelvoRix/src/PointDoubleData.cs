using System;
using System.Linq;

namespace SelvoRix
{
    /// <summary>
    /// Used to create a PointD that is compatable with any .NET Framework
    /// languages.
    /// </summary>
    [Serializable]
    public class PointDoubleData
    {
        /// <summary>
        /// A point that is location (0,0).
        /// </summary>
        public static PointDoubleData Zero
        {
            get 
            {
                // Zero is flagged as empty, unlike new PointDoubleData(0, 0), yet Equals treats
                // the two as equal.
                PointDoubleData point = new PointDoubleData(0, 0, true);
                return point;
            }
        }

        /// <summary>
        /// The x value.
        /// </summary>
        public double x;

        /// <summary>
        /// The y value.
        /// </summary>
        public double y;

        /// <summary>
        /// True if this point is empty.
        /// </summary>
        private bool isEmpty;
        /// <summary>
        /// Gets a value indicating whether this point is empty.
        /// </summary>
        /// <returns>
        /// true if this point was created as an empty point; otherwise, false.
        /// </returns>
        public bool IsEmpty
        {
            get { return isEmpty; }
            private set { isEmpty = value; }
        }

        /// <summary>
        /// Creates a point at position (0,0).
        /// </summary>
        public PointDoubleData() : this(0,0)
        {
        }

        /// <summary>
        /// Creates a point from the given data.
        /// </summary>
        /// <param name="data">the data to use.</param>
        public PointDoubleData(PointDoubleData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("Data cannot be null.");
            }
            this.x = data.x;
            this.y = data.y;

            // The copy keeps the source's empty flag, so a copy of Zero is also empty.
            this.IsEmpty = data.IsEmpty;
        }

        /// <summary>
        /// Creates a PointD with the given values.
        /// </summary>
        /// <param name="x">The X value.</param>
        /// <param name="y">The Y value.</param>
        public PointDoubleData(double x, double y) : this(x, y, false)
        {
        }

        private PointDoubleData(double x, double y, bool empty)
        {
            this.x = x;
            this.y = y;
            this.IsEmpty = empty;
        }

        /// <summary>
        /// Moves the destination by dx and dy.
        /// </summary>
        /// <param name="dx">The amount to change x by.</param>
        /// <param name="dy">The amount to change y by.</param>
        public void Translate(double dx, double dy)
        {
            x += dx;
            y += dy;
        }

        /// <summary>
        /// Equality compares only x and y with exact double comparison and ignores IsEmpty.
        /// GetHashCode is not overridden, so equal points can hash differently in sets and
        /// dictionaries.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PointDoubleData)
            {
                PointDoubleData cast = (PointDoubleData)obj;

                return cast.x == this.x && cast.y == this.y;
            }
            return false;
        }
    }
}
