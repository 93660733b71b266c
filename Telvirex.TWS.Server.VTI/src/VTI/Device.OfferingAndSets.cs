/*
 * Answers offering calls for a device, optionally with forward information; lists the device sets
 * a device exposes; and provides the device list that creates and registers Device objects. The
 * string-id entry points look up a call object with getTelcomByCCoId and pass it to the ref-based
 * methods. Those methods run a fixed chain of checks, write the forward number, mode and delay
 * into the call's forward action, and then send a one-element call action list through
 * SendAction_CallList. CDeviceList adds each Device it creates to its base list and points the
 * static Device.DevicesList at itself.
 */
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using PopcV3;
using PopcV3.MODULEPOPC;
using System.ServiceModel;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using Telvirex.TWS.Server.VTI;
using Unigone.Asn1RT.Type;
using ForwardInfo = PopcV3.MODULEPOPC.ForwardInfo;
using TWS_Constants;
using TWS_Constants;

namespace Telvirex.TWS.Server.VTI
{
    #region Device

    public partial class Device : CGenericDevice, IDevice
    {

        #region ********** answer call

        /// <summary>
        /// Answers a call: Reply or Pick up.
        /// </summary>
        /// <param name="telCom"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError AcceptOfferingCallWithForwardInfo(ref TelComArgument telCom, string szForwardNumber, int delay)
        {

            // The entry trace is written before the null check, so it appears even for calls that
            // return ArgumentError.
            Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD, m_Device);
            // A null telCom skips everything below and returns ArgumentError, for example when the
            // id overload's lookup found no call. Each failed check inside returns GenericError
            // instead.
            if (telCom != null)
            {
                //* 039 V7.1 Callback on no-answer management : Alert on call/Hold -> Answer (Pick up/Reply)
                if (isFactelActionOk(ref telCom, 39) == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO, m_Device);
                    return TWS_Constants.EError.GenericError;
                }
                // The checks must stay in this order: each later check calls com2() or comNum(),
                // which the earlier checks guard. Each failure writes its own trace message, so
                // the log shows which precondition stopped the answer.
                if (telCom.HasCom2() == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_NO_CONNECTION, m_Device);
                    return TWS_Constants.EError.GenericError;
                }
                if (telCom.com2().IsComNum() == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_IS_COMNUM, m_Device);
                    return TWS_Constants.EError.GenericError;
                }
                if (telCom.com2().comNum().actionNumList().HasAction_Forward() == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_ACTION_FORWARD, m_Device);
                    return TWS_Constants.EError.GenericError;
                }

                // szForwardNumber must not be null, because its Length is read here. The buffer
                // gets one byte per character, so a 10-character number gives a 10-byte array for
                // ToolsBox.StringToByte to fill.
                byte[] byteForward = new byte[szForwardNumber.Length];
                ToolsBox.StringToByte(szForwardNumber, ref byteForward);

                // The forward action is taken from telCom's own structure, so the values set below
                // travel with telCom into SendAction_CallList.
                ActionNumList._action_Forward forward = telCom.com2().comNum().actionNumList().action_Forward();
                ForwardParams._delayedForward delayedFw = new ForwardParams._delayedForward();
                ForwardInfo._forwardParams modeInfo = new ForwardInfo._forwardParams();

                forward.forwardNumber().internalNumber().SetValue(byteForward);
                // This overload always uses mode 9, the value the overload below documents as busy
                // or no answer. That overload instead takes the mode from its caller.
                forward.forwardMode().SetValue(9L);
                // The delay is nested in two layers. It is set on the delayed-forward node, which
                // goes into the forward params choice, which is stored on the forward action. Each
                // inner node gets its value before it is attached.
                delayedFw.SetValue(delay);
                modeInfo.delayedForward().SetValue(delayedFw);
                forward.forwardParams().SetValue(modeInfo);


                // The call action list is built fresh on each call and holds exactly one FacTel
                // element.
                ActionCallList _actionCallList = new ActionCallList();
                ActionChoice _actionChoice = _actionCallList.action_FacTel().NewElement();
                _actionChoice.SetValue(27L);
                // NewElement returns an ActionChoice, but Add takes the sequence element type.
                // Casting through object compiles without a declared conversion and throws
                // InvalidCastException at run time if the object is not of that type.
                _actionCallList.action_FacTel().Add((ActionChoiceSeqOf32._element_)(object)_actionChoice);

                // The status from SendAction_CallList is returned unchanged, so callers see the
                // send result rather than a value from this method.
                return SendAction_CallList(ref telCom, 2,
                         _actionCallList);
            }

            return TWS_Constants.EError.ArgumentError;
        }




        /// <summary>
        /// Answers a call with forward information
        /// </summary>
        /// <param name="telCom"></param>
        /// <param name="szForwardNumber">forward number</param>
        /// <param name="delay">delay before forwarding in seconds</param>
        /// <param name="forwardMode">Forward mode if not unconditional: 1 -> busy forward, 2 -> No answer forward, 9 -> busy or No Answer </param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError AcceptOfferingCallWithForwardInfo(ref TelComArgument telCom, string szForwardNumber, int delay, int forwardMode)
        {

            // This overload matches the one above except that the forward mode comes from the
            // caller.
            Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD, m_Device);
            if (telCom != null)
            {
                //* 039 V7.1 Callback on no-answer management : Alert on call/Hold -> Answer (Pick up/Reply)
                if (isFactelActionOk(ref telCom, 39) == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO, m_Device);
                    return TWS_Constants.EError.GenericError;
                }
                if (telCom.HasCom2() == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_NO_CONNECTION, m_Device);
                    return TWS_Constants.EError.GenericError;
                }
                if (telCom.com2().IsComNum() == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_IS_COMNUM, m_Device);
                    return TWS_Constants.EError.GenericError;
                }
                if (telCom.com2().comNum().actionNumList().HasAction_Forward() == false)
                {
                    Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_ACTION_FORWARD, m_Device);
                    return TWS_Constants.EError.GenericError;
                }

                byte[] byteForward = new byte[szForwardNumber.Length];
                ToolsBox.StringToByte(szForwardNumber, ref byteForward);
                ActionNumList._action_Forward forward = telCom.com2().comNum().actionNumList().action_Forward();
                ForwardParams._delayedForward delayedFw = new ForwardParams._delayedForward();
                ForwardInfo._forwardParams modeInfo = new ForwardInfo._forwardParams();

                forward.forwardNumber().internalNumber().SetValue(byteForward);
                // forwardMode is widened to long without any range check, so any int reaches the
                // forward action as given.
                forward.forwardMode().SetValue((long)forwardMode);
                delayedFw.SetValue(delay);
                modeInfo.delayedForward().SetValue(delayedFw);
                forward.forwardParams().SetValue(modeInfo);


                ActionCallList _actionCallList = new ActionCallList();
                ActionChoice _actionChoice = _actionCallList.action_FacTel().NewElement();
                _actionChoice.SetValue(27L);
                _actionCallList.action_FacTel().Add((ActionChoiceSeqOf32._element_)(object)_actionChoice);

                return SendAction_CallList(ref telCom, 2,
                         _actionCallList);
            }

            return TWS_Constants.EError.ArgumentError;
        }





        /// <summary>
        /// Answers to Offering Call
        /// </summary>
        /// <param name="telcomId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TWS_Constants.EError AcceptOfferingCall(string telcomId)
        {
            // The trace records the id before it is validated.
            Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL, telcomId, m_Device);
            if (telcomId == null)
            {
                return TWS_Constants.EError.ArgumentError;
            }

            // The lookup result is passed on without a null check; handling a missing call is left
            // to AnswerOfferingCall.
            TelComArgument telCom = getTelcomByCCoId(telcomId);
            return AnswerOfferingCall(ref telCom);
        }



        /// <summary>
        /// Answers a call with forward information.
        /// </summary>
        /// <param name="telcomId"></param>
        /// <param name="szForwardNumber">forward number</param>
        /// <param name="delay">delay before forwarding in seconds</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TWS_Constants.EError AcceptOfferingCallWithForwardInfo(string telcomId, string szForwardNumber, int delay)
        {
            // This trace also records the forward number, unlike the ref overload's trace.
            Prironor.Trace.ClTrace.WriteLine(TraceMsgClasse.ACCEPT_OFFERING_CALL_WITH_FORWARD2, telcomId, m_Device, szForwardNumber);
            if (telcomId == null)
            {
                return TWS_Constants.EError.ArgumentError;
            }

            // If no call matches the id, telCom is null and the ref overload returns
            // ArgumentError.
            TelComArgument telCom = getTelcomByCCoId(telcomId);
            return AcceptOfferingCallWithForwardInfo(ref telCom, szForwardNumber, delay);
        }


        #endregion ********** answer call




        #region ********** Gestion des devices sets

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CGenericDeviceSet[] getMyDeviceSetList()
        {

            // Builds one set entry, or two when the device has a second number. Both entries use
            // Msg0 as their first argument, and the second entry uses Msg1 as its second argument.
            List<CGenericDeviceSet> deviceList = new List<CGenericDeviceSet>();

            // dans le cas d'un 2ieme N°-set 2eme N° propre à l'alcatel
            if (m_CDevice.IsOneNumber)
            {
                // set piquage
                deviceList.Add(new CGenericDeviceSet(TWS_Constants.TraceMsgClasseGenericClass.Msg0, TWS_Constants.TraceMsgClasseGenericClass.Msg0, m_pbxType, m_ProtocolType, string.Empty, true, ""));
                //set dialogue modem
                deviceList.Add(new CGenericDeviceSet(TWS_Constants.TraceMsgClasseGenericClass.Msg0, TWS_Constants.TraceMsgClasseGenericClass.Msg1, m_pbxType, m_ProtocolType, string.Empty, true, ""));
            }
            else
            {
                // Without a second number only the first entry is added, so the array has length 1
                // instead of 2.
                deviceList.Add(new CGenericDeviceSet(TWS_Constants.TraceMsgClasseGenericClass.Msg0, TWS_Constants.TraceMsgClasseGenericClass.Msg0, m_pbxType, m_ProtocolType, string.Empty, true, ""));
            }

            return deviceList.ToArray();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TWS_Constants.EError setMyActiveDeviceSet(string szId)
        {
            return TWS_Constants.EError.Ok;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TWS_Constants.EError setMyActiveDeviceSetByName(string szName)
        {
            return TWS_Constants.EError.Ok;
        }

        #endregion ********** Gestion des devices sets

    }

    #endregion Device


    #region CDeviceList

    /// <summary>
    /// A device list that adds Device-typed add and create methods on top of the generic list.
    /// Every create call also makes this list the one Device.DevicesList refers to.
    /// </summary>
    [System.Serializable]
    public class CDeviceList : CGenericDeviceList, IGenericDeviceList
    {
        /// <summary>
        /// This hides the base Add with new, so only calls made through a CDeviceList reference
        /// reach it. Calls through a CGenericDeviceList reference go straight to the base Add.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void Add(Device newDev)
        {
            base.Add(newDev);
        }


        /// <summary>
        /// retourne un device 
        /// </summary>
        /// <param name="szDevice"></param>
        /// <param name="domain"></param>
        /// <param name="deviceType"></param>
        /// <param name="genericApplication"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericDevice createDevice(string szDevice, TWS_Database.CDomain domain, TWS_Constants.EServiceDeviceType deviceType,
                                                            ref CGenericApplication genericApplication)
        {
            // genericApplication is passed by ref into the Device constructor, so any reassignment
            // there reaches the caller.
            IDevice _device = new Device(szDevice, domain, deviceType, ref genericApplication);
            base.Add(_device);
            // Device.DevicesList is set through the type name, so the list that created a device
            // most recently replaces any earlier one there.
            Device.DevicesList = this;
            return _device;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericDevice createDevice(CContact user, CDevice device, TWS_Database.CDomain domain,
                                                                ref CGenericApplication genericApplication)
        {
            // This overload builds the device from a contact and a database device record instead
            // of a device string and type, then registers it the same way.
            IDevice _device = new Device(user, device, domain, ref genericApplication);
            base.Add(_device);
            Device.DevicesList = this;
            return _device;
        }

        /// <summary>
        /// The explicit interface member is reached only through an IGenericDeviceList reference
        /// and passes any object to the base list without a type check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IGenericDeviceList.Add(object newDev)
        {
            base.Add(newDev);
        }

        /// <summary>
        /// Forwards all five supervisor arguments to the base list unchanged and returns its
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IGenericDeviceList.AddSupervisor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            return base.AddSupervisor(szApp, szDevice, szIpClient, iPort, iAlertType);
        }
    }

    #endregion CDeviceList
}
