/*
 * Defines messages for button presses and indicator updates in three forms. The first is a single
 * INDICATOR_ID with a byte state. The second is a batch stored as an Int16 id array plus a byte
 * state array. The third is a V2 batch of IndicatorUpdateMsgV2 entries with a bool state, or of
 * IndicatorGaugeUpdateMsg entries with an Int16 value. Only the Int16 batch constructor converts
 * data; the others store what they are given.
 */
using System;
using mototrbo_lib.XCMP;

namespace TurboVUi
{
    public class PressButtonMsg
    {
        public PUI_ID id;
        public PUI_STATE state;
        public PressButtonMsg() { }
        public PressButtonMsg(PUI_ID id, PUI_STATE state)
        {
            this.id = id;
            this.state = state;
        }
    }

    public class IndicatorUpdateMsg
    {
        public INDICATOR_ID ind_id;
        /// <summary>
        /// state is a byte, so it holds 0 to 255 with no further meaning enforced here.
        /// </summary>
        public byte state;
        public IndicatorUpdateMsg() { }
        public IndicatorUpdateMsg(INDICATOR_ID ind_id, byte state)
        {
            this.ind_id = ind_id;
            this.state = state;
        }
    }

    
    public class IndicatorsUpdateMsg
    {
        /// <summary>
        /// Ids are kept as Int16 rather than INDICATOR_ID, so readers cast back to the enum to use
        /// them.
        /// </summary>
        public  Int16[] ind_id;
        public byte[] state;
        
        public IndicatorsUpdateMsg() { }
        public IndicatorsUpdateMsg(INDICATOR_ID[] ind_id, byte[] state)
        {
            // Array.ConvertAll casts each enum value to Int16 in order, so an id with underlying
            // value 5 at index 2 becomes (Int16)5 at index 2. A null ind_id throws
            // ArgumentNullException, and nothing checks that state has the same length.
            this.ind_id = Array.ConvertAll<INDICATOR_ID, Int16>(ind_id, value => (Int16)value);
            this.state = state;
        }
     
    }

    public class IndicatorsUpdateMsgV2
    {
        public IndicatorUpdateMsgV2[] Indicators;

        public IndicatorsUpdateMsgV2()
        {
        }
        public IndicatorsUpdateMsgV2(IndicatorUpdateMsgV2[] indicators)
        {
            // The array is kept by reference, and the parameterless constructor leaves it null;
            // IndicatorGaugesUpdateMsg below behaves the same way.
            this.Indicators = indicators;
        }
    }

    public class IndicatorGaugesUpdateMsg
    {
        public IndicatorGaugeUpdateMsg[] IndicatorGauges;

        public IndicatorGaugesUpdateMsg()
        {
        }
        public IndicatorGaugesUpdateMsg(IndicatorGaugeUpdateMsg[] indicatorGauges)
        {
            this.IndicatorGauges = indicatorGauges;
        }
    }

    public class IndicatorUpdateMsgV2
    {
        public IndicatorIdType IndicatorId;
        public bool IndicatorState;

        public IndicatorUpdateMsgV2()
        {
        }
        public IndicatorUpdateMsgV2(IndicatorIdType indicatorId, bool indicatorState)
        {
            this.IndicatorId = indicatorId;
            this.IndicatorState = indicatorState;
        }
    }

    public class IndicatorGaugeUpdateMsg
    {
        public IndicatorIdType IndicatorId;
        /// <summary>
        /// IndicatorValue is an Int16, so it holds -32768 to 32767.
        /// </summary>
        public Int16 IndicatorValue;

        public IndicatorGaugeUpdateMsg()
        {

        }

        public IndicatorGaugeUpdateMsg(IndicatorIdType indicatorId, Int16 indicatorValue)
        {
            this.IndicatorId = indicatorId;
            this.IndicatorValue = indicatorValue;
        }
    }


}
