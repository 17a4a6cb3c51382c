using System;
using System.Xml;
using System.Windows.Forms;

namespace GALVELIO.Configuration
{
     /// <summary>
     /// Wraps one XmlDocument whose root element is held as PropMain; every property read or
     /// written goes through that root.
     /// </summary>
     public class Config
    {
        XmlDocument Doc = null;
        public string PathConfigFile; 

        Property PropMain = null;
        public string ConfName
        {
            get
            {
                // Throws if PropMain is null, which the constructors and Load never leave it.
                return PropMain.Name;
            }
            
        }
        /// <summary>
        /// Builds an empty document with only the declaration and a root named "Configuration";
        /// nothing is read from path until Load is called.
        /// </summary>
        public Config (string path)
        {
             
            PathConfigFile = path; 
             
            Doc = new XmlDocument( );
            XmlDeclaration xmldecl;
            xmldecl = Doc.CreateXmlDeclaration( "1.0", "UTF-8", "yes" );
            Doc.AppendChild( xmldecl );

            
            PropMain = NewProperty("Configuration");
            Doc.AppendChild(PropMain.XmlElem);
        }

        public Config(string path, string ConfName)
        {
            PathConfigFile = path;

            Doc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = Doc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            Doc.AppendChild(xmldecl);

            PropMain = NewProperty(ConfName);
            Doc.AppendChild(PropMain.XmlElem);
        }
        /// <summary>
        /// Load configuration from Config file in config directory
        /// </summary>
        /// <returns>0: OK, -1: Fail</returns>
        public int Load()
        {
            try
            {
                Doc.Load(PathConfigFile);
                // The root is replaced by the loaded document element, so ConfName afterwards
                // reflects the file, not the constructor argument.
                PropMain = NewProperty(Doc.DocumentElement);
                return 0;
            }
            catch (Exception)
            {
                //Create root element
                XmlDeclaration xmldecl;
                // On failure Doc is emptied of whatever the failed load left, then a fresh
                // declaration and root are appended, and ConfName here is the previous root's name.
                // Callers get -1 and can still write properties and Save.
                Doc.RemoveAll();
                xmldecl = Doc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                Doc.AppendChild(xmldecl);

                PropMain = NewProperty(ConfName);
                Doc.AppendChild(PropMain.XmlElem);

                return -1; 
            } 
        }
        /// <summary>
        /// Saves configuration 
        /// </summary>
        /// <returns>0: OK, -1: Fail</returns>
        public int Save()
        {
            try
            {
                // Returns -1 on failure after showing a message box, so callers need a UI thread.
                Doc.Save(PathConfigFile);
                return 0;
            }
            catch (Exception ec)
            {
                MessageBox.Show("Cannot save configuration: \n" + ec.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Saves configuration 
        /// </summary>
        /// <returns>0: OK, -1: Fail</returns>
        public int Save(string path)
        {
            try
            {
                // Writes to the given path only; PathConfigFile is left unchanged, so a later
                // Save() still targets the old file.
                Doc.Save(path);
                return 0;
            }
            catch (Exception ec)
            {
                MessageBox.Show("Cannot save configuration: \n" + ec.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Write a property in configuration
        /// </summary>
        public void WriteProperty(Property P)
        {        
            PropMain.WriteProperty(P);
        }
        /// <summary>
        /// Write a name=value property
        /// </summary>
        public void WriteProperty( string name, string value)
        {
            PropMain.WriteProperty(NewProperty(name, value));
        }
        /// <summary>
        /// Read a properety
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <returns>if succeed,to read data from de Data field (ex. strData = P.Data[1]).
        /// Otherwise error message is on Data field</returns>
        public Property ReadProperty( string name)
        {
            return PropMain.ReadProperty(name);
        }
        /// <summary>
        /// Read data from a property
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <returns>if succeed, returns string[]
        /// Otherwise error message is on string[0]
        /// </returns>
        public string[] ReadPropertyData(string name)
        {
            // Also returns an array on a failed read, per the Property contract, so check the
            // content rather than null.
            Property P = PropMain.ReadProperty(name);
            if (P == null) return new string[] { "Property not found: " + name };
            return P.ToArray();
        }
        /// <summary>
        /// Create a new Property with de Config document
        /// </summary>
        public Property NewProperty(string name)
        {
            return new Property (Doc, name, this);
        }
        /// <summary>
        /// Create a new Property with de Config document and a value
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="value">Value of the property</param>
        public Property NewProperty(string name, string value)
        {
            return new Property(Doc, name, value, this);
        }
        /// <summary>
        /// Create a Property  by reading Elem element
        /// </summary>
        public Property NewProperty(XmlElement Elem)
        {
            return new Property(Elem , this);
        }
        /// <summary>
        /// Return the directory of the program
        /// </summary>
        public static string ProgramPath()
        {
            // Location is the assembly file path (CodeBase would be a file: URI on the desktop
            // framework); the first call strips the file name, then the
            // appended separator makes the second call return that same directory without a
            // trailing backslash.
            string str = System.IO.Path.GetDirectoryName( 
                System.Reflection.Assembly.GetExecutingAssembly().Location)+"\\";
            str = System.IO.Path.GetDirectoryName(str);
            return str;
        }
    }
}
