// Stand-in for FairyGUI: UIPackage, reading a package from Resources/<path>.xml (src/Resources/UI says the form).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
    public class UIPackage
    {
        public delegate void CreateObjectCallback(GObject result);

        static readonly Dictionary<string, UIPackage> _packages = new Dictionary<string, UIPackage>();
        readonly string _name;
        readonly Dictionary<string, XElement> _components = new Dictionary<string, XElement>();

        static UIPackage()
        {
            EngineHost.Resetting += () => _packages.Clear();
        }

        UIPackage(string name, XElement root)
        {
            _name = name;
            foreach (XElement component in root.Elements())
                _components[(string)component.Attribute("name")] = component;
        }

        /// <summary>
        /// "UI/MainView" reads Resources/UI/MainView.xml, once; the package is then named "MainView".
        /// </summary>
        public static UIPackage AddPackage(string assetPath)
        {
            // The package is keyed by the file name of the path and read from an XML file under
            // the host's resources folder, unlike FairyGUI, which loads the published binary
            // package and names it by the name stored inside it.
            string name = Path.GetFileName(assetPath);
            UIPackage package;
            if (!_packages.TryGetValue(name, out package))
            {
                XElement root = XElement.Load(Path.Combine(EngineHost.ResourcesFolder, assetPath + ".xml"));
                _packages[name] = package = new UIPackage(name, root);
            }
            return package;
        }

        /// <summary>
        /// A new tree of that component, or null (logged) when the package or the component is missing.
        /// </summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage package;
            XElement component;
            if (!_packages.TryGetValue(pkgName, out package) || !package._components.TryGetValue(resName, out component))
            {
                Debug.LogError("FairyGUI: no " + resName + " in package " + pkgName);
                return null;
            }
            return package.Build(component);
        }

        /// <summary>
        /// Calls back with the new object on a later frame.
        /// </summary>
        public static void CreateObjectAsync(string pkgName, string resName, CreateObjectCallback callback)
        {
            Timers.inst.Add(0, 1, param => callback(CreateObject(pkgName, resName)));
        }

        public static string GetItemURL(string pkgName, string resName)
        {
            // Joins package and component names with a slash, unlike FairyGUI, whose item URLs are
            // built from package and item ids; CreateObjectFromURL splits this form back apart.
            return "ui://" + pkgName + "/" + resName;
        }

        internal static GObject CreateObjectFromURL(string url)
        {
            string[] parts = url.Substring("ui://".Length).Split('/');
            return CreateObject(parts[0], parts[1]);
        }

        GObject Build(XElement e)
        {
            GObject obj;
            switch (e.Name.LocalName)
            {
                case "component": obj = new GComponent(); break;
                case "button": obj = new GButton(); break;
                case "text": obj = new GTextField(); break;
                case "image": obj = new GImage(); break;
                case "loader": obj = new GLoader(); break;
                case "list": obj = new GList(); break;
                case "progress": obj = new GProgressBar(); break;
                case "group": obj = new GGroup(); break;
                default: throw new InvalidDataException("FairyGUI: unknown kind <" + e.Name + "> in package " + _name);
            }
            obj.name = (string)e.Attribute("name") ?? string.Empty;
            obj.SetXY((float?)e.Attribute("x") ?? 0, (float?)e.Attribute("y") ?? 0);
            obj.SetSize((float?)e.Attribute("width") ?? 0, (float?)e.Attribute("height") ?? 0);
            obj.visible = (bool?)e.Attribute("visible") ?? true;
            if (e.Attribute("text") != null)
                obj.text = (string)e.Attribute("text");
            if (obj is GLoader loader)
                loader.url = (string)e.Attribute("url");
            if (obj is GProgressBar bar)
                bar.value = (double?)e.Attribute("value") ?? 0;
            GComponent com = obj as GComponent;
            if (com == null)
                return obj;
            foreach (XElement child in e.Elements())
            {
                if (child.Name == "controller")
                    com.Controllers.Add(new Controller((string)child.Attribute("name"), (int)child.Attribute("pages")));
                else if (child.Name == "transition")
                    com.transitions.Add(new Transition((string)child.Attribute("name"), (float)child.Attribute("duration")));
                else
                    com.AddChild(Build(child)).group = com.GetChild((string)child.Attribute("group")) as GGroup;
            }
            if (com is GList list)
            {
                list.defaultItem = GetItemURL(_name, (string)e.Attribute("item"));
                list.numItems = (int?)e.Attribute("items") ?? 0;
            }
            return obj;
        }
    }
}
