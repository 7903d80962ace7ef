/*
 * Shows one picture scaled to the window. The picture either comes from LoadImage before the form
 * is shown or is picked by the user through the open button. Load shows that button only when no
 * picture came in.
 */
namespace DAS_Main
{
    using DAS_Main.Helper;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using MessageBox = Helper.CustomMessageBox;

    /// <summary>
    /// 图片显示：整张图片按窗口大小缩放显示
    /// </summary>
    public partial class frmImageBox : Form
    {
        private frmMain mainForm = null;

        //语言字典
        private Dictionary<string, string> languageDictList = new Dictionary<string, string>();

        public frmImageBox(frmMain frm)
        {
            InitializeComponent();
            mainForm = frm;
        }

        private void frmImageBox_Load(object sender, EventArgs e)
        {
            //加载多语言
            var lang = mainForm.configHelper.Config.DefaultLanguage;
            MultiLanguageUtil.SetTextContentForAllControls(this, lang);
            // The dictionary feeds the file dialog's title and filter and the error text.
            languageDictList = MultiLanguageUtil.ReadXMLTextList(this, lang);

            // The open button is offered only when the window was opened without a picture.
            btnOpen.Visible = picImage.Image == null;
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        public void LoadImage(Image img)
        {
            // If this is called before the form is shown, Load finds a picture and hides the open
            // button.
            picImage.Image = img;
        }

        // 打开图片文件
        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_Title", "请选择要打开的图片");
                // The localized filter must keep the dialog's description|pattern pairs, with
                // patterns split by semicolons, or the dialog rejects it.
                ofd.Filter = MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_filter", "图片文件 (jpg/png/gif/tiff/bmp)|*.jpg;*.jpeg;*.png;*.gif;*.tiff;*.bmp|所有文件 (*.*)|*.*");
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Loads the file from its path. A file that is not an image or cannot be
                        // read throws and ends in the message below.
                        picImage.Load(ofd.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            MultiLanguageUtil.GetDicText(languageDictList, "OpenImageFile_Msg", "打开文件时出错") + String.Format(": {0}", ex.Message),
                            MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxCaption", "消息"),
                            MessageBoxButtons.OK,
                            MultiLanguageUtil.GetDicText(languageDictList, "MessageBoxBtnOkText", "确定"));
                    }
                }
            }
        }
    }
}
