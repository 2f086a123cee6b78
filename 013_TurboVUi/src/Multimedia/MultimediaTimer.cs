/*
 * Holds timer period limits and the one-shot versus periodic timer mode.
 */
namespace Multimedia
{
    public struct TimerCaps
    {
        public int periodMin;
        public int periodMax;
    }

    public enum TimerMode
    {
        OneShot,
        Periodic
    }
}
