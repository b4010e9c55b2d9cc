namespace SollaRo.CommonServicesReference.CustomFldSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomFieldDefinition", Namespace="http://schemas.datacontract.org/2004/07/SollaRo.MppService2015.WFMDataTypes")]
    public class CustomFieldDefinition : WFMBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LinkUrlField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OptionsField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] OptionsValuesField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypeField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseClientField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseContactField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseJobField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseLeadField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseSupplierField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueElementField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkUrl {
            get {
                return this.LinkUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.LinkUrlField, value) != true)) {
                    this.LinkUrlField = value;
                    this.RaisePropertyChanged("LinkUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Options {
            get {
                return this.OptionsField;
            }
            set {
                if ((object.ReferenceEquals(this.OptionsField, value) != true)) {
                    this.OptionsField = value;
                    this.RaisePropertyChanged("Options");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] OptionsValues {
            get {
                return this.OptionsValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.OptionsValuesField, value) != true)) {
                    this.OptionsValuesField = value;
                    this.RaisePropertyChanged("OptionsValues");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TypeField, value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseClient {
            get {
                return this.UseClientField;
            }
            set {
                if ((this.UseClientField.Equals(value) != true)) {
                    this.UseClientField = value;
                    this.RaisePropertyChanged("UseClient");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseContact {
            get {
                return this.UseContactField;
            }
            set {
                if ((this.UseContactField.Equals(value) != true)) {
                    this.UseContactField = value;
                    this.RaisePropertyChanged("UseContact");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseJob {
            get {
                return this.UseJobField;
            }
            set {
                if ((this.UseJobField.Equals(value) != true)) {
                    this.UseJobField = value;
                    this.RaisePropertyChanged("UseJob");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseLead {
            get {
                return this.UseLeadField;
            }
            set {
                if ((this.UseLeadField.Equals(value) != true)) {
                    this.UseLeadField = value;
                    this.RaisePropertyChanged("UseLead");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseSupplier {
            get {
                return this.UseSupplierField;
            }
            set {
                if ((this.UseSupplierField.Equals(value) != true)) {
                    this.UseSupplierField = value;
                    this.RaisePropertyChanged("UseSupplier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueElement {
            get {
                return this.ValueElementField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueElementField, value) != true)) {
                    this.ValueElementField = value;
                    this.RaisePropertyChanged("ValueElement");
                }
            }
        }
    }
}
