/*
 * Base notification model for alerter and connection notifications. It holds the id, kind, size,
 * optional visual content and opening time that are sent with the notification window messages. A
 * new instance is 290 wide and 90 high.
 */
using System.Windows;
using GalaSoft.MvvmLight;

namespace ZenvoTec.ViewModels.AlerterModels
{
    public class CNotification : ViewModelBase, INotification
    {
        #region Fields

        private double _width = 290;
        private double _height = 90;
        private string _id;
        private FrameworkElement _content;
        /// <summary>
        /// Stays -1 unless a caller sets it; presence notifications set it to 10.
        /// </summary>
        private int _openingTime = -1;
        private ENotificationType _notificationType;

        #endregion

        #region Properties

        public string Id { get { return _id; } set { _id = value; } }
        public double Width { get { return _width; } set { _width = value; } }
        public double Height { get { return _height; } set { _height = value; } }
        public ENotificationType NotificationType { get { return _notificationType; } set { _notificationType = value; } }
        public FrameworkElement Content { get { return _content; } set { _content = value; } }
        public int OpeningTime { get { return _openingTime; } set { _openingTime = value; } }

        #endregion
    }
}
