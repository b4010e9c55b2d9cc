namespace SollaRo.CommonServicesReference.CostSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CostSvc.ICost")]
    public interface ICost {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/ClearCacheOfType", ReplyAction="http://tempuri.org/ICost/ClearCacheOfTypeResponse")]
        void ClearCacheOfType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/ClearCacheOfType", ReplyAction="http://tempuri.org/ICost/ClearCacheOfTypeResponse")]
        System.Threading.Tasks.Task ClearCacheOfTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/GetAllCosts", ReplyAction="http://tempuri.org/ICost/GetAllCostsResponse")]
        Cost[] GetAllCosts(string accountKey, int page);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/GetAllCosts", ReplyAction="http://tempuri.org/ICost/GetAllCostsResponse")]
        System.Threading.Tasks.Task<Cost[]> GetAllCostsAsync(string accountKey, int page);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/GetAllCostsPaged", ReplyAction="http://tempuri.org/ICost/GetAllCostsPagedResponse")]
        Cost[] GetAllCostsPaged(string accountKey, int page, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/GetAllCostsPaged", ReplyAction="http://tempuri.org/ICost/GetAllCostsPagedResponse")]
        System.Threading.Tasks.Task<Cost[]> GetAllCostsPagedAsync(string accountKey, int page, System.Nullable<int> startPosition, int recordCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/GetCost", ReplyAction="http://tempuri.org/ICost/GetCostResponse")]
        Cost GetCost(string costID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/GetCost", ReplyAction="http://tempuri.org/ICost/GetCostResponse")]
        System.Threading.Tasks.Task<Cost> GetCostAsync(string costID, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/AddCost", ReplyAction="http://tempuri.org/ICost/AddCostResponse")]
        Cost AddCost(Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/AddCost", ReplyAction="http://tempuri.org/ICost/AddCostResponse")]
        System.Threading.Tasks.Task<Cost> AddCostAsync(Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/UpdateCost", ReplyAction="http://tempuri.org/ICost/UpdateCostResponse")]
        Cost UpdateCost(Cost cost, string accountKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICost/UpdateCost", ReplyAction="http://tempuri.org/ICost/UpdateCostResponse")]
        System.Threading.Tasks.Task<Cost> UpdateCostAsync(Cost cost, string accountKey);
    }
}
