using System.Xml;

/// <summary>
/// Parses XML text without fetching external DTDs.
/// </summary>
public class XmlParser
{
    public XmlElement root;

    public bool Parse(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(xml);
        }
        catch (XmlException)
        {
            return false;
        }
        root = doc.DocumentElement;
        return root != null;
    }
}
