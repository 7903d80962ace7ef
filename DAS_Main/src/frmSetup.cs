/*
 * Dialog that edits the current project's batch number, start number, increment and repeat count.
 * On Load it translates the controls and fills the boxes from mainForm.project. On Save it
 * validates the input and writes the four values plus an update time to the project row whose id
 * is mainForm.projectId. Only after that write succeeds does it copy the values into
 * mainForm.project, call resetSerialNumber and return DialogResult.OK, so a failed write leaves
 * the main form's copy unchanged.
 */
namespace DAS_Main
{
    using DAS_Main.Helper;
    using Lu.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using MessageBox = Helper.CustomMessageBox;

    /// <summary>
    /// 序号配置：当前项目的批次编号、起始序号、自增量和重复测试次数
    /// </summary>
    public partial class frmSetup : Form
    {
        /// <summary>
        /// Owner form; the constructor dereferences it at once, so it must not be null.
        /// </summary>
        private frmMain mainForm = null;

        /// <summary>
        /// Taken from the main form rather than opened here, so every save goes through the main
        /// form's connection.
        /// </summary>
        private SQLiteHelper db = null;

        //语言字典
        private Dictionary<string, string> languageDictList = new Dictionary<string, string>();

        public frmSetup(frmMain frm)
        {
            InitializeComponent();
            mainForm = frm;
            db = mainForm.sqlHelper;
        }

        private void frmSetup_Load(object sender, EventArgs e)
        {
            //加载多语言
            var lang = mainForm.configHelper.Config.DefaultLanguage;
            MultiLanguageUtil.SetTextContentForAllControls(this, lang);
            // Filled once on Load and read by every message in btnSave_Click.
            languageDictList = MultiLanguageUtil.ReadXMLTextList(this, lang);

            // serial_number is shown exactly as stored, so leading zeros survive; the two counts
            // are ints formatted as text.
            txtBatchNumber.Text = mainForm.project.batch_number;
            txtSerialNumber.Text = mainForm.project.serial_number;
            txtAutoIncrement.Text = mainForm.project.auto_increment.ToString();
            txtRepeatCount.Text = mainForm.project.repeat_count.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A value that does not parse stays 0 and is refused with the values below 1.
            int.TryParse(txtAutoIncrement.Text, out int autoIncrement);
            // For example "abc" or "2.5" yields 0 and "-3" yields -3; the checks below refuse
            // both.
            int.TryParse(txtRepeatCount.Text, out int repeatCount);

            // Checks run in order and only the first failing one shows a message; nothing is
            // stored then.
            string msg = "";
            // IsEmpty counts whitespace-only text as empty, so a batch number of "   " is refused.
            if (txtBatchNumber.Text.IsEmpty())
            {
                msg = MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg1", "请输入批次编号");
            }
            // The start number keeps its leading zeros: its length is the width of the titles.
            else if (txtSerialNumber.Text.Length == 0 || !txtSerialNumber.Text.All(c => c >= '0' && c <= '9'))
            {
                msg = MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg2", "起始序号只能是数字");
            }
            else if (autoIncrement < 1)
            {
                msg = MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg3", "自增量必须是大于0的整数");
            }
            else if (repeatCount < 1)
            {
                msg = MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg4", "重复测试次数必须是大于0的整数");
            }
            if (msg.IsNotEmpty())
            {
                MessageBox.Show(msg, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                return;
            }

            // Keys are the column names of the project table; update_time is local time stored as
            // text, for example "2024-05-01 08:30:00".
            var dic = new Dictionary<string, object>();
            dic.Add("batch_number", txtBatchNumber.Text);
            dic.Add("serial_number", txtSerialNumber.Text);
            dic.Add("auto_increment", autoIncrement);
            dic.Add("repeat_count", repeatCount);
            dic.Add("update_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                // The id is passed as a parameter rather than spliced into the where text; only
                // that one row changes.
                db.Update("project", dic, "id=@id", new Dictionary<string, object> { { "id", mainForm.projectId } });
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(MultiLanguageUtil.GetDicText(languageDictList, "btnSave_Click_Msg5", "保存时出错，信息：{0}"), ex.Message), MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                 MessageBoxButtons.OK, MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                // Returning here keeps the dialog open and the in-memory project untouched, so the
                // user can retry or cancel.
                return;
            }

            // With no rows yet, resetSerialNumber restarts the counter from the new start number,
            // so the next title follows the new start, increment and width.
            mainForm.project.batch_number = txtBatchNumber.Text;
            mainForm.project.serial_number = txtSerialNumber.Text;
            mainForm.project.auto_increment = autoIncrement;
            mainForm.project.repeat_count = repeatCount;
            mainForm.resetSerialNumber();

            // Setting DialogResult closes the modal dialog and hands OK to the caller.
            this.DialogResult = DialogResult.OK;
        }
    }
}
