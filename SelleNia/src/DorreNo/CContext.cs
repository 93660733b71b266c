/*
 * Holds one process-wide set of controllers, each built lazily from a factory supplied through a
 * write-only static property. Factory must be assigned before Controllers is first read, because
 * the controllers object keeps the factory it got when created, and later assignments do not reach
 * it.
 */
using TWS_Interfaces;

namespace DorreNo
{
    public class CContext
    {
        private static IFactory _factory;
        private static CControllers _controllers;

        public static IFactory Factory
        {
            set { _factory = value; }
        }

        public static CControllers Controllers
        {
            get
            {
                // If Factory was never set, null is passed here and the failure only shows once a
                // controller is first requested.
                if (_controllers == null) _controllers = new CControllers(_factory);
                return _controllers;
            }
        }
    }

    public class CControllers
    {
        private IFactory _factory;

        private IDialingPlanController _dialingPlan;

        private IContactsController _contacts;

        private ICtiController _cti;

        private ISettingsController _settings;

        internal CControllers(IFactory factory)
        {
            _factory = factory;
        }

        public IDialingPlanController DialingPlan
        {
            get
            {
                // A null result is not kept, so the factory is asked again on the next read.
                if (_dialingPlan == null) _dialingPlan = _factory.BuildDialingPlanController();
                return _dialingPlan;
            }
        }

        public IContactsController Contacts
        {
            get
            {
                if (_contacts == null) _contacts = _factory.BuildContactsController();
                return _contacts;
            }
        }

        public ICtiController Cti
        {
            get
            {
                if (_cti == null) _cti = _factory.BuildCtiController();
                return _cti;
            }
        }

        public ISettingsController Settings
        {
            get
            {
                if (_settings == null) _settings = _factory.BuildSettingsController();
                return _settings;
            }
        }
    }
}
