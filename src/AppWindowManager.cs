/*
 * Customizes how Caliburn.Micro creates windows. Each window it builds opens maximized and
 * centered on its owner. When a window's title contains the print-version text, closing it first
 * asks the user to confirm.
 */
using Caliburn.Micro;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace FRPDesign_Demo.UI
{
    public class AppWindowManager : WindowManager
    {
        /// <summary>
        /// Holds only the most recently created window, so the closing handler works from sender
        /// instead.
        /// </summary>
        Window window;
        protected override Window EnsureWindow( object model, object view, bool isDialog )
        {
            window = base.EnsureWindow( model, view, isDialog );
            window.SizeToContent = SizeToContent.Manual;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.WindowState =  WindowState.Maximized;
            window.Closing += new CancelEventHandler( window_Closing );
            return window;
        }

        private void window_Closing( object sender, CancelEventArgs e )
        {
            Window w = sender as Window;

            // A window whose title lacks the print-version text closes with no prompt.
            if( w != null && w.Title.Contains(GlobalVariables.PrintVersion))
            {                
                MessageBoxResult result = MessageBox.Show("Are you sure you want to exit FRP Design without save?", "Exit Program...", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                // Answering Yes leaves e.Cancel false, so the close goes ahead.
                if (result== MessageBoxResult.Yes)
                {
                    GC.SuppressFinalize(this);
                }
                else
                    e.Cancel = true;
            }
        }

    }
}
