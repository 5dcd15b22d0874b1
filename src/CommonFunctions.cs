/*
 * Shared dialog helpers for the UI. One opens a Caliburn.Micro view model as a fixed-size modal
 * window, centred on and owned by the application's main window, and turns its result into a bool.
 * The other two show Windows Forms message boxes, and the single-argument one always uses the
 * application caption, an OK button and an exclamation icon.
 */
using Caliburn.Micro;
using System.Windows;
using System;
using System.Windows.Forms;
using System.IO.Packaging;

namespace FRPDesign_Demo.UI
{
    public static class CommonFunctions
    {
        public static bool OpenDialog(object windowViewObject, IWindowManager windowManager, string title)
        {
            // The settings go in an ExpandoObject because the window manager reads them as named
            // properties and applies each one to the window it creates.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.Title = title;
            settings.ShowInTaskbar = false;
            settings.Owner = System.Windows.Application.Current.MainWindow;
            settings.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            settings.WindowState = System.Windows.WindowState.Normal;
            var result = windowManager.ShowDialog(windowViewObject, null, settings);

            // A null dialog result, such as a window closed without setting one, converts to false
            // here.
            return Convert.ToBoolean(result);
        }

        public static void MessageBox(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, GlobalVariables.MsgCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }


        public static System.Windows.Forms.DialogResult  MessageBox(string message, string caption, System.Windows.Forms.MessageBoxButtons button, System.Windows.Forms.MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(message, caption, button, icon);
        }

    }
}
