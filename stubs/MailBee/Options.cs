// Stand-in for the option enums of MailBee.NET (not served) that the code sets on an SMTP server.
// System.Net.Mail, which does the sending here, negotiates authentication and extensions itself:
// only the SSL mode changes what is sent (see MailBee.SmtpMail.Smtp of this folder).
using System;

namespace MailBee.Security
{
    /// <summary>
    /// When the connection to the server is secured.
    /// </summary>
    public enum SslStartupMode
    {
        Manual,
        OnConnect,
        UseStartTls,
        UseStartTlsIfSupported
    }
}

namespace MailBee.SmtpMail
{
    /// <summary>
    /// Authentication methods allowed with the server.
    /// </summary>
    [Flags]
    public enum AuthenticationMethods
    {
        None = 0,
        Regular = 1,
        SaslLogin = 2,
        SaslPlain = 4,
        SaslCramMD5 = 8,
        SaslNtlm = 16,
        SaslExternal = 32
    }

    /// <summary>
    /// How credentials are given to the server.
    /// </summary>
    [Flags]
    public enum AuthenticationOptions
    {
        None = 0,
        AllowTextCredentials = 1,
        PreAuthenticate = 2
    }

    /// <summary>
    /// SMTP extensions used with the server (Null: none).
    /// </summary>
    [Flags]
    public enum ExtendedSmtpOptions
    {
        Null = 0,
        NoChunking = 1,
        NoPipelining = 2
    }
}
