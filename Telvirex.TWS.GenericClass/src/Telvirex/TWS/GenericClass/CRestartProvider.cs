/*
 * Restarts a provider on a background thread, so callers of Restart return at once. For an IPDECT
 * provider it signals a reboot for the provider's Id through the update controller; for any other
 * it calls Stop and then Restart on the provider. Shutdown aborts the thread and waits up to five
 * seconds.
 */
using System.Linq;
using System.Threading;
using TWS_Constants;
namespace Telvirex.TWS.GenericClass
{
  public class CRestartProvider
  {
    private IGenericProvider m_Provider;
    private Thread m_Thread;

    public CRestartProvider(IGenericProvider cp)
    {
      this.m_Provider = cp;
    }

    public void Restart()
    {
      this.m_Thread = new Thread(new ThreadStart(this.RestartThread));
      this.m_Thread.IsBackground = true;
      this.m_Thread.Start();
    }

    public void RestartThread()
    {
      if (this.m_Provider.m_pbxType == EPbxType.IPDECT)
      {
        SelleNia.CContext.Controllers.Update.SignalUpdate(EUpdateWhat.eUW_Reboot, this.m_Provider.m_Id, true);
      }
      else
      {
        this.m_Provider.Stop();
        this.m_Provider.Restart();
      }
    }

    /// <summary>
    /// Reaches only the thread from the latest Restart call, since each call overwrites m_Thread.
    /// </summary>
    public void Shutdown()
    {
      if (this.m_Thread == null)
        return;
      this.m_Thread.Abort();
      this.m_Thread.Join(5000);
      this.m_Thread = null;
    }
  }
}
