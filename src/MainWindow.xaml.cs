using System.Windows;

namespace FRPDesign_Demo.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // The window's grid starts empty, so content has to be supplied from elsewhere.
            InitializeComponent();
        }
  
    }
}
