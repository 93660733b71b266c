using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Controls;

namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// Menu item
    /// </summary>
    public class CMenuItem : ViewModelBase
    {
        private string _text;
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text
        {
            get {
                return _text; 
            }
            set { 
                _text = value;
                RaisePropertyChanged("Text");
            }
        }

        private string _completeText;
        /// <summary>
        /// Gets or sets the complete text.
        /// </summary>
        public string CompleteText
        {
            get
            {
                return _completeText;
            }
            set
            {
                _completeText = value;
                RaisePropertyChanged("CompleteText");
            }
        }

        private string _image;
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        public string Image
        {
            // Template is derived from Image, so both change notifications are raised.
            get {
                return _image; 
            }
            set { 
                _image = value;
                RaisePropertyChanged("Image");
                RaisePropertyChanged("Template");
            }
        }

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>
        /// The template.
        /// </value>
        public ControlTemplate Template
        {
            // Image is a resource key in the application resources; a missing key yields null, and
            // a resource that is not a ControlTemplate throws on the cast.
            get
            {
                if (Image == null)
                {
                    return null;
                }
                return (ControlTemplate)Application.Current.Resources[Image];
            }
            // Assigned values are ignored; the setter only re-raises the notification so bindings
            // re-read the template.
            set
            {
                RaisePropertyChanged("Template");
            }
        }

        private string _name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get {
                return _name; 
            }
            set { 
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        private RelayCommand<CMenuItem> _action;
        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public RelayCommand<CMenuItem> Action
        {
            get {
                return _action; 
            }
            set {
                _action = value;
                RaisePropertyChanged("Action");
            }
        }

        private object _parameter;
        /// <summary>
        /// Gets or sets the paramter.
        /// </summary>
        /// <value>
        /// The paramter.
        /// </value>
        public object Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                _parameter = value;
                RaisePropertyChanged("Parameter");
            }
        }

        private bool _isEnabled = true;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        private bool _isDivider;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is divider.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is divider; otherwise, <c>false</c>.
        /// </value>
        public bool IsDivider
        {
            get
            {
                return _isDivider;
            }
            // A divider is always disabled; clearing IsDivider later does not re-enable it.
            set
            {
                _isDivider = value;
                if (_isDivider)
                {
                    IsEnabled = false;
                }
                RaisePropertyChanged("IsDivider");
            }
        }

        /// <summary>
        /// Bound as a font weight string; the initial value is lower case while selection sets
        /// "Bold".
        /// </summary>
        private string _normalOrBold = "normal";
        /// <summary>
        /// Gets or sets the normal or bold.
        /// </summary>
        /// <value>
        /// The normal or bold.
        /// </value>
        public string NormalOrBold
        {
            get
            {
                return _normalOrBold;
            }
            set
            {
                _normalOrBold = value;
                RaisePropertyChanged("NormalOrBold");
            }
        }

        private bool _isSelected;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            // Selecting writes the backing field directly, so no NormalOrBold notification is
            // raised, and deselecting restores neither weight, icon nor enabled state.
            set
            {
                _isSelected = value;

                if (_isSelected)
                {
                    _normalOrBold = "Bold";

                    // The icon is swapped to the "ActionCheck" resource only when ChangeIcon is
                    // true, which also refreshes Template.
                    if (ChangeIcon)
                    {
                        Image = "ActionCheck";
                    }
                    IsEnabled = false;
                }
                RaisePropertyChanged("IsSelected");
            }
        }

        private bool _isActive = true;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
                RaisePropertyChanged("IsActive");
            }
        }

        private bool _changeIcon = true;

        /// <summary>
        /// Gets or sets a value indicating whether the icon changes when this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if the icon changes on selection; otherwise, <c>false</c>.
        /// </value>
        public bool ChangeIcon
        {
            get
            {
                return _changeIcon;
            }
            // No change notification; set it before IsSelected for it to take effect.
            set
            {
                _changeIcon = value;
            }
        }

        private bool _custom;
        /// <summary>
        /// Gets or sets a value indicating whether this user presence is custom.
        /// </summary>
        /// <value>
        /// <c>true</c> if custom; otherwise, <c>false</c>.
        /// </value>
        public bool Custom
        {
            get
            {
                return _custom;
            }

            set
            {
                _custom = value;
                RaisePropertyChanged("Custom");
            }
        }

        private string _customGuid;
        /// <summary>
        /// Gets or sets the custom unique identifier.
        /// </summary>
        /// <value>
        /// The custom unique identifier.
        /// </value>
        public string CustomGuid
        {
            get
            {
                return _customGuid;
            }

            set
            {
                _customGuid = value;
                RaisePropertyChanged("CustomGuid");
            }
        }
    }
}
