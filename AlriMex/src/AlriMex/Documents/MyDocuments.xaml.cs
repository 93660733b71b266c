/*
 * Provides the documents view as a single shared user control, created lazily through Instance and
 * reporting EWindow.MyDocuments as its window type through IGenericWindow.
 */
namespace AlriMex.Documents
{
    #region Using
    using System.Windows.Controls;
    using SELDAREX_Logger;
    using ZenvoTec.Models.Client;
    using ZenvoTec;
    using SELDAREX_Constants;
    using ZenvoTec.Models.History;
    using System.Windows.Browser;
    using ZenvoTec.Utils;
    using ZenvoTec.Models.Conference;
    using ZenvoTec.ViewModels.Conversations;
    using SELDAREX_WindowsHook;
    using DalvaTro.GenericWindow;
    using GalaSoft.MvvmLight.Messaging;
    #endregion

    public partial class MyDocuments : UserControl, IGenericWindow
    {
        #region Variable
        private static MyDocuments _instance;
        private static readonly object _locker = new object();
        #endregion

        #region Constructor
        /// <summary>
        /// Private so instances come only from Instance; the optional parameter is kept as
        /// Parameter.
        /// </summary>
        private MyDocuments(object parameter = null)
        {
            InitializeComponent();
            Parameter = parameter;
        }
        #endregion
        #region public properties

        public static MyDocuments Instance
        {
            get
            {
                lock (_locker)
                {
                    // Created on first access under the lock, so concurrent callers all receive
                    // the same control.
                    if (_instance == null)
                        _instance = new MyDocuments();

                    return _instance;
                }
            }
            private set
            {
                lock (_locker)
                {
                    _instance = value;
                }
            }
        }


        public object Parameter
        {
            get;
            set;
        }

        public EWindow WindowType
        {
            get
            {
                return EWindow.MyDocuments;
            }
        }
        #endregion
    }
}
