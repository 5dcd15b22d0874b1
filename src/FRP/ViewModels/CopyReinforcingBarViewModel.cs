/*
 * Backs the dialog that copies an existing reinforcing bar under a new bar number. The caller must
 * set RebarModelList and SelectedReabrModelList before the dialog is shown. On load, the source
 * size is shown and a target size is suggested from the list. OnOk parses the target text into
 * CopyBarsize. CopyDetailValidation then either rejects a number already in the list or appends a
 * new entry that carries the source bar's diameter, area and weight, and only after that does the
 * dialog close with true.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    [Export(typeof(CopyReinforcingBarViewModel))]
    public class CopyReinforcingBarViewModel : Screen
    {
        //you'll use this if you want to display windows with this viewmodel based on the built-in window manaager
        private readonly IWindowManager _windowManager;

        public IObservableCollection<RebarDbModel> RebarModelList { get; set; }
        /// <summary>
        /// The bar being copied. It must be set before OK, because CopyDetailValidation reads its
        /// diameter, area and weight without a null check.
        /// </summary>
        public RebarDbModel SelectedReabrModelList { get; set; }

        /// <summary>
        /// The target bar number parsed in OnOk and read by CopyDetailValidation; it stays set
        /// after the dialog closes.
        /// </summary>
        public int CopyBarsize = 0;

        private string _fromSizeEdit;
        public string FromSizeEdit
        {
            get { return _fromSizeEdit; }
            set
            {
                _fromSizeEdit = value;
                NotifyOfPropertyChange(() => FromSizeEdit);
            }
        }
        private string _toSizeEdit = "";
        public string ToSizeEdit
        {
            get { return _toSizeEdit; }
            set
            {
                _toSizeEdit = value;
                NotifyOfPropertyChange(() => ToSizeEdit);
            }
        }
        private bool _focusToSizeEdit;
        public bool FocusToSizeEdit
        {
            get { return _focusToSizeEdit; }
            set
            {
                _focusToSizeEdit = value;
                NotifyOfPropertyChange(() => FocusToSizeEdit);
            }
        }
        #region View Events handlers

        [ImportingConstructor]
        public CopyReinforcingBarViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
        }
        public void CopyReinforcingBarViewLoaded()
        {
            if (SelectedReabrModelList != null)
            {
                FromSizeEdit = SelectedReabrModelList.RebarSize;
            }
            //Find the to Rebar value
            int maxValue = 1;
            // Each entry is compared once, in list order, and bumps the candidate only when it
            // equals it. For bars 1, 2, 3, 5 the result is 4 ("#4"), while for bars 2, 3 it stays
            // at 1.
            foreach (var rebarmodel in RebarModelList)
            {
                if (maxValue == rebarmodel.Rebar)
                {
                    maxValue += 1;
                }
            }
            ToSizeEdit = "#" + maxValue.ToString();
        }
        public void ToSizeEditGotFocus(object sender)
        {
            // Selects all the text when the box gains focus, so typing replaces the suggested
            // size.
            TextBox textBox = sender as TextBox;
            if (textBox != null && textBox.Text != null)
            {
                textBox.Select(0, textBox.Text.Length);
            }
        }
        public void OnOk()
        {
            if (string.IsNullOrEmpty(ToSizeEdit))
            {
                CommonFunctions.MessageBox("You must enter a Reinforcing bar size!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusToSizeEdit = true;
                return;
            }
            // Both "#7" and a bare "7" are accepted. A '#' form that splits into exactly two parts
            // has its second part parsed, so "#7" gives 7, while "7#" leaves an empty part and is
            // refused. Other '#' forms such as "##7" fall through to the plain parse below and
            // fail there.
            if (ToSizeEdit.Trim().Contains("#"))
            {
                string[] value = ToSizeEdit.Trim().Split('#');
                if (value.Length == 2)
                {
                    if (!int.TryParse(value[1], out CopyBarsize))
                    {
                        CommonFunctions.MessageBox("Invalid to Reinforcing bar size!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        FocusToSizeEdit = true;
                        return;
                    }
                    else
                    {
                        // CopyDetailValidation has already added the new bar to RebarModelList
                        // when it returns true, so the list has changed before the dialog closes.
                        if (CopyDetailValidation())
                        {
                            TryCloseAsync(true);
                        }
                        return;
                    }
                }
            }
            if (!int.TryParse(ToSizeEdit.Trim(), out CopyBarsize))
            {
                CommonFunctions.MessageBox("Invalid to Reinforcing bar size!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusToSizeEdit = true;
                return;
            }
            if (CopyDetailValidation())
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

        public bool CopyDetailValidation()
        {
            // Uniqueness is checked on the integer Rebar, not on the display text, so "#7" and "7"
            // both collide with an existing bar 7.
            List<RebarDbModel> rebarDbModelTempList = RebarModelList.Where(x => x.Rebar == CopyBarsize).ToList();
            //Check if the bar size already exists
            if (rebarDbModelTempList.Count > 0)
            {
                CommonFunctions.MessageBox("Reinforcing bar size must be Unique!", GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                FocusToSizeEdit = true;
                return false;
            }

            // The copy gets the new number and a "#"-prefixed display size, and takes the source
            // bar's diameter, area and weight text unchanged.
            RebarDbModel rebarDbModel = new RebarDbModel();
            rebarDbModel.Rebar = CopyBarsize;
            rebarDbModel.RebarSize = "#" + CopyBarsize;
            rebarDbModel.RebarDimeter = SelectedReabrModelList.RebarDimeter;
            rebarDbModel.RebarArea = SelectedReabrModelList.RebarArea;
            rebarDbModel.RebarWeight = SelectedReabrModelList.RebarWeight;

            RebarModelList.Add(rebarDbModel);

            return true;
        }
        #endregion Methods
    }
}
