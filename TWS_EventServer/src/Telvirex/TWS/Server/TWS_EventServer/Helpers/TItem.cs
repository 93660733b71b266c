/*
 * Holds three values of independent types, named Obj, Timer and Date, behind plain read-write
 * properties; the constructor sets all three, and nothing else runs.
 */
using System.Collections.Concurrent;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class TItem<T1,T2,T3>
    {
        public TItem(T1 t1, T2 t2, T3 t3)
        {
            Obj = t1;
            Timer = t2;
            Date = t3;
        }

        private T1 m_Obj;
        public T1 Obj { get { return m_Obj; } set { m_Obj = value; } }
        
        private T2 m_Timer;
        public T2 Timer { get { return m_Timer; } set { m_Timer = value; } }

        private T3 m_Date;
        public T3 Date { get { return m_Date; } set { m_Date = value; } }
    }
}
