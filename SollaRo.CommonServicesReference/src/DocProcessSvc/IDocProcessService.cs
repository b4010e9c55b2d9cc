namespace SollaRo.CommonServicesReference.DocProcessSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DocProcessSvc.IDocProcessService")]
    public interface IDocProcessService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDocProcessService/BuildDialogFormFields", ReplyAction="http://tempuri.org/IDocProcessService/BuildDialogFormFieldsResponse")]
        System.Collections.Generic.List<SollaRo.CommonServicesReference.DocProcessSvc.ClassesFillInFormDialogField> BuildDialogFormFields(System.IO.MemoryStream memStream, string extension);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDocProcessService/BuildDialogFormFields", ReplyAction="http://tempuri.org/IDocProcessService/BuildDialogFormFieldsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<SollaRo.CommonServicesReference.DocProcessSvc.ClassesFillInFormDialogField>> BuildDialogFormFieldsAsync(System.IO.MemoryStream memStream, string extension);
    }
}
