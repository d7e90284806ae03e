namespace Zaldato.XML.ProssesData {
    using System;
    using System.Linq;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Channel {

        private Device[] deviceField;

        private Property[] propertyField;

        private string systemTagField;

        private string displayNameField;

        private System.Xml.XmlElement[] anyElementField;

        private System.Xml.XmlAttribute[] anyAttributeField;
        
        [System.Xml.Serialization.XmlElementAttribute("Device")]
        public Device[] Device {
            get {
                return this.deviceField ?? new Device[0];
            }
            set {
                this.deviceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property {
            get {
                return this.propertyField ?? new Property[0];
            }
            set {
                this.propertyField = value;
            }
        }

        public override bool Equals(object obj) {
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            return this.systemTag == ((Channel)obj).systemTag;
        }

        public override int GetHashCode() {
            return this.systemTag.GetHashCode();
        }

        public void Update(Channel channel) {
            if (this.systemTag == channel.systemTag) {
                this.Remove(this.Device.Except(channel.Device).ToArray());

                foreach (var device in this.Device.Intersect(channel.Device))
                    device.Update(channel.Device.First(m => m.GetHashCode() == device.GetHashCode()));

                this.Add(channel.Device.Except(this.Device).ToArray());

                this.Remove(this.Property.Except(channel.Property).ToArray());

                foreach (var property in this.Property.Intersect(channel.Property))
                    property.Update(channel.Property.First(m => m.GetHashCode() == property.GetHashCode()));

                this.Add(channel.Property.Except(this.Property).ToArray());

                this.displayName = channel.displayName;
            }
        }
        
        public event EventHandler<EventArgDevice<Property>> PropertyRemoved;

        public void Remove(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Except(objColl).ToArray();

                if (this.PropertyRemoved != null)
                    this.PropertyRemoved(this, new EventArgDevice<Property>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<Property>> PropertyAdded;

        public void Add(Property[] objColl) {
            if(objColl.Length > 0) {
                this.Property = this.Property.Union(objColl).ToArray();

                if (this.PropertyAdded != null)
                    this.PropertyAdded(this, new EventArgDevice<Property>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<Device>> DeviceRemoved;

        public void Remove(Device[] devices) {
            if (devices.Length > 0) {
                this.Device = this.Device.Except(devices).ToArray();

                if (this.DeviceRemoved != null)
                    this.DeviceRemoved(this, new EventArgDevice<Device>(devices));
            }
        }

        public event EventHandler<EventArgDevice<Device>> DeviceAdded;

        public void Add(Device[] device) {
            if (device.Length > 0) {
                this.Device = this.Device.Union(device).ToArray();

                if (this.DeviceAdded != null)
                    this.DeviceAdded(this, new EventArgDevice<Device>(device));
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string systemTag {
            get {
                return this.systemTagField;
            }
            set {
                this.systemTagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] AnyElement {
            get {
                return this.anyElementField;
            }
            set {
                this.anyElementField = value;
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Controller {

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
        
        [System.Xml.Serialization.XmlElementAttribute("Channel")]
        public Channel[] Channel {
            get {
                return this.channelField ?? new Channel[0];
            }
            set {
                this.channelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property {
            get {
                return this.propertyField ?? new Property[0];
            }
            set {
                this.propertyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Status")]
        public Status Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string systemTag {
            get {
                return this.systemTagField;
            }
            set {
                this.systemTagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ControllerByteOrder byteOrder {
            get {
                return this.byteOrderField;
            }
            set {
                this.byteOrderField = value;
            }
        }
    
        public event EventHandler DeviceAccessPathChanged;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deviceAccessPath {
            get {
                return this.deviceAccessPathField;
            }
            set {
                this.deviceAccessPathField = value;
                if (this.DeviceAccessPathChanged != null) 
                    this.DeviceAccessPathChanged(this, System.EventArgs.Empty);
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configMD5 {
            get {
                return this.configMD5Field;
            }
            set {
                this.configMD5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stationAddress {
            get {
                return this.stationAddressField;
            }
            set {
                this.stationAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] AnyElement {
            get {
                return this.anyElementField;
            }
            set {
                this.anyElementField = value;
            }
        }
        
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
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            return this.systemTag == ((Controller)obj).systemTag;
        }

        public override int GetHashCode() {
            return this.systemTag.GetHashCode();
        }

        public void Update(Controller controller) {
            if (this.systemTag == controller.systemTag) {
                this.Remove(this.Channel.Except(controller.Channel).ToArray());

                foreach (var channel in this.Channel.Intersect(controller.Channel))
                    channel.Update(controller.Channel.First(m => m.GetHashCode() == channel.GetHashCode()));

                this.Add(controller.Channel.Except(this.Channel).ToArray());

                this.Remove(this.Property.Except(controller.Property).ToArray());

                foreach (var property in this.Property.Intersect(controller.Property))
                    property.Update(controller.Property.First(m => m.GetHashCode() == property.GetHashCode()));

                this.Add(controller.Property.Except(this.Property).ToArray());

                this.Status = controller.Status;
                this.displayName = controller.displayName;
                this.byteOrder = controller.byteOrder;
                this.deviceAccessPath = controller.deviceAccessPath;
                this.configMD5 = controller.configMD5;
                this.stationAddress = controller.stationAddress;
            }
        }

        public event EventHandler<EventArgDevice<Property>> PropertyRemoved;

        public void Remove(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Except(objColl).ToArray();

                if (this.PropertyRemoved != null)
                    this.PropertyRemoved(this, new EventArgDevice<Property>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<Property>> PropertyAdded;

        public void Add(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Union(objColl).ToArray();

                if (this.PropertyAdded != null)
                    this.PropertyAdded(this, new EventArgDevice<Property>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<Channel>> ChannelRemoved;

        public void Remove(Channel[] objColl) {
            if (objColl.Length > 0) {
                this.Channel = this.Channel.Except(objColl).ToArray();

                if (this.ChannelRemoved != null)
                    this.ChannelRemoved(this, new EventArgDevice<Channel>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<Channel>> ChannelAdded;

        public void Add(Channel[] objColl) {
            if (objColl.Length > 0) {
                this.Channel = this.Channel.Union(objColl).ToArray();

                if (this.ChannelAdded != null)
                    this.ChannelAdded(this, new EventArgDevice<Channel>(objColl));
            }
        }
    }
}
