namespace Zaldato.XML.ProssesData {
    using System.Linq;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class Adapter {
        
        private Module[] moduleField;
        
        private Channel[] channelField;
        
        private Property[] propertyField;
        
        private Status statusField;
        
        private string systemTagField;
        
        private string displayNameField;
        
        private ControllerByteOrder byteOrderField;
        
        private string deviceAccessPathField;
        
        private string configMD5Field;
        
        private string stationAddressField;
        
        private System.Xml.XmlElement[] anyElementField;
        
        private System.Xml.XmlAttribute[] anyAttributeField;
        
        public override bool Equals(object obj) {
            if (obj == null || GetType() != obj.GetType()) {
                return false;
            }
            return systemTag == ((Adapter)obj).systemTag;
        }

        public override int GetHashCode() {
            return this.systemTag.GetHashCode();
        }

        public void Update(Adapter adapter) {
            if (this.systemTag == adapter.systemTag) {
                this.Remove(this.Module.Except(adapter.Module).ToArray());
                foreach (var module in this.Module.Intersect(adapter.Module)) {
                    module.Update(adapter.Module.First(m => m.GetHashCode() == module.GetHashCode()));
                }
                this.Add(adapter.Module.Except(this.Module).ToArray());
                this.Remove(this.Channel.Except(adapter.Channel).ToArray());
                foreach (var channel in this.Channel.Intersect(adapter.Channel)) {
                    channel.Update(adapter.Channel.First(m => m.GetHashCode() == channel.GetHashCode()));
                }
                this.Add(adapter.Channel.Except(this.Channel).ToArray());
                this.Remove(this.Property.Except(adapter.Property).ToArray());
                foreach (var property in this.Property.Intersect(adapter.Property)) {
                    property.Update(adapter.Property.First(m => m.GetHashCode() == property.GetHashCode()));
                }
                this.Add(adapter.Property.Except(this.Property).ToArray());
                this.Status = adapter.Status;
                this.displayName = adapter.displayName;
                this.byteOrder = adapter.byteOrder;
                this.deviceAccessPath = adapter.deviceAccessPath;
                this.configMD5 = adapter.configMD5;
                this.stationAddress = adapter.stationAddress;
            }
        }
        
        public event System.EventHandler<EventArgDevice<Property>> PropertyRemoved;

        public void Remove(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Except(objColl).ToArray();
                var handler = this.PropertyRemoved;
                if (handler != null) {
                    handler(this, new EventArgDevice<Property>(objColl));
                }
            }
        }

        public event System.EventHandler<EventArgDevice<Property>> PropertyAdded;

        public void Add(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Union(objColl).ToArray();
                var handler = this.PropertyAdded;
                if (handler != null) {
                    handler(this, new EventArgDevice<Property>(objColl));
                }
            }
        }

        public event System.EventHandler<EventArgDevice<Channel>> ChannelRemoved;

        public void Remove(Channel[] objColl) {
            if (objColl.Length > 0) {
                this.Channel = this.Channel.Except(objColl).ToArray();
                var handler = this.ChannelRemoved;
                if (handler != null) {
                    handler(this, new EventArgDevice<Channel>(objColl));
                }
            }
        }
        
        public event System.EventHandler<EventArgDevice<Channel>> ChannelAdded;

        public void Add(Channel[] objColl) {
            if (objColl.Length > 0) {
                this.Channel = this.Channel.Union(objColl).ToArray();
                var handler = this.ChannelAdded;
                if (handler != null) {
                    handler(this, new EventArgDevice<Channel>(objColl));
                }
            }
        }
        
        public event System.EventHandler<EventArgDevice<Module>> ModuleRemoved;
        
        public void Remove(Module[] objColl) {
            if (objColl.Length > 0) {
                this.Module = this.Module.Except(objColl).ToArray();
                var handler = this.ModuleRemoved;
                if (handler != null) {
                    handler(this, new EventArgDevice<Module>(objColl));
                }
            }
        }

        public event System.EventHandler<EventArgDevice<Module>> ModuleAdded;

        public void Add(Module[] objColl) {
            if (objColl.Length > 0) {
                this.Module = this.Module.Union(objColl).ToArray();
                var handler = this.ModuleAdded;
                if (handler != null) {
                    handler(this, new EventArgDevice<Module>(objColl));
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Module")]
        public Module[] Module {
            get {
                if (this.moduleField == null) {
                    return new Module[0];
                }
                return this.moduleField;
            }
            set {
                this.moduleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Channel")]
        public Channel[] Channel {
            get {
                if (this.channelField == null) {
                    return new Channel[0];
                }
                return this.channelField;
            }
            set {
                this.channelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property {
            get {
                if (this.propertyField == null) {
                    return new Property[0];
                }
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Status")]
        public Status Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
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
        public ControllerByteOrder byteOrder {
            get {
                return this.byteOrderField;
            }
            set {
                this.byteOrderField = value;
            }
        }

        public event System.EventHandler DeviceAccessPathChanged;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deviceAccessPath {
            get {
                return this.deviceAccessPathField;
            }
            set {
                if (this.deviceAccessPathField == value) {
                    return;
                }
                this.deviceAccessPathField = value;
                var handler = this.DeviceAccessPathChanged;
                if (handler != null) {
                    handler(this, System.EventArgs.Empty);
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configMD5 {
            get {
                return this.configMD5Field;
            }
            set {
                this.configMD5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stationAddress {
            get {
                return this.stationAddressField;
            }
            set {
                this.stationAddressField = value;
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
    }
}
