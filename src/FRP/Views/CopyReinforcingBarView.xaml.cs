/*
 * Code-behind for the copy-bar view; its constructor only builds the controls declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for CopyReinforcingBarView.xaml
    /// </summary>
    public partial class CopyReinforcingBarView : UserControl
    {
        public CopyReinforcingBarView()
        {
            this.InitializeComponent();
        }
    }
}
