/*
 * Registers LoginViewModel in the SimpleIoc container and exposes it through a lazily created
 * singleton. Init must run before Login is read, since Login resolves through
 * ServiceLocator.Current.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using TWS_Logger;
using ZenvoTec.ViewModels;

namespace ZenvoTec
{
	public class LoginModelLocator : ViewModelBase
	{
		private static LoginModelLocator _instance;
		
		public static void Init()
		{
			try
			{
				// Points ServiceLocator at SimpleIoc.Default. Errors from setup are only logged.
				ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
				SimpleIoc.Default.Register<LoginViewModel>();
			}
			catch (System.Exception e)
			{
				CLogger.Error(e);
			}
		}
		
		public static LoginModelLocator Instance
		{
			get
			{
				lock(typeof(LoginModelLocator))
				{
					if(_instance == null)
					{
						_instance = new LoginModelLocator();
					}
					return _instance;
				}
			}
		}

		public LoginModelLocator()
		{
		}
		
		public LoginViewModel Login
		{
			get
			{
				// SimpleIoc returns its cached default instance, so every read gives the same view
				// model.
				return ServiceLocator.Current.GetInstance<LoginViewModel>();
			}
		}
	}
}
