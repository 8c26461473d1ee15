using System;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The device's classroom settings, kept as XML in Application.dataPath + "/Resources/IEMConfig.xml":
/// the teacher's address and port, this device's MAC, the lesson labels (teacher, grade, class,
/// lesson) and the permission words. ins() is null when the file cannot be read.
/// </summary>
public class XMLInterface
{
    /// <summary>
    /// 文件名
    /// </summary>
    public const string FileName = "IEMConfig.xml";

    private static XMLInterface instance;

    private readonly string path;
    private readonly XmlDocument document;

    /// <summary>
    /// 教师端地址: where students connect and where the teacher listens.
    /// </summary>
    public string ipAddress;
    /// <summary>
    /// 课堂端口
    /// </summary>
    public int port;
    /// <summary>
    /// 本机MAC: the identity a student gives the teacher when it connects.
    /// </summary>
    public string macAddress;

    private XMLInterface(string _path, XmlDocument _document)
    {
        path = _path;
        document = _document;
        ipAddress = Read("IpAddress");
        port = int.Parse(Read("Port"));
        macAddress = Read("MacAddress");
    }

    /// <summary>
    /// The settings of this device, read once from the file; null when it is missing or unreadable.
    /// </summary>
    public static XMLInterface ins()
    {
        if (instance == null)
        {
            string file = Application.dataPath + "/Resources/" + FileName;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                instance = new XMLInterface(file, doc);
            }
            catch (Exception e)
            {
                Debug.Log("XMLInterface: " + file + ": " + e.Message);
                return null;
            }
        }
        return instance;
    }

    public string getUserName()
    {
        return Read("UserName");
    }

    public string getGradeName()
    {
        return Read("GradeName");
    }

    public string getClassName()
    {
        return Read("ClassName");
    }

    public string getLessonName()
    {
        return Read("LessonName");
    }

    /// <summary>
    /// The permission words stored under the given id, as decimal texts; empty when none are
    /// stored.
    /// </summary>
    public string[] GetJurisdiction(int _id)
    {
        XmlElement node = JurisdictionNode(_id, false);
        if (node == null || node.InnerText.Trim().Length == 0)
        {
            return new string[0];
        }
        return node.InnerText.Trim().Split(',');
    }

    /// <summary>
    /// Stores the permission words under the given id and writes the file.
    /// </summary>
    public void SetJurisdiction(string[] _value, int _id)
    {
        XmlElement node = JurisdictionNode(_id, true);
        node.InnerText = string.Join(",", _value);
        document.Save(path);
    }

    private string Read(string _name)
    {
        XmlNode node = document.DocumentElement.SelectSingleNode(_name);
        return node == null ? null : node.InnerText.Trim();
    }

    private XmlElement JurisdictionNode(int _id, bool _create)
    {
        string id = _id.ToString();
        foreach (XmlNode item in document.DocumentElement.SelectNodes("Jurisdiction"))
        {
            XmlElement element = item as XmlElement;
            if (element != null && element.GetAttribute("id") == id)
            {
                return element;
            }
        }
        if (!_create)
        {
            return null;
        }
        XmlElement created = document.CreateElement("Jurisdiction");
        created.SetAttribute("id", id);
        document.DocumentElement.AppendChild(created);
        return created;
    }
}
