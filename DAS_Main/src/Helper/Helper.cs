/*
 * Static helpers convert between bytes, hex text and encoded strings, and compute statistics, a
 * tolerance value and a Modbus CRC-16; the remaining classes cover UI text, dialogs and serial
 * I/O. Translation runs in two steps: ReadXMLText or ReadXMLTextList loads Language\{language}.xml
 * under the application base directory into a name-to-text dictionary, and
 * SetTextContentForAllControls or GetDicText applies it. CustomMessageBox builds a fixed-width
 * dialog whose height follows its wrapped message and whose buttons carry caller-supplied
 * captions. SerialCommunicationHelper wraps one SerialPort whose public PortName and BaudRate must
 * be set before Open, and keeps the last sent command (as bytes and as spaced hex from
 * byteToHexStr) and the last received bytes in public fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Security.Cryptography;
using System.Drawing.Imaging;


namespace DAS_Main.Helper
{
    /// <summary>
    /// 公用的类
    /// </summary>
    public class CommonHelper
    {

      /// <summary>
      /// Reads two hex digits at each even index, so "0A1B" gives {0x0A, 0x1B}. The text must hold
      /// only digit pairs with no spaces; an odd length makes the last Substring run past the end
      /// and throw.
      /// </summary>
      public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
        }

       /// <summary>
       /// Convert byte array to hex string, for example:[1A,2C,3D]-> 1A 2C 3D.
       /// </summary>
       /// <param name="bytes">未分割的字节</param>
       /// <param name="isInsertSpace">是否分割空格，默认分割</param>
       /// <returns>返回分割后的16进制文本</returns>
        public static string byteToHexStr(byte[] bytes, bool isInsertSpace = true)
        {
            // Starts empty, so a null array returns an empty string.
            string returnStr = "";
            try
            {
                if (bytes != null)
                {
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        // Each byte becomes two uppercase digits, plus a space when requested;
                        // {0x1A, 0x2C} builds "1A 2C " and the Trim below drops the trailing space
                        // to give "1A 2C".
                        returnStr += bytes[i].ToString("X2");

                        if (isInsertSpace) { returnStr += " "; }
                    }
                }
                return returnStr.Trim();
            }
            catch (Exception)
            {
                // Returns whatever text was built before the exception.
                return returnStr;
            }

        }

        /// <summary>
        /// 字符串转16进制字符串
        /// </summary>
        /// <param name="s"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static string StringToHexString(string s, Encoding encode)
        {
            byte[] b = encode.GetBytes(s);//按照指定编码将string编程字节数组
            string result = string.Empty;
            for (int i = 0; i < b.Length; i++)//逐字节变为16进制字符，以空格隔开
            {
                // Convert.ToString(byte, 16) gives lowercase digits without padding, so 0x0A gives
                // "a" and is padded to "0a"; unlike byteToHexStr the output is lowercase and keeps
                // its trailing space, e.g. "AB" in ASCII gives "41 42 ".
                string hex = Convert.ToString(b[i], 16);
                if (hex.Length > 1)
                {
                    result += hex + " ";//每个16进制数之间以空格分开
                }
                else
                {
                    result += "0" + hex + " ";//如果是0开头的两位数16进制数，在前面补一位0
                }
            }
            return result;
        }

        /// <summary>
        /// 16进制字符串转字符串
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static string HexStringToString(string hs, Encoding encode)
        {
            //去掉空格
            hs = hs.Replace(" ", "");
            // With the spaces gone, digit pairs are read back to back, and an odd digit count
            // loses its last digit to the integer division. Example: "41 42" becomes "4142", bytes
            // {0x41, 0x42}, which ASCII decodes as "AB", undoing StringToHexString.
            byte[] b = new byte[hs.Length / 2];
            for (int i = 0; i < hs.Length / 2; i++)
            {
                //需要将16进制字符串转换为byte[]，因为所有Encoding的GetString方法均接收byte[]作为参数，而不接收byte
                string hex = hs.Substring(i * 2, 2);
                b[i] = Convert.ToByte(hex, 16);
            }
            return encode.GetString(b);//按照指定编码将字节数组变为字符串
        }

        /// <summary>
        /// 解决正则校验剩下最后一个字符没有进行校验报错问题
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string CheckHEXString(string str)
        {
            // Pads a lone hex digit that sits between spaces with a leading zero. At each space it
            // looks at the next two characters, and if either is a space a '0' goes in right after
            // the current space. Example: "1A B 2C" has spaces at index 2 and 4, so '0' is
            // inserted at index 3, giving "1A 0B 2C".
            StringBuilder build = new StringBuilder();
            build.Append(str);
            for (int i = 0; i < build.Length; i++)
            {
                if (build[i] == ' ')
                {
                    // Only spaces with at least two characters after them are examined.
                    if ((i + 2) < build.Length)
                    {
                        if ((build[i + 1] == ' ') ||
                            (build[i + 2] == ' '))
                        {
                            build.Insert(i + 1, '0');
                        }
                    }
                }
            }

            return build.ToString();
        }


        /// <summary>
        /// Sample standard deviation: squared deviations from the mean are summed and divided by n
        /// - 1. Example: {2, 4} has mean 3 and sum 1 + 1 = 2, so the result is sqrt(2 / 1) ≈ 1.414.
        /// Null or empty input gives 0, and a single value gives 0 / 0, which is NaN.
        /// </summary>
        public static double CalculateStandardDeviation(double[] data)
        {
            if (data == null || data.Length == 0)
            {
                return 0;
            }

            double mean = data.Average();

            double variance = data.Sum(x => Math.Pow(x - mean, 2));

            double standardDeviation = Math.Sqrt(variance / (data.Length - 1));

            return standardDeviation;
        }


        /// <summary>
        /// Population standard deviation: the same sum is divided by n, so {2, 4} gives sqrt(2 / 2)
        /// = 1. Null or empty input gives 0.
        /// </summary>
        public static double CalculateStandardDeviationP(List<double> numbers)
        {
            if (numbers == null || numbers.Count == 0)
            {
                return 0;
            }

            double mean = numbers.Average();
            double sum = numbers.Select(val => (val - mean) * (val - mean)).Sum();

            double variance = sum / numbers.Count();
            return Math.Sqrt(variance);
        }


        public static double CalculateToleranceValue(double basicSize, int toleranceGrade)
        {
            // The grade indexes this table to pick a multiplier, which is then scaled by 10 raised
            // to (basicSize - 1) / 10 in double arithmetic. Example: basicSize 11 with grade 4
            // gives 1 × 10^1 = 10, and grade 0 always gives 0. Grades outside 0..10 throw
            // ArgumentException.
            double[] grades = new double[] { 0, 0.1, 0.25, 0.5, 1, 2, 4, 8, 16, 32, 64 };
            if (toleranceGrade < 0 || toleranceGrade >= grades.Length)
            {
                throw new ArgumentException("Invalid tolerance grade.");
            }

            double tolerance = grades[toleranceGrade] * Math.Pow(10, (basicSize - 1) / 10);
            return tolerance;
        }


       /// <summary>
       /// Reflected CRC-16 with polynomial 0xA001 and start value 0xFFFF, the Modbus form. Each
       /// byte is XORed into the low bits, then eight right shifts apply the polynomial whenever
       /// the bit shifted out is 1. An empty array leaves 0xFFFF, which the final swap keeps
       /// unchanged.
       /// </summary>
       public static uint CalcCRC16(byte[] pBuf)
        {
            uint i;
            uint j;
            uint nCRC = 0xFFFF;
            for (i = 0; i < pBuf.Length; i++)
            {
                nCRC = nCRC ^ pBuf[i];
                for (j = 0; j < 8; j++)
                {
                    if ((nCRC & 0x0001) != 0)
                    {
                        nCRC = nCRC >> 1;
                        nCRC = nCRC ^ 0xA001;
                    }
                    else
                    {
                        nCRC = nCRC >> 1;
                    }
                }
            }
            // Swaps the two bytes so the CRC's low byte becomes the result's high byte, e.g.
            // 0x1234 becomes 0x3412; writing the result high byte first therefore sends the CRC
            // low byte first.
            uint nHi = (nCRC & 0x00FF) << 8;
            nCRC = nHi + (nCRC >> 8);
            return nCRC;
        }

        // 辅助函数，将List<int>合并为字符串
        public static string IntList2String(List<int> list)
        {
            // Joins the items with commas and no trailing comma, e.g. {1, 2, 3} gives "1,2,3". A
            // null list throws on Count.
            string str = "";
            if (list.Count == 0) return str; // 如果列表为空，返回空字符串

            foreach (int item in list)
            {
                // 使用逗号分隔元素，防止在第一个元素前加逗号
                str += string.IsNullOrEmpty(str) ? $"{item}" : $",{item}";
            }
            return str;
        }

        /// <summary>
        /// 获取指定长度的随机数（随机生成TestType，TestTime，TestTemp）
        /// </summary>
        /// <param name="n"></param>
        /// <param name="Number"></param>
        /// <param name="Lowercase"></param>
        /// <param name="Capital"></param>
        /// <returns></returns>
        public static string GetRandomCharacters(int n = 10, bool Number = true, bool Lowercase = true, bool Capital = true)
        {
            StringBuilder sb = new StringBuilder();
            Random rnd = new Random();
            // The pool is built from the enabled flags in the order capitals, digits, lowercase.
            // With all three off it is empty and the method returns null. Each of the n characters
            // is drawn independently from the pool, so repeats occur, and n of 0 or less gives an
            // empty string.
            string strSource = (Capital ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ" : "") + (Number ? "0123456789" : "") + (Lowercase ? "abcdefghijklmnopqrstuvwxyz" : "");

            if (strSource.Length < 1) { return null; }
            for (int i = 0; i < n; i++)
            {
                sb.Append(strSource[rnd.Next(0, strSource.Length)].ToString());
            }
            return sb.ToString();

        }

    }



    /// <summary>
    /// 多语言XML模版解析
    /// </summary>
    public class MultiLanguageUtil
    {
        /// <summary>
        /// 获取默认语言
        /// </summary>
        /// <param name="xmlFile">xml文件</param>
        /// <returns></returns>

        public static string GetDefaultLanguage(string xmlFile)
        {
            // Returned when the root element has no DefaultLanguage child.
            string defaultLanguage = "English";

            // The file name is appended straight to the base directory path. Setting XmlResolver
            // to null stops the reader from fetching external resources such as DTDs.
            XmlReader xmlReader = new XmlTextReader(string.Format("{0}", AppDomain.CurrentDomain.BaseDirectory) + xmlFile) { XmlResolver = null };
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlReader);

            XmlNode rootNode = xmlDoc.DocumentElement;
            // Only a direct child of the root named DefaultLanguage is read, and its whole inner
            // text becomes the result.
            XmlNode languageNode = rootNode.SelectSingleNode(@"DefaultLanguage");
            if (languageNode != null)
            {
                defaultLanguage = languageNode.InnerText;
            }
            xmlReader.Close();
            xmlReader.Dispose();
            return defaultLanguage;
        }


        /// <summary>
        /// 设置默认语言
        /// </summary>
        /// <param name="defaultlanguage"></param>
        /// <param name="xmlFile"></param>
        public static void SetDefaultLanguage(string defaultLanguage, string xmlFile)
        {
            DataSet dataSet = new DataSet();
            // DataSet inference turns a root element named Root with simple children into a table
            // Root whose columns are those children. This method therefore needs that layout and
            // at least one row, or the table or Rows[0] lookup throws. The whole file is then
            // rewritten from the DataSet, so its saved layout follows WriteXml rather than the
            // original text.
            dataSet.ReadXml(string.Format("{0}", AppDomain.CurrentDomain.BaseDirectory) + xmlFile);
            DataTable dTable = dataSet.Tables["Root"];
            dTable.Rows[0]["DefaultLanguage"] = defaultLanguage;
            dataSet.AcceptChanges();

            dataSet.WriteXml(string.Format("{0}", AppDomain.CurrentDomain.BaseDirectory) + xmlFile);
        }


        /// <summary>
        /// 读取控件文本的文件内容
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ReadXMLText(Form form, string language)
        {
            // ToString on a Type gives its full name, the same string SetTextContentForAllControls
            // gets from FullName, so the title key matches there.
            string formTypeName = form.GetType().ToString();
            try
            {
                // An empty dictionary means the language file or the form's entry is absent. Null
                // means reading failed, including a FormName with no Text attribute, whose
                // InnerText access lands in the catch.
                Dictionary<string, string> resultDict = new Dictionary<string, string>();
                // 判断该语言文件是否存在，不存在就返回空的字典
                if (!File.Exists(string.Format("{0}Language\\{1}.xml", AppDomain.CurrentDomain.BaseDirectory, language)))
                {
                    return resultDict;
                }

                XmlReader xmlReader = new XmlTextReader(string.Format("{0}Language\\{1}.xml", AppDomain.CurrentDomain.BaseDirectory, language)) { XmlResolver = null };
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlReader);
                xmlReader.Close();

                XmlNode rootNode = xmlDoc.DocumentElement;
                // Each form is expected under a Form element, identified by a FormName child whose
                // Name attribute is the form type's full name. Its Controls list is a sibling of
                // that FormName inside the same Form.
                XmlNode formNameNode = rootNode.SelectSingleNode(String.Format(@"Form/FormName[@Name='{0}']", formTypeName));
                if (formNameNode == null)
                {
                    return resultDict;
                }

                // The form's own title is stored under the type name, and control texts under the
                // control names. A Control with a Name but no Text is skipped, and of a duplicate
                // Name the last one counts.
                resultDict.Add(formTypeName, formNameNode.SelectSingleNode(@"@Text").InnerText);
                XmlNodeList controlsNodeList = formNameNode.ParentNode.SelectNodes(@"Controls/Control");
                foreach (XmlNode item in controlsNodeList)
                {
                    XmlNode nameNode = item.SelectSingleNode(@"@Name");
                    XmlNode textNode = item.SelectSingleNode(@"@Text");
                    if (nameNode != null && textNode != null)
                    {
                        resultDict[nameNode.InnerText] = textNode.InnerText;
                    }
                }
                return resultDict;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 加载正文，并给所有控件赋值控件文本内容
        /// </summary>
        /// <param name="form">设置文本内容窗口</param>
        /// <param name="language">多语言类型（英文，中文）</param>
        public static void SetTextContentForAllControls(Form form, Dictionary<string, string> dict)
        {
            // The title key is used here. Any key that the Find search below cannot match is
            // simply skipped.
            string formTypeName = form.GetType().FullName;
            if (dict.ContainsKey(formTypeName))
            {
                form.Text = dict[formTypeName];
            }

            for (int i = 0; i < dict.Count; i++)
            {
                KeyValuePair<string, string> item = dict.ElementAt(i);
                // Find with true also searches nested containers; when several controls share a
                // name, only the first one found gets the text.
                Control[] temp = form.Controls.Find(item.Key, true);
                if (temp != null && temp.Length != 0)
                {
                    temp[0].Text = item.Value;
                }
            }

            //判断菜单中有文本，设置菜单文本
            foreach (var item in form.Controls)
            {
                // Menu items are not controls, so Controls.Find misses them and this pass handles
                // them. It covers only MenuStrip controls placed directly on the form, not those
                // inside panels.
                if (item is MenuStrip)
                {
                    foreach (ToolStripMenuItem sm in ((MenuStrip)item).Items)
                    {
                        bool isHave = false;
                        for (int j = 0; j < dict.Count; j++)
                        {
                            KeyValuePair<string, string> item2 = dict.ElementAt(j);
                            if (sm.Name != item2.Key)
                            {
                                continue;
                            }
                            isHave = true;
                            sm.Text = item2.Value;
                        }

                        // Drop-down items are translated only when their top-level item had an
                        // entry, and only one level deep; deeper submenus keep their text.
                        if (!isHave) { continue; }
                        for (int i = 0; i < sm.DropDownItems.Count; i++)
                        {
                            if (sm.DropDownItems[i] is ToolStripMenuItem)
                            {
                                ToolStripMenuItem subItem = (ToolStripMenuItem)sm.DropDownItems[i];
                                for (int j = 0; j < dict.Count; j++)
                                {
                                    KeyValuePair<string, string> item2 = dict.ElementAt(j);
                                    if (subItem.Name != item2.Key)
                                    {
                                        continue;
                                    }
                                    subItem.Text = item2.Value;
                                }
                            }
                        }
                    }

                }
            }

        }

        /// <summary> 
        /// 加载正文，并给所有控件赋值控件文本内容 
        /// </summary> 
        /// <param name="form">设置文本内容窗口</param>
        public static void SetTextContentForAllControls(Form form, string language)
        {
            // Loads the dictionary for this form and language, then applies it; an empty result
            // changes nothing.
            Dictionary<string, string> dict = ReadXMLText(form, language);
            SetTextContentForAllControls(form, dict);
        }


        /// <summary>
        /// 读取文本列表的文件内容
        /// </summary>
        /// <param name="form"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ReadXMLTextList(Form form, string language)
        {
            // Same lookup as ReadXMLText, but it collects the TextList/TextItem entries beside the
            // FormName, which GetDicText can look up, and adds no title entry. Empty and null
            // results mean the same as there.
            string formTypeName = form.GetType().ToString();
            try
            {
                Dictionary<string, string> resultDict = new Dictionary<string, string>();
                if (!File.Exists(string.Format("{0}Language\\{1}.xml", AppDomain.CurrentDomain.BaseDirectory, language)))
                {
                    return resultDict;
                }



                XmlReader xmlReader = new XmlTextReader(string.Format("{0}Language\\{1}.xml", AppDomain.CurrentDomain.BaseDirectory, language)) { XmlResolver = null };
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlReader);
                xmlReader.Close();




                XmlNode rootNode = xmlDoc.DocumentElement;
                XmlNode formNameNode = rootNode.SelectSingleNode(String.Format(@"Form/FormName[@Name='{0}']", formTypeName));
                if (formNameNode == null)
                {
                    return resultDict;
                }

                XmlNodeList controlsNodeList = formNameNode.ParentNode.SelectNodes(@"TextList/TextItem");
                foreach (XmlNode item in controlsNodeList)
                {
                    XmlNode nameNode = item.SelectSingleNode(@"@Name");
                    XmlNode textNode = item.SelectSingleNode(@"@Text");
                    if (nameNode != null && textNode != null)
                    {
                        resultDict[nameNode.InnerText] = textNode.InnerText;
                    }
                }
                return resultDict;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 获取字典文本内容
        /// </summary>
        /// <param name="form"></param>
        /// <param name="keyName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string GetDicText(Dictionary<string, string> dictList, string keyName, string defaultValue = "")
        {
            // Counts the keys equal to keyName, which is 0 or 1 in a dictionary, and indexes only
            // when one is found. Example: with {"btnSave": "Save"}, a request for "btnOpen" with
            // default "Open" returns "Open". A null dictionary throws.
            int num = dictList.Keys.Where(s => s == keyName).Count();

            return num > 0 ? dictList[keyName] : defaultValue;
        }
    }



    /// <summary>
    /// 自定义消息窗体
    /// </summary>
    public class CustomMessageBox : Form
    {
        /// <summary>
        /// AutoSize with a 360-pixel maximum width makes long text wrap and grow the label's
        /// height, which CreateButtons uses to size the form.
        /// </summary>
        private Label lblMessage;
        /// <summary>
        /// Button captions read by CreateButtons; the constructor overwrites all four before
        /// calling it.
        /// </summary>
        private string btnOkText = "确定";
        private string btnCancelText = "取消";
        private string btnYesText = "是";
        private string btnNoText = "否";
        /// <summary>
        /// 自定义消息窗体内容和标题
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">窗体按钮</param>
        /// <param name="btnOkText">第一个按钮文字</param>
        /// <param name="btnCancelText">第二个按钮文字</param>
        /// <param name="btnYesText">第三个按钮文字</param>
        /// <param name="btnNoText">第四个按钮文字</param>
        public CustomMessageBox(string text, string caption = "Message", MessageBoxButtons buttons = MessageBoxButtons.OK, string btnOkText = "确定", string btnCancelText = "取消", string btnYesText = "是", string btnNoText = "否")
        {
            // InitializeComponent must run first because it creates lblMessage. CreateButtons must
            // run last because it reads the caption fields and the label's laid-out height.
            InitializeComponent();
            lblMessage.Text = text;
            this.Text = caption;
            this.btnOkText = btnOkText;
            this.btnCancelText = btnCancelText;
            this.btnYesText = btnYesText;
            this.btnNoText = btnNoText;

            CreateButtons(buttons);
        }

        private void CreateButtons(MessageBoxButtons buttons)
        {
            // Forces layout so the AutoSize label has its wrapped height before the form is sized.
            lblMessage.PerformLayout();

            // Adds a top margin of 15, the label, a 10-pixel gap and the 40-pixel button panel,
            // with 110 as the floor. Example: a 20-pixel label gives 85, which is raised to 110; a
            // 100-pixel label gives 165. The width stays 384.
            int contentHeight = 15 + lblMessage.Height + 10 + 40;
            int windowHeight = Math.Max(contentHeight, 110);

            this.ClientSize = new Size(384, windowHeight);

            Button btnOk = null;
            Button btnCancel = null;
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    // A single button is both AcceptButton and CancelButton, so Enter and Esc both
                    // close the box with OK.
                    btnOk = new Button() { Text = btnOkText, DialogResult = DialogResult.OK, Width = 75 };
                    AcceptButton = btnOk;
                    CancelButton = btnOk;
                    break;
                case MessageBoxButtons.YesNo:
                    // Yes and No reuse the btnOk and btnCancel variables so the shared panel code
                    // below lays them out.
                    btnOk = new Button() { Text = btnYesText, DialogResult = DialogResult.Yes, Width = 75 };
                    btnCancel = new Button() { Text = btnNoText, DialogResult = DialogResult.No, Width = 75 };
                    AcceptButton = btnOk;
                    CancelButton = btnCancel;
                    break;
                case MessageBoxButtons.OKCancel:
                    btnOk = new Button() { Text = btnOkText, DialogResult = DialogResult.OK, Width = 75 };
                    btnCancel = new Button() { Text = btnCancelText, DialogResult = DialogResult.Cancel, Width = 75 };
                    AcceptButton = btnOk;
                    CancelButton = btnCancel;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    btnOk = new Button() { Text = btnYesText, DialogResult = DialogResult.Yes, Width = 75 };
                    Button btnNo = new Button() { Text = btnNoText, DialogResult = DialogResult.No, Width = 75 };
                    btnCancel = new Button() { Text = btnCancelText, DialogResult = DialogResult.Cancel, Width = 75 };
                    AcceptButton = btnOk;
                    CancelButton = btnCancel;
                    // This case gets its own panel and returns, because it has three buttons.
                    // RightToLeft flow puts the first button added on the right, so the row reads
                    // Yes, No, Cancel from left to right.
                    FlowLayoutPanel yesNoCancelPanel = new FlowLayoutPanel()
                    {
                        Dock = DockStyle.Bottom,
                        FlowDirection = FlowDirection.RightToLeft,
                        Padding = new Padding(10),
                        Height = 40
                    };
                    yesNoCancelPanel.Controls.Add(btnCancel);
                    yesNoCancelPanel.Controls.Add(btnNo);
                    yesNoCancelPanel.Controls.Add(btnOk);
                    this.Controls.Add(yesNoCancelPanel);
                    return;
            }

            FlowLayoutPanel flowLayoutPanel = new FlowLayoutPanel()
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Padding = new Padding(10),
                Height = 40
            };
            // Cancel is added first so it sits on the right, with OK or Yes to its left.
            if (btnCancel != null) flowLayoutPanel.Controls.Add(btnCancel);
            flowLayoutPanel.Controls.Add(btnOk);
            this.Controls.Add(flowLayoutPanel);
        }


        /// <summary>
        /// Creates the label and the fixed-dialog settings. UseMnemonic false shows '&amp;' in the
        /// message literally, and a MaximumSize height of 0 leaves the height unbounded. TopMost
        /// with CenterParent keeps the box above other windows and centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(12, 15);
            this.lblMessage.MaximumSize = new System.Drawing.Size(360, 0);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.UseMnemonic = false;

            // 
            // CustomMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 110);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Each overload passes the captions it takes and fixed defaults for the rest. It shows the
        /// box modally and disposes it after ShowDialog returns the clicked button's DialogResult.
        /// </summary>
        public static DialogResult Show(string text, string caption = "Message", MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            string btnOkText = "确定";
            string btnCancelText = "取消";
            string btnYesText = "是";
            string btnNoText = "否";
            using (var box = new CustomMessageBox(text, caption, buttons, btnOkText, btnCancelText, btnYesText, btnNoText))
            {
                return box.ShowDialog();
            }
        }
        public static DialogResult Show(string text, string caption = "Message", MessageBoxButtons buttons = MessageBoxButtons.OK, string btnOkText = "确定")
        {
            string btnCancelText = "取消";
            string btnYesText = "是";
            string btnNoText = "否";
            using (var box = new CustomMessageBox(text, caption, buttons, btnOkText, btnCancelText, btnYesText, btnNoText))
            {
                return box.ShowDialog();
            }
        }
        public static DialogResult Show(string text, string caption = "Message", MessageBoxButtons buttons = MessageBoxButtons.OK, string btnOkText = "确定", string btnCancelText = "取消")
        {
            string btnYesText = "是";
            string btnNoText = "否";
            using (var box = new CustomMessageBox(text, caption, buttons, btnOkText, btnCancelText, btnYesText, btnNoText))
            {
                return box.ShowDialog();
            }
        }
        public static DialogResult Show(string text, string caption = "Message", MessageBoxButtons buttons = MessageBoxButtons.OK, string btnOkText = "确定", string btnCancelText = "取消", string btnYesText = "是", string btnNoText = "否")
        {
            using (var box = new CustomMessageBox(text, caption, buttons, btnOkText, btnCancelText, btnYesText, btnNoText))
            {
                return box.ShowDialog();
            }
        }
    }


    /// <summary>
    /// 表格操作类
    /// </summary>
    public class DataGridViewHelper
    {
        public void MergeEntireRow(DataGridView datagrid, int rowIndex)
        {
        }
    }


    /// <summary>
    /// 串口通讯操作类
    /// </summary>
    public class SerialCommunicationHelper
    {
        /// <summary>
        /// The port object exists from construction; its settings are applied only in Open.
        /// </summary>
        public System.IO.Ports.SerialPort serialPort;

        // 发送指令
        public byte[] cmdBuffer;

        // 串口接收数据
        public byte[] bufferArray;

        /// <summary>
        /// Must be set before Open, which copies it and BaudRate onto the port.
        /// </summary>
        public string PortName = "";
        public int BaudRate = 9600;
        /// <summary>
        /// Holds the error text of the last failed Open or Close; a success does not clear it.
        /// </summary>
        public string msg = "";


        /// <summary>
        /// Spaced uppercase hex of the last bytes written, e.g. {0x01, 0x03} gives "01 03".
        /// </summary>
        public string cmd = "";

        public SerialCommunicationHelper()
        {
            serialPort = new System.IO.Ports.SerialPort();
            this.BaudRate = 9600;
        }


        /// <summary>
        /// 打开串口
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // 设置串口
            serialPort.PortName = this.PortName;
            serialPort.BaudRate = this.BaudRate;


            // Framing is fixed at 8 data bits, no parity, one stop bit and no flow control; only
            // the name and speed vary.
            serialPort.DataBits = 8;
            serialPort.Parity = System.IO.Ports.Parity.None;
            serialPort.StopBits = System.IO.Ports.StopBits.One;
            serialPort.Handshake = System.IO.Ports.Handshake.None;
            // A failure such as a missing or busy port is reported through the false return and
            // msg rather than an exception.
            try
            {
                // 打开串口
                serialPort.Open();
                return true;
            }
            catch (Exception ex)
            {
                // 处理打开串口时的异常
                msg = "打开串口时出错：" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // Returns false both when the port was not open and when closing failed; only a
            // failure writes msg.
            if (serialPort != null && serialPort.IsOpen)
            {
                try
                {
                    serialPort.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // 处理关闭串口时的异常
                    this.msg = "关闭串口时出错：" + ex.Message;
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 检查串口是否打开
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // Guards the public field, which may have been set to null.
                if (serialPort == null) { return false; }

                return serialPort.IsOpen;
            }
        }




        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="bytes"></param>
        public void WriteData(byte[] bytes)
        {
            // 发送特定的数据到串口
            serialPort.Write(bytes, 0, bytes.Length);
            // The record is updated only after Write returns, so a write that throws leaves cmd
            // and cmdBuffer at the previous command. cmdBuffer holds the caller's array itself.
            cmd = CommonHelper.byteToHexStr(bytes, true);
            cmdBuffer = bytes;
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <returns></returns>
        public byte[] ReadData()
        {
            // Never waits: it returns null when nothing is buffered, otherwise it reads the count
            // seen at this moment. A reply that is still arriving may therefore be split across
            // calls, and the caller must combine the pieces.
            if (!(serialPort.BytesToRead > 0)) { return null; }


            int bytesToRead = serialPort.BytesToRead;
            byte[] readBuffer = new byte[bytesToRead];
            serialPort.Read(readBuffer, 0, bytesToRead);


            // Keeps only the latest chunk; each call replaces it.
            this.bufferArray = readBuffer;

            return readBuffer;
        }


        private void DataReceivedHandler(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            // 读取数据
            System.IO.Ports.SerialPort sp = (System.IO.Ports.SerialPort)sender;
            sp.ReadExisting();

        }




    }





}
