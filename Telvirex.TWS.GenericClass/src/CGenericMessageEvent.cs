/*
 * Carries a text message with a class label and an application name, all as public strings, and
 * can be built either from free text or from a fixed message kind.
 */
using System;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    public class CGenericMessageEvent
    {
        public string Class;
        public string Application;
        public string Message;

        /*********************************************************/
        public CGenericMessageEvent()
        { }

        /*********************************************************/
        public CGenericMessageEvent(string _class, string _application, string _message)
        {
            // The kind-based constructor forwards here with the enum member's name, so
            // EMessageEventType.NATIVE becomes the Class value "NATIVE".
            Class = _class;
            Application = _application;
            Message = _message;
        }

        /// <summary>
        /// Kinds of message; the kind is sent as Class.
        /// </summary>
        public enum EMessageEventType
        {
            NATIVE
        }

        /*********************************************************/
        public CGenericMessageEvent(EMessageEventType _type, string _application, string _message)
            : this(_type.ToString(), _application, _message)
        {
        }
    }
}
