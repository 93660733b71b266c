/*
 * Pairs a callback that takes a T with an integer task id.
 */
using System;

namespace SelleNia.Tasks
{
    class CCustomData<T>
    {
        public Action<T> ActionDo;
        public int TaskId;

    }
}
