/*
 * Reads a property-list style XML file into this dictionary: Load parses the file and hands the
 * children of the first dict element to Parse, which pairs them as keys and values. ParseValue
 * turns nested dict elements into new PList objects, array elements into List<object> via
 * ParseArray, and any other element into its decoded inner text, so leaf values are strings.
 */
using System.Collections.Generic;
using System.Xml;

public class PList : Dictionary<string, object>
{
    public PList()
    {

    }
    
    public PList (string file) {
        Load(file);
    }
    public void Load (string file)
    {
        // Clearing first makes Load replace earlier contents, and a failed parse leaves the
        // dictionary empty.
        Clear(); /* base Dictionary<String, Object> */
        
        XmlParser parser = new XmlParser();
        if (parser != null && parser.Parse(file)) {
            XmlElement root = parser.root;
            XmlNode dictNode = root.GetElementsByTagName("dict").Item(0);
            Parse(this, dictNode.ChildNodes);
        }
    }
    private void Parse(PList dict, XmlNodeList elements) {
        // Children are taken two at a time, key at the even index and value at the next; a
        // repeated key overwrites the earlier value.
        for (int i = 0; i < elements.Count; i += 2){
            XmlNode keyNode = elements.Item(i);
            XmlNode valNode = elements.Item(i+1);
            dict[keyNode.InnerXml] = ParseValue(valNode);
        }
    }
    
    private List<object> ParseArray(XmlNodeList elements) {
        var list = new List<object>();
        foreach (XmlNode elem in elements) {
            list.Add(ParseValue(elem));
        }
        return list;
    }
    
    
    private object ParseValue(XmlNode val) {
        switch (val.Name.ToString ()) {
        case "dict":
            var dict = new PList();
            Parse(dict, val.ChildNodes);
            return dict;
        case "array":
            return ParseArray(val.ChildNodes);
        default:
            return praseXMLValue(val.InnerXml);
        }
    }
	
	/// <summary>
	/// The ampersand is restored last, so "&amp;amp;lt;" becomes "&amp;lt;" and stays so.
	/// </summary>
	public static string praseXMLValue (string value){
		value = value.Replace("&#39;","'");
		value = value.Replace("&quot;","\"");
		value = value.Replace("&apos;","'");
		value = value.Replace("&lt;","<");
		value = value.Replace("&gt;",">");
		value = value.Replace("&amp;","&");
		
		value = value.Replace("<R>","<r>");
		value = value.Replace("<r>","\n");
		// A single pass, so four spaces become two, not one.
		value = value.Replace("  "," ");
		return value;
	}
}
