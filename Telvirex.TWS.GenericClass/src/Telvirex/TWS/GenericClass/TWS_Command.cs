/*
 * Holds a server command code with a five-slot string parameter array.
 */
using TWS_Constants;
namespace Telvirex.TWS.GenericClass
{
  public class TWS_Command
  {
    public TWS_Constants.TWS_ServerCommand m_Cmd;
    public string[] m_Param;

    private TWS_Command()
    {
      this.m_Param = new string[5];
    }
  }
}
