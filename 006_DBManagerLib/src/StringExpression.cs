/*
 * Renders one text comparison on a column as a SQL fragment. EQUALS gives an exact match, and
 * CONTAINS gives a LIKE test with the value wrapped in % wildcards. Both operands are escaped for
 * their quoting before formatting.
 */
using System;

namespace DBManagerLib
{
    public class StringExpression : Expression
    {
        public enum StringComparison
        {
            EQUALS, //exact match, good for rowid or type and ect
            CONTAINS //Finds any data with matching string inside, useful for the keywords conditions
        };

        const string CONTAINS = "like";
        const string EQUALS = "=";

        StringComparison op;
        string operand1;
        string operand2;

        public StringExpression(string operand1, StringComparison op, string operand2)
        {
            this.operand1 = operand1;
            this.operand2 = operand2;
            this.op = op;
        }

        public string Representation(int depthLevel)
        {
            // Doubling ] keeps the bracketed column name closed, and doubling ' keeps the value
            // inside its single quotes.
            string column = operand1 == null ? null : operand1.Replace("]", "]]");
            string value = operand2 == null ? null : operand2.Replace("'", "''");
            string result = "";
            switch(op)
            {
                // Example: ("Name", CONTAINS, "ab") yields [Name] like '%ab%'; a null value
                // formats as empty, giving '%%'.
                case StringComparison.CONTAINS:
                    result = String.Format("[{0}] {1} '%{2}%'", column, CONTAINS, value);
                    break;
                case StringComparison.EQUALS:
                    result = String.Format("[{0}] {1} '{2}'", column, EQUALS, value);
                    break;
                default:
                    result = "";
                    break;
            }
            String levelString = "";
            return levelString + result;
        }
    }
}
