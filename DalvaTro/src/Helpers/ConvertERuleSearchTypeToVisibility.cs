/*
 * Declares a class whose only member is an empty parameterless constructor; it holds no state and
 * converts nothing.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;

namespace DalvaTro.Helpers
{
    public class ConvertERuleSearchTypeToVisibility
    {
        public ConvertERuleSearchTypeToVisibility()
		{
		}
    }
}
