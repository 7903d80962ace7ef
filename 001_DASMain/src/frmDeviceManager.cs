using System.Windows.Forms;

namespace DAS_Main
{
    public partial class frmDeviceManager : Form
    {
        public frmDeviceManager(frmMain frm)
        {
        }
    }
}
