/*
 * Lets a display receive the converter it applies to speeds.
 */
namespace DatabaseViewer
{
    public interface ISpeedDisplay
    {
        SelvoRix.IDistanceConvert SpeedConverter { get; set; }
    }
}
