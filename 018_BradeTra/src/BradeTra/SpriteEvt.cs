using System;

namespace BradeTra
{
	/// <summary>
	/// This is an event that holds an id and a type. The constructor always sets the type to 0.
	/// </summary>
	public class SpriteEvt
	{
		private uint m_eventID;

        /// <summary>
        /// Gets or sets the event id of this event.
        /// </summary>
		public uint EventID
		{
			get{return m_eventID;}
			set{m_eventID = value;}
		}

        /// <summary>
        /// Gets or sets the event type (future)
        /// </summary>
		private uint m_type;
		/// <summary>
		/// Only the setter changes this from the 0 that the constructor assigns.
		/// </summary>
		public uint Type
		{
			get{return m_type;}
			set{m_type = value;}
		}

		/// <summary>
		/// This always returns an empty string.
		/// </summary>
		public string Description()
		{
 			return "";
		}

		/// <summary>
		/// Creates a new instance of a sprite event (of type 0).
		/// </summary>
        /// <param name="eventID">The event id of this event.</param>
		public SpriteEvt(uint eventID)
		{
			EventID = eventID;
			Type = 0;
		}
	}
}
