// Stand-in for FairyGUI.Utils.XML: a read-only view of one element of a Resources/UI/<Package>.xml file.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace FairyGUI.Utils
{
public class XML
{
    readonly XElement _e;
    public XML(XElement e) { _e = e; }
    internal XElement element => _e;
    public string name => _e.Name.LocalName;
    public string GetAttribute(string attr, string def = null) => (string)_e.Attribute(attr) ?? def;
    public bool HasAttribute(string attr) => _e.Attribute(attr) != null;
    public float GetAttributeFloat(string attr, float def = 0)
    {
        var s = GetAttribute(attr);
        return s == null ? def : float.Parse(s, CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// In this stub an int attribute is read through float parsing, so "2.7" gives 2 and a
    /// non-number throws, whereas FairyGUI's XML uses int.TryParse and gives the default instead.
    /// </summary>
    public int GetAttributeInt(string attr, int def = 0) => (int)GetAttributeFloat(attr, def);
    public bool GetAttributeBool(string attr, bool def = false)
    {
        var s = GetAttribute(attr);
        return s == null ? def : s == "true" || s == "1";
    }
    /// <summary>"a,b" pair, as xy="10,20" and size="750,220".</summary>
    public float[] GetAttributePair(string attr)
    {
        var s = GetAttribute(attr);
        if (s == null) return null;
        var p = s.Split(',');
        return new[] { float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture) };
    }
    public XML GetNode(string selector)
    {
        var c = _e.Element(selector);
        return c == null ? null : new XML(c);
    }
    public IEnumerable<XML> Elements(string selector = null)
    {
        foreach (var c in selector == null ? _e.Elements() : _e.Elements(selector)) yield return new XML(c);
    }
}
}
