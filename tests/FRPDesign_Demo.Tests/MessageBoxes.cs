using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FRPDesign_Demo.UI.FRP.ViewModels;
using FRPDesign_Demo.UI.Source;
using Xunit;

// The message boxes are found through Application.OpenForms, which all tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FRPDesign_Demo.Tests
{
    static class MessageBoxes
    {
        /// <summary>
        /// Runs the call, answering each WinForms message box it shows with the named button, and
        /// returns the texts of the boxes in order.
        /// </summary>
        public static List<string> Answer(string button, Action call)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    var target = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
                    if (text == null || target == null)
                        continue;
                    texts.Add((string)text.GetValue(form));
                    target.PerformClick();
                }
            };
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// The rebar database dialog's view model on a rebar file of these lines, loaded as the
        /// view's Loaded event does.
        /// </summary>
        public static ReinforcingBarDataBaseViewModel LoadDatabase(params string[] lines)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            var app = new FRPDesignApp { strRebarDataBaseFile = Path.Combine(folder, "Rebar.dat") };
            File.WriteAllLines(app.strRebarDataBaseFile, lines);
            var database = new ReinforcingBarDataBaseViewModel(null) { theApp = app };
            Assert.Empty(Answer("OK", database.ReinforcingBarDataBaseViewLoaded));
            return database;
        }

        public static string Sizes(ReinforcingBarDataBaseViewModel database)
        {
            return string.Join(" ", database.RebarModelList.Select(bar => bar.RebarSize));
        }
    }
}
