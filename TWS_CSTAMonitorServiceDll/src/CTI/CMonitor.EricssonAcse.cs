/*
 * Builds an ACSE association request (AARQ) for a CSTA phase III link and sends it through the
 * provider registered under a given key. The request carries the provider's PBX link username and
 * password packed into one hand-built ASN.1 TLV buffer as the calling authentication value. It
 * also carries user information listing the required CSTA switching, event-report and
 * status-reporting functions, with the supplied-functions list copied from the required list. The
 * send and its trace run under a lock on the provider entry, and any exception is logged and
 * turned into a -1 return.
 */
using System;

using System.Runtime.CompilerServices;

using System.Data;
using System.Diagnostics;
using System.Text;

using System.Reactive.Linq;

using TWS_Logger;
using Prironor.Trace;


using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// This class is the server component responsible for supervising providers
    /// </summary>
    public partial class CMonitor : CGenericMonitor
    {
        /// <summary>
        /// Sends the association request for the provider keyed by cpNumber and returns 0 when
        /// SendPDU and PrintPdu complete without throwing, or -1 when any step throws; the
        /// NoInlining attribute stops the JIT from inlining the method, so it keeps its own stack
        /// frame in traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SendACSEERICSSONSTAp3(string cpNumber)
        {
            // Every step, including the provider lookup and credential encoding, is inside this
            // block, so a missing provider or a null username or password ends in the catch and a
            // -1 result rather than an exception to the caller.
            try
            {
                // Traces the provider key first, so a later failure in the log can be matched to
                // the provider that was being associated.
                ClTrace.WriteLine("SendACSEERICSSONSTAp3 called  {0}", cpNumber);

                // The request is built in place on this APDU; its Aarq member is cast to AARQ_apdu
                // at each step to set the protocol version bit, the application context object
                // identifier given as the arc array 1.3.12.0.218, the requirements bit and the
                // user information.
                CSTAp3V3.ACSE_1.ACSE_apdu apdu = new CSTAp3V3.ACSE_1.ACSE_apdu();

                ((CSTAp3V3.ACSE_1.AARQ_apdu)apdu.Aarq).Protocol_version[0] = true;

                ((CSTAp3V3.ACSE_1.AARQ_apdu)apdu.Aarq).Application_context_name =
                    new int[5] { 1, 3, 12, 0, 218 };

                // The as cast yields null when the entry is not a CProvider, and the next line
                // then throws NullReferenceException, which the catch reports as -1.
                CProvider cpProvider = genericProvider[cpNumber] as CProvider;
                // Credentials are turned into raw ASCII bytes, so any character outside ASCII is
                // replaced by the encoder rather than rejected.
                byte[] calllng = Encoding.ASCII.GetBytes(cpProvider.m_pbxLink.Username);
                byte[] userMdp = Encoding.ASCII.GetBytes(cpProvider.m_pbxLink.Password);
                // Six bytes of header are needed: tag and length for the outer constructed value,
                // then tag and length for each of the two inner octet strings.
                byte[] password = new byte[6 + calllng.Length + userMdp.Length];
                // 0xa0 is the BER tag of a context-specific constructed [0] value that wraps both
                // inner strings.
                password[0] = 0xa0;
                // The outer length counts everything after these first two bytes: two headers of
                // two bytes each plus both strings; each length is written as one byte, so the
                // layout relies on totals small enough for a one-byte length.
                password[1] = (byte)(4 + calllng.Length + userMdp.Length);
                // 0x04 is the BER OCTET STRING tag; the first inner string carries the username.
                password[2] = 0x04;
                // Worked example: username "abc" and password "xy" give an 11-byte buffer a0 09 04
                // 03 'a' 'b' 'c' 04 02 'x' 'y', with the outer length 9 = 4 + 3 + 2.
                password[3] = (byte)calllng.Length;
                // The username bytes start at offset 4, right after the outer and first inner
                // headers.
                Array.Copy(calllng, 0, password, 4, calllng.Length);
                // The second OCTET STRING header is placed directly after the username bytes, so
                // its offset moves with the username length.
                password[4 + calllng.Length] = 0x04;
                password[4 + calllng.Length + 1] = (byte)userMdp.Length;
                // The password bytes start two bytes past the second tag, after its length byte,
                // and fill the buffer to its last byte.
                Array.Copy(userMdp, 0, password, 4 + calllng.Length + 2, userMdp.Length);

                ((Unigone.Asn1RT.Type.Asn1OpenType)((CSTAp3V3.ACSE_1.Authentication_value)((CSTAp3V3.ACSE_1.AARQ_apdu)apdu.Aarq).Calling_authentication_value).External.Encoding.Single_ASN1_type).SetValue(password);

                ((CSTAp3V3.ACSE_1.AARQ_apdu)apdu.Aarq).Sender_acse_requirements[0] = true;

                // Creates the user-information element now; it is filled with the CSTA user
                // information and added to the request only after that structure is complete.
                CSTAp3V3.ACSE_1.Association_information._element_ element = ((CSTAp3V3.ACSE_1.Association_information)((CSTAp3V3.ACSE_1.AARQ_apdu)apdu.Aarq).User_information).NewElement();

                // Holds the CSTA version bit and the required-function bit strings; each bit index
                // is set one by one, so the order of the assignments below has no effect, and the
                // final SetValue copies the required functions into the functions that can be
                // supplied, so the request offers exactly what it asks for.
                CSTAp3V3.CSTA_application_context_information_csta3.ACSEUserInformationForCSTA userACSE = new CSTAp3V3.CSTA_application_context_information_csta3.ACSEUserInformationForCSTA();

                ((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAVersion[2] = true; // V3                          
                
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[0] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[1] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[5] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[6] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[7] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[8] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[9] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[10] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[13] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[14] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[15] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[16] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[17] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[18] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[19] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).SwitchingFunctionServices[20] = true;

                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[22] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[1] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[2] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[3] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[4] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[16] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[5] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[6] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[17] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[7] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[18] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[8] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[25] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[9] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[10] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[26] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[11] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[12] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[13] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).EventReportServices[27] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).StatusReportingServices[0] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).StatusReportingServices[2] = true;
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).CSTAFunctionsRequiredByApplication).StatusReportingServices[3] = true;

                // Copy in the available list the required list.
                ((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).cSTAFunctionsThatCanBeSupplied()).SetValue((CSTAp3V3.CSTA_application_context_information.CSTAFunctionality)((CSTAp3V3.CSTA_application_context_information_csta3.NewACSEUserInformationForCSTA)userACSE.NewDefinition).cSTAFunctionsRequiredByApplication());

                ((Unigone.Asn1RT.Type.Asn1OpenType)element.Encoding.Single_ASN1_type).SetValue(userACSE);

                ((CSTAp3V3.ACSE_1.Association_information)((CSTAp3V3.ACSE_1.AARQ_apdu)apdu.Aarq).User_information).Add(element);

                // Locking the provider entry keeps this send and its trace from interleaving with
                // other code that locks the same object; the entry is looked up again here rather
                // than reusing cpProvider.
                lock (genericProvider[cpNumber])
                {
                    ((CProvider)genericProvider[cpNumber]).SendPDU(apdu);
                    // The PDU is traced after SendPDU returns and while the lock is still held, so
                    // the trace follows the order in which PDUs were sent on this provider.
                    PrintPdu(null, apdu, "### Send ACSE", cpNumber);
                }
            }
            catch (Exception err)
            {
                // Failures go to the event log as errors with the exception message and source,
                // and to the trace below, so they are visible in both outputs.
                ClTraceEvt.WriteEvt(
                    "SendACSEERICSSONSTAp3 ERR: {0} SRC: {1}",
                    EventLogEntryType.Error,
                    err.Message, err.Source);
                ClTrace.WriteLine("SendACSEERICSSONSTAp3 : ERR: {0}", err.Message);
                // -1 is the only failure code; the caller cannot tell from it whether lookup,
                // encoding or sending failed.
                return -1;
            }
            // 0 means the request was handed to SendPDU without an exception, not that the
            // association was accepted.
            return 0;
        }
    }
}
