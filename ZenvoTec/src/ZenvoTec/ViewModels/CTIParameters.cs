using Telvirex.TWS.GenericClass;
namespace ZenvoTec.ViewModels
{
    /// <summary>
    /// Plain holder for a transfer request; no change notification, so bindings do not see later
    /// assignments.
    /// </summary>
    public class CTIParameters
    {
        /// <summary>
        /// Read on every access from the locator's current token, so it follows a token change and
        /// fails if Datas or Token is not yet set.
        /// </summary>
        public string TokenGuid
        {
            get { return ViewModelLocator.Instance.Datas.Token.Guid; }
        }

        private CGenericConnection _sourceConnection;

        /// <summary>
        /// Gets or sets the source connection.
        /// </summary>
        /// <value>
        /// The source connection.
        /// </value>
        public CGenericConnection SourceConnection
        {
            get { return _sourceConnection; }
            set { _sourceConnection = value; }
        }

        private CGenericConnection _destinationConnection;

        /// <summary>
        /// Gets or sets the destination connection.
        /// </summary>
        /// <value>
        /// The destination connection.
        /// </value>
        public CGenericConnection DestinationConnection
        {
            get { return _destinationConnection; }
            set { _destinationConnection = value; }
        }
        private CGenericQueueConnection _genericQueueConnection;

        /// <summary>
        /// Gets or sets the generic queue connection.
        /// </summary>
        /// <value>
        /// The generic queue connection.
        /// </value>
        public CGenericQueueConnection GenericQueueConnection
        {
            get { return _genericQueueConnection; }
            set { _genericQueueConnection = value; }
        }

        /// <summary>
        /// Free-form dial string, used alongside or instead of the connection objects.
        /// </summary>
        private string _number;

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }
}
