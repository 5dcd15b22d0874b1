using Caliburn.Micro;
using FRPDesign_Demo.UI.Source;
using FRPDesign_Demo.UI.Helper;
using System.ComponentModel.Composition;

namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    /// <summary>
    /// FileView.xaml contain File Related Design including newfile,openfile,print,savefile.
    /// </summary>
    [Export(typeof(FileViewModel))]
    public class FileViewModel : Screen
    {
        /// <summary>
        /// The window manager is kept so that the scale dialog can be opened from here.
        /// </summary>
        private readonly IWindowManager _windowManager = null;
        public FRPDesignApp theApp { get; set; }

        public bool IsFileChanged
        {
            // Always reports true.
            get { return true; }
        }

        /// <summary>
        /// FileViewModel Constructor Implementation .
        /// There is no Task in FileViewModel Constructor
        /// </summary>
        [ImportingConstructor]
        public FileViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
        }
        /// <summary>
        /// Perform Operation when Scale_Click button is Clicked
        /// </summary>
        public void ScaleClick()
        {
            // The dialog's result is ignored, so closing it changes nothing here.
            DefineIOUnitsViewModel dlg = new DefineIOUnitsViewModel(_windowManager);
            CommonFunctions.OpenDialog(dlg, _windowManager, "Define I/O Units");
        }
    }
}
