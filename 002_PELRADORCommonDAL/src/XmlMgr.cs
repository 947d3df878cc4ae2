/*
 * Static helpers for reading and changing XML files by XPath, building missing element paths,
 * XmlSerializer round trips and key/value entries stored as add elements. Each call opens the file
 * itself and keeps nothing between calls. GetTable, GetValue and both SetValue overloads show
 * errors with ShowMgr.SException and return a fallback value. CheckKey, the serializer methods,
 * ReadConfig and SaveConfig let exceptions reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;


namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// xml文件管理类
    /// </summary>
    public class XmlMgr
    {


        /// <summary>
        /// 获取的节点内容下所有节点列表
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="exp"></param>
        /// <returns></returns>
        public static List<Hashtable> GetTable(string filePath, string exp)
        {
            // Each node matched by exp becomes one Hashtable of its child element names to their
            // text: <Item><A>1</A><B>2</B></Item> under "/Root/Item" gives {A=1, B=2}.
            List<Hashtable> list = new List<Hashtable>();

            XmlReaderSettings settings = new XmlReaderSettings();
            // Whitespace between elements is dropped so it does not end up in the collected
            // values.
            settings.IgnoreWhitespace = true;
            try
            {
                using (XmlReader reader = XmlReader.Create(filePath, settings))
                {
                    XPathDocument doc = new XPathDocument(reader);
                    XPathNavigator navigator = doc.CreateNavigator();
                    XPathNodeIterator iter = navigator.Select(exp);


                    while (iter.MoveNext())
                    {
                        Hashtable table = new Hashtable();
                        XPathNodeIterator current = iter.Current.SelectChildren(XPathNodeType.Element);
                        while (current.MoveNext())
                        {
                            // Two children with the same name make Add throw; the message is
                            // shown, and the returned list holds only the nodes finished before
                            // that one.
                            table.Add(current.Current.Name, current.Current.Value);
                        }
                        list.Add(table);
                    }
                }
            }
            catch(Exception e)
            {
                ShowMgr.SException(e.Message);
            }
            finally
            {
                settings.CloseInput = true;
            }

            return list;
        }

        public static string GetValue(string filePath, string exp)
        {
            string value = string.Empty;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            try
            {
                using (XmlReader reader = XmlReader.Create(filePath, settings))
                {
                    XPathDocument doc = new XPathDocument(reader);
                    XPathNavigator navigator = doc.CreateNavigator();
                    XPathNodeIterator iter = navigator.Select(exp);
                    // Only the first matched node is used. Its Value joins the text of all its
                    // descendants, and no match leaves the empty string.
                    if (iter.Count > 0)
                    {
                        iter.MoveNext();
                        value = iter.Current.Value; //Current代表 exp所指代的node节点
                    }
                }
            }
            catch (Exception e)
            {
                ShowMgr.SException(e.Message);
            }
            finally
            {
                settings.CloseInput = true;
            }

            return value;

        }

        public static bool SetValue(string filePath, string exp, string value)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filePath);
                // Only the first match is changed. No match leaves node null, so the next line
                // throws and the method reports it and returns false.
                XmlNode node = doc.SelectSingleNode(exp);
                node.InnerText = value;
                doc.Save(filePath);
                return true;
            }
            catch(Exception e)
            {
                ShowMgr.SException(e.Message);
                return false;
            }


        }


        /// <summary>
        /// Unlike the other readers, this has no catch, so a missing or malformed file throws to
        /// the caller; it returns whether exp selects at least one node.
        /// </summary>
        public static bool CheckKey(string filePath, string exp)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            XmlNode node = doc.SelectSingleNode(exp);
            if (node != null)
                return true;
            return false;
        }

        public static void CheckAndAddKey(string filePath, string element, string text, string attName,string attValue)
        {

        }

        /// <summary>
        /// 为指定存在的节点添加信息
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="nodePath">要添加信息的节点的xpath表达式</param>
        /// <param name="value">添加的值</param>
        /// <param name="needAddNode">如果节点不存在，是否需要创建新节点</param>
        public static void SetValue(string filePath, string nodePath, string value,bool needAddNode)
        {
            // Without needAddNode this is the three-argument SetValue, which gives up when the
            // node is absent.
            if (!needAddNode)
            {
                SetValue(filePath, nodePath, value);
            }
            else
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(filePath);
                    // Passing null as element makes the deepest node receive value as its text.
                    AddNode(doc, null, nodePath, value);
                    doc.Save(filePath);
                   
                }
                catch(Exception e)
                {
                    ShowMgr.SException(e.Message);

                }
            }
        }

        /// <summary>
        /// Builds a missing path from the end upward. Each call either finds nodePath and attaches
        /// what has been built so far, or creates an element named by the last step, wraps the
        /// built part and recurses on the parent path. For "/Root/A/B" with only Root present, B
        /// gets value, A wraps B and the chain is appended to Root.
        /// </summary>
        private static void AddNode(XmlDocument doc, XmlElement element, string nodePath, string value)
        {
            // Reached when even the root step is missing, for example "/X" trims to "". The built
            // elements are then dropped and the saved file is unchanged.
            if (nodePath.Length == 0) return;
            XmlNode node = doc.SelectSingleNode(nodePath);

            if (node != null)
            {

                if (element != null)
                {
                    node.AppendChild(element);
                }
                else
                {
                    // The target already exists, so its text is set just as the three-argument
                    // SetValue would do.
                    node.InnerText = value;
                }

            }
            else
            {
                // The last step is used as an element name, so the steps of nodePath must be plain
                // names without predicates or attributes.
                string str = nodePath.Substring(nodePath.LastIndexOf('/') + 1);
                XmlElement elm = doc.CreateElement(str);
                if (element != null)
                {
                    elm.AppendChild(element);
                }
                else
                {
                    elm.InnerText = value;
                }
                // A nodePath with no '/' makes this Substring throw, which the caller reports.
                nodePath = nodePath.Substring(0, nodePath.LastIndexOf('/'));
                element = elm;
                
                AddNode(doc, element, nodePath, value);

            }
        }


        #region 序列化类



        public static T GetSerializerObject<T>(string filePath)
        {
            // A missing file returns default(T), which is null for a class type; a file that does
            // not match T throws from Deserialize.
            if (File.Exists(filePath))
            {
                // The file is read as UTF-8 into a string before deserializing.
                StreamReader sr = new StreamReader(filePath, Encoding.UTF8);
                string str = sr.ReadToEnd();
                sr.Close();

                XmlSerializer xmlser = new XmlSerializer(typeof(T));
                StringReader sreader = new StringReader(str);

                object obj = xmlser.Deserialize(sreader);

                return (T)obj;
            }
            else
                return default(T);
        }

        


        public static string Serialiaze(object obj)
        {
            XmlSerializer xmlser = new XmlSerializer(obj.GetType());

            MemoryStream mstream = new MemoryStream();

            XmlTextWriter xwriter = new XmlTextWriter(mstream, Encoding.UTF8);
            // Output is indented and written as UTF-8.
            xwriter.Formatting = Formatting.Indented;
            xmlser.Serialize(xwriter, obj);
            // Serialization leaves the stream at its end, so it is rewound for the reader to get
            // the whole document.
            mstream.Seek(0, SeekOrigin.Begin);
            StreamReader sreader = new StreamReader(mstream);
            string str = sreader.ReadToEnd();


            xwriter.Close();
            mstream.Close();

            return str;
        }


        #endregion


        public static string ReadConfig(string configFileName, string key)
        {
            if (!File.Exists(configFileName))
            {
                return string.Empty;
            }

            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(configFileName);
            // Searches every add element in the document, wherever it sits, such as <add key="Db"
            // value="x"/>; the first one whose key attribute equals key supplies the result.
            XmlNodeList nList = xDoc.GetElementsByTagName("add");
            for (int i = 0; i < nList.Count; i++)
            {
                XmlAttribute att = nList[i].Attributes["key"];
                if (att != null && att.Value == key)
                {
                    att = nList[i].Attributes["value"];
                    // A matching entry without a value attribute throws here.
                    return att.Value;
                }
            }
            // An unknown key and a missing file both give the empty string.
            return string.Empty;
        }

        public static bool SaveConfig(string configFileName, string key, string value)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(configFileName);
            XmlNodeList nList = xDoc.GetElementsByTagName("add");
            // Only the first entry with the key is changed; an unknown key adds nothing.
            for (int i = 0; i < nList.Count; i++)
            {
                XmlAttribute att = nList[i].Attributes["key"];
                if (att != null && att.Value == key)
                {
                    att = nList[i].Attributes["value"];
                    att.Value = value;
                    break;
                }
            }
            // Saves and returns true even when no entry matched; a missing or malformed file
            // throws instead.
            xDoc.Save(configFileName);
            return true;
        }

    }
}
