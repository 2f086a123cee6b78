/*
 * Renders one numeric comparison as a SQL condition fragment of the form [column] op value. The
 * column name is bracket-quoted. The value is left bare when it reads as a number and becomes a
 * quoted string literal otherwise. An operator outside the five enum values yields an empty
 * string.
 */
using System.Globalization;
using System.Text;

namespace DBManagerLib
{
    public class NumericExpression : Expression
    {
        public enum NumberCompare
        {
            LESS_THAN,
            LESS_THAN_EQUALS,
            EQUALS,
            MORE_THAN,
            MORE_THAN_EQUALS
        };

        const string LESS_THAN = "<";
        const string LESS_THAN_EQUALS = "<=";
        const string EQUALS = "=";
        const string MORE_THAN = ">";
        const string MORE_THAN_EQUALS = ">=";

        string operand1;
        string operand2;
        NumberCompare op;

        public NumericExpression(string operand1, NumberCompare op, string operand2)
        {
            this.operand1 = operand1;
            this.operand2 = operand2;
            this.op = op;
        }

        /// <summary>
        /// Integers and finite reals are parsed with the invariant culture and returned unchanged,
        /// so "42" and "3.5" stay bare. Anything else is wrapped in single quotes with inner quotes
        /// doubled, so O'Neil becomes 'O''Neil'. Null passes through as null.
        /// </summary>
        private static string FormatValue(string value)
        {
            if (value == null)
                return value;
            long integer;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
                return value;
            double real;
            // NaN and infinities parse as doubles but are rejected here, so a value of "NaN" is
            // emitted quoted as 'NaN'.
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out real)
                && !double.IsNaN(real) && !double.IsInfinity(real))
                return value;
            return "'" + value.Replace("'", "''") + "'";
        }

        public string Representation(int depthLevel)
        {
            // A ] inside the name is doubled so the bracket quoting stays closed; a null name
            // concatenates as empty, giving [].
            string column = operand1 == null ? null : operand1.Replace("]", "]]");
            string value = FormatValue(operand2);
            string result = "";
            switch (op)
            {
                // Example: operand1 "Speed", EQUALS, operand2 "10" produces [Speed] = 10.
                case NumberCompare.EQUALS:
                    result = "[" + column + "] = " + value;
                    break;
                case NumberCompare.LESS_THAN:
                    result = "[" + column + "] < " + value;
                    break;
                case NumberCompare.LESS_THAN_EQUALS:
                    result = "[" + column + "] <= " + value;
                    break;
                case NumberCompare.MORE_THAN:
                    result = "[" + column + "] > " + value;
                    break;
                case NumberCompare.MORE_THAN_EQUALS:
                    result = "[" + column + "] >= " + value;
                    break;
                default:
                    result = "";
                    break;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(result);
            return builder.ToString();
        }
    }
}
