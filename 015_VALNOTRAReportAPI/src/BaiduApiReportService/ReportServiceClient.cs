// Baidu SEM v3 ReportService proxy (client, messages and data types), written in the svcutil form of
// the interface beside it, with only the members that the wrappers in Baidu/ and their callers use.
#pragma warning disable 1591

namespace VALNOTRA.Report.API.BaiduApiReportService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReportServiceClient : System.ServiceModel.ClientBase<ReportService>, ReportService {
        
        public ReportServiceClient() {
            this.Endpoint.Behaviors.Add(new VALNOTRA.Report.API.BaiduSoapHeaderBehavior());
        }
        
        public ReportServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReportServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRealTimeDataResponse ReportService.getRealTimeData(getRealTimeDataRequest request) {
            return base.Channel.getRealTimeData(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getProfessionalReportIdResponse ReportService.getProfessionalReportId(getProfessionalReportIdRequest request) {
            return base.Channel.getProfessionalReportId(request);
        }
        
        public ResHeader getProfessionalReportId(AuthHeader AuthHeader, ReportRequestType reportRequestType, out string reportId) {
            getProfessionalReportIdRequest inValue = new getProfessionalReportIdRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.reportRequestType = reportRequestType;
            getProfessionalReportIdResponse retVal = ((ReportService)(this)).getProfessionalReportId(inValue);
            reportId = retVal.reportId;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getReportStateResponse ReportService.getReportState(getReportStateRequest request) {
            return base.Channel.getReportState(request);
        }
        
        public ResHeader getReportState(AuthHeader AuthHeader, string reportId, out int isGenerated) {
            getReportStateRequest inValue = new getReportStateRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.reportId = reportId;
            getReportStateResponse retVal = ((ReportService)(this)).getReportState(inValue);
            isGenerated = retVal.isGenerated;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getReportFileUrlResponse ReportService.getReportFileUrl(getReportFileUrlRequest request) {
            return base.Channel.getReportFileUrl(request);
        }
        
        public ResHeader getReportFileUrl(AuthHeader AuthHeader, string reportId, out string reportFilePath) {
            getReportFileUrlRequest inValue = new getReportFileUrlRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.reportId = reportId;
            getReportFileUrlResponse retVal = ((ReportService)(this)).getReportFileUrl(inValue);
            reportFilePath = retVal.reportFilePath;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRealTimeQueryDataResponse ReportService.getRealTimeQueryData(getRealTimeQueryDataRequest request) {
            return base.Channel.getRealTimeQueryData(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getRealTimePairDataResponse ReportService.getRealTimePairData(getRealTimePairDataRequest request) {
            return base.Channel.getRealTimePairData(request);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getProfessionalReportIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getProfessionalReportIdRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public ReportRequestType reportRequestType;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getProfessionalReportIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getProfessionalReportIdResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string reportId;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReportStateRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getReportStateRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string reportId;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReportStateResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getReportStateResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public int isGenerated;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReportFileUrlRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getReportFileUrlRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string reportId;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getReportFileUrlResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getReportFileUrlResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string reportFilePath;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRealTimeQueryDataRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getRealTimeQueryDataRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRealTimeQueryDataResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getRealTimeQueryDataResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRealTimePairDataRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getRealTimePairDataRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRealTimePairDataResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getRealTimePairDataResponse { }
    
    /// <summary>
    /// 专业报告请求
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class ReportRequestType {
        
        [System.Xml.Serialization.XmlElementAttribute("performanceData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] performanceData { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public System.DateTime startDate { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public System.DateTime endDate { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public bool idOnly { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idOnlySpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public int levelOfDetails { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool levelOfDetailsSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public int reportType { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public int statRange { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statRangeSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public int device { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deviceSpecified { get; set; }
    }
    
    /// <summary>
    /// 实时数据请求
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class RealTimeRequestType {
    }
    
    /// <summary>
    /// 实时数据结果
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class RealTimeResultType {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
    public partial class AuthHeader {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string username { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string password { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string token { get; set; }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
    public partial class ResHeader {
        
        [System.Xml.Serialization.XmlElementAttribute("failures", Order=0)]
        public Failure[] failures { get; set; }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
    public partial class Failure {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int code { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string message { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string position { get; set; }
    }
}

#pragma warning restore 1591
