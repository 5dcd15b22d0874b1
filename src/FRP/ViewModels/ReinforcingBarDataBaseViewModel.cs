/*
 * Edits a list of reinforcing bars loaded from the file at theApp.strRebarDataBaseFile, kept
 * sorted by the integer after '#' in each size. New, edit and copy dialogs receive the same list
 * object and the current selection. After a dialog returns true, the list is re-sorted and the
 * selection moves to the bar whose number the dialog reports. Reset rewrites the file from a
 * default copy and reloads it. OK writes the list back to the file and closes with true, and
 * Cancel closes with false without writing. RebarDbModel holds one row: the integer sort key plus
 * size, diameter, area and weight as text.
 */
using Caliburn.Micro;
using FRPDesign_Demo.Helper;
using FRPDesign_Demo.UI.Source;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using FRPDesign_Demo.UI;
using System.IO;

namespace FRPDesign_Demo.UI.FRP.ViewModels
{
    [Export(typeof(ReinforcingBarDataBaseViewModel))]
    public class ReinforcingBarDataBaseViewModel : Caliburn.Micro.Screen
    {
        readonly IWindowManager _windowManager;
        /// <summary>
        /// Must be set before the grid loads: RebarDatabaseGrid, ResetBar and OnOk all read the
        /// file path from it.
        /// </summary>
        public FRPDesignApp theApp { get; set; }
        private IObservableCollection<RebarDbModel> _reabrModelList;
        private RebarDbModel _selectedReabrModelList;

        public ReinforcingBarDataBaseViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
            // The list is created once here and later only cleared and refilled, so bindings and
            // dialogs holding this reference stay current.
            RebarModelList = new BindableCollection<RebarDbModel>();
        }


        /// <summary>
        /// Reloads the grid from the file, which drops any unsaved changes in the list.
        /// </summary>
        public void ReinforcingBarDataBaseViewLoaded()
        {
            RebarDatabaseGrid();
        }

        public void NewBar()
        {
            // The dialog gets false here and true in EditBar; it also receives the live list and
            // selection, not copies of the references.
            NewEditReinforcingBarViewModel newModel = new NewEditReinforcingBarViewModel(_windowManager, false);
            newModel.RebarModelList = RebarModelList;
            newModel.SelectedReabrModelList = SelectedRebarModelList;
            newModel.theApp = theApp;
            bool result=CommonFunctions.OpenDialog(newModel, _windowManager, "New Reinforcing Bar");           
            if (result)
            {
                SortByBarId();
                // The bar is found by its integer Rebar number, not by object identity, since
                // sorting rebuilds the collection; with no match the previous selection stays.
                var selectedBar = RebarModelList.Where(x => x.Rebar == newModel.NewBarsize).FirstOrDefault();
                if(selectedBar!=null)
                {
                    int selectedIndex = RebarModelList.IndexOf(selectedBar);
                    if(selectedIndex>=0)
                    {
                        SelectedRebarModelList = RebarModelList[selectedIndex];
                    }
                }
            }
        }

