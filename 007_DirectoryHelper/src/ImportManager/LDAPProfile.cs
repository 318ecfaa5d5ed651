/*
 * Stores LDAP connection profiles and converts arrays of them to and from one XML string with
 * XmlSerializer, which writes the public fields RootDN, HasExcplicitUserDN and UserDN. asXML and
 * fromXML are used as a pair to keep the whole list in a single settings value.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace DirectoryHelper.ImportManager
{
    public class LDAPProfile
    {
        public string RootDN;
        public bool HasExcplicitUserDN;
        public string UserDN;

        /// <summary>
        /// The root DN is the text shown wherever the profile is listed, and it is also the key
        /// used by the template's profile table.
        /// </summary>
        public override string ToString()
        {
            return RootDN;
        }

        public static string asXML(LDAPProfile[] profiles)
        {
            StringBuilder ldapsb = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(ldapsb);
            XmlSerializer serializer = new XmlSerializer(typeof(LDAPProfile[]));

            serializer.Serialize(writer, profiles);

            // Closing the writer flushes its buffered output into the StringBuilder. Reading the
            // builder before this could return incomplete XML.
            writer.Close();
            return ldapsb.ToString();
        }
        public static LDAPProfile[] fromXML(string v)
        {
            // An empty string skips parsing and returns an empty array. A null string throws here
            // on Length.
            if (v.Length > 0)
            {
                NameTable nameTable = new NameTable();
                XmlNamespaceManager nsmanager = new XmlNamespaceManager(nameTable);
                nsmanager.AddNamespace("bk", "urn:sample");
                XmlSerializer serializer = new XmlSerializer(typeof(LDAPProfile[]));
                XmlParserContext context = new XmlParserContext(null, nsmanager, null, XmlSpace.None);
                // The reader parses the text as an element fragment, using the context that has
                // the "bk" prefix registered. A result of any other type falls through to the
                // empty array.
                object obj = serializer.Deserialize(new XmlTextReader(v,XmlNodeType.Element,context));
                if (obj is LDAPProfile[])
                    return (LDAPProfile[])obj;
            }
            return new LDAPProfile[0];
        }
    }
}
