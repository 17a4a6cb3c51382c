/*
 * Wraps one XML element as a configuration property: the element's tag is its type, and its Name
 * and Value attributes hold its key and data. The first three constructors build a fresh element
 * from the given document, while the fourth wraps an element that already exists. Child properties
 * are nested elements matched only by their Name attribute: WriteProperty replaces a same-named
 * child, and ReadProperty and GetChildPropertyList wrap children again. Set and Get reach any
 * attribute by name, and Set adds one when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace GALVELIO.Configuration
{
    public class Property
    {
        #region Variables
        const string AttribValue = "Value";
        const string AttribName = "Name";
        const string DefaultType = "OBJECT";
        /// <summary>
        /// Document that owns Elem; Set uses it to create new attributes for Elem.
        /// </summary>
        XmlDocument Doc;
        Config C;
        XmlElement Elem;
        /// <summary>
        /// The tag of the element, so it is OBJECT for the constructors that take no type argument.
        /// </summary>
        public string Type { get { return Elem.Name; } }
        public string Name { get { return Elem.Attributes[AttribName].Value; } set { Elem.Attributes[AttribName].Value = value; } }
        public string Value { get { return Elem.Attributes[AttribValue].Value; } set { Elem.Attributes[AttribValue].Value = value; } }
        public Config Config { get{return C;} private set{C = value;} }
        public XmlElement XmlElem { get { return Elem; } }
        #endregion
        #region Constructors
        /// <summary>
        /// The Name attribute is appended before the Name setter runs because the setter indexes
        /// that existing attribute; the Value attribute is left empty. The new element stays
        /// detached until it is passed to a parent's WriteProperty.
        /// </summary>
        public Property(XmlDocument Doc, string name, Config Conf)
        {
            this.Doc = Doc;
            Elem = Doc.CreateElement(DefaultType);
            Elem.Attributes.Append(Doc.CreateAttribute(AttribName));
            Name = name;
            Elem.Attributes.Append(Doc.CreateAttribute(AttribValue));
            Config = Conf;
        }
        public Property(XmlDocument Doc, string name, string value, Config Conf)
        {
            this.Doc = Doc;
            Elem = Doc.CreateElement(DefaultType);
            Elem.Attributes.Append(Doc.CreateAttribute(AttribName));
            Name = name;
            Elem.Attributes.Append(Doc.CreateAttribute(AttribValue));
            Value = value;
            Config = Conf;
        }
        public Property(XmlDocument Doc, string type, string name, string value, Config Conf)
        {
            this.Doc = Doc;
            Elem = Doc.CreateElement(type);
            Elem.Attributes.Append(Doc.CreateAttribute(AttribName));
            Name = name;
            Elem.Attributes.Append(Doc.CreateAttribute(AttribValue));
            Value = value;
            Config = Conf;
        }
        /// <summary>
        /// No attributes are added here, so Name and Value throw if the wrapped element lacks them.
        /// </summary>
        public Property( XmlElement node, Config Conf)
        {
            Doc = node.OwnerDocument;
            Elem = node;
            Config = Conf;
        }
        #endregion
        #region Methods
        #region XML
        /// <summary>
        /// A child with the same Name as P is removed first, so writing the same name twice
        /// replaces the child rather than duplicating it; P's element is then appended under this
        /// element.
        /// </summary>
        public void WriteProperty(Property P)
        {
            XmlNode nP;
            if ((nP = FindProperty(P.Elem)) != null)
                Elem.RemoveChild(nP);
            Elem.AppendChild(P.Elem);
        }
        /// <summary>
        /// Only the Name attributes are compared, so a child of a different type with the same name
        /// still matches; the first match wins.
        /// </summary>
        private XmlNode FindProperty(XmlNode node)
        {
            foreach (XmlNode child in Elem.ChildNodes)
                if (child.Attributes[AttribName].Value == node.Attributes[AttribName].Value)
                    return child;
            return null;
        }
        private XmlNode FindProperty(string name)
        {
            foreach (XmlNode child in Elem.ChildNodes)
                if (child.Attributes[AttribName].Value == name)
                    return child;
            return null;
        }
        public Property ReadProperty(string name)
        {
            // When no child matches, the null cast reaches the element constructor, which fails on
            // node.OwnerDocument; the catch turns that failure into a null result.
            try{ return new Property((XmlElement) FindProperty(name), Config); }
            catch { return null; }
        }
        #endregion
        #region Property
        /// <summary>
        /// Returns the type followed by every attribute value in attribute order; for example, an
        /// element built by the constructors gives {type, name, value}, which has length 3.
        /// </summary>
        public string[] ToArray()
        {
            XmlAttributeCollection attribs = Elem.Attributes;
            string[] array = new string[attribs.Count + 1];
            array[0] = Type;
            for (int i = 1; i < array.Length; i++)
                array[i] = attribs[i-1].Value;
            return array;
        }
        /// <summary>
        /// For an absent attribute the indexer returns null, so reading .Value throws and the catch
        /// creates and appends the attribute; an existing attribute is overwritten.
        /// </summary>
        public void Set(string name, string value)
        {
            try
            {
                Elem.Attributes[name].Value = value;
            }
            catch
            {
                try 
                {
                    XmlAttribute attrib = Doc.CreateAttribute(name);
                    attrib.Value = value;
                    Elem.Attributes.Append(attrib);
                }
                catch { throw; }
            }
        }
        /// <summary>
        /// Returns null for an absent attribute instead of throwing.
        /// </summary>
        public string Get(string name)
        {
            try { return Elem.Attributes[name].Value; }
            catch { return null; }
        }
        #endregion
        #region Lists
        /// <summary>
        /// Each child is wrapped in a new Property that shares this Config; the wrappers are
        /// rebuilt on every call, and edits made through them change the shared XML directly.
        /// </summary>
        public List<Property> GetChildPropertyList()
        {
            List<Property> list = new List<Property>();
            foreach (XmlElement child in XmlElem.ChildNodes)
                list.Add(new Property(child, Config));
            return list;
        }
        #endregion
        #endregion
    }
}
