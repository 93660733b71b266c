/*
 * Builds the call-control feature table that getFeatureSupport returns, as a new object on each
 * call. Hold, conference, transfer and monitor get a min and max of 1. Distinctive ringing spans 0
 * to Defines.MAXVALUE. The remaining listed features are flagged on or off. Any feature not named
 * here keeps the 0 written by the table's constructor.
 */
using CSTAp3XMLEd3;
using SipCSTA;

namespace SipCSTA
{
    public class SipCSTAConfiguration
    {
        public SipCSTAFTRCallControlConfiguration getFeatureSupport() {
            SipCSTAFTRCallControlConfiguration ftrCallControl = new SipCSTAFTRCallControlConfiguration();
            ftrCallControl.addMinMax(Defines.FTR_CALLCONTROL_HOLD, 1, 1);

            ftrCallControl.addMinMax(Defines.FTR_CALLCONTROL_CONFERENCE, 1, 1);

            // set stores Defines.TRUE or Defines.FALSE in both the min and max slots of the
            // feature's row.
            ftrCallControl.set(Defines.FTR_CALLCONTROL_BRIDGE, false);

            ftrCallControl.addMinMax(Defines.FTR_CALLCONTROL_TRANSFER, 1, 1);
            ftrCallControl.addMinMax(Defines.FTR_CALLCONTROL_MONITOR, 1, 1);

            ftrCallControl.addMinMax(Defines.FTR_CALLCONTROL_DISTINCTIVE_RINGING, 0, Defines.MAXVALUE);

            ftrCallControl.set(Defines.FTR_CALLCONTROL_DND, true);
            ftrCallControl.set(Defines.FTR_CALLCONTROL_FWD, true);
            ftrCallControl.set(Defines.FTR_CALLCONTROL_MW, false);
            ftrCallControl.set(Defines.FTR_CALLCONTROL_CWD, false);

            ftrCallControl.set(Defines.FTR_CALLCONTROL_PRIVACY, false);

            return ftrCallControl;
        }
    }
}
