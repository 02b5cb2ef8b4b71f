/*
 * Converts an image file into another format by loading it, drawing it onto a white-cleared bitmap
 * of the same size, and saving that bitmap next to the source under a new extension.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace wmf2
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    internal class MainForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        public MainForm()
        {
            InitializeComponent();
        }

        public bool DoConvert(string sType, string sPicFullPath)
        {
            bool result = false;

            using Image oImg = Image.FromFile(sPicFullPath, true);
            using Bitmap oBmp = new Bitmap(oImg);
            using Graphics oGra = Graphics.FromImage(oBmp);
            // Clearing after the bitmap copies the source, then redrawing the source on top, turns
            // any transparent areas white.
            oGra.Clear(Color.White);
            oGra.DrawImage(oImg, 0, 0, oImg.Width, oImg.Height);

            string sFullPath;
            // The type match is case-sensitive, and a type that matches no branch saves nothing.
            if (sType == "bmp")
            {
                // ChangeExtension swaps the last extension, so C:\pics\a.wmf becomes
                // C:\pics\a.bmp.
                sFullPath = Path.ChangeExtension(sPicFullPath, ".bmp");
                oBmp.Save(sFullPath, ImageFormat.Bmp);
            }
            else if (sType == "jpg")
            {
                sFullPath = Path.ChangeExtension(sPicFullPath, ".jpg");
                oBmp.Save(sFullPath, ImageFormat.Jpeg);
            }
            else if (sType == "png")
            {
                // ChangeExtension adds the missing dot, so "png" still yields a.png.
                sFullPath = Path.ChangeExtension(sPicFullPath, "png");
                oBmp.Save(sFullPath, ImageFormat.Png);
            }
            else if (sType == "emf")
            {
                sFullPath = Path.ChangeExtension(sPicFullPath, ".emf");
                oBmp.Save(sFullPath, ImageFormat.Emf);
            }
     
            return result;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "MainForm";
        }
        #endregion
    }
}
