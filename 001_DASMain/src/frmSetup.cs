using System.Windows.Forms;

namespace DAS_Main
{
    public partial class frmSetup : Form
    {
        public frmSetup(frmMain frm)
        {
        }
    }
}
