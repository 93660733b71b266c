/*
 * Worker slot: its task and whether auto mode still counts it.
 */
using System;
using System.Threading.Tasks;

namespace TaskSlots
{
    internal class WorkerSlot
    {
        public Task task;
        public Boolean isAvailable = true;
    }
} // namespace...