        public void EditBar()
        {
            if (SelectedRebarModelList != null)
            {
                NewEditReinforcingBarViewModel editModel = new NewEditReinforcingBarViewModel(_windowManager,true);
                editModel.RebarModelList = RebarModelList;
                editModel.SelectedReabrModelList = SelectedRebarModelList;
                editModel.theApp = theApp;
                bool result = CommonFunctions.OpenDialog(editModel, _windowManager, "Edit Reinforcing Bar");
                if (result)
                {
                    SortByBarId();
                    var selectedBar = RebarModelList.Where(x => x.Rebar == editModel.NewBarsize).FirstOrDefault();
                    if (selectedBar != null)
                    {
                        int selectedIndex = RebarModelList.IndexOf(selectedBar);
                        if (selectedIndex >= 0)
                        {
                            SelectedRebarModelList = RebarModelList[selectedIndex];
                        }
                    }
                }
            }
            else
            {
                CommonFunctions.MessageBox("You must select a bar to edit!", GlobalVariables.MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void CopyBar()
        {
            if (SelectedRebarModelList != null)
            {
                // Unlike the new and edit dialogs, the copy dialog is not given theApp.
                CopyReinforcingBarViewModel copyModel = new CopyReinforcingBarViewModel(_windowManager);
                copyModel.RebarModelList = RebarModelList;
                copyModel.SelectedReabrModelList = SelectedRebarModelList;
                bool result = CommonFunctions.OpenDialog(copyModel, _windowManager, "Copy Reinforcing Bar");
                if (result)
                {
                    SortByBarId();
                    var selectedBar = RebarModelList.Where(x => x.Rebar == copyModel.CopyBarsize).FirstOrDefault();
                    if (selectedBar != null)
                    {
                        int selectedIndex = RebarModelList.IndexOf(selectedBar);
                        if (selectedIndex >= 0)
                        {
                            SelectedRebarModelList = RebarModelList[selectedIndex];
                        }
                    }
                }
            }
            else
            {
                CommonFunctions.MessageBox("You must select a bar to copy!", GlobalVariables.MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void DeleteBar()
        {
            if (SelectedRebarModelList != null)
            {
                var result = CommonFunctions.MessageBox("Are you sure you want to delete this bar?", GlobalVariables.MsgCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if(result==DialogResult.Yes)
                {
                    // The next selection is computed before removal, on the old indexes. With 5
                    // rows: removing row 2 selects old row 1; removing the last row 4 selects
                    // index 3; removing row 0 selects index 0, the old row 1. With one row, index
                    // 0 becomes 0 but nothing is selected because the list ends up empty.
                    int currSelectIndex = RebarModelList.IndexOf(SelectedRebarModelList);
                    int nextSelectIndex=0;
                    if(currSelectIndex < RebarModelList.Count - 1)
                    {
                        nextSelectIndex = currSelectIndex-1;
                    }
                    if (currSelectIndex == RebarModelList.Count - 1)
                    {
                        nextSelectIndex = RebarModelList.Count- 2;
                    }
                    if(currSelectIndex==0)
                    {
                        nextSelectIndex = 0;
                    }
                    RebarModelList.Remove(SelectedRebarModelList);
                    // An emptied list gets no new selection.
                    if(RebarModelList.Count!=0)
                    {
                        SelectedRebarModelList = RebarModelList[nextSelectIndex];
                    }

                }
            }
            else
            {
                CommonFunctions.MessageBox("You must select a bar to delete!", GlobalVariables.MsgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void ResetBar()
        {
            try
            {
                // The reset only runs when a database file already exists. It is replaced by
                // DefaultRebar.dat from the startup folder, copied line by line with surrounding
                // whitespace trimmed, and then reloaded into the grid. DefaultRebar.dat is opened
                // first, so when it cannot be read the database file is left as it was.
                if (File.Exists(theApp.strRebarDataBaseFile))
                {
                    using (StreamReader stream = File.OpenText(Application.StartupPath+"\\DefaultRebar.dat"))
                    {
                        File.Delete(theApp.strRebarDataBaseFile);

                        using (StreamWriter m_stream = new StreamWriter(theApp.strRebarDataBaseFile))
                        {
                            string strBuffer = string.Empty;
                            while (!stream.EndOfStream)
                            {
                                strBuffer = stream.ReadLine().Trim();
                                m_stream.WriteLine(strBuffer);
                            }
                            // Both files are closed before RebarDatabaseGrid reopens the database.
                            // The still-open writer holds write access, so reopening the file for
                            // reading would raise a sharing error, and unflushed lines would not
                            // be read.
                            m_stream.Close();
                            stream.Close();
                            RebarDatabaseGrid();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read, delete or write error is reported and logged; the grid is not
                // reloaded.
                ExceptionHelper.ExceptionTrack(ex);
            }
        }
        public void OnOk()
        {
            // An empty list is refused so the file is never rewritten with only its header.
            if(RebarModelList.Count==0)
            {
                CommonFunctions.MessageBox("Rebar data list can not be empty!");
                return;
            }

            try
            {
                // The file is rewritten only when it already exists; otherwise nothing is written
                // and the screen stays open.
                if (File.Exists(theApp.strRebarDataBaseFile))
                {
                    File.Delete(theApp.strRebarDataBaseFile);

                    using (StreamWriter stream = new StreamWriter(theApp.strRebarDataBaseFile))
                    {
                        // The header contains '*', so RebarDatabaseGrid skips it when the file is
                        // read back.
                        stream.WriteLine("***** REBAR DATA FILE: SIZE, DIAMETER, AREA - PER LINE *****");
                        string strBuffer = string.Empty;
                        foreach(var item in RebarModelList)
                        {
                            // Four comma-separated fields per row match the four-field check in
                            // RebarDatabaseGrid, e.g. size "#4", diameter "0.5", area "0.2",
                            // weight "1.5" gives "#4, 0.5, 0.2, 1.5".
                            strBuffer = item.RebarSize + ", " + item.RebarDimeter + ", " + item.RebarArea + ", " + item.RebarWeight; 
                            stream.WriteLine(strBuffer);
                        }
                        stream.Close();
                    }
                    // The screen closes with true only after the file was written without an
                    // exception.
                    TryCloseAsync(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ExceptionTrack(ex);
            }
        }

        public void OnCancel()
        {
            // Closes with false and leaves the file unchanged.
            TryCloseAsync(false);
        }


        private void RebarDatabaseGrid()
        {
            // Clearing first stops a reload from duplicating rows; if reading fails partway, rows
            // parsed before the error stay in the list.
            RebarModelList.Clear();
            try
            {
                using (StreamReader stream = File.OpenText(theApp.strRebarDataBaseFile))
                {
                    while (!stream.EndOfStream)
                    {
                        string strBuffer = stream.ReadLine();
                        // Only lines with a '#' and no '*' are read, which skips the header and
                        // blank or comment lines.
                        if(!strBuffer.Contains("*")&& strBuffer.Contains("#"))
                        {
                            string[] strSplit = strBuffer.Split(new char[] { ',' });
                            // Lines that do not split into exactly four fields are skipped
                            // silently.
                            if(strSplit.Length==4)
                            {
                                string strRebarBufer = string.Empty;
                                RebarDbModel rdbObj = new RebarDbModel();
                                strRebarBufer = strSplit[0].Trim();
                                // Each field is trimmed, then has trailing decimal zeros removed,
                                // e.g. " 0.500 " becomes "0.5".
                                theApp.RemoveTrailingZeroes(ref strRebarBufer);
                                rdbObj.RebarSize= strRebarBufer;
                                // The text after '#' becomes the integer sort key: "#10" splits
                                // into "" and "10", giving 10. With more than one '#' the key
                                // stays 0. Non-numeric text such as "#4a" throws, which ends the
                                // load in the catch below.
                                string[] arr = strRebarBufer.Split(new char[] { '#' });
                                if(arr.Length==2)
                                {
                                    rdbObj.Rebar = Int32.Parse(arr[1]);
                                }
                                strRebarBufer = strSplit[1].Trim();
                                theApp.RemoveTrailingZeroes(ref strRebarBufer);
                                rdbObj.RebarDimeter = strRebarBufer;
                                strRebarBufer = strSplit[2].Trim();
                                theApp.RemoveTrailingZeroes(ref strRebarBufer);
                                rdbObj.RebarArea = strRebarBufer;
                                strRebarBufer = strSplit[3].Trim();
                                theApp.RemoveTrailingZeroes(ref strRebarBufer);
                                rdbObj.RebarWeight = strRebarBufer;
                                RebarModelList.Add(rdbObj);
                            }
                        }
                    }

                    // The list is sorted after loading, and the first row is then selected when
                    // there is any.
                    SortByBarId();
                    if(RebarModelList.Count>0)
                    {
                        SelectedRebarModelList = RebarModelList[0];
                    }
                }
            }
            catch(Exception ex)
            {
                // Every error lands here, parse errors included, and is reported with the
                // exception message.
                CommonFunctions.MessageBox("Rebar Database file not found.\n" + ex.Message);
            }
        }

        private void SortByBarId()
        {
            // OrderBy is a stable sort, so bars with equal numbers keep their current order. The
            // same collection is refilled rather than replaced.
            List<RebarDbModel> sortCollection=RebarModelList.OrderBy(x => x.Rebar).ToList();
            RebarModelList.Clear();
            foreach(var item in sortCollection)
            {
                RebarModelList.Add(item);
            }
        }

        public IObservableCollection<RebarDbModel> RebarModelList
        { 
            get
            { 
                return _reabrModelList;
            }
            set
            {
                _reabrModelList = value;
                NotifyOfPropertyChange(()=>RebarModelList);
            }
        }

        public RebarDbModel SelectedRebarModelList
        { 
            get
            { 
                return _selectedReabrModelList;
            }
            set
            {
                _selectedReabrModelList = value;
                NotifyOfPropertyChange(()=>SelectedRebarModelList);
            }
        }
    }

    /// <summary>
    /// One bar row. Rebar is the integer taken from the size text and is used for sorting and
    /// lookup; the other values stay as text. Each setter raises change notification so bound grid
    /// cells update.
    /// </summary>
    public class RebarDbModel :PropertyChangedBase
    {
        private int _rebarId;
        private string _rebarSize;
        private string _rebarWeight;
        private string _rebarDimeter;
        private string _rebarArea;

        public int Rebar
        { 
            get { return _rebarId; }
            set 
            {
                _rebarId = value;
                NotifyOfPropertyChange(()=>Rebar);
            }
        }

        public string RebarSize
        { 
            get { return _rebarSize; }
            set 
            {
                _rebarSize = value;
                NotifyOfPropertyChange(()=>RebarSize);
            }
        }

        public string RebarWeight
        { 
            get { return _rebarWeight; }
            set 
            {
                _rebarWeight = value;
                NotifyOfPropertyChange(()=>RebarWeight);
            }
        }

        public string RebarDimeter
        { 
            get { return _rebarDimeter; }
            set 
            {
                _rebarDimeter = value;
                NotifyOfPropertyChange(()=>RebarDimeter);
            }
        }

        public string RebarArea
        { 
            get { return _rebarArea; }
            set 
            {
                _rebarArea = value;
                NotifyOfPropertyChange(()=>RebarArea);
            }
        }
    }
}
