/*
 * Keeps one shared, observable list of the supported switch types, built once with fixed names,
 * ports and flags when Instance is first read. Callers select entries by the text form of their
 * enum value through getPbxType.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace AlriMex.Libs
{
	public class CPbxTypes : ObservableCollection<CPbxType>
	{
		//----------------
		//SINGLETON
		//----------------

		private CPbxTypes()
		{
			// Flags follow the constructor order activated, authLogin, authDirectory; every entry
			// is activated, and only this first entry sets authDirectory.
			this.Add(new CPbxType(TWS_Constants.EPbxType.WELRALIN_5000, "Welralin 5000", 3199, true, false, true));
			this.Add(new CPbxType(TWS_Constants.EPbxType.WELRALIN_AMT, "Welralin 800", 7001, true, true, false));
			this.Add(new CPbxType(TWS_Constants.EPbxType.WELRALIN_MXONE, "Welralin MxOne", 8881, true, false, false));
			this.Add(new CPbxType(TWS_Constants.EPbxType.WELRALIN_OFFICE, "Welralin MD Evolution", 2555, true, false, false));
            this.Add(new CPbxType(TWS_Constants.EPbxType.ALCATEL_OXE, "Alcatel OXE", 2555, true, false, false));
            this.Add(new CPbxType(TWS_Constants.EPbxType.ALCATEL_OXO, "Alcatel OXO", 2555, true, false, false));
            this.Add(new CPbxType(TWS_Constants.EPbxType.CISCO_UC500, "Cisco UC500", 5060, true, true, false));
			this.Add(new CPbxType(TWS_Constants.EPbxType.CSTAP3, "Siemens CSTAp3", 7001, true, false, false));
			this.Add(new CPbxType(TWS_Constants.EPbxType.SNOMONE, "SnomOne", 80, true, true, false));
            this.Add(new CPbxType(TWS_Constants.EPbxType.OPENPBX, "OpenPBX", 5038, true, true, false));
		}

		//-----------------------------
		// Variables Static
		//-----------------------------
		private static CPbxTypes _instance;
		//-----------------------------
		// METHODS
		//-----------------------------
		public static CPbxTypes Instance
		{
			get
			{
				// Built lazily on the first read; later reads return the same list.
				if (_instance == null)
					_instance = new CPbxTypes();
				return _instance;
			}
		}
		//-----------------------------
		// METHODS INTERNAL
		//-----------------------------

		internal CPbxType[] getPbxType(string[] pbxType)
		{
			// Keeps collection order and matches the Type string exactly, case included, so
			// {"CSTAP3", "UNKNOWN"} yields only the Siemens entry and an empty input yields an
			// empty array.
			return this.Where(u => pbxType.Contains(u.Type)).ToArray();
		}
	}
}
