using System.Globalization;
using TWS_Localizing;

namespace TWS_UserController
{
    /// <summary>
    /// Texts of the mail that gives a user his new password, in the language of the server
    /// (keys of the TWS_Localizing tables, with an English default).
    /// </summary>
    public static class CApplicationsTWTLocalizer
    {
        /// <summary>Subject of the mail.</summary>
        public static string PasswordForgottenTitle
        {
            get { return LangHelper.GetString(CultureInfo.CurrentUICulture.Name, "PasswordForgottenTitle", "Your new password", ""); }
        }

        /// <summary>Text put before the new password in the mail.</summary>
        public static string PasswordMessageContent
        {
            get { return LangHelper.GetString(CultureInfo.CurrentUICulture.Name, "PasswordMessageContent", "Your new password is: ", ""); }
        }
    }
}
