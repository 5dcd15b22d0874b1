/*
 * Drives the rebar database dialog and its New/Edit and Copy dialogs through their view models,
 * with LoadDatabase giving a loaded database whose file, at theApp.strRebarDataBaseFile, later
 * tests read back. The dialogs are handed the database's list and selected bar, so a passed OnOk
 * shows up in database.RebarModelList. Warnings and confirmations go through Answer, whose
 * returned texts are compared, and Sizes gives the bar sizes joined by spaces.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FRPDesign_Demo.UI.FRP.ViewModels;
using FRPDesign_Demo.UI.Source;
using Xunit;
using static FRPDesign_Demo.Tests.MessageBoxes;

namespace FRPDesign_Demo.Tests
{
    public class RebarDatabaseTests
    {
        /// <summary>
        /// Starts with '*', which the loader skips as a comment, so this line never becomes a bar.
        /// </summary>
        const string Header = "***** REBAR DATA FILE *****";

        /// <summary>
        /// Each bar's diameter, area and weight equal its number over ten.
        /// </summary>
        static ReinforcingBarDataBaseViewModel FiveBars()
        {
            return LoadDatabase(Header, "#1, 0.1, 0.1, 0.1", "#2, 0.2, 0.2, 0.2", "#3, 0.3, 0.3, 0.3", "#4, 0.4, 0.4, 0.4", "#5, 0.5, 0.5, 0.5");
        }

        // The New/Edit and Copy view models as NewBar, EditBar and CopyBar hand them on.
        static NewEditReinforcingBarViewModel NewEditDialog(ReinforcingBarDataBaseViewModel database, bool isEdit)
        {
            // Only this dialog also gets theApp; the Copy dialog below is given just the list and
            // the selected bar.
            return new NewEditReinforcingBarViewModel(null, isEdit) { RebarModelList = database.RebarModelList, SelectedReabrModelList = database.SelectedRebarModelList, theApp = database.theApp };
        }

        static CopyReinforcingBarViewModel CopyDialog(ReinforcingBarDataBaseViewModel database)
        {
            return new CopyReinforcingBarViewModel(null) { RebarModelList = database.RebarModelList, SelectedReabrModelList = database.SelectedRebarModelList };
        }

        /// <summary>
        /// The order is size, diameter, area, weight, as in a file line; the NewOk theory below
        /// takes weight before area.
        /// </summary>
        static string[] Fields(RebarDbModel bar)
        {
            return new[] { bar.RebarSize, bar.RebarDimeter, bar.RebarArea, bar.RebarWeight };
        }

        // The Design tab's stirrup list reader, which RebarDatabase runs after the dialog's OK.
        static void PopulateStirrupSizeComboBox(DesignViewModel design)
        {
            // The method is private and found by name, so a rename makes GetMethod return null and
            // Invoke throw.
            typeof(DesignViewModel).GetMethod("PopulateStirrupSizeComboBox", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(design, null);
        }

        [Fact]
        public void Load_FillsTheGridSortedByBarNumberWithTheFirstBarSelected()
        {
            // Given as #10, #4, #3, the grid comes out by number, whereas text order would put #10
            // before #3; the number 4 lands in Rebar.
            var database = LoadDatabase(Header, "#10, 1.27, 1.27, 4.303", "#4, 0.5, 0.2, 0.668", "#3, 0.375, 0.11, 0.376");

            Assert.Equal("#3 #4 #10", Sizes(database));
            Assert.Same(database.RebarModelList[0], database.SelectedRebarModelList);
            var bar = database.RebarModelList[1];
            Assert.Equal(4, bar.Rebar);
            Assert.Equal(new[] { "#4", "0.5", "0.2", "0.668" }, Fields(bar));
        }

        [Fact]
        public void Load_ReadsTheRebarFileShippedBesideTheProgram()
        {
            // Rebar.dat has to be present in the test output folder for this to run.
            var database = LoadDatabase(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rebar.dat")));

            Assert.Equal("#2 #3 #4 #5 #6 #7 #8 #9 #10 #11", Sizes(database));
        }

        [Fact]
        public void Load_SkipsCommentsLinesWithoutSizeAndOtherFieldCountsAndDropsTrailingZeroes()
        {
            // Traced: the header and *#2 are comments, 3 lacks its #, #5 has three fields and #6
            // five, so only #7 stays, its 0.8750, 0.600 and 2.000 shown as 0.875, 0.6 and 2.
            var database = LoadDatabase(Header, "*#2, 0.25, 0.05, 0.167", "3, 0.375, 0.11, 0.376", "#5, 0.625, 0.31", "#6, 0.75, 0.44, 1.502, 9", "#7, 0.8750, 0.600, 2.000");

            Assert.Equal("#7", Sizes(database));
            var bar = database.RebarModelList[0];
            Assert.Equal(new[] { "#7", "0.875", "0.6", "2" }, Fields(bar));
        }

        [Fact]
        public void MissingRebarFile_IsReportedByTheDialogAndTheStirrupList()
        {
            // The path points into a folder named missing under the temp folder, taken to be
            // absent, so both readers fail to open it.
            var app = new FRPDesignApp { strRebarDataBaseFile = Path.Combine(Path.GetTempPath(), "missing", "Rebar.dat") };
            var database = new ReinforcingBarDataBaseViewModel(null) { theApp = app };
            var design = new DesignViewModel(null) { theApp = app };

            var texts = Answer("OK", () => { database.ReinforcingBarDataBaseViewLoaded(); PopulateStirrupSizeComboBox(design); });

            // The dialog's warning only has to start with the text, while the stirrup reader's
            // must match it exactly; the grid stays empty.
            Assert.Equal(2, texts.Count);
            Assert.StartsWith("Rebar Database file not found.", texts[0]);
            Assert.Equal("Rebar Database file not found.", texts[1]);
            Assert.Empty(database.RebarModelList);
        }

        [Fact]
        public void New_AddsTheBarTypedWithTheAreaDerivedFromTheDiameter()
        {
            var database = FiveBars();
            var model = NewEditDialog(database, false);
            model.NewEditReinforcingBarViewLoaded();
            model.SizeEdit = "#8";
            model.DimeterEdit = "1";
            // Leaving the diameter fills the area: pi/4 × 1² = 0.7853…, shown to three places as
            // 0.785.
            model.DiameterEditLostFocus(null);
            model.WeightEdit = "2.67";

            // An empty list of texts means OK passed every check without a warning.
            Assert.Empty(Answer("OK", model.OnOk));

            var bar = database.RebarModelList.Single(x => x.Rebar == 8);
            Assert.Equal(new[] { "#8", "1", "0.785", "2.67" }, Fields(bar));
        }

        [Fact]
        public void Edit_LocksTheSizeFillsTheFieldsAndUpdatesTheSelectedBar()
        {
            var database = FiveBars();
            database.SelectedRebarModelList = database.RebarModelList[2];
            var model = NewEditDialog(database, true);
            model.NewEditReinforcingBarViewLoaded();

            // Index 2 of FiveBars is #3, so every value shown is 0.3.
            Assert.False(model.IsEnabledSizeEdit);
            Assert.Equal(new[] { "#3", "0.3", "0.3", "0.3" }, new[] { model.SizeEdit, model.DimeterEdit, model.AreaEdit, model.WeightEdit });
            model.WeightEdit = "0.9";
            Assert.Empty(Answer("OK", model.OnOk));

            // The bar is changed in place: order and count stay, and index 2 now has weight 0.9.
            Assert.Equal("#1 #2 #3 #4 #5", Sizes(database));
            Assert.Equal("0.9", database.RebarModelList[2].RebarWeight);
        }

        [Fact]
        public void Copy_SuggestsTheFirstFreeSizeAndCopiesTheSelectedBar()
        {
            var database = LoadDatabase(Header, "#1, 0.1, 0.1, 0.1", "#2, 0.2, 0.2, 0.2", "#5, 0.5, 0.5, 0.5");
            database.SelectedRebarModelList = database.RebarModelList[1];
            var model = CopyDialog(database);
            model.CopyReinforcingBarViewLoaded();

            // With #1, #2 and #5 present and #2 selected, #3 is the size offered as free.
            Assert.Equal("#2", model.FromSizeEdit);
            Assert.Equal("#3", model.ToSizeEdit);
            Assert.Empty(Answer("OK", model.OnOk));

            var copy = database.RebarModelList.Single(x => x.Rebar == 3);
            Assert.Equal(new[] { "#3", "0.2", "0.2", "0.2" }, Fields(copy));
        }

        [Fact]
        public void Delete_RemovesTheBarAndSelectsItsNeighbour()
        {
            var database = FiveBars();
            database.SelectedRebarModelList = database.RebarModelList[2];

            Assert.Equal(new[] { "Are you sure you want to delete this bar?" }, Answer("Yes", database.DeleteBar));

            // Deleting #3 from the middle selects #2, the bar before it.
            Assert.Equal("#1 #2 #4 #5", Sizes(database));
            Assert.Equal("#2", database.SelectedRebarModelList.RebarSize);
        }

        [Fact]
        public void Delete_AtTheStartAndEndSelectsTheNextBarInTheListAndNoKeepsIt()
        {
            var database = FiveBars();
            // Deleting #1, the first bar, selects #2, the next one.
            Answer("Yes", database.DeleteBar);
            Assert.Equal("#2", database.SelectedRebarModelList.RebarSize);

            // Index 3 of #2 #3 #4 #5 is #5, the last bar, whose deletion selects #4.
            database.SelectedRebarModelList = database.RebarModelList[3];
            Answer("Yes", database.DeleteBar);
            Assert.Equal("#4", database.SelectedRebarModelList.RebarSize);

            Answer("No", database.DeleteBar);
            Assert.Equal("#2 #3 #4", Sizes(database));
        }

        [Fact]
        public void Ok_RewritesTheFileThatTheDialogAndTheStirrupListReadBack()
        {
            var database = FiveBars();
            // Removes #5 and sets #1's weight to 0.7 straight on the list before OK writes it out.
            database.RebarModelList.RemoveAt(4);
            database.RebarModelList[0].RebarWeight = "0.7";

            Assert.Empty(Answer("OK", database.OnOk));

            var lines = File.ReadAllLines(database.theApp.strRebarDataBaseFile);
            // The file opens with a '*' line and then holds each bar as size, diameter, area and
            // weight joined by a comma and a space.
            Assert.Contains("*", lines[0]);
            Assert.Equal("#1, 0.1, 0.1, 0.7", lines[1]);
            var reloaded = new ReinforcingBarDataBaseViewModel(null) { theApp = database.theApp };
            reloaded.ReinforcingBarDataBaseViewLoaded();
            Assert.Equal("#1 #2 #3 #4", Sizes(reloaded));
            var design = new DesignViewModel(null) { theApp = database.theApp };
            PopulateStirrupSizeComboBox(design);
            Assert.Equal(new[] { "#1", "#2", "#3", "#4" }, design.StirrupSizeCombo);
        }

        [Fact]
        public void Ok_RefusesAnEmptyListAndLeavesTheFile()
        {
            var database = FiveBars();
            database.RebarModelList.Clear();

            Assert.Equal(new[] { "Rebar data list can not be empty!" }, Answer("OK", database.OnOk));

            // The header plus five bars makes six lines, so the file was not rewritten.
            Assert.Equal(6, File.ReadAllLines(database.theApp.strRebarDataBaseFile).Length);
        }

        [Fact]
        public void Reset_WithoutDefaultRebarBesideTheProgramKeepsTheFile()
        {
            var database = FiveBars();
            // The test depends on the output folder having no DefaultRebar.dat, and asserts that
            // first.
            Assert.False(File.Exists(System.Windows.Forms.Application.StartupPath + "/DefaultRebar.dat"));

            // The single warning names the missing file; neither the file nor the grid changes.
            Assert.Contains("DefaultRebar.dat", Assert.Single(Answer("OK", database.ResetBar)));

            Assert.Equal(6, File.ReadAllLines(database.theApp.strRebarDataBaseFile).Length);
            Assert.Equal("#1 #2 #3 #4 #5", Sizes(database));
        }

        [Fact]
        public void EditCopyAndDelete_WithNothingSelectedWarn()
        {
            var database = FiveBars();
            database.SelectedRebarModelList = null;

            // With nothing selected, Delete warns instead of asking, so OK answers all three
            // warnings and nothing is removed.
            var texts = Answer("OK", () => { database.EditBar(); database.CopyBar(); database.DeleteBar(); });

            Assert.Equal(new[] { "You must select a bar to edit!", "You must select a bar to copy!", "You must select a bar to delete!" }, texts);
            Assert.Equal(5, database.RebarModelList.Count);
        }

        /// <summary>
        /// Each row spoils one field, so OnOk must show just that warning; a bare 5 counts as size
        /// #5 and collides with it, while ##9 and x are refused. Parameters run size, diameter,
        /// weight, area.
        /// </summary>
        [Theory]
        [InlineData("", "1", "1", "1", "You must enter a Reinforcing bar size!")]
        [InlineData("#x", "1", "1", "1", "Invalid to Reinforcing bar size!")]
        [InlineData("x", "1", "1", "1", "Invalid to Reinforcing bar size!")]
        [InlineData("##9", "1", "1", "1", "Invalid to Reinforcing bar size!")]
        [InlineData("#9", "", "1", "1", "You must enter a Reinforcing bar Diameter!")]
        [InlineData("#9", "1", "", "1", "You must enter a Reinforcing bar Weight!")]
        [InlineData("#9", "x", "1", "1", "Invalid to Reinforcing bar Diameter!")]
        [InlineData("#9", "1", "x", "1", "Invalid to Reinforcing bar Weight!")]
        [InlineData("#9", "1", "1", "", "You must enter a Reinforcing bar Area!")]
        [InlineData("#9", "1", "1", "x", "Invalid to Reinforcing bar Area!")]
        [InlineData("5", "1", "1", "1", "Reinforcing bar size must be Unique!")]
        public void NewOk_RefusesEachMissingInvalidOrUsedField(string size, string diameter, string weight, string area, string warning)
        {
            var database = FiveBars();
            var model = NewEditDialog(database, false);
            model.NewEditReinforcingBarViewLoaded();
            model.SizeEdit = size;
            model.DimeterEdit = diameter;
            model.WeightEdit = weight;
            model.AreaEdit = area;

            Assert.Equal(new[] { warning }, Answer("OK", model.OnOk));

            Assert.Equal("#1 #2 #3 #4 #5", Sizes(database));
        }

        [Theory]
        [InlineData("", "You must enter a Reinforcing bar size!")]
        [InlineData("#x", "Invalid to Reinforcing bar size!")]
        [InlineData("x", "Invalid to Reinforcing bar size!")]
        [InlineData("#4", "Reinforcing bar size must be Unique!")]
        [InlineData("4", "Reinforcing bar size must be Unique!")]
        public void CopyOk_RefusesAMissingInvalidOrUsedSize(string size, string warning)
        {
            var database = FiveBars();
            var model = CopyDialog(database);
            // Without its loaded handler run, OnOk still checks the typed size; 4 with or without
            // # collides with the existing #4.
            model.ToSizeEdit = size;

            Assert.Equal(new[] { warning }, Answer("OK", model.OnOk));

            Assert.Equal(5, database.RebarModelList.Count);
        }

        [Fact]
        public void DiameterAndArea_OnlyTheFirstTypedFillsInTheOther()
        {
            var app = new FRPDesignApp();
            var model = new NewEditReinforcingBarViewModel(null, false) { theApp = app };
            model.NewEditReinforcingBarViewLoaded();
            // Area 3.1416 typed first gives diameter √(4 × 3.1416 / π) ≈ 2.0000, shown as 2; the
            // diameter typed next leaves the area alone.
            model.AreaEdit = "3.1416";
            model.AreaEditLostFocus(null);
            Assert.Equal("2", model.DimeterEdit);
            model.DimeterEdit = "4";
            model.DiameterEditLostFocus(null);
            Assert.Equal("3.1416", model.AreaEdit);

            // Running the loaded handler again starts over, so this time the diameter comes first:
            // π × 2² / 4 = 3.14159…, shown as 3.142, and the later area leaves the diameter at 2.
            model.NewEditReinforcingBarViewLoaded();
            model.DimeterEdit = "2";
            model.DiameterEditLostFocus(null);
            Assert.Equal("3.142", model.AreaEdit);
            model.AreaEdit = "1";
            model.AreaEditLostFocus(null);
            Assert.Equal("2", model.DimeterEdit);
        }
    }
}
