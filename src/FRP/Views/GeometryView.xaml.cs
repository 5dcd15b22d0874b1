using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for GeometryView.xaml
    /// </summary>
    public partial class GeometryView : UserControl
    {

        /// <summary>
        /// called when the GeometryView is loaded.
        /// </summary>
        public GeometryView()
        {
            // Loads the XAML layout for this view.
            InitializeComponent();
        }
    }
}
