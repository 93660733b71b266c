/*
 * Contract for a button's menu, covering its observable item list and its width and height.
 */
using System.Collections.ObjectModel;
using ZenvoTec.ViewModels;

namespace DalvaTro.CustomMenu
{
    public interface IButtonMenu
    {
        ObservableCollection<CMenuItem> Items { get; set; }
        double MenuWidht { get; set; }
        double MenuHeight { get; set; }
    }
}
