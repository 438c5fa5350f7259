// Baidu SEM v3 CreativeService proxy (client, messages and data types), written in the svcutil form of
// the interface beside it, with only the members that the wrappers in Baidu/ and their callers use.
#pragma warning disable 1591

namespace VALNOTRA.Report.API.BaiduApiCreativeService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CreativeServiceClient : System.ServiceModel.ClientBase<CreativeService>, CreativeService {
        
        public CreativeServiceClient() {
            this.Endpoint.Behaviors.Add(new VALNOTRA.Report.API.BaiduSoapHeaderBehavior());
        }
        
        public CreativeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CreativeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addCreativeResponse CreativeService.addCreative(addCreativeRequest request) {
            return base.Channel.addCreative(request);
        }
        
        public ResHeader addCreative(AuthHeader AuthHeader, ref CreativeType[] creativeTypes) {
            addCreativeRequest inValue = new addCreativeRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.creativeTypes = creativeTypes;
            addCreativeResponse retVal = ((CreativeService)(this)).addCreative(inValue);
            creativeTypes = retVal.creativeTypes;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateCreativeResponse CreativeService.updateCreative(updateCreativeRequest request) {
            return base.Channel.updateCreative(request);
        }
        
        public ResHeader updateCreative(AuthHeader AuthHeader, ref CreativeType[] creativeTypes) {
            updateCreativeRequest inValue = new updateCreativeRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.creativeTypes = creativeTypes;
            updateCreativeResponse retVal = ((CreativeService)(this)).updateCreative(inValue);
            creativeTypes = retVal.creativeTypes;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        activateCreativeResponse CreativeService.activateCreative(activateCreativeRequest request) {
            return base.Channel.activateCreative(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteCreativeResponse CreativeService.deleteCreative(deleteCreativeRequest request) {
            return base.Channel.deleteCreative(request);
        }
        
        public ResHeader deleteCreative(AuthHeader AuthHeader, long[] creativeIds, out int result) {
            deleteCreativeRequest inValue = new deleteCreativeRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.creativeIds = creativeIds;
            deleteCreativeResponse retVal = ((CreativeService)(this)).deleteCreative(inValue);
            result = retVal.result;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCreativeIdByAdgroupIdResponse CreativeService.getCreativeIdByAdgroupId(getCreativeIdByAdgroupIdRequest request) {
            return base.Channel.getCreativeIdByAdgroupId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCreativeByAdgroupIdResponse CreativeService.getCreativeByAdgroupId(getCreativeByAdgroupIdRequest request) {
            return base.Channel.getCreativeByAdgroupId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCreativeByCreativeIdResponse CreativeService.getCreativeByCreativeId(getCreativeByCreativeIdRequest request) {
            return base.Channel.getCreativeByCreativeId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCreativeStatusResponse CreativeService.getCreativeStatus(getCreativeStatusRequest request) {
            return base.Channel.getCreativeStatus(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCreativeStatusZipResponse CreativeService.getCreativeStatusZip(getCreativeStatusZipRequest request) {
            return base.Channel.getCreativeStatusZip(request);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addCreativeRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class addCreativeRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("creativeTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CreativeType[] creativeTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addCreativeResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class addCreativeResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("creativeTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CreativeType[] creativeTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateCreativeRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateCreativeRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("creativeTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CreativeType[] creativeTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateCreativeResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateCreativeResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("creativeTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public CreativeType[] creativeTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteCreativeRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class deleteCreativeRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("creativeIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public long[] creativeIds;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteCreativeResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class deleteCreativeResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public int result;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="activateCreativeRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class activateCreativeRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="activateCreativeResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class activateCreativeResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeIdByAdgroupIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeIdByAdgroupIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeIdByAdgroupIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeIdByAdgroupIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeByAdgroupIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeByAdgroupIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeByAdgroupIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeByAdgroupIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeByCreativeIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeByCreativeIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeByCreativeIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeByCreativeIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeStatusRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeStatusRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeStatusResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeStatusResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeStatusZipRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeStatusZipRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getCreativeStatusZipResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getCreativeStatusZipResponse { }
    
    /// <summary>
    /// 创意
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class CreativeType {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public long creativeId { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creativeIdSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public long adgroupId { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool adgroupIdSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string title { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string description1 { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string description2 { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string pcDestinationUrl { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string pcDisplayUrl { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string mobileDestinationUrl { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string mobileDisplayUrl { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public bool pause { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pauseSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public int status { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified { get; set; }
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
