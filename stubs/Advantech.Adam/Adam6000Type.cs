// Stands in for Advantech's ADAM .NET library (Advantech.Adam): the ADAM-6000 module types.
namespace Advantech.Adam
{
    public enum Adam6000Type
    {
        None = 0,
        Adam6015,
        Adam6017,
        Adam6018,
        Adam6024,
        Adam6050,
        Adam6051,
        Adam6052,
        Adam6055,
        Adam6060,
        Adam6066
    }
}
