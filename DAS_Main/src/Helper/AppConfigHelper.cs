using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

using Lu.Util;

namespace DAS_Main.Helper
{
    public class AppConfigHelper
    {
        /// <summary>
        /// Xml文件地址
        /// </summary>
        public string XmlFilePath = "";
        /// <summary>
        /// 参数
        /// </summary>
        public AppConfig Config = new AppConfig()
        {
            DefaultLanguage = "中文",
            DatabaseFilePath = "db/abc.db",
            MenuHisotryList = new List<string>(),
        };
        /// <summary>   
        /// XML文档
        /// </summary>
        public XmlDocument xmlDoc = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AppConfigHelper() { }

        /// <summary>
        /// 从config.xml中读取全局配置信息
        /// </summary>
        public void LoadConfig()
        {
            xmlDoc = XmlHelper.GetXmlDoc(XmlFilePath);
            if (xmlDoc == null)
            {
                // A missing file or a missing /Config root keeps the defaults, with an empty
                // MenuHisotryList.
                return;
            }

            XmlNode root = xmlDoc.SelectSingleNode("/Config");
            if (root == null)
            {
                return;
            }

            Config.DefaultLanguage = XmlHelper.GetFirstChildNodeText(root, "DefaultLanguage");
            // An absent element may overwrite the default with whatever GetFirstChildNodeText
            // returns for a missing node.
            Config.DatabaseFilePath = XmlHelper.GetFirstChildNodeText(root, "DatabaseFilePath");

            XmlNode menuHistoryListEle = xmlDoc.SelectSingleNode("/Config/MenuHisotryList");
            if (menuHistoryListEle == null)
            {
                return;
            }
            XmlNodeList menus = XmlHelper.GetChildNodesByName(menuHistoryListEle, "menu");
            Config.MenuHisotryList = new List<string>();
            // Entries keep document order, with the most recent first, as InsertMenuHistoryList
            // produces them.
            foreach (XmlNode menu in menus)
            {
                Config.MenuHisotryList.Add(menu.InnerText);
            }
        }

        /// <summary>
        /// 写入config.xml中配置信息。
        /// </summary>
        public bool WriteConfig()
        {
            // Without a loaded document (no file yet) a new one is made. Of the elements missing
            // from a loaded file, the language and the database path are skipped rather than
            // created; the history list is created.
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml("<Config><DefaultLanguage/><DatabaseFilePath/><MenuHisotryList/></Config>");
            }
            XmlNode ele = xmlDoc.SelectSingleNode("/Config/DefaultLanguage");
            if (ele != null)
            {
                ele.InnerText = Config.DefaultLanguage;
            }

            ele = xmlDoc.SelectSingleNode("/Config/DatabaseFilePath");
            if (ele != null)
            {
                ele.InnerText = Config.DatabaseFilePath;
            }

            XmlNode menuHistoryListEle = xmlDoc.SelectSingleNode("/Config/MenuHisotryList");
            if (menuHistoryListEle == null)
            {
                menuHistoryListEle = xmlDoc.DocumentElement.AppendChild(xmlDoc.CreateElement("MenuHisotryList"));
            }
            // RemoveAll also drops its attributes before the current history is written back.
            menuHistoryListEle.RemoveAll();
            foreach (string menu in Config.MenuHisotryList)
            {
                XmlNode newNode = xmlDoc.CreateElement("menu");
                newNode.InnerText = menu;
                menuHistoryListEle.AppendChild(newNode);
            }

            xmlDoc.Save(XmlFilePath);
            return true;
        }

        /// <summary>
        /// 增加记录到MenuHisotryList中
        /// </summary>
        /// <param name="databaseFilePath"></param>
        public void InsertMenuHistoryList(string databaseFilePath)
        {
            // Moves the path to the front and drops any older copy, keeping at most 10 entries.
            // For example, inserting B into [A,B,C] gives [B,A,C].
            var newList = new List<string>();
            newList.Add(databaseFilePath);
            foreach (string str in Config.MenuHisotryList)
            {
                if (databaseFilePath != str && newList.Count < 10)
                {
                    newList.Add(str);
                }
            }
            Config.MenuHisotryList = newList;
        }
    }
}
