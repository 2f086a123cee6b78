using System;

namespace Selravel.GUI {
    /// <summary>
    /// Carries the thumb that moved and its value on the slider's scale.
    /// </summary>
    public class ValueChangedEvent : EventArgs {
        private MultiHandleThumb thumb;
        private decimal value;

        public ValueChangedEvent(MultiHandleThumb thumb, decimal value) {
            this.thumb = thumb;
            this.value = value;
        }

        public MultiHandleThumb Thumb
        {
            get {
                return this.thumb;
            }
        }

        public decimal Value
        {
            get {
                return this.value;
            }
        }
    }

    /// <summary>
    /// Carries the thumb that was clicked.
    /// </summary>
    public class ThumbSelectedEvent : EventArgs {
        private MultiHandleThumb thumb;

        public ThumbSelectedEvent(MultiHandleThumb thumb) {
            this.thumb = thumb;
        }

        public MultiHandleThumb Thumb
        {
            get {
                return this.thumb;
            }
        }
    }
}
