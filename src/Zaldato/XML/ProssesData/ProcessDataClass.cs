using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using System.CodeDom.Compiler;
using System.Xml;

namespace Zaldato.XML.ProssesData {    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class ProcessData
    {
        private Version versionField;

        private Controller[] controllerField;

        private Adapter[] adapterField;

        private System.Xml.XmlElement[] anyElementField;

        private System.Xml.XmlAttribute[] anyAttributeField;

        /// <remarks/>
        [XmlElement("Controller")]
        public Controller[] Controller
        {
            get
            {
                if (this.controllerField == null)
                {
                    return new Controller[0]; //change to default or else result will always be array of length 1
                }
                return this.controllerField;
            }
            set
            {
                this.controllerField = value;
            }
        }

        /// <remarks/>
        [XmlElement("Adapter")]
        public Adapter[] Adapter
        {
            get
            {
                if (this.adapterField == null)
                {
                    return new Adapter[0]; //change to default or else result will always be array of length 1
                }
                return this.adapterField;
            }
            set
            {
                this.adapterField = value;
            }
        }

        /// <remarks/>
        [XmlAnyElement()]
        public System.Xml.XmlElement[] AnyElement 
        {
            get 
            {
                return this.anyElementField;
            }
            set 
            {
                this.anyElementField = value;
            }
        }

        /// <remarks/>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttribute 
        {
            get 
            {
                return this.anyAttributeField;
            }
            set 
            {
                this.anyAttributeField = value;
            }
        }

        //--------------------------------Extensions-------------------------
        public event EventHandler PDIXMLChanged;

        public event EventHandler<EventArgDevice<Controller>> ControllerRemoved; 

        public event EventHandler<EventArgDevice<Controller>> ControllerAdded;

        public event EventHandler<EventArgDevice<Adapter>> AdapterRemoved;

        public event EventHandler<EventArgDevice<Adapter>> AdapterAdded;
        
        public Version Version { 
            get { return this.versionField; } 
            set { this.versionField = value;} 
        }

        public CommunicationDevice[] CommunicationDevices {
            get  {
                var controllers = from c in this.Controller select (CommunicationDevice)(new CommunicationDeviceController(c));
                var adapters = from a in this.Adapter select (CommunicationDevice)(new CommunicationDeviceAdapter(a));
                return controllers.Union(adapters).ToArray();
            }           
        }

        public void Update(ProcessData dataObject) {
            if (dataObject != this) {
                // Remove items which are no longer found
                Remove(this.Controller.Except(dataObject.Controller).ToArray());
                foreach (var controller in this.Controller.Intersect(dataObject.Controller)) {
                    controller.Update((from m in dataObject.Controller where m.GetHashCode() == controller.GetHashCode() select m).First());
                }

                // Add new items
                Add(dataObject.Controller.Except(this.Controller).ToArray());

                // Remove items which are no longer found
                Remove(this.Adapter.Except(dataObject.Adapter).ToArray());
                foreach (var adapter in this.Adapter.Intersect(dataObject.Adapter)) {
                    adapter.Update((from m in dataObject.Adapter where m.GetHashCode() == adapter.GetHashCode() select m).First());
                }

                // Add new items
                Add(dataObject.Adapter.Except(this.Adapter).ToArray());


                this.Version = dataObject.Version;
                
                if (PDIXMLChanged != null) {
                    PDIXMLChanged(this, EventArgs.Empty);
                }
            }
        }

        public void Remove(Adapter[] adapters) {
            if (adapters.Length > 0) {
                Adapter = this.Adapter.Except(adapters).ToArray();
                if (AdapterRemoved != null)
                {
                    AdapterRemoved(this, new EventArgDevice<Adapter>(adapters));
                }
            }
        }

        public void Add(Adapter[] adapters) {
            if (adapters.Length > 0) {
                Adapter = this.Adapter.Union(adapters).ToArray();
                if (AdapterAdded != null) {
                    AdapterAdded(this, new EventArgDevice<Adapter>(adapters));
                }
            }
        }

        public void Remove(Controller[] controller) {
            if (controller.Length > 0) {
                Controller = this.Controller.Except(controller).ToArray();
                if (ControllerRemoved != null) {
                    ControllerRemoved(this, new EventArgDevice<Controller>(controller));
                }
            }
        }

        public void Add(Controller[] controller) {
            if (controller.Length > 0) {
                Controller = this.Controller.Union(controller).ToArray();
                if (ControllerAdded != null) {
                    ControllerAdded(this, new EventArgDevice<Controller>(controller));
                }
            }
        }

