using Caliburn.Micro;
using FRPDesign_Demo.UI.Source;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    [Export(typeof(DefineIOUnitsViewModel))]
    public class DefineIOUnitsViewModel : Screen
    {
        //you'll use this if you want to display windows with this viewmodel based on the built-in window manaager
        private readonly IWindowManager _windowManager;

        public FRPDesignApp theApp { get; set; }

        /// <summary>
        /// Built by MEF through this constructor; theApp is not set here and must be assigned by
        /// whoever opens the view model.
        /// </summary>
        [ImportingConstructor]
        public DefineIOUnitsViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
        }

        public void OnOk()
        {
            TryCloseAsync(true);
        }

        public void OnCancel()
        {
            TryCloseAsync(false);
        }
    }
}
