using System;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Field names are part of the serialized shape; Class is a plain field, not the type's class.
    /// </summary>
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
            Class = _class;
            Application = _application;
            Message = _message;
        }
    }
}
