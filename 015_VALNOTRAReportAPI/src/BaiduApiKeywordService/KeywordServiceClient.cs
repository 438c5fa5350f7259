// Baidu SEM v3 KeywordService proxy (client, messages and data types), written in the svcutil form of
// the interface beside it, with only the members that the wrappers in Baidu/ and their callers use.
#pragma warning disable 1591

namespace VALNOTRA.Report.API.BaiduApiKeywordService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class KeywordServiceClient : System.ServiceModel.ClientBase<KeywordService>, KeywordService {
        
        public KeywordServiceClient() {
            this.Endpoint.Behaviors.Add(new VALNOTRA.Report.API.BaiduSoapHeaderBehavior());
        }
        
        public KeywordServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public KeywordServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        addKeywordResponse KeywordService.addKeyword(addKeywordRequest request) {
            return base.Channel.addKeyword(request);
        }
        
        public ResHeader addKeyword(AuthHeader AuthHeader, ref KeywordType[] keywordTypes, int extended) {
            addKeywordRequest inValue = new addKeywordRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.keywordTypes = keywordTypes;
            inValue.extended = extended;
            addKeywordResponse retVal = ((KeywordService)(this)).addKeyword(inValue);
            keywordTypes = retVal.keywordTypes;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateKeywordResponse KeywordService.updateKeyword(updateKeywordRequest request) {
            return base.Channel.updateKeyword(request);
        }
        
        public ResHeader updateKeyword(AuthHeader AuthHeader, ref KeywordType[] keywordTypes, int extended) {
            updateKeywordRequest inValue = new updateKeywordRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.keywordTypes = keywordTypes;
            inValue.extended = extended;
            updateKeywordResponse retVal = ((KeywordService)(this)).updateKeyword(inValue);
            keywordTypes = retVal.keywordTypes;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteKeywordResponse KeywordService.deleteKeyword(deleteKeywordRequest request) {
            return base.Channel.deleteKeyword(request);
        }
        
        public ResHeader deleteKeyword(AuthHeader AuthHeader, long[] keywordIds, out int result) {
            deleteKeywordRequest inValue = new deleteKeywordRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.keywordIds = keywordIds;
            deleteKeywordResponse retVal = ((KeywordService)(this)).deleteKeyword(inValue);
            result = retVal.result;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        activateKeywordResponse KeywordService.activateKeyword(activateKeywordRequest request) {
            return base.Channel.activateKeyword(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordIdByAdgroupIdResponse KeywordService.getKeywordIdByAdgroupId(getKeywordIdByAdgroupIdRequest request) {
            return base.Channel.getKeywordIdByAdgroupId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordByAdgroupIdResponse KeywordService.getKeywordByAdgroupId(getKeywordByAdgroupIdRequest request) {
            return base.Channel.getKeywordByAdgroupId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordByKeywordIdResponse KeywordService.getKeywordByKeywordId(getKeywordByKeywordIdRequest request) {
            return base.Channel.getKeywordByKeywordId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordStatusResponse KeywordService.getKeywordStatus(getKeywordStatusRequest request) {
            return base.Channel.getKeywordStatus(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordStatusZipResponse KeywordService.getKeywordStatusZip(getKeywordStatusZipRequest request) {
            return base.Channel.getKeywordStatusZip(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordQualityResponse KeywordService.getKeywordQuality(getKeywordQualityRequest request) {
            return base.Channel.getKeywordQuality(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeywordQualityZipResponse KeywordService.getKeywordQualityZip(getKeywordQualityZipRequest request) {
            return base.Channel.getKeywordQualityZip(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getKeyword10QualityResponse KeywordService.getKeyword10Quality(getKeyword10QualityRequest request) {
            return base.Channel.getKeyword10Quality(request);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addKeywordRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class addKeywordRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("keywordTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public KeywordType[] keywordTypes;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public int extended;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addKeywordResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class addKeywordResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("keywordTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public KeywordType[] keywordTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateKeywordRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateKeywordRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("keywordTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public KeywordType[] keywordTypes;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public int extended;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateKeywordResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateKeywordResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("keywordTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public KeywordType[] keywordTypes;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteKeywordRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class deleteKeywordRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("keywordIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public long[] keywordIds;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteKeywordResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class deleteKeywordResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public int result;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="activateKeywordRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class activateKeywordRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="activateKeywordResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class activateKeywordResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordIdByAdgroupIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordIdByAdgroupIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordIdByAdgroupIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordIdByAdgroupIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordByAdgroupIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordByAdgroupIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordByAdgroupIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordByAdgroupIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordByKeywordIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordByKeywordIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordByKeywordIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordByKeywordIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordStatusRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordStatusRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordStatusResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordStatusResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordStatusZipRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordStatusZipRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordStatusZipResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordStatusZipResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordQualityRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordQualityRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordQualityResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordQualityResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordQualityZipRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordQualityZipRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeywordQualityZipResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeywordQualityZipResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeyword10QualityRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeyword10QualityRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getKeyword10QualityResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getKeyword10QualityResponse { }
    
    /// <summary>
    /// 关键词
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class KeywordType {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public long keywordId { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool keywordIdSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public long adgroupId { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool adgroupIdSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string keyword { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public double price { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool priceSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string pcDestinationUrl { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string mobileDestinationUrl { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public int matchType { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool matchTypeSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public int phraseType { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool phraseTypeSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public bool pause { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pauseSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public int status { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool statusSpecified { get; set; }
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