        public string XML()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ProcessData));
            Stream stream = new MemoryStream();
            serializer.Serialize(stream, this);
            stream.Flush();
            stream.Position = 0;
            StreamReader reader = new StreamReader(stream);

            return reader.ReadToEnd();
        }

        public static ProcessData CreateProcessData(string xmlString)
        {
            // arrayElements="" to get an empty value for this attrobute in test mode, blockNumber=""            

            xmlString = xmlString.Replace("arrayElements=\"\"",""); 
            xmlString = xmlString.Replace("blockNumber=\"\"","");
            xmlString = xmlString.Replace("moduleAddress=\"\"", "moduleAddress=\"0\"");

            var xmlSettings = new XmlReaderSettings();
            xmlSettings.ValidationType = ValidationType.None;
            XmlReader reader = XmlReader.Create(new StringReader(xmlString), xmlSettings);


            XmlSerializer serializer = new XmlSerializer(typeof(ProcessData));
            return serializer.Deserialize(reader) as ProcessData;
        }
    }

    //regular class from Siemens SCL Converter
    public abstract class CommunicationDevice 
    {
        public abstract string SystemTag { get; }
        public abstract string DisplayName { get; }
        public abstract string DeviceAccessPath { get ; set ; }
        public abstract event EventHandler DeviceAccessPathChanged;
        public abstract string ConfigMD5 { get; set; }

        public string SymbolicName
        {
            get {
                var str = DisplayName;
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"([^\\&%<>\[\]]*)\[([^\[\]]+)\]<([^()<>]+)>(?:\(\#(\d+)\))*$");
                if (regex.IsMatch(str)) {
                    return regex.Matches(str)[0].Groups[1].Value;
                }
                else {
                    return "";
                }                
            }
        }
    }

    //regular class from Siemens SCL Converter
    public class CommunicationDeviceController : CommunicationDevice 
    {
        public override string SystemTag { get { return _controller.systemTag; } }
        public override string DisplayName { get { return _controller.displayName; } }
        public override string DeviceAccessPath {
            get { return _controller.deviceAccessPath; }
            set { _controller.deviceAccessPath = value; }
        }
        public override string ConfigMD5 {
            get { return _controller.configMD5; }
            set { _controller.configMD5 = value; }
        }
        public override event EventHandler DeviceAccessPathChanged {
            add { lock (this) { _controller.DeviceAccessPathChanged += value; } }
            remove { lock (this) { _controller.DeviceAccessPathChanged -= value; } }
        }

        private readonly Controller _controller;

        public CommunicationDeviceController(Controller controller)
        {
            _controller = controller;
        }

        public static explicit operator Controller(CommunicationDeviceController obj)
        {
            return obj._controller;
        }
    }

    //regular class from Siemens SCL Converter
    public class CommunicationDeviceAdapter : CommunicationDevice
    {
        public override string SystemTag { get { return _adapter.systemTag; }}
        public override string DisplayName { get { return _adapter.displayName; } }
        public override string DeviceAccessPath
        {
            get { return _adapter.deviceAccessPath; }
            set { _adapter.deviceAccessPath = value; }
        }
        public override string ConfigMD5 {
            get { return _adapter.configMD5; }
            set { _adapter.configMD5 = value; }
        }
        public override event EventHandler DeviceAccessPathChanged {
            add { lock (this) { _adapter.DeviceAccessPathChanged += value; } }
            remove { lock (this) { _adapter.DeviceAccessPathChanged -= value; } }
        }

        private readonly Adapter _adapter;

        public CommunicationDeviceAdapter(Adapter adapter)
        {
            _adapter = adapter;
        }

        public static explicit operator Adapter(CommunicationDeviceAdapter obj)
        {
            return obj._adapter;
        }
    }
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class Status
    {
        private Signal[] signalField;

        private SignalAcyclic[] signalAcyclicField;

        private Property[] propertyField;

        private string systemTagField;

        private string displayNameField;

        private System.Xml.XmlElement[] anyElementField;

        private System.Xml.XmlAttribute[] anyAttributeField;

        /// <remarks/>
        [XmlElement("Signal")]
        public Signal[] Signal
        {
            get
            {
                if (this.signalField == null) {
                    return new Signal[0];
                }
                return this.signalField;
            }
            set
            {
                this.signalField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("SignalAcyclic")]
        public SignalAcyclic[] SignalAcyclic
        {
            get
            {
                if (this.signalAcyclicField == null) {
                    return new SignalAcyclic[0];
                }
                return this.signalAcyclicField;
            }
            set
            {
                this.signalAcyclicField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("Property")]
        public Property[] Property
        {
            get
            {
                if (this.propertyField == null) {
                    return new Property[0];
                }
                return this.propertyField;
            }
            set
            {
                this.propertyField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string systemTag
        {
            get
            {
                return this.systemTagField;
            }
            set
            {
                this.systemTagField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string displayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [XmlAnyElement()]
        public System.Xml.XmlElement[] AnyElement
        {
            get
            {
                return this.anyElementField;
            }
            set
            {
                this.anyElementField = value;
            }
        }
        
        /// <remarks/>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttribute
        {
            get
            {
                return this.anyAttributeField;
            }
            set
            {
                this.anyAttributeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class Signal
    {        
        private string nodeReferenceField;

        private Property[] propertyField;

        private string systemTagField;

        private string displayNameField;

        private SignalSignalType signalTypeField;

        private string signalAccessPathField;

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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nodeReference
        {
            get
            {
                return this.nodeReferenceField;
            }
            set
            {
                this.nodeReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property
        {
            get
            {
                if (this.propertyField == null) {
                    return new Property[0];
                }
                return this.propertyField;
            }
            set
            {
                this.propertyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string systemTag
        {
            get
            {
                return this.systemTagField;
            }
            set
            {
                this.systemTagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SignalSignalType signalType
        {
            get
            {
                return this.signalTypeField;
            }
            set
            {
                this.signalTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signalAccessPath
        {
            get
            {
                return this.signalAccessPathField;
            }
            set
            {
                this.signalAccessPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SignalDataType dataType
        {
            get
            {
                return this.dataTypeField;
            }
            set
            {
                this.dataTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint arrayElements
        {
            get
            {
                return this.arrayElementsField;
            }
            set
            {
                this.arrayElementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arrayElementsSpecified
        {
            get
            {
                return this.arrayElementsFieldSpecified;
            }
            set
            {
                this.arrayElementsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SignalDisplayMode displayMode
        {
            get
            {
                return this.displayModeField;
            }
            set
            {
                this.displayModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayModeSpecified
        {
            get
            {
                return this.displayModeFieldSpecified;
            }
            set
            {
                this.displayModeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint blockNumber
        {
            get
            {
                return this.blockNumberField;
            }
            set
            {
                this.blockNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool blockNumberSpecified
        {
            get
            {
                return this.blockNumberFieldSpecified;
            }
            set
            {
                this.blockNumberFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool opc
        {
            get
            {
                return this.opcField;
            }
            set
            {
                this.opcField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] AnyElement
        {
            get
            {
                return this.anyElementField;
            }
            set
            {
                this.anyElementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttribute
        {
            get
            {
                return this.anyAttributeField;
            }
            set
            {
                this.anyAttributeField = value;
            }
        }

        //--------------------------------Extensions-------------------------

        public Signal() {
            this.blockNumberField = ((uint)(0));
            this.opcField = false;
        }


        public override bool Equals(object obj) {
            if ((obj == null) || (this.GetType() != obj.GetType())) {
                return false;
            }
            return this.systemTag == ((Signal)obj).systemTag;
        }

        public override int GetHashCode() {
            return systemTag.GetHashCode();
        }


        public void Update(Signal signal) {
            if (this.systemTag == signal.systemTag) {
                // Remove items which are no longer found
                Remove(this.Property.Except(signal.Property).ToArray());

                // Update existing items
                foreach (var property in this.Property.Intersect(signal.Property)) {
                    property.Update((from m in signal.Property where m.GetHashCode() == property.GetHashCode() select m).First());
                }

                // Add new items
                Add(signal.Property.Except(this.Property).ToArray());

                
               this.displayName = signal.displayName;
               this.signalType = signal.signalType;
               this.signalAccessPath = signal.signalAccessPath;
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

        public event EventHandler<EventArgDevice<Property>> PropertyRemoved;

        public void Remove(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Except(objColl).ToArray();
                if (PropertyRemoved != null) {
                    PropertyRemoved(this, new EventArgDevice<Property>(objColl));
                }
            }
        }

        public event EventHandler<EventArgDevice<Property>> PropertyAdded;

        public void Add(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Union(objColl).ToArray();
                if (PropertyAdded != null) {
                    PropertyAdded(this, new EventArgDevice<Property>(objColl));
                }
            }
        }
    }
}
