/*
 * Holds the shared app object and window manager for the results screen and has no behavior of its
 * own. MainViewModel assigns its theApp and subscribes to its change events.
 */
using Caliburn.Micro;
using FRPDesign_Demo.UI.Source;
using System.ComponentModel.Composition;


namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    /// <summary>
    /// ViewView.xaml lists the results of the design.
    /// </summary>
    [Export(typeof(ViewViewModel))]
    public class ViewViewModel : Screen
    {
        #region Fields
        public FRPDesignApp theApp { get; set; }
        private readonly IWindowManager _windowManager;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// ViewViewModel Constructor Implementation 
        /// </summary>
        [ImportingConstructor]
        public ViewViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
        }

        #endregion Constructors
    }
}
