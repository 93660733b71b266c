/*
 * Keeps a table with one row per call-control feature index, from 0 to
 * Defines.FTR_CALLCONTROL_COUNT minus one. Each row holds a minimum and a maximum integer. Range
 * features write both bounds through addMinMax. On/off features go through addBoolean or its alias
 * set, which write the same flag value into both slots. Writes with an out-of-range index are
 * silently ignored.
 */
namespace SipCSTA
{
    public class SipCSTAFTRCallControlConfiguration
    {
        private readonly int size;
        private readonly int[,] map;

        public SipCSTAFTRCallControlConfiguration()
        {
            size = Defines.FTR_CALLCONTROL_COUNT;
            map = new int[size, Defines.FTR_DATALEN];
            for (int i = 0; i < size; ++i)
                for (int j = 0; j < Defines.FTR_DATALEN; ++j)
                    map[i, j] = 0;
        }

        public void addMinMax(int index, int min, int max)
        {
            if (index < 0 || index >= size)
                return;
            map[index, Defines.FTR_DATA_MINVALUE] = min;
            map[index, Defines.FTR_DATA_MAXVALUE] = max;
        }

        public void addBoolean(int index, bool available)
        {
            if (index < 0 || index >= size)
                return;
            int value = (available) ? Defines.TRUE : Defines.FALSE;
            map[index, Defines.FTR_DATA_MINVALUE] = value;
            map[index, Defines.FTR_DATA_MAXVALUE] = value;
        }

        public void set(int index, bool available)
        {
            addBoolean(index, available);
        }

        /// <summary>
        /// An out-of-range index returns 0, the same value as a row that was never set, so callers
        /// cannot tell the two apart.
        /// </summary>
        public int MinValue(int index)
        {
            if (index < 0 || index >= size)
                return 0;
            return map[index, Defines.FTR_DATA_MINVALUE];
        }

        public int MaxValue(int index)
        {
            if (index < 0 || index >= size)
                return 0;
            return map[index, Defines.FTR_DATA_MAXVALUE];
        }
    }
}
