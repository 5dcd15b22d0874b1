/*
 * Code-behind for the rebar database view; its constructor only builds the controls declared in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for ReinforcingBarDataBaseView.xaml
    /// </summary>
    public partial class ReinforcingBarDataBaseView : UserControl
    {
        public ReinforcingBarDataBaseView()
        {
            this.InitializeComponent();
        }

    }
}
