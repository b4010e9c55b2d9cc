namespace SollaRo.CommonServicesReference.DocProcessSvc {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DocProcessServiceClient : System.ServiceModel.ClientBase<IDocProcessService>, IDocProcessService {
        
        public DocProcessServiceClient() {
        }
        
        public DocProcessServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DocProcessServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DocProcessServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DocProcessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<ClassesFillInFormDialogField> BuildDialogFormFields(System.IO.MemoryStream memStream, string extension) {
            return base.Channel.BuildDialogFormFields(memStream, extension);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.List<ClassesFillInFormDialogField>> BuildDialogFormFieldsAsync(System.IO.MemoryStream memStream, string extension) {
            return base.Channel.BuildDialogFormFieldsAsync(memStream, extension);
        }
    }
}
