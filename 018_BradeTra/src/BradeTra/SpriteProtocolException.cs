/*
 * Exception subclass that passes only a message text to Exception.
 */
using System;

namespace BradeTra {
    public class SpriteProtocolException : Exception {
        public SpriteProtocolException(String message)
            : base(message) {
        }
    }
}
