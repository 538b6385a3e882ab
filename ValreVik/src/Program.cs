using System;
using System.Windows.Forms;

namespace ValreVik
{
    static class Program
    {
        /// <summary>
        /// Runs the ValreVik window until it is closed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new ValreVik());
        }
    }
}
