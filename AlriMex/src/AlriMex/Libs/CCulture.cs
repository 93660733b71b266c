/*
 * Pairs a display name with a culture string; both are set by the constructor and can be replaced
 * later through the properties.
 */
namespace AlriMex.Libs
{
	public class CCulture
	{
		//--------------------------
		// MEMBERS
		//--------------------------
		private string _culture;
		private string _name;

		//--------------------------
		// PROPRIETEES
		//--------------------------
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		public string Culture
		{
			get { return _culture; }
			set { _culture = value; }
		}

		//--------------------------
		// CONSTRUCTORS
		//--------------------------
		public CCulture(string name,  string culture)
		{
			// Values are stored exactly as given, with no null check.
			_name = name;
			_culture = culture;
		}
	}
}
