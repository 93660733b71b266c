namespace TWS_Constants
{
    /// <summary>
    /// What a rule filter points to.
    /// </summary>
    public enum ERuleFilterWhatType
    {
        CompaniesList,
        ContactsList,
        ContactsLists,
        PersonsLists
    }
}
