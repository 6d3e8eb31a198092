/*
 * Shows a picture box's image in a window centred on screen. Its own picture box fills the form
 * and scales the image while keeping its proportions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO.CYVAVIO.UI.ViewPanels
{
    /// <summary>
    /// A window showing a panel's picture at full size.
    /// </summary>
    public class ZoomedImageForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly PictureBox _pbx = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public ZoomedImageForm(PictureBox source)
        {
            Controls.Add(_pbx);
            StartPosition = FormStartPosition.CenterScreen;
            SetImage(source.Image);
        }

        public void SetImage(Image image)
        {
            _pbx.Image = image;
            // A null image leaves the window size unchanged; otherwise an 800×600 image gives an
            // 800×600 client area.
            if (image != null)
            {
                ClientSize = image.Size;
            }
        }
    }
}
