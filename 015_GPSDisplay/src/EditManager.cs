using System;
using System.Collections.Generic;
using System.Linq;

namespace GPSDisplay
{
    /// <summary>
    /// This class is used to manage editing the path. That means it should implement
    /// Undo and Redo functions, as well as generally keep track of the edits made.
    /// </summary>
    public class EditManager<T>
    {
        /// <summary>
        /// Tracks the state buffer.
        /// </summary>
        private List<T> stateBuffer;
        /// <summary>
        /// Keeps index in the buffer, which points to the 'current' state. 
        /// For instance, if we save initial state is added, this index points to that
        /// point. This index may not directly correspond to the 'latest' edit.
        /// This would only be true if thsis is zero.
        /// This variable will correspond when Undo and Redo states are called.
        /// </summary>
        private int currentState = 0;

        /// <summary>
        /// An index of -1 means no state has been added yet.
        /// </summary>
        public EditManager()
        {
            stateBuffer = new List<T>();
            currentState = -1;
        }

        /// <summary>
        /// Adding after an Undo drops every later state, so redo history branches away. For
        /// example, with states A,B,C, an Undo to B and then adding D leaves A,B,D.
        /// </summary>
        public void AddState(T state)
        {
            //if the states aren't equal, work to be performed            
            //remove all states after current state in the case that an Undo is followed by an
            //add state. In intution this should remove the foward states when branching occurs
            if (currentState != stateBuffer.Count)
            {
                stateBuffer.RemoveRange(currentState + 1, stateBuffer.Count - currentState - 1);                
            }
            
            // After the add, currentState always indexes the last element of the buffer.
            currentState++;
            stateBuffer.Add(state);
        }

        public void Clear()
        {
            stateBuffer.Clear();
            currentState = -1;
        }

        public T Redo()
        {
            //if trying to redo when at the end of the buffer, restore the count and throw exception
            currentState++;
            // A failed Redo restores the index to the last state before throwing, so the manager
            // stays usable.
            if (currentState >= stateBuffer.Count)
            {
                currentState = stateBuffer.Count - 1;
                throw new ArgumentException("No state left to Redo to");
            }
            //assert currentState < stateBuffer.Count            
            T state = stateBuffer[currentState];
            return state;                         
        }

        public bool CanRedo()
        {
            return currentState + 1 < stateBuffer.Count;
        }

        public bool CanUndo()
        {
            // Index 0 holds the initial state, so there is nothing to undo to from there.
            return stateBuffer.Count > 0 && currentState > 0;
        }

        public T Undo()
        {
            //Undo reurns the first element not in the current position
            if (stateBuffer.Count == 0)
            {
                throw new ArgumentException("No state left to Redo to.");
            }

            // Undo never goes below the first state; a call at index 0 throws instead.
            if (currentState == 0)
            {
                throw new ArgumentException("No state left to Redo to.");
            }

            currentState--;

            if (currentState < 0)
            {
                currentState = stateBuffer.Count;
                return default(T);
            }
            
            //assert currentState < stateBuffer.Count
            T state = stateBuffer[currentState];
            return state;            
        }

    }    
}
