namespace TWS_MakeCall
{
    /// <summary>
    /// Messages shown after the install and uninstall of the tel: and callto: handler.
    /// </summary>
    public static class Language
    {
        public static string Loc_Config()
        {
            return "TWS MakeCall now opens tel: and callto: links.";
        }

        public static string Loc_Unint()
        {
            return "TWS MakeCall no longer opens tel: and callto: links.";
        }
    }
}
