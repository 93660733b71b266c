using System;
using System.ComponentModel;
using TWS_Constants;
using TWS_Interfaces;
using ZenvoTec.Datas;
using ZenvoTec.Managers;

namespace TWS_SettingsController
{
	/// <summary>
	/// Wraps a CSettings object, tracks unsaved changes and whether a restart is needed, and
	/// notifies bound views of each change.
	/// </summary>
	public class CSettingsController : ISettingsController, INotifyPropertyChanged
	{
		private CSettings _settings;
		private bool _hasChanged = false;
		private bool _needRestart = false;

		/// <summary>
		/// Constructeur
		/// </summary>
		public CSettingsController()
		{
			// Falls back to fresh settings with AuthDirPbx off when nothing can be loaded.
			_settings = CSettingsManager.Load();
			if (_settings == null)
			{
				_settings = new CSettings();
				_settings.AuthDirPbx = false;
			}

			// Loading does not count as a change, so Save right after construction writes nothing.
			_hasChanged = false;
			_needRestart = false;
		}

		#region PhoneProperties

		/// <summary>
		/// Renvoie ou affecte l'identifiant Softphone
		/// </summary>
		public string Username
		{
			get { return _settings.Username; }
			set
			{
				// Every setter marks a change even when the new value equals the old one.
				_settings.Username = value;
				_hasChanged = true;
				// Account and switchboard values are only taken into account after a restart.
				_needRestart = true;
				OnPropertyChanged("Username");
			}
		}

		/// <summary>
		/// Renvoie ou affecte le numéro de téléphone
		/// </summary>
		public string PhoneNumber
		{
			get { return _settings.PhoneNumber; }
			set
			{
				_settings.PhoneNumber = value;
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PhoneNumber");
			}
		}

		/// <summary>
		/// Renvoie ou affecte le mot de passe
		/// </summary>
		public string PhonePassword
		{
			get { return _settings.Password; }
			set
			{
				_settings.Password = value;
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PhonePassword");
			}
		}

		#endregion

		#region PABXProperties

		/// <summary>
		/// Renvoie ou affecte l'adresse IP du Pabx
		/// </summary>
		public string PbxIp
		{
			get { return _settings.PbxIp; }
			set
			{
				_settings.PbxIp = value;
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PbxIp");
			}
		}

		/// <summary>
		/// Renvoie ou affecte le Port du Pabx
		/// </summary>
		public int PbxPort
		{
			get { return _settings.PbxPort; }
			set
			{
				_settings.PbxPort = value;
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PbxPort");
			}
		}

		/// <summary>
		/// Renvoie ou affecte le Domaine du Pabx
		/// </summary>
		public string PbxDomain
		{
			get { return _settings.PbxDomain; }
			set
			{
				_settings.PbxDomain = value;
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PbxDomain");
			}
		}


		/// <summary>
		/// Renvoie ou affecte le PbxUser du Pabx
		/// </summary>
		public string PbxUser
		{
			get { return _settings.PbxUser; }
			set
			{
				_settings.PbxUser = value;
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PbxUser");
			}
		}

		/// <summary>
		/// Renvoie ou affecte le PbxPassword du Pabx
		/// </summary>
		public string PbxPassword
		{
			get { return _settings.PbxPassword; }
			set
			{
				_settings.PbxPassword = value;
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PbxPassword");
			}
		}


		/// <summary>
		/// Renvoie ou affecte la culture utilisateur
		/// </summary>
		public string Culture
		{
			get { return _settings.Culture; }
			set
			{
				// Culture is saved but does not ask for a restart.
				_settings.Culture = value;
				_hasChanged = true;
				OnPropertyChanged("Culture");
			}
		}

		/// <summary>
		/// Renvoie ou affecte le type de Cmopatibilité
		/// </summary>
		public EPbxType PbxType
		{
			get
			{
				// An empty or null stored value reads as Unknown; any other text must match an
				// EPbxType name, ignoring case, or Enum.Parse throws.
				if (String.IsNullOrEmpty(_settings.PbxType))
					return EPbxType.Unknown;
				else
					return (EPbxType)Enum.Parse(typeof(EPbxType), _settings.PbxType, true);
			}
			set
			{
				_settings.PbxType = value.ToString();
				_hasChanged = true;
				_needRestart = true;
				OnPropertyChanged("PbxType");
			}
		}
		#endregion

		#region UtilisationProperties

		/// <summary>
		/// Renvoie ou affecte si on utilise un annuaire Outlook en plus des contacts CTI ou non
		/// </summary>
		public bool AuthDirOutlook
		{
			get { return _settings.AuthDirOutlook; }
			set
			{
				// Directory options, usage mode and tracing are saved without asking for a
				// restart.
				_settings.AuthDirOutlook = value;
				_hasChanged = true;
				OnPropertyChanged("AuthDirOutlook");
			}
		}

		/// <summary>
		/// Renvoie ou affecte si on utilise un annuaire Pbx en plus des contacts CTI ou non
		/// </summary>
		public bool AuthDirPbx
		{
			get { return _settings.AuthDirPbx; }
			set
			{
				_settings.AuthDirPbx = value;
				_hasChanged = true;
				OnPropertyChanged("AuthDirPbx");
			}
		}

		/// <summary>
		/// Renvoie ou affecte le type d'utilisation
		/// </summary>
		public EUtilisationType UtilisationType
		{
			get
			{
				// An empty or null stored value reads as Normal; unknown text makes Enum.Parse
				// throw.
				if (String.IsNullOrEmpty(_settings.UtilisationType))
					return EUtilisationType.Normal;
				else
					return (EUtilisationType)Enum.Parse(typeof(EUtilisationType), _settings.UtilisationType, true);
			}
			set
			{
				_settings.UtilisationType = value.ToString();
				_hasChanged = true;
				OnPropertyChanged("UtilisationType");
			}
		}
		#endregion

		#region Méthodes

		/// <summary>
		/// Sauvegarde les paramètres
		/// </summary>
		public void Save()
		{
			// Only writes through CSettingsManager when a setter ran since the last save; the flag
			// is cleared either way.
			if (_hasChanged)
				CSettingsManager.Save(_settings);
			_hasChanged = false;
		}

		/// <summary>
		/// Indique si il y a besoin de relancer l'application
		/// </summary>
		/// <returns>Vrai ou faux</returns>
		public bool NeedRestartApplication()
		{
			// Set by account and switchboard setters only; Save does not clear it, so it stays
			// true for the life of this instance once any of them ran.
			return _needRestart;
		}
		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Evenèment lancé quand une propriété change
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Méthode permettant de lancer l'envêment de notification
		/// </summary>
		/// <param name="name">Nom de la propriété qui change</param>
		protected void OnPropertyChanged(string name)
		{
			// Copying the delegate first keeps a listener removed on another thread from leaving a
			// null between the test and the call.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
		#endregion

		/// <summary>
		/// Host neither marks the settings as changed nor asks for a restart, so a Host change
		/// alone is not written by Save.
		/// </summary>
		public string Host
		{
			get
			{
				return _settings.Host;
			}
			set
			{
				_settings.Host = value;
				OnPropertyChanged("Host");
			}
		}

        public bool StartPduTrace
        {
            get
            {
                return _settings.StartPduTrace;
            }
            set
            {
                _settings.StartPduTrace = value;
                _hasChanged = true;
                OnPropertyChanged("StartPduTrace");
            }
        }

    }
}
