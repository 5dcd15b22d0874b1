using System.Windows;
using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for NewEditReinforcingBarView.xaml
    /// </summary>
    public partial class NewEditReinforcingBarView : UserControl
    {
        public NewEditReinforcingBarView()
        {
            // InitializeComponent must run before anything touches the named controls such as
            // SizeEdit, since it builds them from the XAML.
            this.InitializeComponent();
           
        }

    }
}
