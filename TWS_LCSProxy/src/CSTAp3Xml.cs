/*
 * Bridges CSTA traffic between SIP clients and the PBX monitors of one domain. PBX events raised
 * by each CMonitor whose domain matches m_domainGuid arrive in onTWSCSTAEvent. There they are
 * decoded with the phase 1, 2 or 3 ROS decoder chosen from the PBX type and handed to the
 * SipCSTAProxy. SendTWSCSTAPDU takes PDUs bound for the PBX and either forwards them to the
 * domain's monitor or answers monitor start and stop itself. CSTA phase III XML received over SIP
 * is decoded in OnCSTAp3XmlEvent, and SendSipCSTAPDU encodes phase III PDUs and sends them as SIP
 * INFO or response bodies. Per-number CUserContext objects in m_users are shared by the
 * phone-context, normalization and send paths, and Init must run before any forwarding because it
 * creates the SipCSTAProxy they all use.
 */
using System;
using System.Collections;
using System.Text;

//TIPO
using Unigone.Asn1RT;
using Unigone.Asn1RT.Type;
using SipCSTA;
//CSTAXml en p3
using CSTAp3XMLEd3;
using CSTAp3XMLEd3.PDUS;
//Agent State

//EED3
//EED3
using CSTAp3XMLEd3.Ed3;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.CTI;
using CSTAp1V3.Remote_Operations_Generic_ROS_PDUs;
using CSTAp1V3.CSTA_monitor_start;
using CSTAp1V3.CSTA_monitor_stop;
using CSTAp1V3.CSTA_set_feature;
using CSTAp2V3.Remote_Operations_Generic_ROS_PDUs;
using CSTAp2V3.CSTA_switching_function_objects;
using CSTAp2V3.CSTA_monitor_start;
using CSTAp2V3.CSTA_monitor_stop;
using CSTAp2V3.CSTA_set_feature;
using CSTAp2V3.CSTA_single_step_conference;

namespace TWS_LCSProxy
{
    /// <summary>
    /// Acts both as the TWS-side proxy and as the number normalizer for the SIP CSTA layer, serving
    /// the domain whose guid is read from the SIP user agent at construction.
    /// </summary>
    public class CSTAp3Xml:ISipCSTATWSProxy,ISipCSTANumberNormalizer
    {
        /// <summary>
        /// Phase III XML encoder for the SIP side, configured with three property settings in the
        /// constructor before SendSipCSTAPDU uses it.
        /// </summary>
        private IEncoder encoderCSTAXmlp3;
        /// <summary>
        /// Decodes the TelServicePDU bodies received over SIP in OnCSTAp3XmlEvent.
        /// </summary>
        private IDecoder decoderCSTAXmlp3;

        /// <summary>
        /// The p1, p2 and p3v3 decoders handle PBX events, picked in onTWSCSTAEvent by the phase
        /// that getCSTAVersion returns: p1 for 1, p2 for 2 and p3v3 for 3.
        /// </summary>
        private IEncoder encoderCSTAXmlp1;
        private IDecoder decoderCSTAXmlp1;

        private IEncoder encoderCSTAXmlp2;
        private IDecoder decoderCSTAXmlp2;

        private IEncoder encoderCSTAXmlp3v3;
        private IDecoder decoderCSTAXmlp3v3;

        /// <summary>
        /// Created in Init. onTWSCSTAEvent, SendTWSCSTAPDU and OnCSTAp3XmlEvent all dereference it,
        /// so none of them may run before Init.
        /// </summary>
        private SipCSTAProxy sipCSTAProxy;

        /// <summary>
        /// Monitor registry. getControl(domainGuid) yields the CMonitor that sends PDUs to the PBX
        /// and reports the CSTA version, and Init and Shutdown lock on this object while they walk
        /// the monitors.
        /// </summary>
        private CCSTAMonitors m_cstaMonitors;

        /// <summary>
        /// SIP user agent: it supplies the domain guid and carries outbound INFO requests and
        /// responses.
        /// </summary>
        private CUASip m_uaSip;

        /// <summary>
        /// Maps a dialing-number string to its CUserContext. GetTWSCSTAPhoneContext adds an entry
        /// only when the context resolved both a device and a user, while SendTWSCSTAPDU adds one
        /// unconditionally; no code here removes entries.
        /// </summary>
        private Hashtable m_users;

        /// <summary>
        /// Guid of the served domain. It selects which monitors Init and Shutdown (un)subscribe,
        /// and it is passed to every dialing-plan call and to each phone context built here.
        /// </summary>
        private string m_domainGuid;

