/*
 * Two test settings messages, both disabled by default: one for simulated GPS radios with a count,
 * an update rate in seconds and a start id of 1, one for received-call wait and length ranges.
 */
namespace TurboVUi
{
    public class SetGPSTestParamsMsg
    {
        public bool Enabled = false;
        public int GpsTotalRadios = 0;
        public int GpsUpdateRateInSecs = 0;
        public int GpsStartId = 1;

        public SetGPSTestParamsMsg()
        {
        }
    }
    public class SetTestParamsMsg
    {
        public bool Enabled = false;
        public int RxCallWaitMin;
        public int RxCallWaitMax;
        public int RxCallLenMin;
        public int RxCallLenMax;

        public SetTestParamsMsg()
        {
        }
    }
}
