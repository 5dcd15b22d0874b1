using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for ViewView.xaml
    /// </summary>
    public partial class ViewView : UserControl
    {
        /// <summary>
        /// The print buttons are bound by name, so their x:Name values must match the view model's
        /// methods.
        /// </summary>
        public ViewView()
        {
            InitializeComponent();
        }
    }
}
