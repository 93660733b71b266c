using System;
using System.ComponentModel;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

/// <summary>
/// SOAP client of the EcoSMS gateway (operation smsSend). The address is the AppSettings value
/// "ecoSms.Url", else the gateway stand-in on this machine.
/// </summary>
[DesignerCategory("code")]
[WebServiceBinding(Name = "ecoSmsBinding", Namespace = ecoSms.Namespace)]
public class ecoSms : SoapHttpClientProtocol
{
    public const string Namespace = "urn:ecoSms";
    public const string DefaultUrl = "http://127.0.0.1:8181/ecoSms";

    public ecoSms()
    {
        string url = ConfigurationManager.AppSettings["ecoSms.Url"];
        Url = string.IsNullOrWhiteSpace(url) ? DefaultUrl : url;
    }

    [SoapDocumentMethod(Namespace + "#smsSend", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
    [return: XmlElement("smsSendResponse", Namespace = Namespace)]
    public smsSendResponseType smsSend([XmlElement("smsSendRequest", Namespace = Namespace)] smsSendRequestType smsSendRequest)
    {
        object[] results = Invoke("smsSend", new object[] { smsSendRequest });
        return (smsSendResponseType)results[0];
    }
}

/// <summary>
/// SMS to send: account code, text, mobile numbers.
/// </summary>
[Serializable]
[XmlType(Namespace = ecoSms.Namespace)]
public class smsSendRequestType
{
    public string code;
    public string sms;
    [XmlElement("mobile")]
    public string[] mobile;
}

/// <summary>
/// Answer of smsSend: one status per mobile number.
/// </summary>
[Serializable]
[XmlType(Namespace = ecoSms.Namespace)]
public class smsSendResponseType
{
    [XmlElement("smsStatus")]
    public smsStatusType[] smsStatus;
}

/// <summary>
/// Status of the SMS sent to one mobile number.
/// </summary>
[Serializable]
[XmlType(Namespace = ecoSms.Namespace)]
public class smsStatusType
{
    public long sms_id;
    public string mobile;
    public statusType status;
}

/// <summary>
/// Status code ("W0": accepted) and its message.
/// </summary>
[Serializable]
[XmlType(Namespace = ecoSms.Namespace)]
public class statusType
{
    public string code;
    public string message;
}
