/*
 * Holds a country's name, dial_code and code as settable strings; nothing sets or checks them
 * here, so each starts null.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace DorsaLix 
{ 
    public class CCountryPrefix
    {
      public string name { get; set; }
      public string dial_code { get; set; }
      public string code { get; set; }
    }
};
