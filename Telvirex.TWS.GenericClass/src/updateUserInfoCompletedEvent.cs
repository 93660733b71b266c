/*
 * Declares a delegate type whose handlers take no arguments and return nothing.
 */
using System.Windows.Forms;
namespace Telvirex.TWS.GenericClass
{
    public delegate void updateUserInfoCompletedEvent();
    
}
