namespace Unigone.Utils
{
    /// <summary>
    /// Provider of the CTI monitor: a generic provider of one PBX link.
    /// </summary>
    public interface IProvider : Telvirex.TWS.GenericClass.IGenericProvider
    {
    }
}
