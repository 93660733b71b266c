/*
 * Holds the distant-side settings of an RTP stream: a register or unregister command, a network
 * string, RTP and RTCP ids, codec type and subtype, a frame length and a payload type. It is
 * filled either by the constructor or by translating raw integer codes in setFromVTIVoiceOrder,
 * and ToString formats it for logs.
 */
using System;
using TWS_Constants;
using TWS_Logger;
using SelleNia;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    public class CGenericRTPEvent
    {
        public EVOCommand voCommand;
        public string distantNetwork;
        public Int32 distantRTPTsapId;
        public Int32 distantRTCPTsapId;
        public ERTCPCodecType distantcodecType;
        public ERTCPCodecSubType distantcodecSubType;
        public Int32 distantframesLength;
        public int rtpPayloadType;

        //------------------------------------------------------------
        public CGenericRTPEvent() { }

        //------------------------------------------------------------
        public CGenericRTPEvent(EVOCommand _voCommand, string _distantNetwork, Int32 _distantRTPTsapId, Int32 _distantRTCPTsapId,
            ERTCPCodecType _distantcodecType, ERTCPCodecSubType _distantcodecSubType, Int32 _distantframesLength)
        {
            // This constructor leaves rtpPayloadType at 0.
            voCommand = _voCommand;
            distantNetwork = _distantNetwork;
            distantRTPTsapId = _distantRTPTsapId;
            distantRTCPTsapId = _distantRTCPTsapId;
            distantcodecType = _distantcodecType;
            distantcodecSubType = _distantcodecSubType;
            distantframesLength = _distantframesLength;
        }

        //------------------------------------------------------------
        public void setFromVTIVoiceOrder(int _voCommand, string _distantNetwork, int _distantRTPTsapId, int _distantRTCPTsapId,
            int _distantcodecType, int _distantcodecSubType, int _distantframesNumber, int _payLoadType)
        {
            // Only 0 means register; every other command code, negative ones included, maps to
            // unregister.
            if (_voCommand == 0)
                voCommand = EVOCommand.VOCMD_REGISTER;
            else
                voCommand = EVOCommand.VOCMD_UNREGISTER;
            distantNetwork = _distantNetwork;
            distantRTPTsapId = _distantRTPTsapId;
            distantRTCPTsapId = _distantRTCPTsapId;
            rtpPayloadType = _payLoadType;
            // Codec types other than 0, 1 and 2 match no case, so codec type, subtype and frame
            // length keep their earlier values while the other fields are still overwritten.
            switch (_distantcodecType)
            {
                case 0:  // AUDIOFREQTYPE
                    distantcodecType = ERTCPCodecType.PCM;
                    // Subtype 18 maps to PMC_16000, 17 to PMC_8000, and any other code falls back
                    // to PMC_44100; the frame count is copied unchanged.
                    if (_distantcodecSubType == 18)
                        distantcodecSubType = ERTCPCodecSubType.PMC_16000;
                    else if (_distantcodecSubType == 17)
                        distantcodecSubType = ERTCPCodecSubType.PMC_8000;
                    else
                        distantcodecSubType = ERTCPCodecSubType.PMC_44100;
                    distantframesLength = _distantframesNumber;
                    break;
                case 1:  // VIDEO RTP_VIDEO_TYPE
                    distantcodecType = ERTCPCodecType.VIDEO;
                    distantcodecSubType = ERTCPCodecSubType.PMC_44100;
                    // Video scales the frame count by 30, e.g. 2 frames give a frame length of 60,
                    // and the subtype is forced to PMC_44100.
                    distantframesLength = _distantframesNumber * 30;
                    break;
                case 2:  // TEXT 
                    distantcodecType = ERTCPCodecType.TEXT;
                    // Text scales by 10, so 3 frames give 30; the subtype keeps its previous
                    // value.
                    distantframesLength = _distantframesNumber * 10;
                    break;
            }
        }

        //------------------------------------------------------------
        public override string ToString()
        {
            // The log line leaves out distantRTCPTsapId and rtpPayloadType.
            return string.Format("voCommand=[{0}] - distantNetwork=[{1}] - distantRTPTsapId=[{2}] - distantcodecType=[{3}] - distantcodecSubType=[{4}] - distantframesLength=[{5}]", voCommand.ToString(), distantNetwork, distantRTPTsapId, distantcodecType.ToString(), distantcodecSubType.ToString(), distantframesLength);
        }

    }
}
