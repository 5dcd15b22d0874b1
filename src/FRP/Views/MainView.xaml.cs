/*
 * Shares the view's graphics panel with other code through a static view-model field.
 */
using FRPDesign_Demo.UI.FRP.ViewModels;
using System.Windows.Forms;


namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
            // Needs InitializeComponent first; the as-cast stores null if the element is absent or
            // not a Forms Panel.
            MainViewModel.refMainPanel = this.FindName("Graphicspanel") as Panel; 
        }
    }
}
