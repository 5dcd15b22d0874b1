/*
 * Holds static, writable app-wide state: a file-modified flag and shared caption text.
 */
using System.Windows;

namespace FRPDesign_Demo.UI
{
    public class GlobalVariables
    {
        public static bool IsFileModified = false;
        public static string PrintVersion = "FRP Design Demo";
        public static string MsgCaption = "FRP Design Demo";
    }
}
