/*
 * Keeps one shared, lazily built collection of three interface cultures, each a display name and
 * culture code, and re-sorts it by display name on every read of Cultures.
 */
using System.Linq;
using System.Collections.ObjectModel;



namespace AlriMex.Libs
{
    public class CCultures : ObservableCollection<CCulture>
    {
        private static CCultures _cultures = null;
        public static CCultures Cultures
        {
            get
            {
                if (_cultures == null) _cultures = new CCultures();
                // ToArray takes the sorted snapshot before Clear; a deferred OrderBy would
                // otherwise read the emptied collection and re-add nothing.
                var listofCs = _cultures.OrderBy(u => u.Name).ToArray();
                _cultures.Clear();
             foreach (var iCulture in listofCs)
             {
                 _cultures.Add(iCulture);
             }

                return _cultures;
            }
        }

        private CCultures()
            : base()
        {
            Add(new CCulture("Français", "fr-FR"));
            Add(new CCulture("English", "en-US"));
            Add(new CCulture("Deutsch", "de-DE"));
        }
    }
}
