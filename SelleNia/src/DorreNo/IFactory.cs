using TWS_Interfaces;

namespace DorreNo
{
    /// <summary>
    /// Factory of the desktop client's controllers (DorreNo.CContext.Controllers): dialing plan,
    /// contacts, call control and local settings.
    /// </summary>
    public interface IFactory
    {
        IDialingPlanController BuildDialingPlanController();
        IContactsController BuildContactsController();
        ICtiController BuildCtiController();
        ISettingsController BuildSettingsController();
    }
}
