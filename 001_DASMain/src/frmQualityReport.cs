using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DAS_Main
{
    public partial class frmQualityReport : Form
    {
        public frmQualityReport(frmMain frm)
        {
        }

        public void SetChart(Chart chart, int sampleCount)
        {
        }
    }
}
