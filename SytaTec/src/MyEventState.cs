/*
 * Pairs an arbitrary previous-state object with a ResolveProcedureAsyncStub.
 */
using System;
using Telvirex.TWS.GenericClass;


namespace SytaTec
{
    public class MyEventState
    {
        public Object previousState;
        public ResolveProcedureAsyncStub asyncResolveStub;
    }

}
