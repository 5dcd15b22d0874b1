using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for DesignView.xaml
    /// </summary>
    public partial class DesignView : UserControl
    {
        /// <summary>
        /// called when the design view is loadded.
        /// </summary>
        public DesignView()
        {
            // Loads the XAML. Caliburn binds the named buttons to view model methods.
            InitializeComponent();
        }
    }
}