        public CSTAp3Xml(CCSTAMonitors _cstaMonitors,CUASip _uaSip):base()
        {
            m_domainGuid = String.Empty;

            Prironor.Trace.ClTrace.WriteLine("CSTAp3Xml():Inicializando proxy CSTAp3Xml ");

            // Encoder properties are set only here, once. The decoders and the p1, p2 and p3v3
            // encoders are kept as the factories return them.
            encoderCSTAXmlp3 = CSTAp3XMLEd3Factory.CreateEncoder();
            encoderCSTAXmlp3.SetProperty(encoderCSTAXmlp3.PROPERTYSET_2, encoderCSTAXmlp3.PROPERTYSET_2_PROP1_ENABLE2);
            encoderCSTAXmlp3.SetProperty(encoderCSTAXmlp3.PROPERTYSET_1, encoderCSTAXmlp3.PROPERTYSET_1_PROP2_OFF);
            encoderCSTAXmlp3.SetProperty(encoderCSTAXmlp3.PROPERTYSET_1, encoderCSTAXmlp3.PROPERTYSET_1_PROP1_ON);

            decoderCSTAXmlp3 = CSTAp3XMLEd3Factory.CreateDecoder();

            encoderCSTAXmlp1 = CSTAp1V3.CSTAp1Factory.CreateEncoder();
            decoderCSTAXmlp1 = CSTAp1V3.CSTAp1Factory.CreateDecoder();

            encoderCSTAXmlp2 = CSTAp2V3.CSTAp2Factory.CreateEncoder();
            decoderCSTAXmlp2 = CSTAp2V3.CSTAp2Factory.CreateDecoder();

            encoderCSTAXmlp3v3 = CSTAp3V3.CSTAp3Factory.CreateEncoder();
            decoderCSTAXmlp3v3 = CSTAp3V3.CSTAp3Factory.CreateDecoder();

            m_cstaMonitors = _cstaMonitors;
            m_uaSip =_uaSip;
            m_users = new Hashtable();
            // Read after m_uaSip is assigned, so the user agent must be non-null when the proxy is
            // constructed.
            m_domainGuid = m_uaSip.domainGuid;
        }      

        /// <summary>
        /// Creates the SIP CSTA proxy and subscribes onTWSCSTAEvent to the lcsDispatchEvent of
        /// every registered monitor in this domain. Monitors of other domains are left alone.
        /// </summary>
        public void Init()
        {
            Prironor.Trace.ClTrace.WriteLine("Init():Inicializando proxy CSTAp3Xml ");

            sipCSTAProxy = new SipCSTAProxy(this);

            lock(m_cstaMonitors)
            {  
                foreach (CMonitor gen in CGenericMonitors.m_Monitors.Values)
                {
                    if (gen.m_domain.Guid == m_domainGuid)
                    {
                        // Every event these monitors dispatch from now on is decoded and relayed
                        // by onTWSCSTAEvent.
                        gen.lcsDispatchEvent += new ProviderEventHandler(onTWSCSTAEvent);
                    }

                }
            }


        }

        public void Shutdown()
        {
            Prironor.Trace.ClTrace.WriteLine("Shutdown():Shutdown proxy CSTAp3Xml ");

            sipCSTAProxy = new SipCSTAProxy(this);

            lock(m_cstaMonitors)
            {  
                foreach (CMonitor gen in CGenericMonitors.m_Monitors.Values)
                {
                    if (gen.m_domain.Guid == m_domainGuid)
                    {
                        // Removing with a fresh delegate still detaches the handler added in Init,
                        // because C# delegates compare equal when their target and method match.
                        gen.lcsDispatchEvent -= new ProviderEventHandler(onTWSCSTAEvent);
                    }
                
                }
            }



        }
        
        /// <summary>
        /// level is ignored; every message goes to the trace with the same prefix.
        /// </summary>
        public void log(int level, string message) {
			Prironor.Trace.ClTrace.WriteLine("EDSREAL:Proxy CSTAp3Xml LOG:{0}", message);
        }


        /// <summary>
        /// Always returns null.
        /// </summary>
        public CSTAp3XMLEd3.Ed3.GetCSTAFeaturesResponse GetCSTAFeaturesResponse()
        {
            return null;
        }
        /// <summary>
        /// Splits a tel URI on ';' and returns one named parameter. For example, with
        /// "tel:+3491;npi=200;phone-context=x", the name "npi" gives "200" and "phone-context"
        /// gives "x". A known name that is absent gives an empty string, and an unknown name
        /// returns the whole telURI.
        /// </summary>
        public string lcsFieldURITelExtract(string telURI, string fieldName)
        {
            string[] uriFields=telURI.Split(new char[] { ';' });
            string isdn=String.Empty;
            string dialedDigits=String.Empty;
            string phoneContext=String.Empty;

            string[] fields;
            foreach (string uriField in uriFields)
            {
                // A parameter is tested for isdn-subaddress only when it does not contain "npi",
                // because of the else-if. Both '=' and ':' are accepted as separators, and the key
                // must match exactly once lowercased.
                if (uriField.ToLower().IndexOf("npi") >= 0)
                {
                    fields = uriField.Split(new char[] { '=' });
                    if (fields.Length > 1 && fields[0].ToLower() == "npi")
                    {
                        dialedDigits = fields[1];
                    }
                    fields = uriField.Split(new char[] { ':' });
                    if (fields.Length > 1 && fields[0].ToLower() == "npi")
                    {
                        dialedDigits = fields[1];
                    }
                }
                else if (uriField.ToLower().IndexOf("isdn-subaddress") >= 0)
                {
                    fields = uriField.Split(new char[] { ':' });
                    if (fields.Length > 1 && fields[0].ToLower() == "isdn-subaddress")
                    {
                        isdn = fields[1];
                    }
                    fields = uriField.Split(new char[] { '=' });
                    if (fields.Length > 1 && fields[0].ToLower() == "isdn-subaddress")
                    {
                        isdn = fields[1];
                    }
                }

                // phone-context is checked on every parameter, independently of the npi/isdn
                // branches above, and only the '=' separator is accepted.
                if (uriField.ToLower().IndexOf("phone-context") >= 0)
                {
                    fields = uriField.Split(new char[] { '=' });
                    if (fields.Length > 1 && fields[0].ToLower() == "phone-context")
                    {
                        phoneContext = fields[1];
                    }

                }
            }

            // fieldName is matched case-insensitively against the three known keys.
            if (fieldName.ToLower() == "isdn-subaddress")
            {
                return isdn;
            }
            if (fieldName.ToLower() == "npi")
            {
                return dialedDigits;
            }
            if (fieldName.ToLower() == "phone-context")
            {
                return phoneContext;
            }

            return telURI;

        }

