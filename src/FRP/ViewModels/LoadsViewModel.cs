using Caliburn.Micro;
using FRPDesign_Demo.UI.Source;
using System.ComponentModel.Composition;

namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    /// <summary>
    /// The "LoadsView.xaml" screen is used to describe the loads to be placed on the beam defined by the GeometryView.xaml screen.
    /// </summary>
    [Export(typeof(LoadsViewModel))]
    public class LoadsViewModel : Screen
    {
        #region Fields
        /// <summary>
        /// Shared app state, which MainViewModel assigns after construction.
        /// </summary>
        public FRPDesignApp theApp { get; set; }
        private readonly IWindowManager _windowManager;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// LoadsViewModel Constructor Implementation
        /// </summary>
        [ImportingConstructor]
        public LoadsViewModel(IWindowManager windowManager)
        {
            // The window manager is stored for dialogs. No other setup is done.
            _windowManager = windowManager;
        }
        #endregion Constructors
    }
}
