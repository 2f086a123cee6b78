/*
 * Pairs an event ID with the index derived from it, with value equality so instances can serve as
 * keys in hashed collections.
 */
using BradeTra.Payload;

namespace BradeTra.Payload
{
    public class EventWithIndex
    {
        public uint ID { get; set; }

        public uint EventIndex { get; set; }

        /// <summary>
        /// Both arguments come from the parameter's SecondaryID, so ID keeps the full secondary
        /// value and EventIndex is that value divided by 128.
        /// </summary>
        public EventWithIndex(ParamID paramID) : this (paramID.SecondaryID, paramID.SecondaryID) { }

        public EventWithIndex(uint id, uint index)
        {
            ID = id;
            // The index argument is divided by 128 rather than stored as given.
            EventIndex = EventID.ParseEventIndexFrom(index);
        }

        /// <summary>
        /// Equals is overridden together with GetHashCode, so hashed collections treat equal
        /// instances as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj != null && obj is EventWithIndex)
            {
                EventWithIndex other = (EventWithIndex)obj;
                return other.ID == ID && other.EventIndex == EventIndex;

            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (ID.GetHashCode() * 397) ^ EventIndex.GetHashCode();
            }
        }
    }
}
