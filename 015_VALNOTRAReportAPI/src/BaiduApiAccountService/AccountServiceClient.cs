namespace VALNOTRA.Report.API.BaiduApiAccountService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AccountServiceClient : System.ServiceModel.ClientBase<AccountService>, AccountService {
        public AccountServiceClient() {
            this.Endpoint.Behaviors.Add(new VALNOTRA.Report.API.BaiduSoapHeaderBehavior());
        }
        
        public AccountServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AccountServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AccountServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AccountServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAccountInfoResponse AccountService.getAccountInfo(getAccountInfoRequest request) {
            return base.Channel.getAccountInfo(request);
        }
        
        public VALNOTRA.Report.API.BaiduApiAccountService.ResHeader getAccountInfo(VALNOTRA.Report.API.BaiduApiAccountService.AuthHeader AuthHeader, string[] requestData,
                        int extended, out VALNOTRA.Report.API.BaiduApiAccountService.AccountInfoType accountInfoType) {
            getAccountInfoRequest inValue = new getAccountInfoRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.requestData = requestData;
            inValue.extended = extended;
            VALNOTRA.Report.API.BaiduApiAccountService.getAccountInfoResponse retVal = ((AccountService)(this)).getAccountInfo(inValue);
            accountInfoType = retVal.accountInfoType;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateAccountInfoResponse AccountService.updateAccountInfo(updateAccountInfoRequest request) {
            return base.Channel.updateAccountInfo(request);
        }
        
        public VALNOTRA.Report.API.BaiduApiAccountService.ResHeader updateAccountInfo(VALNOTRA.Report.API.BaiduApiAccountService.AuthHeader AuthHeader, ref VALNOTRA.Report.API.BaiduApiAccountService.AccountInfoType accountInfoType, int extended) {
            updateAccountInfoRequest inValue = new updateAccountInfoRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.accountInfoType = accountInfoType;
            inValue.extended = extended;
            VALNOTRA.Report.API.BaiduApiAccountService.updateAccountInfoResponse retVal = ((AccountService)(this)).updateAccountInfo(inValue);
            accountInfoType = retVal.accountInfoType;
            return retVal.ResHeader;
        }
    }
}
