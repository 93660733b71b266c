/*
 * Keeps the display zoom as one percentage and as four option flags for 80, 90, 100 and 110.
 * Setting a flag to true sets Scale. Setting Scale clears all four flags and sets the one matching
 * the new value. It then writes the value into COptions, sends a "ScaleChanged" message and saves
 * the options. UseScale turns the percentage into a factor.
 */
using BelmeRa;
using TWS_Logger;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels.Preferences.Display
{
    public class CScaleParameter : ViewModelBase
    {
        private bool _scale80 = false;
        public bool Scale80
        {
            get
            {
                return _scale80;
            }
            set
            {
                _scale80 = value;
                // Setting false only clears this flag and leaves Scale as it was.
                if (value)
                {
                    Scale = 80;
                }
            }
        }

        private bool _scale90 = false;
        public bool Scale90
        {
            get
            {
                return _scale90;
            }
            set
            {
                _scale90 = value;
                if (value)
                {
                    Scale = 90;
                }
            }
        }

        private bool _scale100 = false;
        public bool Scale100
        {
            get
            {
                return _scale100;
            }
            set
            {
                _scale100 = value;
                if (value)
                {
                    Scale = 100;
                }
            }
        }

        private bool _scale110 = false;
        public bool Scale110
        {
            get
            {
                return _scale110;
            }
            set
            {
                _scale110 = value;
                if (value)
                {
                    Scale = 110;
                }
            }
        }

        private int _scale = 100;
        public int Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                // Flags are reset and then re-chosen before notification. A value outside the four
                // options, e.g. 95, leaves all four false.
                initScaleValue();
                chooseScale();
                this.RaisePropertyChanged("Scale");
                // COptions is updated before saveParameter sends the message and saves.
                COptions.Instance.Scale = _scale;
                saveParameter();
            }
        }

        private void chooseScale()
        {
            switch (_scale)
            {
                case 80:
                    _scale80 = true;
                    break;
                case 90:
                    _scale90 = true;
                    break;
                case 100:
                    _scale100 = true;
                    break;
                case 110:
                    _scale110 = true;
                    break;
            }
        }

        public double UseScale
        {
            get
            {
                // A scale of 0 falls back to a factor of 1. Otherwise 90 gives 0.9 and 110 gives
                // 1.1.
                if (Scale == 0)
                {
                    return 1;
                }
                return (double)Scale / 100d;
            }
        }

        private void initScaleValue()
        {
            _scale80 = false;
            _scale90 = false;
            _scale100 = false;
            _scale110 = false;
        }

        public CScaleParameter()
        {
            // The stored value goes straight into the field, bypassing the Scale setter.
            // Constructing this object therefore neither saves nor sends "ScaleChanged".
            _scale = COptions.Instance.Scale;
            chooseScale();
            this.RaisePropertyChanged("Scale");
        }

        private void saveParameter()
        {
            // "ScaleChanged" is both the notification text and the messenger token, so only
            // recipients registered with that token receive it.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("ScaleChanged"), "ScaleChanged");
            COptions.Instance.Save();
        }
    }
}
