/*
 * Carries a changed field's index and its new text to event handlers; FieldIndex starts at 0 and
 * Text at null until set.
 */
using System;

namespace Selravel.GUI
{
    public class FieldChangedEventArgs : EventArgs
    {
        private int _fieldIndex = 0;
        private string _text;
        public int FieldIndex
        {
            get { return _fieldIndex; }
            set { _fieldIndex = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public FieldChangedEventArgs()
        {

        }
    }
}
