/*
 * Small XML helpers that load a file, change one node found by XPath, and save the file back, plus
 * an in-memory cleanup of a loaded list. Every file method catches all exceptions. Reads then
 * return "" and writes skip the save, so a missing node, a bad XPath or an unreadable file gives
 * no error. The Insert overloads create a document with a declaration and the root element when
 * the file does not exist. ReadChild, Update and Delete need the file to exist already.
 */
using System;
using System.IO;
using System.Xml;

namespace PUBLIC
{
    #region XML读写

    /// <summary>
    /// 运动操列表和密码文件的读写。attr为""时指元素的文本或整个元素。
    /// </summary>
    public class PU_XML
    {
        /// <summary>
        /// 读取节点xpath下子元素child的文本(attr为"")或属性attr的值
        /// </summary>
        public static string ReadChild(string file, string xpath, string child, string attr)
        {
            string value = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                // A missing parent or child gives a null node; the exception that follows is
                // caught, so the method returns "".
                XmlNode node = doc.SelectSingleNode(xpath).SelectSingleNode(child);
                // GetAttribute returns "" for an absent attribute, so a missing attribute and an
                // empty one read the same.
                value = (attr == "" ? node.InnerText : ((XmlElement)node).GetAttribute(attr));
            }
            catch { }
            return value;
        }

        /// <summary>
        /// 在根root下写子元素element的文本，已有同名元素时改写它
        /// </summary>
        public static void Insert(string file, string root, string element, string value)
        {
            try
            {
                XmlDocument doc = Open(file, root);
                // root serves as the element name when the file is created and as an XPath here; a
                // plain name such as DataSet selects the document element in both cases.
                XmlNode rootNode = doc.SelectSingleNode(root);
                XmlNode node = rootNode.SelectSingleNode(element);
                if (node == null)
                {
                    node = doc.CreateElement(element);
                    rootNode.AppendChild(node);
                }
                node.InnerText = value;
                doc.Save(file);
            }
            catch { }
        }

        /// <summary>
        /// 在根root下加元素element(属性attrName=attrValue)，子元素依次为childNames/childValues，
        /// 已有同名元素时替换它
        /// </summary>
        public static void Insert(string file, string root, string element, string attrName, string attrValue, string[] childNames, string[] childValues)
        {
            try
            {
                XmlDocument doc = Open(file, root);
                XmlNode rootNode = doc.SelectSingleNode(root);
                // The new element is built completely before the old one is looked up, so a
                // replacement swaps the whole entry and drops any children or attributes the old
                // one had.
                XmlElement node = doc.CreateElement(element);
                node.SetAttribute(attrName, attrValue);
                // childValues must be at least as long as childNames; a shorter array throws, and
                // the catch leaves the file unsaved.
                for (int i = 0; i < childNames.Length; i++)
                {
                    XmlElement child = doc.CreateElement(childNames[i]);
                    child.InnerText = childValues[i];
                    node.AppendChild(child);
                }
                // Only the first element with this name is replaced; any further ones stay.
                XmlNode old = rootNode.SelectSingleNode(element);
                if (old != null)
                {
                    rootNode.ReplaceChild(node, old);
                }
                else
                {
                    rootNode.AppendChild(node);
                }
                doc.Save(file);
            }
            catch { }
        }

        /// <summary>
        /// 修改节点xpath的文本(attr为"")或属性attr的值
        /// </summary>
        public static void Update(string file, string xpath, string attr, string value)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                // The cast needs an element: an attribute match throws, and no match fails on the
                // next use; both are caught silently.
                XmlElement node = (XmlElement)doc.SelectSingleNode(xpath);
                if (attr == "")
                {
                    node.InnerText = value;
                }
                else
                {
                    node.SetAttribute(attr, value);
                }
                doc.Save(file);
            }
            catch { }
        }

        /// <summary>
        /// 删除节点xpath(attr为"")或它的属性attr
        /// </summary>
        public static void Delete(string file, string xpath, string attr)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                XmlElement node = (XmlElement)doc.SelectSingleNode(xpath);
                if (attr == "")
                {
                    node.ParentNode.RemoveChild(node);
                }
                else
                {
                    node.RemoveAttribute(attr);
                }
                doc.Save(file);
            }
            catch { }
        }

        /// <summary>
        /// 整理读入的运动操列表：去掉根下的注释等非元素节点，和子元素不足4个(path,title,peiyin,code)的条目，
        /// 使调用者按ChildNodes.Item(0..3)读取时每一项都有效。只改内存中的文档，不写文件。
        /// </summary>
        public static void relaxM(ref XmlDocument doc)
        {
            XmlNode rootNode = doc.DocumentElement;
            if (rootNode == null)
            {
                return;
            }
            // Iterates from the end because removing a child shifts the later indexes; a forward
            // loop would skip the node after each removal.
            for (int i = rootNode.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlNode item = rootNode.ChildNodes[i];
                if (item.NodeType == XmlNodeType.Element)
                {
                    for (int j = item.ChildNodes.Count - 1; j >= 0; j--)
                    {
                        // Comments, whitespace and text inside an entry are dropped first, so the
                        // count test below counts only child elements.
                        if (item.ChildNodes[j].NodeType != XmlNodeType.Element)
                        {
                            item.RemoveChild(item.ChildNodes[j]);
                        }
                    }
                }
                // An entry with only path, title and code (3 elements) is removed; an entry with 4
                // or more is kept.
                if (item.NodeType != XmlNodeType.Element || item.ChildNodes.Count < 4)
                {
                    rootNode.RemoveChild(item);
                }
            }
        }

        // 打开文件，不存在时建一个只有根元素的文档
        private static XmlDocument Open(string file, string root)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                doc.Load(file);
            }
            else
            {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement(root));
            }
            return doc;
        }
    }

    #endregion
}