        /// <summary>
        /// Derives the dialing number from a tel URI, caches or refreshes its CUserContext, and
        /// builds a phone context carrying that number, the domain guid and the CSTA version of the
        /// user's domain monitor. It returns null when no device and user can be resolved for the
        /// number.
        /// </summary>
        public TWSCSTAPhoneContext GetTWSCSTAPhoneContext(string telURI)
        {
            Prironor.Trace.ClTrace.WriteLine("GetTWSCSTAPhoneContext():Enter TelURI={0}",telURI);

            string[] uriFields = telURI.Split(new char[] { ';' });
            string isdn = String.Empty;
            string dialedDigits = String.Empty;


            string[] fields;
            foreach (string uriField in uriFields)
            {
                // Parsing matches lcsFieldURITelExtract for npi and isdn-subaddress; phone-context
                // is not read here.
                if (uriField.ToLower().IndexOf("npi") >= 0)
                {
                    fields = uriField.Split(new char[] { '=' });
                    if (fields.Length > 1 && fields[0].ToLower() == "npi")
                    {
                        dialedDigits = fields[1];
                    }
                    fields = uriField.Split(new char[] { ':' });
                    if (fields.Length > 1 && fields[0].ToLower() == "npi")
                    {
                        dialedDigits = fields[1];
                    }
                }
                else if (uriField.ToLower().IndexOf("isdn-subaddress") >= 0)
                {
                    fields = uriField.Split(new char[] { ':' });
                    if (fields.Length > 1 && fields[0].ToLower() == "isdn-subaddress")
                    {
                        isdn = fields[1];
                    }
                    fields = uriField.Split(new char[] { '=' });
                    if (fields.Length > 1 && fields[0].ToLower() == "isdn-subaddress")
                    {
                        isdn = fields[1];
                    }
                }
            }

       
            // npi wins over isdn-subaddress. For "tel:+34;isdn-subaddress=100;npi=200" the dialing
            // number is "200", and with no npi it would be "100". If neither is present it stays
            // empty and is used as the key as is.
            string dialingNumber = string.Empty;
            if (dialedDigits != string.Empty)
                dialingNumber = dialedDigits;
            else
                dialingNumber = isdn;


            // A first sighting builds the context from configuration; a cached number only has its
            // existing context refreshed.
            if (!m_users.ContainsKey(dialingNumber))
            {
                // No esta en la tabla 
                // Creamos el objeto  user +  device  correspondiente desde tabla de configuracion
                CUserContext context = new CUserContext(m_domainGuid, dialingNumber);
                // A context lacking a device or a user is not cached, so the next call tries to
                // build it again.
                if (context.device != null && context.user != null)
                    m_users.Add(dialingNumber, context);
            }
            else
            {
                //ya tenemos el contexto  en la tabla actualizamos
                CUserContext context = (CUserContext)m_users[dialingNumber];
                context.updateContext();
            }

            TWSCSTAPhoneContext retPhoneContext = null;
            // The Hashtable indexer returns null for a missing key, so an uncached number falls
            // through to a null result.
            CUserContext ctUsr = (CUserContext)m_users[dialingNumber];
            if (ctUsr != null && ctUsr.device != null && ctUsr.user != null)
            {
                // The CSTA version comes from the monitor of the user's own domain, not from the
                // PBX type.
                CMonitor dcM = (CMonitor)m_cstaMonitors.getControl(ctUsr.user.DomainGuid);
                retPhoneContext = new TWSCSTAPhoneContext(dialingNumber, m_domainGuid, dcM.getCSTAVersion());
            }

            return retPhoneContext;
        }

