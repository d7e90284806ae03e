namespace Zaldato.XML.ProssesData {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System;
    using System.Linq;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "x-schema:ProcessDataSchema.xml", IsNullable = false)]
    public class Module {

        private Module[] subModuleField;

        private Signal[] signalField;

        private SignalAcyclic[] signalAcyclicField;

        private Property[] propertyField;

        private string systemTagField;

        private string displayNameField;

        private string moduleTypeField;

        private string moduleAddressField;

        private string moduleAccessPathField;

        private byte statusTypeField;

        private bool statusTypeFieldSpecified;

        private System.Xml.XmlElement[] anyElementField;

        private System.Xml.XmlAttribute[] anyAttributeField;

        public override bool Equals(object obj) {
            if (obj == null || this.GetType() != obj.GetType()) {
                return false;
            }

            return systemTag == ((Module)(obj)).systemTag;
        }
        public override int GetHashCode() {
            return systemTag.GetHashCode();
        }
        public void Update(Module module) {
            if (this.systemTag == module.systemTag) {
                Remove(this.SubModule.Except(module.SubModule).ToArray());
                foreach (var subModule in this.SubModule.Intersect(module.SubModule)) {
                    subModule.Update(module.SubModule.First(m => m.GetHashCode() == subModule.GetHashCode()));
                }
                Add(module.SubModule.Except(this.SubModule).ToArray());

                Remove(this.Signal.Except(module.Signal).ToArray());
                foreach (var signal in this.Signal.Intersect(module.Signal)) {
                    signal.Update(module.Signal.First(m => m.GetHashCode() == signal.GetHashCode()));
                }
                Add(module.Signal.Except(this.Signal).ToArray());

                Remove(this.SignalAcyclic.Except(module.SignalAcyclic).ToArray());
                foreach (var signalAcyclic in this.SignalAcyclic.Intersect(module.SignalAcyclic)) {
                    signalAcyclic.Update(module.SignalAcyclic.First(s => s.GetHashCode() == signalAcyclic.GetHashCode()));
                }
                Add(module.SignalAcyclic.Except(this.SignalAcyclic).ToArray());

                Remove(this.Property.Except(module.Property).ToArray());
                foreach (var property in this.Property.Intersect(module.Property)) {
                    property.Update(module.Property.First(m => m.GetHashCode() == property.GetHashCode()));
                }
                Add(module.Property.Except(this.Property).ToArray());


                this.displayName = module.displayName;
                this.moduleType = module.moduleType;
                this.moduleAddress = module.moduleAddress;
                this.moduleAccessPath = module.moduleAccessPath;
                this.statusType = module.statusType;
                this.statusTypeSpecified = module.statusTypeSpecified;
            }
        }
        public event EventHandler<EventArgDevice<Property>> PropertyRemoved;
        public void Remove(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Except(objColl).ToArray();
                EventHandler<EventArgDevice<Property>> handler = PropertyRemoved;
                if (handler != null)
                    handler(this, new EventArgDevice<Property>(objColl));
            }
        }
        public event EventHandler<EventArgDevice<Property>> PropertyAdded;
        public void Add(Property[] objColl) {
            if (objColl.Length > 0) {
                this.Property = this.Property.Union(objColl).ToArray();
                EventHandler<EventArgDevice<Property>> handler = PropertyAdded;
                if (handler != null)
                    handler(this, new EventArgDevice<Property>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<SignalAcyclic>> SignalAcyclicRemoved;
        public void Remove(SignalAcyclic[] objColl) {
            if (objColl.Length > 0) {
                this.SignalAcyclic = this.SignalAcyclic.Except(objColl).ToArray();
                EventHandler<EventArgDevice<SignalAcyclic>> handler = SignalAcyclicRemoved;
                if (handler != null)
                    handler(this, new EventArgDevice<SignalAcyclic>(objColl));
            }
        }
        public event EventHandler<EventArgDevice<SignalAcyclic>> SignalAcyclicAdded;
        public void Add(SignalAcyclic[] objColl) {
            if (objColl.Length > 0) {
                this.SignalAcyclic = this.SignalAcyclic.Union(objColl).ToArray();
                EventHandler<EventArgDevice<SignalAcyclic>> handler = SignalAcyclicAdded;
                if (handler != null)
                    handler(this, new EventArgDevice<SignalAcyclic>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<Signal>> SignalRemoved;
        public void Remove(Signal[] objColl) {
            if (objColl.Length > 0) {
                this.Signal = this.Signal.Except(objColl).ToArray();
                EventHandler<EventArgDevice<Signal>> handler = SignalRemoved;
                if (handler != null)
                    handler(this, new EventArgDevice<Signal>(objColl));
            }
        }
        public event EventHandler<EventArgDevice<Signal>> SignalAdded;
        public void Add(Signal[] objColl) {
            if (objColl.Length > 0) {
                this.Signal = this.Signal.Union(objColl).ToArray();
                EventHandler<EventArgDevice<Signal>> handler = SignalAdded;
                if (handler != null)
                    handler(this, new EventArgDevice<Signal>(objColl));
            }
        }

        public event EventHandler<EventArgDevice<Module>> ModuleRemoved;
        public void Remove(Module[] objColl) {
            if (objColl.Length > 0) {
                this.SubModule = this.SubModule.Except(objColl).ToArray();
                EventHandler<EventArgDevice<Module>> handler = ModuleRemoved;
                if (handler != null)
                    handler(this, new EventArgDevice<Module>(objColl));
            }
        }
        public event EventHandler<EventArgDevice<Module>> ModuleAdded;
        public void Add(Module[] objColl) {
            if (objColl.Length > 0) {
                this.SubModule = this.SubModule.Union(objColl).ToArray();
                EventHandler<EventArgDevice<Module>> handler = ModuleAdded;
                if (handler != null)
                    handler(this, new EventArgDevice<Module>(objColl));
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Module")]
        public Module[] SubModule {
            get {
                if (this.subModuleField == null) {
                    return new Module[] { };
                }
                return this.subModuleField;
            }
            set {
                this.subModuleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Signal")]
        public Signal[] Signal {
            get {
                if (this.signalField == null) {
                    return new Signal[] { };
                }
                return this.signalField;
            }
            set {
                this.signalField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SignalAcyclic")]
        public SignalAcyclic[] SignalAcyclic {
            get {
                if (this.signalAcyclicField == null) {
                    return new SignalAcyclic[] { };
                }
                return this.signalAcyclicField;
            }
            set {
                this.signalAcyclicField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property {
            get {
                if (this.propertyField == null) {
                    return new Property[] { };
                }
                return this.propertyField;
            }
            set {
                this.propertyField = value;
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
        public string moduleType {
            get {
                return this.moduleTypeField;
            }
            set {
                this.moduleTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string moduleAddress {
            get {
                return this.moduleAddressField;
            }
            set {
                this.moduleAddressField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string moduleAccessPath {
            get {
                return this.moduleAccessPathField;
            }
            set {
                this.moduleAccessPathField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte statusType {
            get {
                return this.statusTypeField;
            }
            set {
                this.statusTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusTypeSpecified {
            get {
                return this.statusTypeFieldSpecified;
            }
            set {
                this.statusTypeFieldSpecified = value;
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

    public class EventArgDevice<T> : EventArgs {
        public EventArgDevice(T[] adapters) {
            Adapters = adapters;
        }

        public T[] Adapters { get; private set; }

    }
}
