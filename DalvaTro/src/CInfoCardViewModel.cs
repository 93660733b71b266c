using GalaSoft.MvvmLight;
using DalvaTro.PopUp;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interactivity;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using SELDAREX_Constants;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.CallerModels;
using SELDAREX_Localizing;
using ZenvoTec.ViewModels.CallerModels.Interfaces;

namespace DalvaTro
{
    /// <summary>
    /// One info-card cell: a labelled value plus at most one action chosen by Action, whose Display
    /// flags each match a single ContactAction.
    /// </summary>
    public class CInfocardViewModel : ViewModelBase
    {
        #region VM MVVM
        /// <summary>
        /// Contact Model depending of context
        /// </summary>
        private CContactExt _contact;

        /// <summary>
        /// Contact Model to display
        /// </summary>
        public CContactExt Contact
        {
            get { return _contact; }
            // No change notification; the contact is expected to be set before binding.
            set
            {
                _contact = value;
            }
        }

        /// <summary>
        /// The person unique Id
        /// </summary>
        private String _personId;
        /// <summary>
        /// The person unique Id
        /// </summary>
        public String PersonId
        {
            get { return _personId; }
            set { _personId = value; }
        }

        /// <summary>
        /// The name of the property to display
        /// </summary>
        private String _propertyName;
        /// <summary>
        /// The name of the property
        /// </summary>
        public String PropertyName
        {
            // A name in square brackets is a localisation key: the brackets are stripped and the
            // key is resolved once, then the translated text replaces the stored value, so later
            // reads skip the lookup.
            get
            {
                if (String.IsNullOrEmpty(_propertyName))
                {
                    return null;
                }
                if (_propertyName.StartsWith("[") && _propertyName.EndsWith("]"))
                {
                    // Replace removes every bracket, including any inside the key.
                    _propertyName = _propertyName.Replace("[","").Replace("]","");
                    _propertyName = LangHelper.GetString(_propertyName);
                }
                return _propertyName;
            }
            set { _propertyName = value; }
        }

        /// <summary>
        /// The size of property name field
        /// </summary>
        private double _propertyNameSize;
        /// <summary>
        /// The size of the property name field
        /// </summary>
        public Double PropertyNameSize
        {
            get { return _propertyNameSize; }
            set { 
                _propertyNameSize = value;
                RaisePropertyChanged("PropertyNameSize");
            }
        }

