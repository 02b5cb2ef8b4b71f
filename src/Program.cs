/*
 * Command-line entry point that reads an output type and an image path, and runs the conversion
 * through an unshown MainForm when the type is bmp, jpg or png. Any other input prints a usage
 * line.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace wmf2
{
    /// <summary>
    /// Description résumée de Program.
    /// </summary>
    internal class Program
    {
        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {

        }
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);

            bool bRes;
            // Arguments after the second are ignored.
            if (args.Length < 2)
            {
                bRes = false;
            }
            else
            {
                // Lowercasing lets "JPG" match the lowercase checks here and in DoConvert.
                string sType = args[0].ToLower();
                string sFullPath = args[1];

                if (sType == "bmp" || sType == "jpg" || sType == "png")
                {
                    MainForm oM = new MainForm();
                    oM.DoConvert(sType, sFullPath);
                    oM.Dispose();
                    // bRes only records that the type was accepted, not whether the conversion
                    // succeeded.
                    bRes = true;
                }
                else
                {
                    bRes = false;
                }
            }

            if (!bRes)
                Console.WriteLine("Usage: wmf2 {bmp | jpg | png} {wmf-Filename}");

        }
    }
}
