namespace TWS_Sockets
{
    /// <summary>
    /// A listener of a SocketServer or a connector of a SocketClient: the name and settings its
    /// connections were made with.
    /// </summary>
    public abstract class SocketCreator
    {
        internal SocketCreator(SocketHost host, string name, EncryptType encryptType, CompressionType compressionType)
        {
            Host = host;
            Name = name;
            EncryptType = encryptType;
            CompressionType = compressionType;
        }

        public string Name { get; private set; }

        public EncryptType EncryptType { get; private set; }

        public CompressionType CompressionType { get; private set; }

        internal SocketHost Host { get; private set; }

        internal abstract void Start();

        internal abstract void Stop();
    }
}