        /// <summary>
        /// Normalizes a number toward the SIP side using the domain's dialing plan. phoneContext is
        /// read only for its dialing number, which is logged.
        /// </summary>
        public string GetSipCSTANormalizedNumber(TWSCSTAPhoneContext phoneContext, string number)
        {

            string dialNumber = phoneContext.DialingNumber;
            Prironor.Trace.ClTrace.WriteLine("GetSipCSTANormalizedNumber():Enter number={1} from {0}", dialNumber, number);

            string normalizedNumber = SelleNia.CContext.Controllers.DialingPlan.NormalizeNumber(m_domainGuid, number, TWS_Constants.EDialingPlanRuleType.DIALING_PLAN_Place, TWS_Constants.EDialingPlanRuleDirection.DIALING_PLAN_Local, false);
            // When the local place rule leaves the number unchanged, the caller-to-PBX rule is
            // tried instead, and its result is returned whatever it is.
            if (normalizedNumber == number)
            {
                normalizedNumber = SelleNia.CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(m_domainGuid, number);
            }
            return normalizedNumber;
        }
        /// <summary>
        /// Strips the scheme and parameters from a tel URI. For example, "tel:1234;phone-context=x"
        /// has ':' at index 3 and ';' at 8, so Substring(4, 4) returns "1234".
        /// </summary>
        public string GetSipCSTANormalizedTelURI_000(string telURI)
        {
            Prironor.Trace.ClTrace.WriteLine("GetSipCSTANormalizedTelURI():Enter number={0}", telURI);
            string normalizedTelURI = string.Empty;

            int isdnIndex = telURI.IndexOf(":");
            int phoneContextIndex = telURI.IndexOf(";");

            if ((isdnIndex >= 0) && (phoneContextIndex >= 0))
            {
                normalizedTelURI = telURI.Substring(isdnIndex + 1, phoneContextIndex - isdnIndex - 1);
 
            }
            else if ((isdnIndex >= 0 ) && (phoneContextIndex == -1))
            {
                // With no ';' the rest after the first ':' is taken, so "tel:1234" gives "1234".
                normalizedTelURI=telURI.Substring(isdnIndex+1, telURI.Length - (isdnIndex+1));
            }
            else
            {
                // Without any ':' the input is returned unchanged.
                normalizedTelURI = telURI;
            }
            return normalizedTelURI;
        }

        /// <summary>
        /// Keeps only digits and '+' signs, in their order. For example, "+34 (91) 555-12" becomes
        /// "+349155512", and an input without digits gives an empty string.
        /// </summary>
        public string clearOriginalNumber(string originalNumber)
        {
            string retNumber=string.Empty;

            for (int i = 0; i < originalNumber.Length; i++)
            {

                if (char.IsDigit(originalNumber[i]))
                {
                    retNumber += originalNumber[i]; 
                }
                else if (originalNumber[i] == '+')
                {
                    retNumber += originalNumber[i]; //mantenemos +4854 si estan
                }
            }
            return retNumber;
        }

        /// <summary>
        /// Normalizes a number toward the TWS side with the domain's non-local place rule and then
        /// forces a leading-style '+' into it.
        /// </summary>
        public string GetTWSCSTANormalizedNumber(TWSCSTAPhoneContext phoneContext, string number)
        {
            string dialNumber = phoneContext.DialingNumber;
            Prironor.Trace.ClTrace.WriteLine("GetTWSCSTANormalizedNumber():Enter number={1} from {0}", dialNumber, number);
            CUserContext context = (CUserContext)m_users[dialNumber];
            string normalizedNumber = null;
            normalizedNumber = SelleNia.CContext.Controllers.DialingPlan.NormalizeNumber(m_domainGuid, number, TWS_Constants.EDialingPlanRuleType.DIALING_PLAN_Place, TWS_Constants.EDialingPlanRuleDirection.DIALING_PLAN_NonLocal, false);
            // A null result from the dialing plan keeps the original number, so the '+' step below
            // always has a string to work on.
            if (normalizedNumber != null)
            {
                number = normalizedNumber;
            }


            Prironor.Trace.ClTrace.WriteLine("GetTWSCSTANormalizedNumber():from {0} normalized number={1}", dialNumber, number);
            // A '+' is prepended whenever the number contains none. For example, "1234" becomes
            // "+1234".
            if (number.IndexOf("+") == -1)
            {
                number = "+" + number;
            }

            return number;

        }


