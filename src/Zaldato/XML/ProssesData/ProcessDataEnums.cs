namespace Zaldato.XML.ProssesData {
    using System.Xml.Serialization;

    // The enumerations of the process data schema. Their member names are the attribute values of
    // the XML, so they keep the schema's lower-case spelling.

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum SignalDataType {
        bit,
        @byte,
        signed8,
        unsigned8,
        word,
        signed16,
        unsigned16,
        signed24,
        unsigned24,
        dword,
        signed32,
        unsigned32,
        signed40,
        unsigned40,
        signed48,
        unsigned48,
        signed56,
        unsigned56,
        lword,
        signed64,
        unsigned64,
        real32,
        real64,
        @string,
        wstring,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum SignalSignalType {
        input,
        output,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum SignalAcyclicSignalTypeAcyclic {
        input,
        output,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum SignalDisplayMode {
        dec,
        hex,
        bin,
        oct,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ControllerByteOrder {
        little,
        big,
    }
}
