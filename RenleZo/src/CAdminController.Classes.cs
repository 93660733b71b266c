/*
 * Reads a domain-scoped parameter that holds pipe-separated hidden items and returns them as an
 * array, or an empty array when the value is empty or reading fails.
 */
using System;
using System.Data;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO.Compression;

using TWS_Interfaces;
using TWS_Constants;
using SelleNia;
using TWS_Logger;

namespace RenleZo
{
	public partial class CAdminController : IAdminController
	{
		/// <summary>
		/// Gets hidden items.
		/// </summary>
		/// <param name="guidDomain">Domain identificator.</param>
		/// <returns>Hidden items.</returns>
		public string[] GetHiddenItems(string guidDomain)
		{
			// Failures are logged and turned into an empty array instead of being passed on.
			try
			{
				string[] rslt = new string[0];

				string sHiddenItems = CContext.Controllers.Parameters.GetValue(StringTable.StringLookup.CgAyK2YAwF(1036), "", guidDomain, null);

				if (!string.IsNullOrEmpty(sHiddenItems))
				{
					// For example "a|b|" gives "a", "b" and an empty last item, because empty
					// segments are kept.
					rslt = sHiddenItems.Split(new char[] { '|' });
				}

				return rslt;
			}
			catch (Exception ex) { CLogger.Error(ex); return new string[0]; }
		}
	}
}
