// Stand-in for AutoCAD's Autodesk.Windows ribbon items. The ribbon is WPF and is not shown here: these classes only
// keep what the suite sets on them, so the code that builds the ribbon compiles and runs. Written from the callers.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Autodesk.Windows
{
    /// <summary>
    /// A CommandHandler is only stored here and nothing ever calls its Execute, whereas the AutoCAD
    /// ribbon calls it when the user clicks the item.
    /// </summary>
    public enum RibbonItemSize { Standard, Large }
    public enum RibbonImageSize { Standard, Small, Large }

    public class RibbonItem
    {
        public string Text { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public RibbonItemSize Size { get; set; }
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
    }

    public class RibbonItemCollection : Collection<RibbonItem> { }

    public class RibbonCommandItem : RibbonItem
    {
        public ICommand CommandHandler { get; set; }
        public object CommandParameter { get; set; }
    }

    public class RibbonButton : RibbonCommandItem
    {
        public Orientation Orientation { get; set; }
    }

    public class RibbonListButton : RibbonButton
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public RibbonImageSize ListImageSize { get; set; }
    }

    public class RibbonDataBoundDropDown : RibbonListButton { }

    public class RibbonRowBreak : RibbonItem { }

    public class RibbonRowPanel : RibbonItem
    {
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonTab
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public bool IsActive { get; set; }
        public Collection<RibbonPanel> Panels { get; } = new Collection<RibbonPanel>();
    }

    public class RibbonControl
    {
        public Collection<RibbonTab> Tabs { get; } = new Collection<RibbonTab>();
    }
}