        /// <summary>
        /// Returns the monitor registered for the given domain guid, or whatever getControl yields
        /// when none is registered.
        /// </summary>
        public IGenericMonitor getMyMonitor(string domainGuid)
        {
            return m_cstaMonitors.getControl(domainGuid);

        }
        /// <summary>
        /// devuelve la version del protocolo a arrancar 
        /// </summary>
        private int getCSTAVersion(TWS_Constants.EPbxType e)
        {
            // PBX types map to CSTA phases 1, 2 or 3, and any type not listed falls back to phase
            // 2, so the result is always 1, 2 or 3.
            switch (e)
            {
                case TWS_Constants.EPbxType.PBX_SIEMENS_HIPATH3000:
                case TWS_Constants.EPbxType.PBX_MITEL_300:
                case TWS_Constants.EPbxType.PBX_MITEL_SX2000:
                case TWS_Constants.EPbxType.PBX_AVAYA_PARTYLINE:
                    return 2;

                case TWS_Constants.EPbxType.PBX_ERICSSON_MD110:
                case TWS_Constants.EPbxType.PBX_CISCO_CUCM:
                case TWS_Constants.EPbxType.PBX_SIEMENS_530: 
                    return 1;
                case TWS_Constants.EPbxType.PBX_PANASONIC_KXNSX1000:
                case TWS_Constants.EPbxType.PBX_ERICSSON_LG_SDT40:
                case TWS_Constants.EPbxType.PBX_AVAYA_AURA:
                case TWS_Constants.EPbxType.PBX_ALCATEL_OMNIPCX4400:
                    return 3;

            }

            return 2;

        }


        /// <summary>
        /// Handles a PBX event from a monitor of this domain. The phase chosen from the event's PBX
        /// type decides which ROS type and decoder are used; the decoded and validated PDU is
        /// wrapped with a domain-only phone context and handed to the SIP CSTA proxy.
        /// </summary>
        public void onTWSCSTAEvent(object sender, ProviderEventArgs e)
        {
            TWSCSTAEventArgs sipEvent = null;
            Prironor.Trace.ClTrace.WriteLine("TWS PBX  {0}", e.m_pbxType);

            // getCSTAVersion is evaluated once per branch test; it is a pure switch, so every test
            // sees the same phase.
            if (getCSTAVersion(e.m_pbxType) == 1)
            {

                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS cmsg = new CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS();

                Prironor.Trace.ClTrace.WriteLine("onTWSCSTAEvent(): LGPDU hex:{0}", e.lgPdu);

                try
                {

                    this.decoderCSTAXmlp1.Decode(e.Pdu, cmsg);
                    cmsg.Validate();
                    // The phone context carries the domain guid and phase but no dialing number.
                    sipEvent = new TWSCSTAEventArgs(cmsg, new TWSCSTAPhoneContext(m_domainGuid, getCSTAVersion(e.m_pbxType)));
                }
                catch (Asn1Exception ex)
                {

                    // A PDU that fails to decode or validate is logged with the partly filled
                    // message and the count of bytes consumed, then dropped without forwarding.
                    Prironor.Trace.ClTrace.WriteLine(cmsg.ToString());
                    Prironor.Trace.ClTrace.WriteLine("Xml Bytes Used:" + this.decoderCSTAXmlp1.UsedBytes());
                    Prironor.Trace.ClTrace.WriteLine("Error decoding CSTAXML EventPDU:" + ex.Message);
                    return;
                }


            }
            else if (getCSTAVersion(e.m_pbxType) == 2)
            {
                CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS cmsg = new CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS();

                Prironor.Trace.ClTrace.WriteLine("onTWSCSTAEvent(): LGPDU hex:{0}", e.lgPdu);

                try
                {

                    this.decoderCSTAXmlp2.Decode(e.Pdu, cmsg);
                    cmsg.Validate();
                    sipEvent = new TWSCSTAEventArgs(cmsg, new TWSCSTAPhoneContext(m_domainGuid, getCSTAVersion(e.m_pbxType)));
                }
                catch (Asn1Exception ex)
                {

                    Prironor.Trace.ClTrace.WriteLine(cmsg.ToString());
                    Prironor.Trace.ClTrace.WriteLine("Xml Bytes Used:" + this.decoderCSTAXmlp2.UsedBytes());
                    Prironor.Trace.ClTrace.WriteLine("Error decoding CSTAXML EventPDU:" + ex.Message);
                    return;
                }

            }
            else if (getCSTAVersion(e.m_pbxType) == 3)
            {
                CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS cmsg = new CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS();

                Prironor.Trace.ClTrace.WriteLine("onTWSCSTAEvent(): LGPDU hex:{0}", e.lgPdu);

                try
                {

                    this.decoderCSTAXmlp3v3.Decode(e.Pdu, (CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS)cmsg);
                    cmsg.Validate();
                    sipEvent = new TWSCSTAEventArgs(cmsg, new TWSCSTAPhoneContext(m_domainGuid, getCSTAVersion(e.m_pbxType)));
                }
                catch (Asn1Exception ex)
                {

                    Prironor.Trace.ClTrace.WriteLine(cmsg.ToString());
                    Prironor.Trace.ClTrace.WriteLine("Xml Bytes Used:" + this.decoderCSTAXmlp3v3.UsedBytes());
                    Prironor.Trace.ClTrace.WriteLine("Error decoding CSTAXML EventPDU:" + ex.Message);

                    return;
                }

            }


            


            
            // Reached only after a successful decode in one of the three branches, so sipEvent is
            // set here.
            sipCSTAProxy.SendTWSCSTAPDU(sipEvent);
        }