        private String _value;
        /// <summary>
        /// The value of the property
        /// </summary>
        public String Value
        {
            get { return _value; }
            set {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        private String _display;
        public String Display
        {
            get
            {
                return _display;
            }
            set
            {
                _display = value;
                RaisePropertyChanged("Display");
            }
        }

        /// <summary>
        /// The type of action the property can do
        /// </summary>
        private ContactAction _action;
        /// <summary>
        /// The type of action the property can do
        /// </summary>
        public ContactAction Action
        {
            get { return _action; }
            // Action raises no notification, so the Display flags and Cursor are read only at
            // binding time; set Action before the cell is bound.
            set { _action = value; }
        }

        /// <summary>
        /// Tell wether this cell can display the call action button
        /// </summary>
        public bool DisplayCallAction
        {
            get {
                if(Action == ContactAction.CALL)
                {
                    return true;
                }
                return false;
            }
        }

        public bool DisplayNone
        {
            get
            {
                if (Action == ContactAction.NONE)
                {
                    return true;
                }
                return false;
            }
        }

        public bool DisplayMail
        {
            get
            {
                if (Action == ContactAction.SEND_MAIL)
                {
                    return true;
                }
                return false;
            }
        }

        public bool DisplayURL
        {
            get
            {
                if (Action == ContactAction.OPEN_URL)
                {
                    return true;
                }
                return false;
            }
        }

        public bool DisplaySendSMS
        {
            get
            {
                if (Action == ContactAction.SEND_SMS)
                {
                    return true;
                }
                return false;
            }
        }

        public bool DisplayHotkey
        {
            get
            {
                if (Action == ContactAction.HOTKEY)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Tell wether this cell can send an sms
        /// </summary>
        private bool _canSMS = false;
        /// <summary>
        /// Tell wether this cell can send an sms
        /// </summary>
        public bool CanSMS
        {
            get { return _canSMS; }
            set {
                _canSMS = value;
                RaisePropertyChanged("CanSMS");
            }
        }

        /// <summary>
        /// Tell the type of cursor to display when hovering the cell
        /// </summary>
        public Cursor Cursor
        {
            get
            {
                // Cells with no action get the default cursor; every other action shows a hand.
                if (Action == ContactAction.NONE)
                {
                    return null;
                }
                return Cursors.Hand;
            }
        }
        #endregion

        /// <summary>
        /// RelayCommand for calling someone depending on the property value
        /// </summary>
        private RelayCommand<String> _command_MakeCall;
        /// <summary>
        /// RelayCommand for calling someone depending on the property value
        /// </summary>
        public RelayCommand<String> Command_MakeCall
        {
            get
            {
                // The command is built lazily from the delegate present at first read; if
                // OnMakeCall is still null then, null is returned and a later read retries, but
                // once built, replacing OnMakeCall has no effect.
                if (_command_MakeCall == null)
                {
                    if (OnMakeCall != null)
                    {
                        _command_MakeCall = new RelayCommand<String>(OnMakeCall);
                    }
                }
                return _command_MakeCall;
            }
        }

        /// <summary>
        /// Delegate action for making a call depending on the property value
        /// </summary>
        public Action<String> OnMakeCall { get; set; }

        /// <summary>
        /// RelayCommand for defining one phone number of the current contact
        /// to be the default one
        /// </summary>
        private RelayCommand<String> _command_SetDefaultPhone;
        /// <summary>
        /// RelayCommand for defining one phone number of the current contact
        /// to be the default one
        /// </summary>
        public RelayCommand<String> Command_SetDefaultPhone
        {
            get
            {
                // Same lazy rule as Command_MakeCall: assign OnSetDefaultPhone before the command
                // is first bound.
                if (_command_SetDefaultPhone == null)
                {
                    if (OnSetDefaultPhone != null)
                    {
                        _command_SetDefaultPhone = new RelayCommand<String>(OnSetDefaultPhone);
                    }
                }
                return _command_SetDefaultPhone;
            }
        }
        /// <summary>
        /// the action to perform to define a phone number to be the default one
        /// </summary>
        public Action<String> OnSetDefaultPhone { get; set; }

        /// <summary>
        /// RelayCommand for sending a quick sms
        /// </summary>
        private RelayCommand<String> _command_SendSMS;
        /// <summary>
        /// RelayCommand for sending a quick sms
        /// </summary>
        public RelayCommand<String> Command_SendSMS
        {
            get
            {
                // Same lazy rule: assign OnSendSMS before the command is first bound.
                if (_command_SendSMS == null)
                {
                    if (OnSendSMS != null)
                    {
                        _command_SendSMS = new RelayCommand<String>(OnSendSMS);
                    }
                }
                return _command_SendSMS;
            }
        }
        /// <summary>
        /// the action to perform for sending an sms to the phone number given in parameter
        /// </summary>
        public Action<String> OnSendSMS { get; set; }

        /// <summary>
        /// Key value informations
        /// </summary>
        private String _key;
        public String Key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Parameter value informations
        /// </summary>
        private String _parameter;
        public String Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }

        private String _itemType;
        public String ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        /// <summary>
        /// Is this value the default one from the contact
        /// </summary>
        private bool _isDefaultPhone;
        public bool IsDefaultPhone
        {
            get { return _isDefaultPhone; }
            set
            {
                _isDefaultPhone = value;
            }
        }
    }
}
