/*
 * Holds a set of on/off call-action flags that is passed around as one object through both
 * data-contract and runtime serialization. Each flag is a plain boolean property over a private
 * field, and a false flag is left out of data-contract output. reset() clears some of the flags so
 * the same instance can be reused.
 */
using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Both attributes are present, so data-contract serializers read the marked properties while
    /// runtime serializers copy the private fields directly.
    /// </summary>
    [DataContract()]
    [Serializable()]
    public class CCallAction
    {
        /// <summary>
        /// Every backing field starts false on construction, so a new instance allows no action
        /// until a caller sets one.
        /// </summary>
        private bool release;
        private bool answer;
        private bool answerWithVideo;
        private bool hold;
        private bool unHold;
        private bool recover;
        private bool transfer;
        private bool swaphold;
        private bool conference;
        private bool dropConference;
        private bool holdConference;
        private bool unholdConference;
        private bool callback;
        private bool singleStepTransfer;
        private bool divertCall;
        /// <summary>
        /// With EmitDefaultValue false, a false flag is not written out; on reading, a missing
        /// member leaves its field at the default false, so the round trip keeps the value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool Release
        {
            get { return release; }
            set { release = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public bool Answer
        {
            get { return answer; }
            set { answer = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool AnswerWithVideo
        {
            get { return answerWithVideo; }
            set { answerWithVideo = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool Hold
        {
            get { return hold; }
            set { hold = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool UnHold
        {
            get { return unHold; }
            set { unHold = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool Recover
        {
            get { return recover; }
            set { recover = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool Transfer
        {
            get { return transfer; }
            set { transfer = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool Swaphold
        {
            get { return swaphold; }
            set { swaphold = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool Conference
        {
            get { return conference; }
            set { conference = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool DropConference
        {
            get { return dropConference; }
            set { dropConference = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool HoldConference
        {
            get { return holdConference; }
            set { holdConference = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool UnholdConference
        {
            get { return unholdConference; }
            set { unholdConference = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool Callback
        {
            get { return callback; }
            set { callback = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool SingleStepTransfer
        {
            get { return singleStepTransfer; }
            set { singleStepTransfer = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public bool DivertCall
        {
            get { return divertCall; }
            set { divertCall = value; }
        }
        /// <summary>
        /// Clears nine flags through their setters: Release, Answer, Hold, UnHold, Recover,
        /// Transfer, Swaphold, Conference and Callback.
        /// </summary>
        public void reset()
        {
            // AnswerWithVideo, DropConference, HoldConference, UnholdConference,
            // SingleStepTransfer and DivertCall keep their values here, so a caller that needs
            // them false must set them itself.
            Release = false;
            Answer = false;
            Hold = false;
            UnHold = false;
            Recover = false;
            Transfer = false;
            Swaphold = false;
            Conference = false;
            Callback = false;
        }
    }
}
