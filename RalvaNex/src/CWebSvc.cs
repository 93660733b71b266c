/*
 * Changes and reads a user's device forwards through the domain's toolkit service, turning integer
 * condition codes into fields of a CForwardInfo. The OFF and ON methods build the request, send it
 * with TWS_SetAllForwards and then poll TWS_QueryDeviceForwardInfo until the device reports an
 * update or about 4000 ms pass. They then check the last state they read against the request. OFF
 * uses CompareForwardInfo, which looks for AppSettings.NoForwarding markers. ON uses
 * CompareForwardInfoNumbers, which first runs each requested number through ResolveNumber. Results
 * come back as EError codes, and exceptions are turned into GENERAL_BC_ERROR.
 */
using System;
using System.Linq;

using TWS_Constants;
using SelleNia;
using TWS_Logger;
using TWS_Database;

namespace RalvaNex
{
#region Web service
	public class CWebSvc
	{
		private static CWebSvc m_instance = null;
		public static CWebSvc Instance
		{
			// The shared instance is created on the first read of Instance and reused after that.
			get { return m_instance ?? (m_instance = new CWebSvc()); }
		}
		public CWebSvc()
		{ }
		public string ResolveNumber(string domainGuid, string userGuid, string number)
		{
			// CompareForwardInfoNumbers calls this to put a requested number into the form the
			// device reports, so the two can be compared as plain strings.
			return CContext.Controllers.DialingPlan.ResolveNumber(domainGuid, userGuid, number);
		}
		// compare tow forwardInfo
		private bool CompareForwardInfo(CForwardInfo fwdInfo, CForwardInfo fwdToCheck)
		{
			bool result = true;
			// A null on either side fails the check, so a device query that is still null when
			// polling stops counts as a failed forward.
			if(fwdInfo == null || fwdToCheck == null)
			{
				return false;
			}
			// A field passes if it was not requested (empty), or if it was requested as
			// NoForwarding and the device now reports it empty. For example, Busy = NoForwarding
			// passes when the device Busy is "" and fails when it is "123". Only the nine busy,
			// immediate and no-answer fields are checked.
			result &= (string.IsNullOrEmpty(fwdInfo.Busy) || (fwdInfo.Busy == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.Busy)));
			result &= (string.IsNullOrEmpty(fwdInfo.BusyExt) || (fwdInfo.BusyExt == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.BusyExt)));
			result &= (string.IsNullOrEmpty(fwdInfo.BusyInt) || (fwdInfo.BusyInt == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.BusyInt)));
			result &= (string.IsNullOrEmpty(fwdInfo.Imm)     || (fwdInfo.Imm == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.Imm)));
			result &= (string.IsNullOrEmpty(fwdInfo.ImmExt)  || (fwdInfo.ImmExt == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.ImmExt)));
			result &= (string.IsNullOrEmpty(fwdInfo.ImmInt)  || (fwdInfo.ImmInt == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.ImmInt)));
			result &= (string.IsNullOrEmpty(fwdInfo.NoAns)    || (fwdInfo.NoAns == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.NoAns)));
			result &= (string.IsNullOrEmpty(fwdInfo.NoAnsExt)   || (fwdInfo.NoAnsExt == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.NoAnsExt)));
			result &= (string.IsNullOrEmpty(fwdInfo.NoAnsInt)   || (fwdInfo.NoAnsInt == AppSettings.NoForwarding &&
				string.IsNullOrEmpty(fwdToCheck.NoAnsInt)));
			return result;
		}
		public TWS_Constants.EError Toolkit_Rules_SetAllPBXForwardOFF(
			string domainGuid, string userGuid, int[] condition)
		{
			TWS_Constants.EError status = EError.NO_ERROR;
			CForwardInfo fwdInfo = null;
			// A null condition array skips all work and returns NO_ERROR. An empty array still
			// sends a request with no field set.
			if(condition != null && condition.Length >= 0)
			{
				try
				{
					var fwdToDel = new CForwardInfo();
					condition.ToList().ForEach(c =>
					{
						// Each known code marks one field with NoForwarding, and unknown or
						// negative codes are ignored. For example, {2, 4} clears Busy and NoAns.
						if(c >= 0)
							switch(c)
							{
								case 2:
									fwdToDel.Busy = AppSettings.NoForwarding;
									break;
								case 8:
									fwdToDel.BusyExt = AppSettings.NoForwarding;
									break;
								case 6:
									fwdToDel.BusyInt = AppSettings.NoForwarding;
									break;
								case 0:
									fwdToDel.Imm = AppSettings.NoForwarding;
									break;
								case 16:
									fwdToDel.ImmExt = AppSettings.NoForwarding;
									break;
								case 14:
									fwdToDel.ImmInt = AppSettings.NoForwarding;
									break;
								case 4:
									fwdToDel.NoAns = AppSettings.NoForwarding;
									break;
								case 12:
									fwdToDel.NoAnsExt = AppSettings.NoForwarding;
									break;
								case 10:
									fwdToDel.NoAnsInt = AppSettings.NoForwarding;
									break;
								case 18:
									fwdToDel.PersonnalNumber = AppSettings.NoForwarding;
									break;
							}
					});

					// The object built above is passed in the third position and null in the
					// fourth, whereas the ON path passes its set object in the fourth position.
					fwdInfo = CContext.Services.Toolkit(domainGuid).TWS_SetAllForwards(
						CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid, fwdToDel, null);

					int maxTimer = 4000;
					DateTime dtStart = DateTime.Now;
					TimeSpan elapsed = DateTime.Now - dtStart;
					// Polls every 300 ms until the toolkit reports IsUpdated or 4000 ms have
					// passed, which is roughly 14 queries at most. It blocks the calling thread
					// the whole time.
					while((fwdInfo == null || !(fwdInfo.IsUpdated)) && elapsed.TotalMilliseconds <= maxTimer) // force to wait synchro without NCA
					{
						System.Threading.Thread.Sleep(300);
						fwdInfo = CContext.Services.Toolkit(domainGuid).TWS_QueryDeviceForwardInfo(
							CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid);
						elapsed = DateTime.Now - dtStart;
					}
					// The check runs on whatever state was read last, even if the timeout ended
					// the loop before an update arrived.
					if(!CompareForwardInfo(fwdToDel, fwdInfo))
					{
						status = EError.BC_FAILED_TO_SET_FORWARD;
					}
					if(status != EError.NO_ERROR)
					{
						CLogger.Info("NCA forward on switch toolkit call was not successfull. Reason: {0}", new object[] {status.ToString()});
					}
					else
					{
						CLogger.Info("NCA on switch toolkit call was successfull for '{0}' with '{1}' processed forwards for operation '{2}'", new object[] {userGuid, condition.Length, status});
					}
				}
				catch(Exception ex)
				{
					// Any exception from the toolkit calls or the comparison ends up here, and no
					// log line is written.
					status = EError.GENERAL_BC_ERROR;
				}
			}
			return status;
		}
		// compare tow forwardInfo
		private bool CompareForwardInfoNumbers(string domainGuid, string userGuid, CForwardInfo fwdInfo, CForwardInfo fwdToCheck)
		{
			bool result = true;
			if(fwdInfo == null || fwdToCheck == null)
			{
				return false;
			}
			// Each requested number is resolved through the dialing plan and must match the
			// device's field exactly, while unrequested fields are skipped. Every requested field
			// costs one ResolveNumber call.
			result &= (string.IsNullOrEmpty(fwdInfo.Busy) || (ResolveNumber(domainGuid, userGuid, fwdInfo.Busy) == fwdToCheck.Busy));
			result &= (string.IsNullOrEmpty(fwdInfo.BusyExt) || (ResolveNumber(domainGuid, userGuid, fwdInfo.BusyExt) == fwdToCheck.BusyExt));
			result &= (string.IsNullOrEmpty(fwdInfo.BusyInt) || (ResolveNumber(domainGuid, userGuid, fwdInfo.BusyInt) == fwdToCheck.BusyInt));
			result &= (string.IsNullOrEmpty(fwdInfo.Imm) || (ResolveNumber(domainGuid, userGuid, fwdInfo.Imm) == fwdToCheck.Imm));
			result &= (string.IsNullOrEmpty(fwdInfo.ImmExt) || (ResolveNumber(domainGuid, userGuid, fwdInfo.ImmExt) == fwdToCheck.ImmExt));
			result &= (string.IsNullOrEmpty(fwdInfo.ImmInt) || (ResolveNumber(domainGuid, userGuid, fwdInfo.ImmInt) == fwdToCheck.ImmInt));
			result &= (string.IsNullOrEmpty(fwdInfo.NoAns) || (ResolveNumber(domainGuid, userGuid, fwdInfo.NoAns) == fwdToCheck.NoAns));
			result &= (string.IsNullOrEmpty(fwdInfo.NoAnsExt) || (ResolveNumber(domainGuid, userGuid, fwdInfo.NoAnsExt) == fwdToCheck.NoAnsExt));
			result &= (string.IsNullOrEmpty(fwdInfo.NoAnsInt) || (ResolveNumber(domainGuid, userGuid, fwdInfo.NoAnsInt) == fwdToCheck.NoAnsInt));
			return result;
		}
		public TWS_Constants.EError Toolkit_Rules_SetAllPBXForwardON(
			string domainGuid, string userGuid, int[] condition, string[] to)
		{
			TWS_Constants.EError status = EError.NO_ERROR;
			CForwardInfo fwdInfo = null;
			// Condition and target arrays are paired by index and must have equal length. If
			// either array is null or the lengths differ, the method returns NO_ERROR without
			// calling the toolkit.
			if(condition != null && condition.Length >= 0 && to != null && to.Length >= 0 && condition.Length == to.Length)
			{
				try
				{
					CForwardInfo fwdToSet = new CForwardInfo();
					CForwardInfo fwdToDel = new CForwardInfo();
					for(int i = 0; i < condition.Length; i++)
					{
						// The same target goes into both the set and the delete objects. A
						// repeated code overwrites the earlier one, so {2, 2} with {"a", "b"}
						// leaves Busy as "b".
						if(condition[i] >= 0)
							switch(condition[i])
							{
								case 2:
									fwdToSet.Busy = to[i];
									fwdToDel.Busy = to[i];
									break;
								case 8:
									fwdToSet.BusyExt = to[i];
									fwdToDel.BusyExt = to[i];
									break;
								case 6:
									fwdToSet.BusyInt = to[i];
									fwdToDel.BusyInt = to[i];
									break;
								case 0:
									fwdToSet.Imm = to[i];
									fwdToDel.Imm = to[i];
									break;
								case 16:
									fwdToSet.ImmExt = to[i];
									fwdToDel.ImmExt = to[i];
									break;
								case 14:
									fwdToSet.ImmInt = to[i];
									fwdToDel.ImmInt = to[i];
									break;
								case 4:
									fwdToSet.NoAns = to[i];
									fwdToDel.NoAns = to[i];
									break;
								case 12:
									fwdToSet.NoAnsExt = to[i];
									fwdToDel.NoAnsExt = to[i];
									break;
								case 10:
									fwdToSet.NoAnsInt = to[i];
									fwdToDel.NoAnsInt = to[i];
									break;
								case 18:
									fwdToSet.PersonnalNumber = to[i];
									fwdToDel.PersonnalNumber = to[i];
									break;
							}
					}

					fwdInfo = CContext.Services.Toolkit(domainGuid).TWS_SetAllForwards(
						CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid, fwdToDel, fwdToSet);

					int maxTimer = 4000;
					DateTime dtStart = DateTime.Now;
					TimeSpan elapsed = DateTime.Now - dtStart;
					while((fwdInfo == null || !(fwdInfo.IsUpdated)) && elapsed.TotalMilliseconds <= maxTimer) // force to wait synchro without NCA
					{
						System.Threading.Thread.Sleep(300);
						fwdInfo = CContext.Services.Toolkit(domainGuid).TWS_QueryDeviceForwardInfo(
							CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid);
						elapsed = DateTime.Now - dtStart;
					}
					// Verification uses fwdToSet, so the personal-number entry (code 18) is sent
					// but not checked.
					if(!CompareForwardInfoNumbers(domainGuid, userGuid, fwdToSet, fwdInfo))
					{
						status = EError.BC_FAILED_TO_SET_FORWARD;
					}
					if(status != EError.NO_ERROR)
					{
						CLogger.Info("NCA forward on switch toolkit call was not successfull. Reason: {0}", new object[] {status.ToString()});
					}
					else
					{
						CLogger.Info("NCA on switch toolkit call was successfull for '{0}' with '{1}' processed forwards for operation '{2}'", new object[] {userGuid, condition.Length, status});
					}
				}
				catch(Exception ex)
				{
					status = EError.GENERAL_BC_ERROR;
				}
			}
			return status;
		}

		//! Toolkit function to query current device forwards.
		public CForwardInfo Toolkit_Rules_QueryDeviceForwardInfo(
			string domainGuid, string tokenGuid, string userGuid)
		{
			CForwardInfo fwdInfoAcutal = null;
			CForwardInfo fwdInfo = null;
			try
			{
				// Unlike the OFF and ON paths, which use MAGIC_TOKEN, this query uses the token
				// supplied by the caller.
				fwdInfo = CContext.Services.Toolkit(domainGuid).TWS_QueryDeviceForwardInfo(tokenGuid, userGuid);
				if(fwdInfo != null)
				{
					// The caller receives the result of CTools.CopyObject on the queried state.
					// The method returns null when the query returns null or throws.
					fwdInfoAcutal = CTools.CopyObject<CForwardInfo, CForwardInfo>(fwdInfo);
				}
			}
			catch(Exception ex)
			{
				fwdInfoAcutal = null;
			}
			return fwdInfoAcutal;
		}
	}
#endregion Web service
}
