/*
 * Gives callers one place to reach every controller interface, creating each controller through
 * the IFactory passed to the constructor only when its property is first read. Each property
 * checks its backing field, asks the factory for a new instance if the field is still null, stores
 * it and returns it. Later reads of the same property on the same CControllers object therefore
 * get the same instance. The factory is the only shared state, so the properties can be read in
 * any order and a controller whose property is never read is never built.
 */
using TWS_Interfaces;
using TWS_Constants;

namespace SelleNia
{
    public class CControllers
    {
        /// <summary>
        /// Kept for the object's whole lifetime because each property calls it lazily, possibly
        /// long after construction.
        /// </summary>
        private IFactory factory;
        /// <summary>
        /// Each field caches the controller built for its matching property and stays null until
        /// that property is first read.
        /// </summary>
        private IAdminController adminController;
        private IDialingPlanController dialingPlanController;
        private IParametersController parametersController;
        private IAuthorizationsController authorizationsController;
        private IUpdateController updateController;
        private ISecurityController securityController;
        private IContactsListsController contactsListsController;
        private ITokensController tokensController;
        private IContactsController contactsController;
        private IUserController userController;
        private ICallLogsController callLogsController;
        private IRulesController rulesController;
        private IMediaFileController mediaFileController;
        private IActionsController actionsController;
        private INotificationsController notificationsController;
        private IApiKeysController apiKeysController;
        private IAstAdminController astAdminController;

        /// <summary>
        /// Internal, so only code in this assembly can create the container. The factory is stored
        /// without a null check, so a null factory only shows up as a NullReferenceException on the
        /// first property read.
        /// </summary>
        internal CControllers(IFactory factory)
        {
            this.factory = factory ;
        }

        public IAdminController Admin
        {
            get
            {
                // The factory is called only while the field is null: the first read of Admin
                // builds the controller and later reads return the cached one. If the factory
                // returns null, nothing is cached and the next read calls the factory again.
                if (adminController == null)
                {
                    adminController = factory.BuildAdminController();
                }

                return adminController;
            }
        }

        /// <summary>
        /// Same build-once-then-cache steps as Admin; each property below repeats them using only
        /// its own field and factory method.
        /// </summary>
        public IDialingPlanController DialingPlan
        {
            get
            {
                if (dialingPlanController == null)
                {
                    dialingPlanController = factory.BuildDialingPlanController();
                }

                return dialingPlanController;
            }
        }

        public IParametersController Parameters
        {
            get
            {
                if (parametersController == null)
                {
                    parametersController = factory.BuildParametersController();
                }

                return parametersController;
            }
        }

        public IAuthorizationsController Authorizations
        {
            get
            {
                if (authorizationsController == null)
                {
                    authorizationsController = factory.BuildAuthorizationsController();
                }

                return authorizationsController;
            }
        }

        /// <summary>
        /// Update names the controller being returned, not an action; reading this property builds
        /// at most one controller and changes no other state.
        /// </summary>
        public IUpdateController Update
        {
            get
            {
                if (updateController == null)
                {
                    updateController = factory.BuildUpdateController();
                }

                return updateController;
            }
        }

        public ISecurityController Security
        {
            get
            {
                if (securityController == null)
                {
                    securityController = factory.BuildSecurityController();
                }

                return securityController;
            }
        }

        public IContactsListsController ContactsLists
        {
            get
            {
                if (contactsListsController == null)
                {
                    contactsListsController = factory.BuildContactsListsController();
                }

                return contactsListsController;
            }
        }

        public ITokensController Tokens
        {
            get
            {
                if (tokensController == null)
                {
                    tokensController = factory.BuildTokensController();
                }

                return tokensController;
            }
        }

        public IContactsController Contacts
        {
            get
            {
                if (contactsController == null)
                {
                    contactsController = factory.BuildContactsController();
                }

                return contactsController;
            }
        }

        public IUserController User
        {
            get
            {
                if (userController == null)
                {
                    userController = factory.BuildUserController();
                }

                return userController;
            }
        }

        public ICallLogsController CallLogs
        {
            get
            {
                if (callLogsController == null)
                {
                    callLogsController = factory.BuildCallLogsController();
                }

                return callLogsController;
            }
        }

        public IRulesController Rules
        {
            get
            {
                if (rulesController == null)
                {
                    rulesController = factory.BuildRulesController();
                }

                return rulesController;
            }
        }

        /// <summary>
        /// The property is named MediaFiles, while its field and factory method use the singular
        /// MediaFile.
        /// </summary>
        public IMediaFileController MediaFiles
        {
            get
            {
                if (mediaFileController == null)
                {
                    mediaFileController = factory.BuildMediaFileController();
                }

                return mediaFileController;
            }
        }

        public IActionsController Actions
        {
            get
            {
                if (actionsController == null)
                {
                    actionsController = factory.BuildActionsController();
                }

                return actionsController;
            }
        }

        public INotificationsController Notifications
        {
            get
            {
                if (notificationsController == null)
                {
                    notificationsController = factory.BuildNotificationsController();
                }

                return notificationsController;
            }
        }

        public IApiKeysController ApiKeys
        {
            get
            {
                if (apiKeysController == null)
                {
                    apiKeysController = factory.BuildApiKeysController();
                }

                return apiKeysController;
            }
        }

        /// <summary>
        /// Unlike the other properties, this name keeps the Controller suffix, so callers reach it
        /// as AstAdminController rather than AstAdmin.
        /// </summary>
        public IAstAdminController AstAdminController
        {
            get
            {
                if (astAdminController == null)
                {
                    astAdminController = factory.BuildAstAdminController();
                }

                return astAdminController;
            }
        }
    }
}
