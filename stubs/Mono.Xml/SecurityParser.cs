// Stand-in for Mono.Xml.SecurityParser: reads XML text (with System.Xml) into a System.Security.SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;

        public void LoadXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            root = Build(doc.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return root;
        }

        // SecurityElement keeps values escaped and unescapes them on reading.
        private static SecurityElement Build(XmlElement e)
        {
            SecurityElement s = new SecurityElement(e.Name);
            foreach (XmlAttribute a in e.Attributes) s.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
            string text = null;
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n is XmlElement child) s.AddChild(Build(child));
                else if (n is XmlText || n is XmlCDataSection) text += n.Value;
            }
            if (text != null) s.Text = SecurityElement.Escape(text);
            return s;
        }
    }
}
