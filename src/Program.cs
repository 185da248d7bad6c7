/******************************************************************
 
 파일명 : Program.cs
 
 설  명 : 시작
 
*******************************************************************/
using System;
using System.Windows.Forms;

namespace NorlaVik
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread. Styles and text
        /// rendering are set before the first form; Run blocks until MainForm closes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
