/*
 * Sends call, transfer and bandwidth commands to the plugin. Each command object is serialized to
 * XML and handed to CEventPlugin.Instance.SendMessage, always with AccountId "1". Making a call
 * and transferring first normalize the number through a web service using the session token, and
 * they do this on a new thread so the caller is not blocked. Setting the bitrate runs on the
 * caller's thread.
 */
using TWS_Constants;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.WebManager;

namespace PlugIn
{
	public class TWS_WebServicesSync
	{
		public class TWS_SingleStepTrans_params
		{
			public string number;
			public string connectionId;
		}
		
		/// <summary>
		/// Returns at once. Because the thread method is async void, the thread ends at its first
		/// incomplete await and the rest runs as a continuation. Any error is logged, not reported
		/// to the caller.
		/// </summary>
		public static void TWS_MakeCall(string number)
		{
			System.Threading.Thread r = new System.Threading.Thread(TWS_MakeCallAsync);
			r.Start(number);
		}
		
		private static async void TWS_MakeCallAsync(object obj)
		{
			try
			{
				bool EnabledVideo = CPreferencesManager.GetParameter<bool>("EnableVideoSoftphoneUseCtiMode");
				string number = await CWebServicesManager.Instance.ToolKit.TWS_NormalizeNumber(ViewModelLocator.Instance.Datas.Token.Guid, obj as string);
				string str = number;
				// Video is requested only when the CTI-mode video preference is off and both the
				// VoIP video call setting and DisplayAllWebCam are true. If the preference is
				// true, the call is audio-only whatever the other two settings are.
				MakeCall info = new MakeCall{AccountId = "1", Number = str, EnabledVideo = !EnabledVideo && ViewModelLocator.Preferences.AVParameter.IsVoipVideoCall && ViewModelLocator.Instance.Caller.DisplayAllWebCam};
				var xmlData = CTools.XmlSerialize(info);
				CEventPlugin.Instance.SendMessage(xmlData);
			}
			catch(System.Exception err)
			{
				CLogger.Error(err);
			}
		}

		public static void TWS_SingleStepTrans(string number, string connectionId)
		{
			System.Threading.Thread r = new System.Threading.Thread(TWS_SingleStepTransAsync);
			// A thread start method takes a single object, so the number and connection id travel
			// together in one instance.
			TWS_SingleStepTrans_params args = new TWS_SingleStepTrans_params(){number = number, connectionId = connectionId};
			r.Start(args);
		}
		
		private static async void TWS_SingleStepTransAsync(object obj)
		{
			try
			{
				var parameters = obj as TWS_SingleStepTrans_params;
				// The normalized number replaces the original in the parameter object before the
				// transfer command is built.
				parameters.number = await CWebServicesManager.Instance.ToolKit.TWS_NormalizeNumber(ViewModelLocator.Instance.Datas.Token.Guid, parameters.number);
				SingleStepTrans info = new SingleStepTrans{AccountId = "1", szto = parameters.number, cid = parameters.connectionId};
				var xmlData = CTools.XmlSerialize(info);
				CEventPlugin.Instance.SendMessage(xmlData);
			}
			catch(System.Exception err)
			{
				CLogger.Error(err);
			}
		}
		
		/// <summary>
		/// Runs synchronously on the caller's thread. Serialization or send errors are logged and
		/// not rethrown.
		/// </summary>
		public static void SetBitrate(string bitrate)
		{
			try
			{
				SetVideoBW bbw = new SetVideoBW{AccountId = "1", videoBW = bitrate};
				var bbwData = CTools.XmlSerialize(bbw);
				CEventPlugin.Instance.SendMessage(bbwData);
			}
			catch(System.Exception err)
			{
				CLogger.Error(err);
			}
		}
	}
}
