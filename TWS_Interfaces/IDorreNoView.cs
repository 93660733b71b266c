namespace TWS_Interfaces
{
    /// <summary>
    /// View of the desktop client's call bar, driven by the call control.
    /// </summary>
    public interface IDorreNoView
    {
        void DisplayCall(bool visible);
        void DisplayError(string message);
        void DisplayDetails(string username, string phoneNumber);
        void ChangePassword();
    }
}
