/*
 * Small static helpers over XmlDocument: load a file, then read child nodes by an XPath name.
 */
using System.IO;
using System.Xml;

namespace Lu.Util
{
    /// <summary>
    /// XML文件读取帮助类
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// 读取XML文档，文件不存在时返回null
        /// </summary>
        public static XmlDocument GetXmlDoc(string path)
        {
            // A missing path or file gives null, which callers must check; malformed XML still
            // throws from Load.
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        /// <summary>
        /// 获取第一个指定名称子节点的文本，不存在时返回空字符串
        /// </summary>
        public static string GetFirstChildNodeText(XmlNode node, string name)
        {
            // The name is evaluated as XPath against the node; a null node or no match gives "".
            XmlNode child = node?.SelectSingleNode(name);
            return child == null ? "" : child.InnerText;
        }

        /// <summary>
        /// 获取指定名称的子节点列表
        /// </summary>
        public static XmlNodeList GetChildNodesByName(XmlNode node, string name)
        {
            // Unlike GetFirstChildNodeText, the node here must not be null.
            return node.SelectNodes(name);
        }
    }
}
