/*
 * Builds one CSV line: each value is double-quoted, any double quote inside it becomes a single
 * quote, and the final comma is dropped.
 */
using System;

namespace DatabaseViewer
{
    public class CSVConverter
    {
        public string ToCSVString(params String[] str)
        {
            string result = "";
            foreach(string i in str)
            {
                string s = i.Replace('"', '\'');
                result += "\"" + s + "\",";
            }

            return result.Substring(0, result.Length - 1);
        }
    }
}
