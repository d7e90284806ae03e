namespace Zaldato.XML.Mpi {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="x-schema:devicedescriptionschema.xml")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:devicedescriptionschema.xml", IsNullable=false)]
    public partial class NOCC7DeviceDescription {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class XMLBlock {
    }
}
