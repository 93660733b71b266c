using System.ServiceModel;
using System.Security;
using TWS_Database.Generic;
using TWS_GenericClasses.Database;
using TWS_Security;
using FJ.Core;
using System.Resources;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using AESUtils;
using System.Windows.Resources;
using System.Windows.Markup;

namespace ZenvoTec
{
    /// <summary>
    /// Values are fixed explicitly, so reordering members keeps stored numbers stable; an unset
    /// field defaults to HTTP, which is zero.
    /// </summary>
    public enum WEBSERVICES_CONNECION_TYPE
    {
        // Summary:
        //     Usa el protocolo HTTP.
        HTTP = 0,
        //
        // Summary:
        //     Usa el protocolo TCP.
        TCP = 1,
        //
        // Summary:
        //     Usa el protocolo HTTPS.
        HTTPS = 2
    }
}
