/*
 * Holds a dialing prefix with its country name and flag image. Identity rests only on Prefix, so
 * two entries with the same prefix but different countries are equal and share a hash key.
 */
using System;
using System.Windows.Media.Imaging;

namespace AlriMex.Resources
    {
    public class CCountryPrefix
        {
        private string _prefix;

        public string Prefix 
            {
            get { return _prefix; }
            set { _prefix = value; }
            }

        private string _countryName;

        public string CountryName
            {
            get { return _countryName; }
            set { _countryName = value; }
            }

        private BitmapSource _flag;

        public BitmapSource Flag
            {
            get { return _flag; }
            set { _flag = value; }
            }

        private string _flagFilename;

        public string FlagFilename
            {
            get { return _flagFilename; }
            set 
                { 
                // Storing the filename does not load or change Flag; each must be set on its own.
                _flagFilename = value;
                }
            }

        #region object members

        public override string ToString()
            {
            return this.Prefix;
            }

        /// <summary>
        /// Equals and GetHashCode both read Prefix, so it must be set before instances are
        /// compared, hashed or put in a dictionary or set.
        /// </summary>
        public override bool Equals(object obj)
            {
            if (obj as CCountryPrefix != null)
                return this.Prefix.Equals((obj as CCountryPrefix).Prefix);
            else
                return false;
            }

        public override int GetHashCode()
            {
            return this.Prefix.GetHashCode();
            }

        #endregion
        }
    }
