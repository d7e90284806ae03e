namespace Zaldato.XML.ProssesData {
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    using System.Linq;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class Property {
        
        private uint idField;
        
        private ushort typeField;
        
        private string valueField;
        
        private System.Xml.XmlElement[] anyElementField;
        
        private System.Xml.XmlAttribute[] anyAttributeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] AnyElement {
            get {
                return this.anyElementField;
            }
            set {
                this.anyElementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttribute {
            get {
                return this.anyAttributeField;
            }
            set {
                this.anyAttributeField = value;
            }
        }

        [XmlIgnore()]
        public object Value {
            get => ConvertToObject();
            set => ConvertFromObject(value);
        }

        public void Update(Property property) {
            this.id = property.id;
            // The raw type and value are taken over, also for a type that Value does not read.
            this.type = property.type;
            this.value = property.value;
        }

        public Object ConvertToObject() {
            switch (this.type) {
                case 2:
                    return BitConverter.ToInt16(Convert.FromBase64String(this.value), 0);
                case 3:
                    return BitConverter.ToInt32(Convert.FromBase64String(this.value), 0);
                case 4:
                    return BitConverter.ToSingle(Convert.FromBase64String(this.value), 0);
                case 5:
                    return BitConverter.ToDouble(Convert.FromBase64String(this.value), 0);
                case 8:
                    return System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(this.value));
                case 11:
                    return BitConverter.ToBoolean(Convert.FromBase64String(this.value), 0);
                case 16:
                    return Convert.FromBase64String(this.value)[0];
                case 17:
                    return (char)Convert.FromBase64String(this.value)[0];
                case 18:
                    return BitConverter.ToUInt16(Convert.FromBase64String(this.value), 0);
                case 19:
                    return BitConverter.ToUInt32(Convert.FromBase64String(this.value), 0);
                case 20:
                    return BitConverter.ToInt64(Convert.FromBase64String(this.value), 0);
                case 21:
                    return BitConverter.ToUInt64(Convert.FromBase64String(this.value), 0);
                case 22:
                    return BitConverter.ToInt32(Convert.FromBase64String(this.value), 0);
                case 23:
                    return BitConverter.ToUInt32(Convert.FromBase64String(this.value), 0);
                default:
                    return null;
            }
        }

        public void ConvertFromObject(object data) {
            if (data.GetType() == typeof(Double)) {
                this.type = 5;
            } else if (data.GetType() == typeof(String)) {
                this.type = 8;
            }

            if (data.GetType() == typeof(Int16)) {
                this.type = 2;
            }
            else if (data.GetType() == typeof(Int32)) {
                this.type = 3;
            }
            else if (data.GetType() == typeof(Single)) {
                this.type = 4;
            }
            else if (data.GetType() == typeof(Double)) {
                this.type = 5;
            }
            else if (data.GetType() == typeof(String)) {
                this.type = 8;
            }
            else if (data.GetType() == typeof(Boolean)) {
                this.type = 11; 
            }
            else if (data.GetType() == typeof(Byte)) {
                this.type = 16;
            }
            else if (data.GetType() == typeof(Char)) {
                this.type = 17;
            }
            else if (data.GetType() == typeof(UInt16)) {
                this.type = 18;
            }
            else if (data.GetType() == typeof(UInt32)) {
                this.type = 19;
            }
            else if (data.GetType() == typeof(Int64)) {
                this.type = 20;
            }
            else if (data.GetType() == typeof(UInt64)) {
                this.type = 21;
            }
            else if (data.GetType() == typeof(Int32)) {
                this.type = 22;
            }
            else if (data.GetType() == typeof(UInt32)) {
                this.type = 23;
            }

            // Text is stored as UTF-16; every other type as the bytes that ConvertToObject reads.
            this.value = Convert.ToBase64String(data is string ? System.Text.Encoding.Unicode.GetBytes((string)data)
                                                : data is bool ? BitConverter.GetBytes((bool)data)
                                                : data is byte ? new[] { (byte)data }
                                                : Zaldato.Model.ProcessData.SignalType.GetBytes(data));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class SignalAcyclic {
        public event EventHandler<EventArgDevice<Property>> PropertyRemoved;
        public event EventHandler<EventArgDevice<Property>> PropertyAdded;
        
        private string nodeReferenceField;
        
        private Property[] propertyField;
        
        private string systemTagField;
        
        private string displayNameField;
        
        private SignalAcyclicSignalTypeAcyclic signalTypeAcyclicField;
        
        private string signalAccessPathField;

        private string signalAccessPathWriteField;

        private SignalDataType dataTypeField;
        
        private uint arrayElementsField;
        
        private bool arrayElementsFieldSpecified;
        
        private SignalDisplayMode displayModeField;
        
        private bool displayModeFieldSpecified;
        
        private uint blockNumberField;
        
        private bool blockNumberFieldSpecified;
        
        private bool opcField;
        
        private System.Xml.XmlElement[] anyElementField;
        
        private System.Xml.XmlAttribute[] anyAttributeField;
        
        /// <remarks/>
        public SignalAcyclic() {
            this.blockNumberField = ((uint)(0));
            this.opcField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nodeReference {
            get {
                return this.nodeReferenceField;
            }
            set {
                this.nodeReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property {
            get {
                if ((this.propertyField == null)) {
                    return new Property[0];
                }
                else {
                    return this.propertyField;
                }
            }
            set {
                this.propertyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string systemTag {
            get {
                return this.systemTagField;
            }
            set {
                this.systemTagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SignalAcyclicSignalTypeAcyclic signalTypeAcyclic {
            get {
                return this.signalTypeAcyclicField;
            }
            set {
                this.signalTypeAcyclicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signalAccessPath {
            get {
                return this.signalAccessPathField;
            }
            set {
                this.signalAccessPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signalAccessPathWrite {
            get {
                return this.signalAccessPathWriteField;
            }
            set {
                this.signalAccessPathWriteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SignalDataType dataType {
            get {
                return this.dataTypeField;
            }
            set {
                this.dataTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint arrayElements {
            get {
                return this.arrayElementsField;
            }
            set {
                this.arrayElementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arrayElementsSpecified {
            get {
                return this.arrayElementsFieldSpecified;
            }
            set {
                this.arrayElementsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SignalDisplayMode displayMode {
            get {
                return this.displayModeField;
            }
            set {
                this.displayModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayModeSpecified {
            get {
                return this.displayModeFieldSpecified;
            }
            set {
                this.displayModeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint blockNumber {
            get {
                return this.blockNumberField;
            }
            set {
                this.blockNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool blockNumberSpecified {
            get {
                return this.blockNumberFieldSpecified;
            }
            set {
                this.blockNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool opc {
            get {
                return this.opcField;
            }
            set {
                this.opcField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] AnyElement {
            get {
                return this.anyElementField;
            }
            set {
                this.anyElementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttribute {
            get {
                return this.anyAttributeField;
            }
            set {
                this.anyAttributeField = value;
            }
        }

        public override bool Equals(object obj) {
            // If parameter is null return false.  
            if (obj == null || GetType() != obj.GetType()) {
                return false;
            }

            // Return true if the fields match:
            return (systemTag == ((SignalAcyclic)obj).systemTag);
        }

        public override int GetHashCode() {
            return this.systemTag.GetHashCode();
        }

        public void Update(SignalAcyclic signal) {
            if (this.systemTag== signal.systemTag) {
                this.Remove(this.Property.Except(signal.Property).ToArray());
                foreach(var property in this.Property.Intersect(signal.Property).ToList()) {
                    property.Update((from m in signal.Property where m.GetHashCode() == property.GetHashCode() select m).First());
                }
                this.Add(signal.Property.Except(this.Property).ToArray());
                this.displayName = signal.displayName;
                this.signalTypeAcyclic = signal.signalTypeAcyclic;
                this.signalAccessPath = signal.signalAccessPath;
                this.signalAccessPathWrite = signal.signalAccessPathWrite;
                this.dataType = signal.dataType;
                this.arrayElements = signal.arrayElements;
                this.arrayElementsSpecified = signal.arrayElementsSpecified;
                this.displayMode = signal.displayMode;
                this.displayModeSpecified = signal.displayModeSpecified;
                this.blockNumber = signal.blockNumber;
                this.blockNumberSpecified = signal.blockNumberSpecified;
                this.opc = signal.opc;
            }
        }

        public void Remove(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Except(objColl).ToArray();
                PropertyRemoved?.Invoke(this, new EventArgDevice<Property>(objColl));
            }
        }

        public void Add(Property[] objColl) {
            if (objColl.Length > 0)
            {
                this.Property = this.Property.Union(objColl).ToArray();
                PropertyAdded?.Invoke(this, new EventArgDevice<Property>(objColl));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class Version {
        
        private uint minorField;
        
        private uint majorField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }
    }
}
