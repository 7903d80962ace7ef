using System.Windows.Forms;

namespace DAS_Main
{
    public partial class frmImageBox : Form
    {
        public frmImageBox(frmMain frm)
        {
        }
    }
}
namespace DAS_Main { public partial class frmImageBox { public void LoadImage(System.Drawing.Image img) { } } }
