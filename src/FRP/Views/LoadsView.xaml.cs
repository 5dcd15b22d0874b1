using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for LoadsView.xaml
    /// </summary>
    public partial class LoadsView : UserControl
    {

        /// <summary>
        /// called when the LoadsView is loaded.
        /// </summary>
        public LoadsView()
        {
            // Loads the XAML layout for this view.
            InitializeComponent();
        }
    }
}
