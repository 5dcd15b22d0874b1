/*
 * Builds one shared FRPDesignApp, sets its program directory and rebar database path, and hands it
 * to each child view model while subscribing to each child's property-change events. A SolveCheck
 * notice from any child enables the view and opens frpReport.rtf from the program directory
 * through the shell. Separately, once refMainPanel is assigned and MainViewLoaded is called, the
 * panel paints a logo bitmap scaled to fit and centered.
 */
using FRPDesign_Demo.UI.Source;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using System;
using System.Drawing;
using System.Windows.Forms;
using FRPDesign_Demo.UI.FRP.Views;
using System.IO;
using System.ComponentModel;

using System.Diagnostics;
using FRPDesign_Demo.UI.Helper;

using System.Windows.Markup;


namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    /// <summary>
    /// MainViewModel is a Entry view to FRPDesign.Based on Radiobutton selection Geometry or Design or ,File View is 
    /// displayed in MainView.
    /// </summary>

    [Export(typeof(MainViewModel))]
    public class MainViewModel : Caliburn.Micro.Screen
    {
        #region Fields

        public static MainViewModel MainViewModelObj;
        /// <summary>
        /// Must be assigned before MainViewLoaded runs, because that method attaches the paint
        /// handler to this panel.
        /// </summary>
        public static Panel refMainPanel { get; set; }
        private int _isSelectedIndex;
        private bool _isEnableView = false;

        /// <summary>
        /// Loaded while the object is built, from the Graphics folder under the startup directory.
        /// The Bitmap constructor throws if the file cannot be read.
        /// </summary>
        Bitmap bmp = new Bitmap(Application.StartupPath + "\\Graphics\\FRPDesign.png");


        /// <summary>
        /// public property of GeometryViewModel 
        /// </summary>
        public GeometryViewModel GeometryViewModel { get; private set; }
        /// <summary>
        /// public property of DesignViewModel 
        /// </summary>
        public DesignViewModel DesignViewModel { get; private set; }


        /// <summary>
        /// public property of LoadsViewModel 
        /// </summary>
        public LoadsViewModel LoadsViewModel { get; private set; }
        /// <summary>
        /// public property of ViewViewModel 
        /// </summary>
        public ViewViewModel ViewViewModel { get; private set; }


        /// <summary>
        /// public property of  appInstance
        /// </summary>
        public FRPDesignApp theApp { get; set; }
        /// <summary>
        /// public property of  FileViewModel
        /// </summary>
        public FileViewModel FileViewModel { get; private set; }
        private readonly IWindowManager _windowManager;

        #endregion Fields

        #region Constructors

        [ImportingConstructor]
        public MainViewModel(IWindowManager windowManager,
         FileViewModel fileViewModel, GeometryViewModel geometryViewModel,
         DesignViewModel designViewModel, LoadsViewModel loadsViewModel, ViewViewModel viewViewModel)
        {
            _windowManager = windowManager;

            // A single instance is given to every child, so a value set through one view model is
            // seen by all of them.
            theApp = new FRPDesignApp();
            theApp.ProgramDirectory = Application.StartupPath;
            theApp.strRebarDataBaseFile = Application.StartupPath + "\\Rebar.dat";
            this.FileViewModel = fileViewModel;
            // All children share one handler. It filters by property name, so only a "SolveCheck"
            // notice has an effect.
            this.FileViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.FileViewModel.theApp = theApp;
            this.GeometryViewModel = geometryViewModel;
            this.GeometryViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.GeometryViewModel.theApp = theApp;
            this.DesignViewModel = designViewModel;
            this.DesignViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.DesignViewModel.theApp = theApp;

            this.LoadsViewModel = loadsViewModel;
            this.LoadsViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.LoadsViewModel.theApp = theApp;

            this.ViewViewModel = viewViewModel;
            this.ViewViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.ViewViewModel.theApp = theApp;
            // Goes through the setter, which raises a change notice for the selected tab index.
            IsSelectedIndex = 0;
            string FileName = "default.frpd";
            // The title pairs GlobalVariables.PrintVersion with a fixed file name.
            this.DisplayName = GlobalVariables.PrintVersion + " - " + FileName;
            this.IsEnableView = false;
        }
        #endregion Constructors

        #region Custom Methods

        public void MainViewLoaded()
        {
            refMainPanel.Paint += refMainPanel_Paint;
            refMainPanel.Invalidate();
        }

        void refMainPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Redraws the whole logo on each paint, using the panel's current size as the box to
            // fit.
            ConvertRatio(e.Graphics, bmp, refMainPanel.Width, refMainPanel.Height);
        }

        private void ConvertRatio(System.Drawing.Graphics DC, System.Drawing.Bitmap image, int maximumWidth, int maximumHeight)
        {
            //set default size
            int width = maximumWidth;
            int height = maximumHeight;

            //set default posizion
            int x = 0;
            int y = 0;

            //the scales
            double wScale = (double)maximumWidth / image.Width;
            double hScale = (double)maximumHeight / image.Height;

            //set the width and hright and the position with smallest scale
            double scale = wScale < hScale ? wScale : hScale;
            height = (int)(image.Height * scale);
            width = (int)(image.Width * scale);
            x = (int)((maximumWidth - image.Width * scale) / 2.0);
            y = (int)((maximumHeight - image.Height * scale) / 2.0);

            DC.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DC.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            DC.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            DC.DrawImage(image, x, y, width, height);

        }

        public void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Compares the event's name with the name taken from the SolveCheck expression, so the
            // sender's type is never checked.
            if (e.PropertyName == PropertyChangeHelper.GetPropertyName<DesignViewModel>(x => x.SolveCheck))
            {
                OnSolvePerformDesign();
            }
        }

        private void OnSolvePerformDesign()
        {
            // The view is enabled before the report opens, so it stays enabled even if opening the
            // report fails.
            this.IsEnableView = true;
            string reportPath = theApp.ProgramDirectory + "\\frpReport.rtf";
            try
            {
                // Passing a document path makes the shell open it with the program tied to .rtf.
                // Any failure, such as a missing file or no such program, shows the warning below.
                Process.Start(reportPath);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Could not invoke Word upon report. Make sure\nWord is installed and associated with the\n.rtf extension.", GlobalVariables.MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion Custom Methods
        #region Input Region
        /// <summary>
        /// public property of IsSelectedIndex
        /// </summary>
        public int IsSelectedIndex
        {
            get { return _isSelectedIndex; }
            set { _isSelectedIndex = value; NotifyOfPropertyChange(() => IsSelectedIndex); }
        }

        /// <summary>
        /// Starts false and becomes true on the first solve. Nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsEnableView
        {
            get { return _isEnableView; }
            set { _isEnableView = value; NotifyOfPropertyChange(() => IsEnableView); }
        }
        #endregion Input Region
    }
}
