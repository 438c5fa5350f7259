#pragma warning disable 1591

namespace VALNOTRA.Report.API.BaiduApiReportService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRealTimeDataResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getRealTimeDataResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public VALNOTRA.Report.API.BaiduApiReportService.ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("realTimeResultTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public VALNOTRA.Report.API.BaiduApiReportService.RealTimeResultType[] realTimeResultTypes;
        
        public getRealTimeDataResponse() {
        }
        
        public getRealTimeDataResponse(VALNOTRA.Report.API.BaiduApiReportService.ResHeader ResHeader, VALNOTRA.Report.API.BaiduApiReportService.RealTimeResultType[] realTimeResultTypes) {
            this.ResHeader = ResHeader;
            this.realTimeResultTypes = realTimeResultTypes;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRealTimeDataRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getRealTimeDataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public VALNOTRA.Report.API.BaiduApiReportService.AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public VALNOTRA.Report.API.BaiduApiReportService.RealTimeRequestType realTimeRequestTypes;
        
        public getRealTimeDataRequest() {
        }
        
        public getRealTimeDataRequest(VALNOTRA.Report.API.BaiduApiReportService.AuthHeader AuthHeader, VALNOTRA.Report.API.BaiduApiReportService.RealTimeRequestType realTimeRequestTypes) {
            this.AuthHeader = AuthHeader;
            this.realTimeRequestTypes = realTimeRequestTypes;
        }
    }
}

#pragma warning restore 1591
