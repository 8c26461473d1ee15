using UnityEngine;
using System.Xml;
using System;

namespace DalsaLia
{
    public class OBRORIO_XML
    {

        public static OBRORIO_XML Ins
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new OBRORIO_XML();
                }
                return Instance;
            }
        }
        private static OBRORIO_XML Instance;

        /// <summary>
        /// 文件名称
        /// </summary>
        string FileName;

        /// <summary>
        /// Xml文档
        /// </summary>
        XmlDocument xmlDoc;

        /// <summary>
        /// 根标签
        /// </summary>
        XmlElement xmlRoot;

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="_path">路径</param>
        /// <param name="_name">文件名称</param>
        private static bool fileExist(object _path, object _name)
        {
            // Only the directory is created here. The existence check uses _name, so _name must be
            // the full file path, not a bare file name.
            if (!System.IO.Directory.Exists((string)_path))
                System.IO.Directory.CreateDirectory((string)_path);

            return System.IO.File.Exists((string)_name);
        }

        /// <summary>
        /// XML读取初始化
        /// </summary>
        /// <param name="_path">路径</param>
        /// <param name="_name">名称</param>
        public void OBRORIO_XMLStart(string _path, string _name)
        {
            FileName = _name;
            if (fileExist(_path, _name))
            {
                xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;
                // Throws if the file exists but is not well-formed XML.
                xmlDoc.Load(_name);
                xmlRoot = xmlDoc.DocumentElement;
            }
            else
            {
                xmlDoc = new XmlDocument();

                #region 添加节点头
                // A new file gets a UTF-8 declaration and an empty Root element. It is saved at
                // once so the next start can load it.
                XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(xmlDeclaration);
                #endregion 

                #region 添加根节点

                xmlRoot = xmlDoc.CreateElement("Root");
                xmlDoc.AppendChild(xmlRoot);

                #endregion
                xmlDoc.Save(_name);
                Debug.Log("Create File");
            }
        }

        /// <summary>
        /// 保存XML数据到文件
        /// </summary>
        public void OBRORIO_XMLEnd()
        {
            // Requires OBRORIO_XMLStart to have run first, otherwise xmlDoc is null.
            xmlDoc.Save(FileName);
        }
        /// <summary>
        /// 添加XML数据
        /// </summary>
        /// <param name="_name">名称</param>
        /// <param name="_value">值</param>
        /// <param name="_parent">父类标签</param>
        public void OBRORIO_SetData(string _name, string _value, string _parent = "Root")
        {
            // Only direct children of Root are supported. Any other parent makes the call do
            // nothing.
            if (_parent != "Root") return;
            XmlNodeList _node = xmlRoot.ChildNodes;

            // An existing element with the same name is overwritten, so each name is stored at
            // most once. Changes stay in memory until OBRORIO_XMLEnd saves them.
            if (!FindNode(ref _node, _name, _value))
            {
                // CreateElement throws if _name is not a valid XML element name.
                XmlElement xmlElement = xmlDoc.CreateElement(_name);
                xmlElement.InnerText = _value;
                xmlRoot.AppendChild(xmlElement);
            }
        }

        private bool FindNode(ref XmlNodeList _node, string _name, string _value)
        {
            int count = 0;

            count = 0;
            while (true)
            {
                // Only the first element matching the name is updated.
                if (count >= _node.Count) break;

                if (_node[count].Name == _name)
                {
                    _node[count].InnerText = _value;
                    return true;
                }
                count++;
            }
            return false;
        }
    }
}
