/*
 * Reports an exception by walking its stack frames and printing each frame's file, method, line,
 * column and message to the console. At the first frame that has both a line and a column, it
 * shows that text in a message box and stops. The exception is then logged at Error level through
 * one NLog logger created in the static constructor.
 */
using FRPDesign_Demo.UI;
using NLog;
using System;
using System.Windows.Forms;

namespace FRPDesign_Demo.Helper
{
    public class ExceptionHelper
    {
        public static Logger Instance { get; private set; }

        static ExceptionHelper()
        {
            NLog.LogManager.ReconfigExistingLoggers();
            Instance = NLog.LogManager.GetCurrentClassLogger();
        }

        public static void ExceptionTrack(Exception ex)
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex, true);
            System.Diagnostics.StackFrame[] frame = st.GetFrames();
            string strError;
            foreach (System.Diagnostics.StackFrame sf in frame)
            {
                strError = string.Format("File Name: {0}\n Method: {1}\n(Line: {2}, Column: {3})\nMessage: {4}", sf.GetFileName(), sf.GetMethod()?.Name, sf.GetFileLineNumber(), sf.GetFileColumnNumber(), ex.Message);
                System.Console.WriteLine(strError);
                // Frames without source information report line and column 0 and are only printed,
                // so at most one message box appears.
                if (sf.GetFileLineNumber() != 0 && sf.GetFileColumnNumber() != 0)
                {
                    MessageBox.Show(strError, GlobalVariables.MsgCaption + "Exception Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                }
            }

            Instance.Error("Exception :", ex);
        }
    }

}