        /// <summary>
        /// Sends a ROS PDU toward the PBX for the dialing number in the event's phone context.
        /// Monitor start may be answered locally depending on CreateLCSDevice, monitor stop is
        /// always answered locally, and for phase 1 on MD110 a forwarding SetFeature may get extra
        /// private data before it is forwarded.
        /// </summary>
        public void SendTWSCSTAPDU(TWSCSTAEventArgs e)
        {
            IGenericDevice device = null;

            CMonitor gen = null;
            CUserContext context;

            // sendcstap3 starts true, so any PDU not intercepted below is forwarded to the PBX at
            // the end of its phase branch.
            bool sendcstap3 = true;
            

            string dialNumber = e.PhoneContext.DialingNumber;
            Prironor.Trace.ClTrace.WriteLine("SendTWSCSTAPDU():ENTER , context={0}", e.PhoneContext.DialingNumber);
            // The context is created here without the device/user checks of
            // GetTWSCSTAPhoneContext, and the next line reads context.user.
            if (!m_users.ContainsKey(e.PhoneContext.DialingNumber))
            {
                context = new CUserContext(m_domainGuid, dialNumber);
                m_users.Add(e.PhoneContext.DialingNumber, context);
            }
            else
            {
                context = (CUserContext)m_users[e.PhoneContext.DialingNumber];
            }



            // The monitor is chosen by the user's domain; when getControl returns null nothing at
            // all is sent.
            gen = (CMonitor)m_cstaMonitors.getControl(context.user.DomainGuid);
            if (null != gen)
            {
                //Implementar dos versiones de protocolo 
                if (e.PhoneContext.CSTAPhase == 1)
                {
                    CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS pdu = e.ROSPDU as CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS;
                    if (pdu.IsInvoke())
                    {
                        if (pdu.Invoke.Argument is CSTAp1V3.CSTA_monitor_start.MonitorStartArgument)
                        {
                            sendcstap3 = true;
                            // CreateLCSDevice may clear sendcstap3 through the ref. The device's
                            // PBX type is stored on the context, where later SetFeature requests
                            // are checked against it.
                            device = gen.CreateLCSDevice(dialNumber, ref sendcstap3);
                            context.pbxType = device.m_pbxType;
                            Prironor.Trace.ClTrace.WriteLine(" CCSTAp3XmlProxy::SendTWSCSTAPDU, Enter SendTWSCSTAPDU {0} {1}",  (pdu.Invoke.Argument as CSTAp1V3.CSTA_monitor_start.MonitorStartArgument).MonitorObject.Device.DialingNumber,  pdu.Invoke.InvokeId.Present);

                            if (sendcstap3)
                            {
                                //envio por defecto a CSTAp3
                                gen.SendCSTAPdu(dialNumber, pdu);
                            }
                            else
                            {
                                //no envio a CSTAp3
                                CSTAp1V3.CSTA_monitor_start.MonitorStartResult retVal = new CSTAp1V3.CSTA_monitor_start.MonitorStartResult();
                                // A locally built start result: the cross-reference id comes from
                                // the monitor for this dialing number, the filter fields get fixed
                                // values, the invoke id is echoed, and opcode 71 is paired with
                                // the start result.
                                retVal.crossRefIdentifier().SetHexStringValue(gen.GetDeviceCrossId(e.PhoneContext.DialingNumber));
                                retVal.MonitorFilter.Call.SetValue(0);
                                retVal.MonitorFilter.Feature.SetValue(3);
                                retVal.MonitorFilter.Maintenance.SetValue((Asn1BitStringType)null);
                                retVal.MonitorFilter.Private = false;

                                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS cstaResponse = new CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                                cstaResponse.ReturnResult.InvokeId.Present = pdu.Invoke.InvokeId.Present;
                                cstaResponse.ReturnResult.Result.Opcode.Local = 71;
                                cstaResponse.ReturnResult.Result.Result = retVal;

                                TWSCSTAEventArgs monResp = new TWSCSTAEventArgs(cstaResponse, new TWSCSTAPhoneContext(m_domainGuid, e.PhoneContext.CSTAPhase));
                                sipCSTAProxy.SendTWSCSTAPDU(monResp);
                            }
                            
                            // Both outcomes return here, so the common forward at the end of the
                            // branch never sends the start request a second time.
                            return;
                        }
                        else if (pdu.Invoke.Argument is CSTAp1V3.CSTA_monitor_stop.MonitorStopArgument)  
                        {
                            // Monitor stop is never sent to the PBX; an empty stop result echoing
                            // the invoke id goes straight back through the SIP CSTA proxy.
                            CSTAp1V3.CSTA_monitor_stop.MonitorStopResult monitorStopResult = new CSTAp1V3.CSTA_monitor_stop.MonitorStopResult();
                            CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS cstaResponse = new CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                            cstaResponse.ReturnResult.InvokeId.Present = pdu.Invoke.InvokeId.Present;
                            cstaResponse.ReturnResult.Result.Opcode.Local = 73; //MonitorStopResponse

                            cstaResponse.ReturnResult.Result.Result = monitorStopResult;

                            TWSCSTAEventArgs monResp = new TWSCSTAEventArgs(cstaResponse, new TWSCSTAPhoneContext(m_domainGuid, e.PhoneContext.CSTAPhase));
                            sipCSTAProxy.SendTWSCSTAPDU(monResp);

                            return;

                        }
                        else if (pdu.Invoke.Argument is CSTAp1V3.CSTA_set_feature.SetFeatureArgument && context.pbxType == TWS_Constants.EPbxType.PBX_ERICSSON_MD110)
                        {
                            // Only for contexts whose PBX type was recorded as MD110 by an earlier
                            // monitor start; SetFeature for other PBX types is forwarded
                            // unchanged.
                            CSTAp1V3.CSTA_set_feature.SetFeatureArgument setFeature = pdu.Invoke.Argument as CSTAp1V3.CSTA_set_feature.SetFeatureArgument;
                            if (setFeature.Feature.IsForward())
                            {
                                if (setFeature.Feature.Forward.ForwardDN != null)
                                {
                                    if (setFeature.Feature.Forward.ForwardDN != String.Empty)
                                    {
                                        // A non-empty ForwardDN resets the flag, and one beginning
                                        // with "NFWD" sets it and appends a private-data element.
                                        // A null ForwardDN while the flag is set appends the same
                                        // element, and an empty string changes nothing.
                                        context.currentForwardExternal = false;

                                        if (setFeature.Feature.Forward.ForwardDN.IndexOf("NFWD") == 0)
                                        {
                                            context.currentForwardExternal = true;
                                            CSTAp1V3.CSTA_extension_types.CSTACommonArguments._privateData._element_ extParm = setFeature.Extensions.PrivateData.NewElement();
                                            extParm.Manufacturer = new int[] { 1, 3, 12, 2, 1213, 33, 6 };
                                            extParm.Data.SetValue(new byte[] { 0x30, 0x82, 0x00, 0x00 });
                                            setFeature.Extensions.PrivateData.Add(extParm);
                                        }
                                    }
                                }
                                else if (context.currentForwardExternal)
                                {
                                    CSTAp1V3.CSTA_extension_types.CSTACommonArguments._privateData._element_ extParm = setFeature.Extensions.PrivateData.NewElement();
                                    extParm.Manufacturer = new int[] { 1, 3, 12, 2, 1213, 33, 6 };
                                    extParm.Data.SetValue(new byte[] { 0x30, 0x82, 0x00, 0x00 });
                                    setFeature.Extensions.PrivateData.Add(extParm);
                                }
                            }
                        }

                    }

                    // Every PDU not returned above is forwarded here, including a modified
                    // SetFeature.
                    if (dialNumber != null)
                    {
                        if (sendcstap3)
                        {
                            gen.SendCSTAPdu(dialNumber, pdu);
                        }
                    }
                }
                else if (e.PhoneContext.CSTAPhase == 2)
                {
                    // Reset on every phase 2 PDU, so the flag reflects only the current request.
                    context.forwardRequested = false;
                    CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS pdu = e.ROSPDU as CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS;

                    if (pdu.IsInvoke())
                    {
                        if (pdu.Invoke.Argument is CSTAp2V3.CSTA_monitor_start.MonitorStartArgument)
                        {
                            sendcstap3 = true;
                            // Same monitor-start handling as phase 1, using the phase 2 types.
                            device = gen.CreateLCSDevice(dialNumber, ref sendcstap3);
                            context.pbxType = device.m_pbxType;
                            Prironor.Trace.ClTrace.WriteLine(" CCSTAp3XmlProxy::SendTWSCSTAPDU, Enter SendTWSCSTAPDU {0} {1}",  (pdu.Invoke.Argument as CSTAp2V3.CSTA_monitor_start.MonitorStartArgument).MonitorObject.Device.DialingNumber,  pdu.Invoke.InvokeId.Present);

                            if (sendcstap3)
                            {
                                //envio por defecto a CSTAp3
                                gen.SendCSTAPdu(dialNumber, pdu);
                            }
                            else
                            {
                                //no envio a CSTAp3
                                CSTAp2V3.CSTA_monitor_start.MonitorStartResult retVal = new CSTAp2V3.CSTA_monitor_start.MonitorStartResult();
                                retVal.crossRefIdentifier().SetHexStringValue(gen.GetDeviceCrossId(e.PhoneContext.DialingNumber));
                                retVal.MonitorFilter.Call.SetValue(0);
                                retVal.MonitorFilter.Feature.SetValue(3);
                                retVal.MonitorFilter.Maintenance.SetValue((Asn1BitStringType)null);
                                retVal.MonitorFilter.Private = false;

                                CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS cstaResponse = new CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                                cstaResponse.ReturnResult.InvokeId.Present = pdu.Invoke.InvokeId.Present;
                                cstaResponse.ReturnResult.Result.Opcode.Local = 71;
                                cstaResponse.ReturnResult.Result.Result = retVal;

                                TWSCSTAEventArgs monResp = new TWSCSTAEventArgs(cstaResponse, new TWSCSTAPhoneContext(m_domainGuid, e.PhoneContext.CSTAPhase));
                                sipCSTAProxy.SendTWSCSTAPDU(monResp);
                            }

                            return;
                        }
                        else if (pdu.Invoke.Argument is CSTAp2V3.CSTA_monitor_stop.MonitorStopArgument)
                        {
                            CSTAp2V3.CSTA_monitor_stop.MonitorStopResult monitorStopResult = new CSTAp2V3.CSTA_monitor_stop.MonitorStopResult();
                            CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS cstaResponse = new CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                            cstaResponse.ReturnResult.InvokeId.Present = pdu.Invoke.InvokeId.Present;
                            cstaResponse.ReturnResult.Result.Opcode.Local = 73; //MonitorStopResponse

                            cstaResponse.ReturnResult.Result.Result = monitorStopResult;

                            TWSCSTAEventArgs monResp = new TWSCSTAEventArgs(cstaResponse, new TWSCSTAPhoneContext(m_domainGuid, e.PhoneContext.CSTAPhase));
                            sipCSTAProxy.SendTWSCSTAPDU(monResp);

                            return;

                        }
                        else if (pdu.Invoke.Argument is CSTAp2V3.CSTA_set_feature.SetFeatureArgument && context.pbxType == TWS_Constants.EPbxType.PBX_SIEMENS_HIPATH3000)
                        {
                            // For HiPath3000 a forwarding SetFeature only sets the context flag;
                            // the PDU itself is forwarded unchanged below.
                            CSTAp2V3.CSTA_set_feature.SetFeatureArgument setFeature = pdu.Invoke.Argument as CSTAp2V3.CSTA_set_feature.SetFeatureArgument;
                            if (setFeature.Feature.IsForward())
                            {
                                context.forwardRequested = true;
                            }


                        }
                    }

                    if (dialNumber != null)
                    {
                        if (sendcstap3)
                        {
                            gen.SendCSTAPdu(dialNumber, pdu);
                        }
                    }
                }
            }
        }


