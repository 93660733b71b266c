/*
 * Holds a set of strings for the application's images, such as buttons, logo, splash screen, tray
 * and phone-kind icons, each exposed as a plain settable property. The static Instance is not
 * created here: it points to whichever object was constructed most recently, so it stays null
 * until something creates one, and every later construction replaces it.
 */
using System;

namespace AlriMex.Libs
{
	public class ResourceImages
	{
		//-----------------
		//MEMBERS
		//-----------------

		private static ResourceImages _instance;
		private string _callBtn;
		private string _hangUpBtn;
		private string _splashScreen;
		private string _logo;
		private string _tray;
		private String _searchBtn;
		private String _phoneAssistant;
		private String _phoneCompany;
		private String _phoneGsm;
		private String _phoneHome;
		private String _phoneStandard;
		private String _mail;
		//-----------------
		//PROPERTIES
		//-----------------
		public static ResourceImages Instance
		{
			// Read-only from outside; only the constructor assigns the backing field.
			get { return _instance; }
		}
		public String PhoneAssistant
		{
			get { return _phoneAssistant; }
			set { _phoneAssistant = value; }
		}

		public String PhoneCompany
		{
			get { return _phoneCompany; }
			set { _phoneCompany = value; }
		}
		public String PhoneGsm
		{
			get { return _phoneGsm; }
			set { _phoneGsm = value; }
		}
		public String PhoneHome
		{
			get { return _phoneHome; }
			set { _phoneHome = value; }
		}
		public String PhoneStandard
		{
			get { return _phoneStandard; }
			set { _phoneStandard = value; }
		}
		public string Mail
		{
			get { return _mail; }
			set { _mail = value; }
		}
		public String SearchBtn
		{
			get { return _searchBtn; }
			set { _searchBtn = value; }
		}
		public string Tray
		{
			get { return _tray; }
			set { _tray = value; }
		}
		public string Logo
		{
			get { return _logo; }
			set { _logo = value; }
		}
		public string SplashScreen
		{
			get { return _splashScreen; }
			set { _splashScreen = value; }
		}
		public string HangUpBtn
		{
			get { return _hangUpBtn; }
			set { _hangUpBtn = value; }
		}
		public string CallBtn
		{
			get { return _callBtn; }
			set { _callBtn = value; }
		}
		//------------------
		// CONSTRUCTOR
		//------------------
		public ResourceImages()
		{
			// Registers this object as the shared one; creating a second instance redirects
			// Instance to the new one, and the first is no longer reachable through Instance.
			_instance = this;
		}
	}
}
