/*
 * Turns a System.Drawing.Image into an OLE IPictureDisp by deriving from AxHost to reach its
 * protected static converter.
 */
namespace TelteTia
{
    public sealed class ConvertImage : System.Windows.Forms.AxHost
    {
        // Methods

        private ConvertImage()
            : base(null)
        {
        }
        public static stdole.IPictureDisp Convert(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image);
        }
    }
}
