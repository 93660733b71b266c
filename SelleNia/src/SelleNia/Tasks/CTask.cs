/*
 * Holds a task reference, null until assigned, and an active flag that starts as true.
 */
namespace SelleNia.Tasks
{
    class CTask
    {
        public System.Threading.Tasks.Task Task = null;
        public bool isActive = true;
    }
}
