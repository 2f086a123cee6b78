/*
 * Holds one marker's display state and its stopped, available and emergency flags, and gives the
 * class value equality so two instances with the same four values compare and hash alike. Every
 * setter is private, so values are fixed at construction.
 */
using System.Resources;
using GMap.NET;
using GMap.NET.WindowsForms.Markers;
using System.Windows.Forms;
using GMap.NET.WindowsForms;
using SelvoRix;
using Shared;
using GPSHandler;
using ComponentFactory.Krypton.Toolkit;
namespace GPSDisplay.MapGUI
{
    public class CachedUserState
    {
        #region Properties
        public UserMarkerState UserMarkerState { get; private set; }
        public bool IsStopped { get; private set; }
        public bool IsEmergency { get; private set; }
        public bool IsAvailable { get; private set; }
        #endregion

        #region Ctor
        public CachedUserState(UserMarkerState state, bool isAvailable, bool isStopped, bool isEmergency)
        {
            this.UserMarkerState = state;
            this.IsAvailable = isAvailable;
            this.IsStopped = isStopped;
            this.IsEmergency = isEmergency;
        }
        #endregion

        #region Hash Code
        public override int GetHashCode()
        {
            int hash = 0;
            switch (this.UserMarkerState)
            {
                case UserMarkerState.Hovered:
                    hash = 100;
                    break;
                case UserMarkerState.Normal:
                    hash = 200;
                    break;
                case UserMarkerState.Selected:
                    hash = 300;
                    break;
            }

            // Each listed state has its own hundreds base, and a state not listed keeps 0. Flag
            // weights 10, 15 and 20 add up to distinct totals from 0 to 45, so flag sets never
            // collide within a state. For example, Selected, stopped and emergency gives 300 + 10
            // + 20 = 330.
            if (this.IsStopped)
                hash += 10;
            if (this.IsAvailable)
                hash += 15;
            if (this.IsEmergency)
                hash += 20;
            return hash;
        }

        public override bool Equals(object obj)
        {
            // A null argument or one of another type returns false. Otherwise all four values must
            // match, the same values the hash uses.
            CachedUserState state = obj as CachedUserState;
            if (state == null)
                return false;

            return state.IsAvailable == this.IsAvailable &&
                state.IsEmergency == this.IsEmergency &&
                state.IsStopped == this.IsStopped &&
                state.UserMarkerState == this.UserMarkerState;
        }
        #endregion
    }
}
