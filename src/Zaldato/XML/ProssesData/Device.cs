namespace Zaldato.XML.ProssesData {
    using System.Xml.Serialization;
    using System;
    using System.Linq;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="x-schema:ProcessDataSchema.xml", IsNullable=false)]
    public class Device {

        private Module[] moduleField;

        private Property[] propertyField;

        private string systemTagField;

        private string displayNameField;

        private string stationAddressField;

        private System.Xml.XmlElement[] anyElementField;

        private System.Xml.XmlAttribute[] anyAttributeField;
       
        public override bool Equals(object obj) {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;
            Device device = (Device)obj;
            return this.systemTag == device.systemTag;
        }

        public override int GetHashCode() {
            return this.systemTag.GetHashCode();
        }
       

        // Unterscheidung zwischen Added, Intersected und Removed

        public void Update(Device device)
        {

            this.Remove(this.Module.Except(device.Module).ToArray<Module>());

            foreach (Module module in this.Module.Intersect(device.Module))
                module.Update(device.Module.First(m => (m.GetHashCode() == module.GetHashCode())));

            this.Add(device.Module.Except(this.Module).ToArray<Module>());

            this.Remove(this.Property.Except(device.Property).ToArray<Property>());

            foreach (Property property in this.Property.Intersect(device.Property))
                property.Update(device.Property.First(m => (m.GetHashCode() == property.GetHashCode())));

            this.Add(device.Property.Except(this.Property).ToArray<Property>());

            this.displayName = device.displayName;
            this.stationAddress = device.stationAddress;
 
        }

        public event EventHandler<EventArgDevice<Property>> PropertyRemoved;
        public void Remove(Zaldato.XML.ProssesData.Property[] objColl) {

            if (objColl.Length > 0) {

                this.Property =
                    this.Property.Except(objColl).ToArray<Property>();

                if (PropertyRemoved != null)
                    this.PropertyRemoved(this, new EventArgDevice<Property>(objColl));

            }
        }

        public event EventHandler<EventArgDevice<Property>> PropertyAdded;
        public void Add(Zaldato.XML.ProssesData.Property[] objColl) {

            if (objColl.Length > 0) {

                this.Property =
                    this.Property.Union(objColl).ToArray<Property>();

                if (this.PropertyAdded != null)
                    this.PropertyAdded(this, new EventArgDevice<Property>(objColl));
            }

        }

        public event EventHandler<EventArgDevice<Module>> ModuleRemoved;
        public void Remove(Zaldato.XML.ProssesData.Module[] module) {

            if (module.Length > 0) {

                this.Module =
                    this.Module.Except(module).ToArray<Module>();

                if (this.ModuleRemoved != null)
                    this.ModuleRemoved(this, new EventArgDevice<Module>(module));

            }

        }

        public event EventHandler<EventArgDevice<Module>> ModuleAdded;
        public void Add(Zaldato.XML.ProssesData.Module[] module) {

            if (module.Length > 0) {

                this.Module =
                    this.Module.Union(module).ToArray<Module>();

                if (this.ModuleAdded != null)
                    this.ModuleAdded(this, new EventArgDevice<Module>(module));
            }


        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Module")]
        public Module[] Module {
            get {
                if (this.moduleField == null) 
                    return new Module[] { };
                return this.moduleField;
            }
            set {
                this.moduleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property {
            get {
                if (this.propertyField == null)
                    return new Property[] { };
                return this.propertyField;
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
