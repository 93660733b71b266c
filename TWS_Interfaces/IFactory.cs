/*
 * Declares one parameterless build method per controller, seventeen in all, each typed by the
 * controller's interface. Callers therefore depend only on these interfaces and never on the
 * classes that implement them.
 */
namespace TWS_Interfaces
{
    /// <summary>
    /// Builds the controllers of the context; each call returns a new controller.
    /// </summary>
    public interface IFactory
    {
        IAdminController BuildAdminController();
        IDialingPlanController BuildDialingPlanController();
        IParametersController BuildParametersController();
        IAuthorizationsController BuildAuthorizationsController();
        IUpdateController BuildUpdateController();
        ISecurityController BuildSecurityController();
        IContactsListsController BuildContactsListsController();
        ITokensController BuildTokensController();
        IContactsController BuildContactsController();
        IUserController BuildUserController();
        ICallLogsController BuildCallLogsController();
        IRulesController BuildRulesController();
        IMediaFileController BuildMediaFileController();
        IActionsController BuildActionsController();
        INotificationsController BuildNotificationsController();
        IApiKeysController BuildApiKeysController();
        /// <summary>
        /// Its result has no members, so a caller can hold it but not call anything on it.
        /// </summary>
        IAstAdminController BuildAstAdminController();
    }
}
