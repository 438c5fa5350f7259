// Baidu SEM v3 CampaignService proxy (client, messages and data types), written in the svcutil form of
// the interface beside it, with only the members that the wrappers in Baidu/ and their callers use.
#pragma warning disable 1591

namespace VALNOTRA.Report.API.BaiduApiCampaignService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CampaignServiceClient : System.ServiceModel.ClientBase<CampaignService>, CampaignService {
        
        public CampaignServiceClient() {
            this.Endpoint.Behaviors.Add(new VALNOTRA.Report.API.BaiduSoapHeaderBehavior());
        }
        
        public CampaignServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CampaignServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllCampaignIdResponse CampaignService.getAllCampaignId(getAllCampaignIdRequest request) {
            return base.Channel.getAllCampaignId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCampaignByCampaignIdResponse CampaignService.getCampaignByCampaignId(getCampaignByCampaignIdRequest request) {
            return base.Channel.getCampaignByCampaignId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllCampaignResponse CampaignService.getAllCampaign(getAllCampaignRequest request) {
            return base.Channel.getAllCampaign(request);
        }
        
        public ResHeader getAllCampaign(AuthHeader AuthHeader, int extended, out CampaignType[] campaignTypes) {
            getAllCampaignRequest inValue = new getAllCampaignRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.extended = extended;
            getAllCampaignResponse retVal = ((CampaignService)(this)).getAllCampaign(inValue);
            campaignTypes = retVal.campaignTypes;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addCampaignResponse CampaignService.addCampaign(addCampaignRequest request) {
            return base.Channel.addCampaign(request);
        }
        
        public ResHeader addCampaign(AuthHeader AuthHeader, ref CampaignType[] campaignTypes, int extended) {
            addCampaignRequest inValue = new addCampaignRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.campaignTypes = campaignTypes;
            inValue.extended = extended;
            addCampaignResponse retVal = ((CampaignService)(this)).addCampaign(inValue);
            campaignTypes = retVal.campaignTypes;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateCampaignResponse CampaignService.updateCampaign(updateCampaignRequest request) {
            return base.Channel.updateCampaign(request);
        }
        
        public ResHeader updateCampaign(AuthHeader AuthHeader, ref CampaignType[] campaignTypes, int extended) {
            updateCampaignRequest inValue = new updateCampaignRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.campaignTypes = campaignTypes;
            inValue.extended = extended;
            updateCampaignResponse retVal = ((CampaignService)(this)).updateCampaign(inValue);
            campaignTypes = retVal.campaignTypes;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteCampaignResponse CampaignService.deleteCampaign(deleteCampaignRequest request) {
            return base.Channel.deleteCampaign(request);
        }
        
        public ResHeader deleteCampaign(AuthHeader AuthHeader, long[] campaignIds, out int result) {
            deleteCampaignRequest inValue = new deleteCampaignRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.campaignIds = campaignIds;
            deleteCampaignResponse retVal = ((CampaignService)(this)).deleteCampaign(inValue);
            result = retVal.result;
            return retVal.ResHeader;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllCampaignRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllCampaignRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public int extended;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllCampaignResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllCampaignResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CampaignType[] campaignTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addCampaignRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class addCampaignRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CampaignType[] campaignTypes;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public int extended;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addCampaignResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class addCampaignResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CampaignType[] campaignTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateCampaignRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateCampaignRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CampaignType[] campaignTypes;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public int extended;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateCampaignResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateCampaignResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("campaignTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CampaignType[] campaignTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteCampaignRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class deleteCampaignRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("campaignIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public long[] campaignIds;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteCampaignResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class deleteCampaignResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public int result;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllCampaignIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllCampaignIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllCampaignIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllCampaignIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCampaignByCampaignIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCampaignByCampaignIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCampaignByCampaignIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCampaignByCampaignIdResponse { }
    
    /// <summary>
    /// 推广计划
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class CampaignType {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public long campaignId { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool campaignIdSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string campaignName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public double budget { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool budgetSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("regionTarget", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public int[] regionTarget { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("excludeIp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string[] excludeIp { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("negativeWords", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string[] negativeWords { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("exactNegativeWords", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string[] exactNegativeWords { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("schedule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public ScheduleType[] schedule { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public int showProb { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showProbSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public double priceRatio { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool priceRatioSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public bool pause { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pauseSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public int status { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified { get; set; }
    }
    
    /// <summary>
    /// 推广时段
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class ScheduleType {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public long weekDay { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public long startHour { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public long endHour { get; set; }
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
