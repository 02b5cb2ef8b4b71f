/*
 * Checks the converter by calling Program.Main with console output captured and inspecting the
 * files it writes next to its input. Each test gets a fresh temporary directory from field
 * initialisation and deletes it with its contents on Dispose. Conversions must print nothing, and
 * must produce the requested format and size with white where the source is transparent. Bad
 * arguments must print only the usage line and write no file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace wmf2.Tests
{
    /// <summary>
    /// Runs Program.Main as the console does; picture.wmf draws a red rectangle from (50,25) to
    /// (150,75) on a 200 by 100 picture and leaves the rest transparent.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string sDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(sDir, true);
        }

        private static string Run(params string[] args)
        {
            StringWriter oOut = new StringWriter();
            TextWriter oOld = Console.Out;
            // Main's output is captured here, and the finally block restores the old writer even
            // if Main throws, so later tests still write to the real console.
            Console.SetOut(oOut);
            try
            {
                Program.Main(args);
            }
            finally
            {
                Console.SetOut(oOld);
            }
            return oOut.ToString();
        }

        private string CopyPicture()
        {
            string sPath = Path.Combine(sDir, "picture.wmf");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "picture.wmf"), sPath);
            return sPath;
        }

        private static bool IsWhite(Color c)
        {
            // Near-white thresholds let lossy JPEG output pass, and the alpha must be fully
            // opaque.
            return c.A == 255 && c.R > 240 && c.G > 240 && c.B > 240;
        }

        /// <summary>
        /// The capitalised "PNG" checks that the type argument is matched regardless of case.
        /// </summary>
        [Theory]
        [InlineData("bmp", ".bmp")]
        [InlineData("jpg", ".jpg")]
        [InlineData("PNG", ".png")]
        public void ConvertsMetafileOnWhite(string sType, string sExt)
        {
            string sPath = CopyPicture();

            Assert.Equal("", Run(sType, sPath));

            using (Bitmap oOut = new Bitmap(Path.ChangeExtension(sPath, sExt)))
            {
                ImageFormat oFormat = sExt == ".bmp" ? ImageFormat.Bmp : sExt == ".jpg" ? ImageFormat.Jpeg : ImageFormat.Png;
                // Comparing RawFormat checks the encoding actually written, not just the
                // extension.
                Assert.Equal(oFormat.Guid, oOut.RawFormat.Guid);
                Assert.Equal(new Size(200, 100), oOut.Size);
                Assert.True(IsWhite(oOut.GetPixel(10, 10)));
                Color oInside = oOut.GetPixel(100, 50);
                Assert.True(oInside.R > 200 && oInside.G < 60 && oInside.B < 60, oInside.ToString());
            }
        }

        [Fact]
        public void TransparentAreaComesOutWhite()
        {
            string sPath = Path.Combine(sDir, "clear.png");
            // A new bitmap starts transparent, so only pixel (1,0) gets a colour and (0,0) stays
            // transparent.
            using (Bitmap oSrc = new Bitmap(2, 1))
            {
                oSrc.SetPixel(1, 0, Color.Blue);
                oSrc.Save(sPath, ImageFormat.Png);
            }

            Run("bmp", sPath);

            using (Bitmap oOut = new Bitmap(Path.ChangeExtension(sPath, ".bmp")))
            {
                Assert.True(IsWhite(oOut.GetPixel(0, 0)), oOut.GetPixel(0, 0).ToString());
                Assert.Equal(Color.Blue.ToArgb(), oOut.GetPixel(1, 0).ToArgb());
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("gif")]
        public void BadArgumentsPrintUsageAndWriteNothing(string sType)
        {
            string sPath = CopyPicture();
            string[] args = sType == null ? new[] { sPath } : new[] { sType, sPath };

            Assert.Equal("Usage: wmf2 {bmp | jpg | png} {wmf-Filename}" + Environment.NewLine, Run(args));
            // Only the copied input may remain in the directory.
            Assert.Single(Directory.GetFiles(sDir));
        }
    }
}
