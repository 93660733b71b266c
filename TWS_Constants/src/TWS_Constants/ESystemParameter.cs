using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of system mini-parameters compared with CMiniParameter.Name.
    /// </summary>
    public static class ESystemParameter
    {
        public const String BLF_FILTER__EDITABLE = "BLF_FILTER__EDITABLE";
    }
}
