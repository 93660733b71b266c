/*
 * Holds a time value and a color for one named preference and notifies bindings of changes.
 * Whenever Time or Color actually changes, it writes itself as JSON through CPreferencesManager.
 * The parameterised constructor sets the fields directly, so building an instance never triggers a
 * save; only later setter calls do.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace ZenvoTec.ViewModels.Preferences
{
    public class CPhoneQueueColor : INotifyPropertyChanged
    {
        private int _time;
        private string _color;
        private string _parameterName;

        /// <summary>
        /// Excluded from the JSON, so the stored value carries only Time and Color, while the name
        /// serves as the preference key.
        /// </summary>
        [JsonIgnore]
        public string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        public int Time
        {
            get { return _time; }
            set
            {
                if (_time != value)
                {
                    _time = value;
                    saveParameter();
                }
                // Raised even when the value is unchanged, so bindings still refresh without
                // causing a redundant save.
                RaisePropertyChanged("Time");
            }
        }

        public string Color
        {
            get { return _color; }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    saveParameter();
                }
                RaisePropertyChanged("Color");
            }
        }

        public CPhoneQueueColor()
        {

        }

        public CPhoneQueueColor(string parameterName, int time, string color)
        {
            this._parameterName = parameterName;
            _time = time;
            _color = color;
        }

        private void saveParameter()
        {
            // No save happens until all three values are usable; for example, Time 0 or an empty
            // Color leaves the stored preference untouched.
            if (!string.IsNullOrEmpty(Color) && Time > 0 && !string.IsNullOrEmpty(ParameterName))
            {
                string value = Newtonsoft.Json.JsonConvert.SerializeObject(this);
                CPreferencesManager.SavePreference(ParameterName, value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
