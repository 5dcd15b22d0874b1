/*
 * Holds the design-screen inputs as bindable choice lists and selected values, filling the choices
 * and defaults in the constructor. Picking a main or stirrup bar diameter index also sets its
 * matching text value to the index divided by eight, rounded to three places. Solve only raises a
 * change notice for SolveCheck, and MainViewModel, which subscribes to this object's
 * PropertyChanged, reacts to it. RebarDatabase opens the rebar dialog and, when it returns true,
 * reloads the stirrup sizes from the file named by theApp and tries to keep the earlier selection.
 */
using FRPDesign_Demo.UI.FRP.Enum;
using FRPDesign_Demo.UI.Source;
using System;
using System.ComponentModel.Composition;
using System.Linq;

using Caliburn.Micro;
using System.IO;
using FRPDesign_Demo.UI.Helper;

namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    /// <summary>
    /// DesignView contain all input and output parameter related design properites
    /// </summary>
    [Export(typeof(DesignViewModel))]
    public class DesignViewModel : Screen
    {
        #region Fields
        /// <summary>
        /// Shared application object set from outside. Its strRebarDataBaseFile is read when the
        /// stirrup list is rebuilt, and it is passed on to the rebar dialog.
        /// </summary>
        public FRPDesignApp theApp { get; set; }
        private readonly IWindowManager _windowManager;
        private IObservableCollection<string> _cmbBarLocationModFactor;
        private string _SelectedcmbBarLocationModFactor;
        private IObservableCollection<string> _stirrupSizeCombo;
        private string _selectedStirrupSizeCombo;
        /// <summary>
        /// Derived value kept in step with _SelectedcmbStirrupBarDiameter by that property's
        /// setter, not set on its own by this class.
        /// </summary>
        private double _txtStirrupBarDiameter;
        /// <summary>
        /// Index chosen from cmbStirrupBarDiameter, which holds 0 through 8.
        /// </summary>
        private int _SelectedcmbStirrupBarDiameter;
        private IObservableCollection<int> _cmbStirrupBarDiameter;
        private double _txtMainBarDiameter;
        private int _SelectedcmbMainBarDiameter;
        private IObservableCollection<int> _cmbMainBarDiameter;
        private FiberMaterialType _SelectedcmbFiberMaterial;
        private IObservableCollection<FiberMaterialType> _cmbFiberMaterial;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// DesignViewModel Constructor Implementation 
        /// </summary>
        [ImportingConstructor]
        public DesignViewModel(IWindowManager windowManager)
        {

            // Each collection is created before it is filled, and each setter raises a change
            // notice, so bindings see the new instance.
            _windowManager = windowManager;
            StirrupSizeCombo = new BindableCollection<string>();
            cmbFiberMaterial = new BindableCollection<FiberMaterialType>();
            cmbMainBarDiameter = new BindableCollection<int>();
            cmbStirrupBarDiameter = new BindableCollection<int>();
            cmbBarLocationModFactor = new BindableCollection<string>();

            cmbFiberMaterial.Add(FiberMaterialType.Glass);
            cmbFiberMaterial.Add(FiberMaterialType.Carbon);
            cmbFiberMaterial.Add(FiberMaterialType.Aramid);
            cmbFiberMaterial.Add(FiberMaterialType.Basalt);
            // The factors are held as strings, and the default set below is index 1, which is
            // "1.5".
            cmbBarLocationModFactor.Add("1.0");
            cmbBarLocationModFactor.Add("1.5");


            SelectedcmbFiberMaterial = cmbFiberMaterial[0];

            // The bound is inclusive, so each list gets nine entries, 0 to 8, and each entry
            // equals its index.
            for (int i = 0; i <= 8; i++)
            {
                cmbMainBarDiameter.Add(i);
                cmbStirrupBarDiameter.Add(i);
            }
            // Going through the setters also sets the text values: index 7 gives 7 / 8 = 0.875 for
            // the main bar, and index 0 gives 0 for the stirrup.
            SelectedcmbMainBarDiameter = cmbMainBarDiameter[7];
            SelectedcmbStirrupBarDiameter = cmbStirrupBarDiameter[0];
            SelectedcmbBarLocationModFactor = cmbBarLocationModFactor[1];
        }
        #endregion Constructors
        #region Custom Methods
        /// <summary>
        /// Called when the solve button is clicked
        /// </summary>
        public void Solve()
        {
            // SolveCheck always returns true, so the notice itself is the signal. The listener
            // checks only the property name.
            NotifyOfPropertyChange(() => SolveCheck);
        }
        /// <summary>
        /// OnClick method for "Rebar Database...."
        /// </summary>
        public void RebarDatabase()
        {
            // A new dialog is made on each call and gets the same shared app object, so it works
            // on the same database file path.
            ReinforcingBarDataBaseViewModel dlg = new ReinforcingBarDataBaseViewModel(_windowManager);
            dlg.theApp = theApp;
            bool res = CommonFunctions.OpenDialog(dlg, _windowManager, "Reinforcing Bar Data Base");
            // Cancelling or any non-true result leaves the stirrup list and its selection
            // untouched.
            if (res == true)
            {
                // The current choice is captured before the list is cleared and rebuilt, so it can
                // be restored afterward.
                string tempSelectedStrirrup = SelectedStirrupSizeCombo;
                PopulateStirrupSizeComboBox();
                // Matches the saved size against the dialog's list, comparing trimmed RebarSize.
                // The result is null when the saved size is not there, for example when nothing
                // was selected before.
                var obj = dlg.RebarModelList.Where(x => x.RebarSize.Trim() == tempSelectedStrirrup).FirstOrDefault();

                // When the old size is gone, the first rebuilt entry is selected. If the rebuilt
                // list is empty, the selection keeps its old value.
                if (obj == null)
                {
                    if (StirrupSizeCombo.Count > 0)
                        SelectedStirrupSizeCombo = StirrupSizeCombo[0];
                }
                else
                {
                    if (StirrupSizeCombo.Count > 0)
                    {
                        // The dialog may list a size that the file parse skipped, so IndexOf can
                        // still give -1. In that case the code falls through to the first entry.
                        int i = StirrupSizeCombo.IndexOf(tempSelectedStrirrup);
                        if (i >= 0)
                        {
                            SelectedStirrupSizeCombo = StirrupSizeCombo[i];
                            return;
                        }
                        SelectedStirrupSizeCombo = StirrupSizeCombo[0];
                    }
                }

            }
        }
        #endregion Custom Methods
        /// <summary>
        /// Rebuilds the stirrup size list from the rebar database file. It keeps only lines that
        /// have a '#', have no '*', and have exactly four comma-separated fields, and adds the
        /// trimmed first field.
        /// </summary>
        private void PopulateStirrupSizeComboBox()
        {
            // Clearing happens before the read, so if the read fails the list may end up empty or
            // only partly filled.
            StirrupSizeCombo.Clear();
            try
            {
                // Any exception here, such as a missing file or an unset theApp, is caught below
                // and shows the same message.
                using (StreamReader str = File.OpenText(theApp.strRebarDataBaseFile))
                {

                    while (!str.EndOfStream)
                    {
                        string s = str.ReadLine();


                        // For example, a line "#4, 0.500, 0.20, 0.668" passes this test, and a
                        // line containing '*' is skipped even if it also has '#'.
                        if (!s.Contains("*") && s.Contains("#"))
                        {
                            string[] testLine = s.Split(',');
                            // A line must split into exactly four parts, meaning three commas. The
                            // first part, trimmed, becomes the list entry, so "#4" is added for
                            // the example above.
                            if (testLine.Length == 4)
                            {
                                StirrupSizeCombo.Add(testLine[0].Trim());
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The message is shown for any failure, not only a missing file. Entries added
                // before the failure stay in the list.
                CommonFunctions.MessageBox("Rebar Database file not found.");
            }
        }
        #region Input Region
        /// <summary>
        /// public Collection of cmbBarLocationModFactor
        /// </summary>
        public IObservableCollection<string> cmbBarLocationModFactor
        {
            get { return _cmbBarLocationModFactor; }
            set { _cmbBarLocationModFactor = value; NotifyOfPropertyChange(() => cmbBarLocationModFactor); }
        }
        /// <summary>
        /// public Collection of SelectedcmbBarLocationModFactor
        /// </summary>
        public string SelectedcmbBarLocationModFactor
        {
            get { return _SelectedcmbBarLocationModFactor; }
            set { _SelectedcmbBarLocationModFactor = value; NotifyOfPropertyChange(() => SelectedcmbBarLocationModFactor); }
        }
        /// <summary>
        /// public Collection of StirrupSizeCombo
        /// </summary>
        public IObservableCollection<string> StirrupSizeCombo
        {
            get { return _stirrupSizeCombo; }
            set { _stirrupSizeCombo = value; NotifyOfPropertyChange(() => StirrupSizeCombo); }
        }
        /// <summary>
        /// public Collection of SelectedStirrupSizeCombo
        /// </summary>
        public string SelectedStirrupSizeCombo
        {
            get { return _selectedStirrupSizeCombo; }
            set { _selectedStirrupSizeCombo = value; NotifyOfPropertyChange(() => SelectedStirrupSizeCombo); }
        }
        /// <summary>
        ///public property of SolveCheck
        /// </summary>
        public bool SolveCheck
        {
            // Has no stored state. Its only use is as the property name raised by Solve.
            get { return true; }
        }
        /// <summary>
        ///public property of txtStirrupBarDiameter
        /// </summary>
        public double txtStirrupBarDiameter
        {
            get { return _txtStirrupBarDiameter; }
            set { _txtStirrupBarDiameter = value; NotifyOfPropertyChange(() => txtStirrupBarDiameter); }
        }
        /// <summary>
        /// public Collection of SelectedcmbStirrupBarDiameter
        /// </summary>
        public int SelectedcmbStirrupBarDiameter
        {
            get { return _SelectedcmbStirrupBarDiameter; }
            set
            {
                _SelectedcmbStirrupBarDiameter = value;

                // For example, index 3 gives 3 / 8 = 0.375. The text value is set before this
                // property's own notice, so listeners see the text update first.
                txtStirrupBarDiameter = Math.Round((value / 8d), 3);
                NotifyOfPropertyChange(() => SelectedcmbStirrupBarDiameter);
            }
        }
        /// <summary>
        /// public Collection of cmbStirrupBarDiameter
        /// </summary>
        public IObservableCollection<int> cmbStirrupBarDiameter
        {
            get { return _cmbStirrupBarDiameter; }
            set { _cmbStirrupBarDiameter = value; NotifyOfPropertyChange(() => cmbStirrupBarDiameter); }
        }
        /// <summary>
        ///public property of txtMainBarDiameter
        /// </summary>
        public double txtMainBarDiameter
        {
            get { return _txtMainBarDiameter; }
            set { _txtMainBarDiameter = value; NotifyOfPropertyChange(() => txtMainBarDiameter); }
        }
        /// <summary>
        /// public Collection of SelectedcmbMainBarDiameter
        /// </summary>
        public int SelectedcmbMainBarDiameter
        {
            get { return _SelectedcmbMainBarDiameter; }
            set
            {
                _SelectedcmbMainBarDiameter = value;
                // Same rule as the stirrup diameter: index 8 gives 1.0 and index 5 gives 0.625.
                txtMainBarDiameter = Math.Round((value / 8d), 3);
                NotifyOfPropertyChange(() => SelectedcmbMainBarDiameter);
            }
        }
        /// <summary>
        /// public Collection of cmbMainBarDiameter
        /// </summary>
        public IObservableCollection<int> cmbMainBarDiameter
        {
            get { return _cmbMainBarDiameter; }
            set { _cmbMainBarDiameter = value; NotifyOfPropertyChange(() => cmbMainBarDiameter); }
        }
        /// <summary>
        /// public Collection of SelectedcmbFiberMaterial
        /// </summary>
        public FiberMaterialType SelectedcmbFiberMaterial
        {
            get { return _SelectedcmbFiberMaterial; }
            set { _SelectedcmbFiberMaterial = value; NotifyOfPropertyChange(() => SelectedcmbFiberMaterial); }
        }
        /// <summary>
        /// public Collection of cmbFiberMaterial
        /// </summary>
        public IObservableCollection<FiberMaterialType> cmbFiberMaterial
        {
            get { return _cmbFiberMaterial; }
            set { _cmbFiberMaterial = value; NotifyOfPropertyChange(() => cmbFiberMaterial); }
        }

        #endregion Input Public Members & Properties
    }
}
