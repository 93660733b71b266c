/*
 * Holds one monitor's sizes, its full and work-area rectangles, and its flags as filled by
 * SideBarManager; the collection keeps monitors in enumeration order.
 */
using System.Collections.Generic;

namespace AlriMex
{
    public class DisplayInfo
    {
        public string Availability { get; set; }

        public string ScreenHeight { get; set; }

        public string ScreenWidth { get; set; }

        public RECT MonitorArea { get; set; }

        public RECT WorkArea { get; set; }
    }

    public class DisplayInfoCollection : List<DisplayInfo>
    {
    }
}
