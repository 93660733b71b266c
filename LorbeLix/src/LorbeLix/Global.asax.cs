/*
 * Orders contact entries by a rank drawn from their keys, and hooks the ASP.NET application's
 * per-request events. The comparer swaps known type words in each key for single letters before a
 * culture-sensitive string comparison. Global attaches its begin and end handlers in its
 * constructor, so each application instance gets them; both handlers have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Collections;
using System.Xml.Serialization;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Xml.XPath;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web.Security;
using System.Data.Sql;
using System.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using TWS_Database;
using TWS_Constants;
using TWS_Factory;
using TWS_Interfaces;
using SelleNia;

namespace LorbeLix
{
    class CContactInfosComparer : IComparer<CContactInfo>
    {
        public int Compare(CContactInfo x, CContactInfo y)
        {
            // A null entry or a blank key compares as equal to anything, so such entries get no
            // defined place in the order.
            if ((x == null) || string.IsNullOrWhiteSpace(x.Key) || (y == null) || string.IsNullOrWhiteSpace(y.Key))
                return 0;

            // Every occurrence is replaced, so "work2" becomes "a2" and "home1" becomes "c1",
            // putting work before mobile, home, assistant and standard.
            string sortKeyX = x.Key.Replace("work", "a").Replace("mobile", "b").Replace("home", "c").Replace("assistant", "d").Replace("standard", "e");
            string sortKeyY = y.Key.Replace("work", "a").Replace("mobile", "b").Replace("home", "c").Replace("assistant", "d").Replace("standard", "e");
            
            return String.Compare(sortKeyX, sortKeyY);
        }
    }//class CContactInfosComparer

    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }

        public Global()
        {
            this.BeginRequest += new EventHandler(OnBeginRequest); // Called before every request
            this.EndRequest += new EventHandler(OnEndRequest);     // Called after every request
        }

        public void OnBeginRequest(Object sender, EventArgs e)
        {
        }

        public void OnEndRequest(Object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception err)
            {
                // Writes any failure to the request trace as a warning rather than rethrowing it.
                HttpContext.Current.Trace.Warn("Error", "EndRequest: " + err.Message, err);
            }
        }
    }
}
