// Stand-in for FairyGUI's UIPackage and UIObjectFactory: packages are Resources/UI/<Package>.xml view files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using FairyGUI.Utils;

namespace FairyGUI
{
public static class UIObjectFactory
{
    static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();
    /// <summary>Components of this URL ("ui://" + package id + item id) are created as the given class.</summary>
    public static void SetPackageItemExtension(string url, Type type) { _extensions[url] = type; }
    internal static Type GetExtension(string url) => _extensions.TryGetValue(url, out var t) ? t : null;
}

public class UIPackage
{
    static readonly Dictionary<string, UIPackage> _byName = new Dictionary<string, UIPackage>();
    static readonly Dictionary<string, UIPackage> _byId = new Dictionary<string, UIPackage>();
    readonly Dictionary<string, XElement> _itemsById = new Dictionary<string, XElement>();
    readonly Dictionary<string, XElement> _itemsByName = new Dictionary<string, XElement>();

    UIPackage(XElement root, string fileName)
    {
        id = (string)root.Attribute("id") ?? fileName;
        name = (string)root.Attribute("name") ?? fileName;
        foreach (var c in root.Elements("component"))
        {
            var itemName = (string)c.Attribute("name");
            _itemsById[(string)c.Attribute("id") ?? itemName] = c;
            if (itemName != null) _itemsByName[itemName] = c;
        }
    }
    public string id { get; }
    public string name { get; }

    /// <summary>Loads Resources/UI/&lt;name&gt;.xml ("UI/name" also accepted); adding an added package returns it.</summary>
    public static UIPackage AddPackage(string assetPath)
    {
        var fileName = Path.GetFileName(assetPath);
        if (_byName.TryGetValue(fileName, out var pkg)) return pkg;
        // Any folder in assetPath is dropped and the file is always looked up under UI, while
        // FairyGUI loads the package description from the Resources path given in assetPath.
        var asset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("UI/" + fileName);
        if (asset == null) throw new Exception("FairyGUI: Cannot load ui package in '" + assetPath + "'");
        pkg = new UIPackage(XDocument.Parse(asset.text).Root, fileName);
        _byName[pkg.name] = pkg;
        _byId[pkg.id] = pkg;
        return pkg;
    }
    public static void RemovePackage(string packageIdOrName)
    {
        if (!_byName.TryGetValue(packageIdOrName, out var pkg) && !_byId.TryGetValue(packageIdOrName, out pkg))
            throw new Exception("FairyGUI: '" + packageIdOrName + "' is not a valid package id or name.");
        _byName.Remove(pkg.name);
        _byId.Remove(pkg.id);
    }
    public static void RemoveAllPackages()
    {
        _byName.Clear();
        _byId.Clear();
    }
    public static UIPackage GetByName(string name) => _byName.TryGetValue(name, out var p) ? p : null;
    public static UIPackage GetById(string id) => _byId.TryGetValue(id, out var p) ? p : null;

    /// <summary>A new instance of the package's component; null (with a warning) if the package or item is missing.</summary>
    public static GObject CreateObject(string pkgName, string resName)
    {
        var pkg = GetByName(pkgName);
        if (pkg == null) Console.Error.WriteLine($"FairyGUI: package '{pkgName}' not added");
        return pkg?.CreateObject(resName);
    }
    public GObject CreateObject(string resName)
    {
        if (_itemsByName.TryGetValue(resName, out var item)) return Create(item);
        // Missing items are reported on the standard error stream here, while FairyGUI reports
        // this one through Unity's Debug.LogWarning.
        Console.Error.WriteLine($"FairyGUI: resource not found - {resName} in {name}");
        return null;
    }

    /// <summary>Registered class or the default by extention; ConstructFromXML, then ConstructFromResource.</summary>
    GComponent Create(XElement item)
    {
        var url = "ui://" + id + ((string)item.Attribute("id") ?? (string)item.Attribute("name"));
        var type = UIObjectFactory.GetExtension(url);
        GComponent obj;
        if (type != null)
            obj = Activator.CreateInstance(type, true) as GComponent
                ?? throw new InvalidCastException($"FairyGUI: {type} registered for {url} is not a GComponent");
        else
            switch ((string)item.Attribute("extention"))
            {
                case "Button": obj = new GButton(); break;
                case "ProgressBar": obj = new GProgressBar(); break;
                default: obj = new GComponent(); break;
            }
        // Here ConstructFromXML builds the whole component and ConstructFromResource only follows
        // as a hook. In FairyGUI the order is reversed: ConstructFromResource builds the component
        // and ends with a call to ConstructFromXML.
        obj.ConstructFromXML(new XML(item));
        obj.ConstructFromResource();
        return obj;
    }

    /// <summary>One displayList entry of the component described by owner.</summary>
    internal static GObject CreateChild(XML owner, XML e)
    {
        GObject o;
        switch (e.name)
        {
            case "component":
                var pkgId = e.GetAttribute("pkg") ?? (string)owner.element.Document.Root.Attribute("id");
                var pkg = GetById(pkgId) ?? throw new Exception($"FairyGUI: package '{pkgId}' not added (child '{e.GetAttribute("name")}')");
                var src = e.GetAttribute("src");
                if (src == null || !pkg._itemsById.TryGetValue(src, out var item))
                    throw new Exception($"FairyGUI: item '{src}' not in package {pkg.name} (child '{e.GetAttribute("name")}')");
                o = pkg.Create(item);
                break;
            case "graph": o = new GGraph(); break;
            case "text": o = new GTextField(); break;
            case "loader": o = new GLoader(); break;
            case "image": o = new GImage(); break;
            case "movieclip": o = new GMovieClip(); break;
            default: throw new NotSupportedException($"FairyGUI: unknown display list element <{e.name}>");
        }
        o.name = e.GetAttribute("name", "");
        var xy = e.GetAttributePair("xy");
        if (xy != null) o.SetXY(xy[0], xy[1]);
        var size = e.GetAttributePair("size");
        if (size != null) o.SetSize(size[0], size[1]);
        var scale = e.GetAttributePair("scale");
        if (scale != null) o.SetScale(scale[0], scale[1]);
        o.rotation = e.GetAttributeFloat("rotation");
        o.alpha = e.GetAttributeFloat("alpha", 1);
        o.visible = e.GetAttributeBool("visible", true);
        o.touchable = e.GetAttributeBool("touchable", true);
        switch (o)
        {
            case GTextField t: t.text = e.GetAttribute("text", ""); break;
            case GLoader l: l.url = e.GetAttribute("url"); break;
            case GMovieClip m:
                m.Setup(e.GetAttributeInt("frames"), e.GetAttributeFloat("interval"));
                m.playing = e.GetAttributeBool("playing", true);
                break;
            case GButton b when e.HasAttribute("title"): b.title = e.GetAttribute("title"); break;
            case GProgressBar p:
                p.max = e.GetAttributeFloat("max", 100);
                p.value = e.GetAttributeFloat("value");
                break;
        }
        return o;
    }
}
}
