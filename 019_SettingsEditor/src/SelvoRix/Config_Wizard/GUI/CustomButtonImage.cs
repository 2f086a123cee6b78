/*
 * Maps a wizard control function to its toolbar icon, taken from CommonImages.
 */
using System.Drawing;

namespace SelvoRix.Config_Wizard.GUI
{
    /// <summary>
    /// A toolbar button's icon for the function of its action.
    /// </summary>
    public static class CustomButtonImage
    {
        public static Image GetImage(WizardControlFunction function)
        {
            switch (function)
            {
                case WizardControlFunction.AudioCall: return CommonImages.GetImage(CommonImageEnum.MicrophoneImage);
                case WizardControlFunction.TextMessage: return CommonImages.GetImage(CommonImageEnum.TextMessageImage);
                case WizardControlFunction.SendEmergency: return CommonImages.GetImage(CommonImageEnum.EmergencyImage);
                case WizardControlFunction.Telemetry: return CommonImages.GetImage(CommonImageEnum.TelemetryDevice);
                case WizardControlFunction.PButton: return CommonImages.GetImage(CommonImageEnum.PButtonImage);
                // Any function not listed gets the exception image.
                default: return CommonImages.GetImage(CommonImageEnum.EXCEPTION_IMAGE);
            }
        }
    }
}
