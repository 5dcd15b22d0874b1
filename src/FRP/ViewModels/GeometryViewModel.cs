using Caliburn.Micro;
using FRPDesign_Demo.UI.Source;
using System.ComponentModel.Composition;


namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    /// <summary>
    /// GeometryView.xaml the "design and check" screen that is used exclusively 
    /// to  enter and change the geometry of an existing shape,
    /// </summary>
    [Export(typeof(GeometryViewModel))]
    public class GeometryViewModel : PropertyChangedBase
    {
        #region Fields

        /// <summary>
        /// theApp is set by MainViewModel after construction, not in this constructor.
        /// </summary>
        public FRPDesignApp theApp { get; set; }
        private readonly IWindowManager _windowManager;
        private int _selectedcmbMaxBeamDeflection;
        private IObservableCollection<int> _cmbMaxBeamDeflection;

        #endregion Fields

        /// <summary>
        /// GeometryViewModel Constructor Implementation.
        /// In this Cosntructor cmbMaxBeamDeflection is hard coded with values 180, 240, 360, 480
        /// </summary>
        [ImportingConstructor]
        public GeometryViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
            cmbMaxBeamDeflection = new BindableCollection<int>();
            cmbMaxBeamDeflection.Add(180);
            cmbMaxBeamDeflection.Add(240);
            cmbMaxBeamDeflection.Add(360);
            cmbMaxBeamDeflection.Add(480);
            // Index 3 selects 480 as the starting deflection limit. The list must be filled before
            // this line.
            SelectedcmbMaxBeamDeflection = cmbMaxBeamDeflection[3];
        }
        #region Input Region
        /// <summary>
        /// public Collection of SelectedcmbMaxBeamDeflection
        /// </summary>
        public int SelectedcmbMaxBeamDeflection
        {
            get { return _selectedcmbMaxBeamDeflection; }
            set { _selectedcmbMaxBeamDeflection = value; NotifyOfPropertyChange(() => SelectedcmbMaxBeamDeflection); }
        }
        /// <summary>
        /// public Collection of cmbMaxBeamDeflection
        /// </summary>
        public IObservableCollection<int> cmbMaxBeamDeflection
        {
            get { return _cmbMaxBeamDeflection; }
            set { _cmbMaxBeamDeflection = value; NotifyOfPropertyChange(() => cmbMaxBeamDeflection); }
        }
        #endregion Input Region
    }
}
