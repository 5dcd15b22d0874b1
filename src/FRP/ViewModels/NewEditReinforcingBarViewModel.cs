/*
 * Backs one dialog used both to add a reinforcing bar and to edit an existing one, with the mode
 * fixed by the constructor's isEdit argument. On load, edit mode fills the text fields from
 * SelectedReabrModelList and locks the size field, while new mode clears the fields and focuses
 * the size. Leaving the diameter or area field fills in the other from the circle-area formula, at
 * most once per load. OnOk parses every field into the New* fields and stops at the first bad one.
 * NewEditValidation then either updates the selected entry in RebarModelList or appends a new,
 * unique entry, after which the dialog closes with true.
 */
using Caliburn.Micro;
using FRPDesign_Demo.UI.Source;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    [Export(typeof(NewEditReinforcingBarViewModel))]
    public class NewEditReinforcingBarViewModel : Screen
    {
        //you'll use this if you want to display windows with this viewmodel based on the built-in window manaager
        private readonly IWindowManager _windowManager;

        public IObservableCollection<RebarDbModel> RebarModelList { get; set; }
        public RebarDbModel SelectedReabrModelList { get; set; }

        /// <summary>
        /// These parsed values are shared between OnOk and NewEditValidation. NewDiameter and
        /// NewArea are also written by the lost-focus handlers through their TryParse calls.
        /// </summary>
        public int NewBarsize = 0;
        double NewDiameter = 0.0;
        double NewArea = 0.0;
        double NewWeight = 0.0;
        bool IsEdit = false;
        /// <summary>
        /// Set as soon as either lost-focus handler derives the other quantity, and cleared only on
        /// load, so the diameter/area auto-fill runs at most once per opening.
        /// </summary>
        bool QuantityCalculated;

        private bool _isEnabledSizeEdit;
        public bool IsEnabledSizeEdit
        {
            get { return _isEnabledSizeEdit; }
            set
            {
                _isEnabledSizeEdit = value;
                NotifyOfPropertyChange(() => IsEnabledSizeEdit);
            }
        }
        private bool _focusSizeEdit;
        public bool FocusSizeEdit
        {
            get { return _focusSizeEdit; }
            set
            {
                _focusSizeEdit = value;
                NotifyOfPropertyChange(() => FocusSizeEdit);
            }
        }
        private bool _focusWeightEdit;
        public bool FocusWeightEdit
        {
            get { return _focusWeightEdit; }
            set
            {
                _focusWeightEdit = value;
                NotifyOfPropertyChange(() => FocusWeightEdit);
            }
        }
        private bool _focusDimeterEdit;
        public bool FocusDimeterEdit
        {
            get { return _focusDimeterEdit; }
            set
            {
                _focusDimeterEdit = value;
                NotifyOfPropertyChange(() => FocusDimeterEdit);
            }
        }
        private bool _focusAreaEdit;
        public bool FocusAreaEdit
        {
            get { return _focusAreaEdit; }
            set
            {
                _focusAreaEdit = value;
                NotifyOfPropertyChange(() => FocusAreaEdit);
            }
        }

        private string _sizeEdit;
        public string SizeEdit
        {
            get { return _sizeEdit; }
            set
            {
                _sizeEdit = value;
                NotifyOfPropertyChange(() => SizeEdit);
            }
        }
        private string _weightEdit;
        public string WeightEdit
        {
            get { return _weightEdit; }
            set
            {
                _weightEdit = value;
                NotifyOfPropertyChange(() => WeightEdit);
            }
        }
        private string _dimeterEdit;
        public string DimeterEdit
        {
            get { return _dimeterEdit; }
            set
            {
                _dimeterEdit = value;
                NotifyOfPropertyChange(() => DimeterEdit);
            }
        }
        private string _areaEdit;
        public string AreaEdit
        {
            get { return _areaEdit; }
            set
            {
                _areaEdit = value;
                NotifyOfPropertyChange(() => AreaEdit);
            }
        }

        /// <summary>
        /// The lost-focus handlers call RemoveTrailingZeroes on this, so it must be set before the
        /// user can leave the diameter or area field.
        /// </summary>
        public FRPDesignApp theApp { get; set; }

        #region View Events handlers
        /// <summary>
        /// Edit or new mode is fixed here for the dialog's whole lifetime. RebarModelList, and in
        /// edit mode SelectedReabrModelList, must be set before the view loads.
        /// </summary>
        public NewEditReinforcingBarViewModel(IWindowManager windowManger, bool isEdit)
        {
            _windowManager = windowManger;
            //Is EDIT or NEW
            IsEdit = isEdit;
        }

        public void NewEditReinforcingBarViewLoaded()
        {
            QuantityCalculated = false;

            // Edit mode dereferences SelectedReabrModelList without a check and seeds NewBarsize
            // from it before any parsing happens in OnOk.
            if (IsEdit == true)
            {
                IsEnabledSizeEdit = false;
                NewBarsize = SelectedReabrModelList.Rebar;
                SizeEdit = SelectedReabrModelList.RebarSize;
                DimeterEdit = SelectedReabrModelList.RebarDimeter;
                AreaEdit = SelectedReabrModelList.RebarArea;
                WeightEdit = SelectedReabrModelList.RebarWeight;
            }
            else
            {
                IsEnabledSizeEdit = true;
                SizeEdit = "";
                DimeterEdit = "";
                AreaEdit = "";
                WeightEdit = "";
                FocusSizeEdit = true;
                

            }
        }
        public void TextBoxEditGotFocus(object sender)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null && textBox.Text != null)
            {
                textBox.Select(0, textBox.Text.Length);
            }
        }
        public void DiameterEditLostFocus(object sender)
        {
            // Example: a diameter of 0.625 gives an area of π × 0.3125² ≈ 0.30680, rounded to
            // 0.307. Nothing happens if the text does not parse or a quantity has already been
            // derived.
            if (!QuantityCalculated && !string.IsNullOrEmpty(DimeterEdit) && double.TryParse(DimeterEdit.Trim(), out NewDiameter))
            {
                double Area = 0.0;
                Area = System.Math.PI * (NewDiameter / 2) * (NewDiameter / 2);

                string value = System.Math.Round(Area, 3).ToString();
                // The rounded text is passed by reference, so RemoveTrailingZeroes can rewrite it
                // before it is shown.
                theApp.RemoveTrailingZeroes(ref value);
                AreaEdit = value;

                QuantityCalculated = true;
            }
        }
        public void AreaEditLostFocus(object sender)
        {
            // The inverse of the diameter case: an area of 0.31 gives a diameter of 2 × √(0.31 /
            // π) ≈ 0.6283, shown as 0.628 after rounding to three places.
            if (!QuantityCalculated && !string.IsNullOrEmpty(AreaEdit) && double.TryParse(AreaEdit.Trim(), out NewArea))
            {
                double Diameter = 0.0;
                Diameter = 2 * System.Math.Sqrt(NewArea / System.Math.PI);

                string value = System.Math.Round(Diameter, 3).ToString();
                theApp.RemoveTrailingZeroes(ref value);
                DimeterEdit = value;
                QuantityCalculated = true;
            }
        }
        public void OnOk()
        {
            // Checks run in this order: size, diameter and weight emptiness, diameter and weight
            // parsing, then area. Each failure shows a warning, raises the matching focus flag and
            // leaves the dialog open.
            if (string.IsNullOrEmpty(SizeEdit))
            {
                CommonFunctions.MessageBox("You must enter a Reinforcing bar size!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusSizeEdit = true;
                return;
            }
            if (SizeEdit.Trim().Contains("#"))
            {
                // Same '#' rule as the copy dialog: "#5" splits into "" and "5" and parses to 5.
                // A typed size with more than one '#' is refused; in edit mode the size is locked
                // and the bar keeps the number it was loaded with.
                string[] value = SizeEdit.Trim().Split('#');
                if (value.Length == 2 ? !int.TryParse(value[1], out NewBarsize) : !IsEdit)
                {
                    CommonFunctions.MessageBox("Invalid to Reinforcing bar size!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    FocusSizeEdit = true;
                    return;
                }
            }
            else
            {
                // Without a '#', the whole trimmed text must be an integer, so "7" gives 7 and
                // "7a" is refused.
                if (!int.TryParse(SizeEdit.Trim(), out NewBarsize))
                {
                    CommonFunctions.MessageBox("Invalid to Reinforcing bar size!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    FocusSizeEdit = true;
                    return;
                }
            }

            if (string.IsNullOrEmpty(DimeterEdit))
            {
                CommonFunctions.MessageBox("You must enter a Reinforcing bar Diameter!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusDimeterEdit = true;
                return;
            }
            if (string.IsNullOrEmpty(WeightEdit))
            {
                CommonFunctions.MessageBox("You must enter a Reinforcing bar Weight!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusWeightEdit = true;
                return;
            }
            // The parse uses the current culture, so the accepted decimal separator follows the
            // system settings.
            if (!double.TryParse(DimeterEdit.Trim(), out NewDiameter))
            {
                CommonFunctions.MessageBox("Invalid to Reinforcing bar Diameter!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusDimeterEdit = true;
                return;
            }
            if (!double.TryParse(WeightEdit.Trim(), out NewWeight))
            {
                CommonFunctions.MessageBox("Invalid to Reinforcing bar Weight!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusWeightEdit = true;
                return;
            }
            if (string.IsNullOrEmpty(AreaEdit))
            {
                CommonFunctions.MessageBox("You must enter a Reinforcing bar Area!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusAreaEdit = true;
                return;
            }
            if (!double.TryParse(AreaEdit.Trim(), out NewArea))
            {
                CommonFunctions.MessageBox("Invalid to Reinforcing bar Area!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusAreaEdit = true;
                return;
            }

            // The parsed values reach NewEditValidation only through the New* fields; a false
            // result keeps the dialog open.
            if (NewEditValidation())
            {
                TryCloseAsync(true);
            }
        }

        public void OnCancel()
        {
            TryCloseAsync(false);
        }
        #endregion View Events handlers

        #region Methods

        public bool NewEditValidation()
        {
            // Edit mode never checks uniqueness and never touches Rebar or RebarSize; it only
            // overwrites the three quantities of the selected entry in place.
            if (IsEdit)
            {
                // IndexOf finds the selected entry by the collection's equality test. If the entry
                // is no longer in the list, false is returned with no message, and OK leaves the
                // dialog open.
                int index = RebarModelList.IndexOf(SelectedReabrModelList);
                if (index >= 0)
                {
                    // Values are stored back as double.ToString text, so a typed "0.6250" is saved
                    // as "0.625".
                    RebarModelList[index].RebarDimeter = NewDiameter.ToString();
                    RebarModelList[index].RebarArea = NewArea.ToString();
                    RebarModelList[index].RebarWeight = NewWeight.ToString();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new bar's number must not already be in the list. The check compares the
                // integer Rebar, so "#7" and "7" count as the same bar.
                List<RebarDbModel> rebarDbModelTempList = RebarModelList.Where(x => x.Rebar == NewBarsize).ToList();
                //Check if the bar size already exists
                if (rebarDbModelTempList.Count > 0)
                {
                    CommonFunctions.MessageBox("Reinforcing bar size must be Unique!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    FocusSizeEdit = true;
                    return false;
                }

                RebarDbModel rebarDbModel = new RebarDbModel();
                rebarDbModel.Rebar = NewBarsize;
                // The display size is always rebuilt as "#" plus the number, whichever form was
                // typed.
                rebarDbModel.RebarSize = "#" + NewBarsize;
                rebarDbModel.RebarDimeter = NewDiameter.ToString();
                rebarDbModel.RebarArea = NewArea.ToString();
                rebarDbModel.RebarWeight = NewWeight.ToString();

                RebarModelList.Add(rebarDbModel);
            }
            return true;
        }
        #endregion Methods
    }
}