        //Desde el XmlRdWrapper CUA (lcsagentmanager)
        public void OnCSTAp3XmlEvent(CCSTAXmlEventArgs e)
        {
            // Decodes a phase III XML TelServicePDU received over SIP and passes it, with the
            // sender's SIP URI and call id, to the SIP CSTA proxy.
            Prironor.Trace.ClTrace.WriteLine("CSTAp3Xml: from {0}, call-id:{1}", e.SipURI, e.CallId);

            TelServicePDU cmsg = new TelServicePDU();

            try
            {

                this.decoderCSTAXmlp3.Decode(e.Pdu, cmsg);
                cmsg.Validate();

            }
            catch (Asn1Exception ex)
            {

                // On a decode or validation failure the partial message and consumed byte count
                // are logged, and nothing reaches the proxy.
                Prironor.Trace.ClTrace.WriteLine(cmsg.ToString());
                Prironor.Trace.ClTrace.WriteLine("Xml Bytes Used:" + this.decoderCSTAXmlp3.UsedBytes());
                Prironor.Trace.ClTrace.WriteLine("Error decoding CSTAXML EventPDU:" + ex.Message);

                return;
            }
            SipCSTAEventArgs sipEvent = new SipCSTAEventArgs(e.SipURI, e.CallId.ToString(), cmsg);

            sipCSTAProxy.SendSipCSTAPDU(sipEvent);

        }

