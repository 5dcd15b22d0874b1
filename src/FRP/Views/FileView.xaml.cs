using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.Views
{
    /// <summary>
    /// Interaction logic for FileView.xaml
    /// </summary>
    public partial class FileView : UserControl
    {
        /// <summary>
        /// called when the FileView is loaded.
        /// </summary>
        public FileView()
        {
            // Loads the XAML. Buttons bind by name to FileViewModel methods.
            InitializeComponent();
        }
    }
}
