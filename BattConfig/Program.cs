using System;
using System.Windows.Forms;

namespace BattConfig
{
    /// <summary>
    /// Entry point of BattConfig as a program of its own: opens the index in its own mode.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            BCLog.LogDebug = BCSettings.LogDebug;
            BCActions.CheckLocalizationResources(); // check if resource dlls are present, else fail
            Application.Run(BCIndexForm.GetInstance());
        }
    }
}