        /// <summary>
        /// Writes the whole encoded XML to the trace.
        /// </summary>
        public void printCSTAXml(string xml)
        {
            Prironor.Trace.ClTrace.WriteLine("printAppLayException():{0}", xml);
        }

        /// <summary>
        /// Encodes a phase III PDU to XML and sends it over SIP to the URI and call id carried in
        /// the event.
        /// </summary>
        public void SendSipCSTAPDU(SipCSTAEventArgs e)
        {
            try
            {
                encoderCSTAXmlp3.Encode(e.CSTAp3PDU);
                byte[] emsg = (byte[])encoderCSTAXmlp3.Data;

                string cstaMessage = System.Text.Encoding.UTF8.GetString(emsg);
                this.printCSTAXml(cstaMessage);

                // Event PDUs go out as SIP INFO requests; any other PDU is sent as the body of a
                // SIP response.
                if (e.CSTAp3PDU is EventPDU)
                {
                    m_uaSip.SendInfo(e.SipURI, e.SipCallID, cstaMessage);
                }
                else
                {
                    m_uaSip.SendResponse(e.SipURI, e.SipCallID, System.Text.Encoding.UTF8.GetString(emsg));

                }


            }
            catch (Asn1Exception ex)
            {
                // Encoding failures go to the console rather than the trace, and nothing is sent.
                Console.Out.WriteLine("Error al encoder SendSipCSTAPDU:" + ex.Message);

            }

        }

    }
}
