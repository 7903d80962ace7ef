using System.Collections.Generic;

namespace DAS_Main.Helper
{
    /// <summary>
    /// Plain holder for the settings that AppConfigHelper reads from and writes to the XML file.
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// 默认语言
        /// </summary>
        public string DefaultLanguage { get; set; }
        /// <summary>
        /// 数据库文件路径
        /// </summary>
        public string DatabaseFilePath { get; set; }
        /// <summary>
        /// 菜单打开记录
        /// </summary>
        public List<string> MenuHisotryList { get; set; }
    }
}
