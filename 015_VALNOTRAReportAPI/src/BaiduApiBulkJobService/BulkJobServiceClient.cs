// Baidu SEM v3 BulkJobService proxy (client, messages and data types), written in the svcutil form of
// the interface beside it, with only the members that the wrappers in Baidu/ and their callers use.
#pragma warning disable 1591

namespace VALNOTRA.Report.API.BaiduApiBulkJobService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BulkJobServiceClient : System.ServiceModel.ClientBase<BulkJobService>, BulkJobService {
        
        public BulkJobServiceClient() {
            this.Endpoint.Behaviors.Add(new VALNOTRA.Report.API.BaiduSoapHeaderBehavior());
        }
        
        public BulkJobServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BulkJobServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFileStateResponse BulkJobService.getFileState(getFileStateRequest request) {
            return base.Channel.getFileState(request);
        }
        
        public ResHeader getFileState(AuthHeader AuthHeader, string fileId, out int isGenerated) {
            getFileStateRequest inValue = new getFileStateRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.fileId = fileId;
            getFileStateResponse retVal = ((BulkJobService)(this)).getFileState(inValue);
            isGenerated = retVal.isGenerated;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllChangedObjectsResponse BulkJobService.getAllChangedObjects(getAllChangedObjectsRequest request) {
            return base.Channel.getAllChangedObjects(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getChangedItemIdResponse BulkJobService.getChangedItemId(getChangedItemIdRequest request) {
            return base.Channel.getChangedItemId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getFilePathResponse BulkJobService.getFilePath(getFilePathRequest request) {
            return base.Channel.getFilePath(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getChangedCampaignIdResponse BulkJobService.getChangedCampaignId(getChangedCampaignIdRequest request) {
            return base.Channel.getChangedCampaignId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getChangedIdResponse BulkJobService.getChangedId(getChangedIdRequest request) {
            return base.Channel.getChangedId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getChangedNewCreativeIdResponse BulkJobService.getChangedNewCreativeId(getChangedNewCreativeIdRequest request) {
            return base.Channel.getChangedNewCreativeId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getChangedScaleResponse BulkJobService.getChangedScale(getChangedScaleRequest request) {
            return base.Channel.getChangedScale(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllObjectsResponse BulkJobService.getAllObjects(getAllObjectsRequest request) {
            return base.Channel.getAllObjects(request);
        }
        
        public ResHeader getAllObjects(AuthHeader AuthHeader, long[] campaignIds, bool includeQuality, bool includeTemp, int format, out string fileId) {
            getAllObjectsRequest inValue = new getAllObjectsRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.campaignIds = campaignIds;
            inValue.includeQuality = includeQuality;
            inValue.includeTemp = includeTemp;
            inValue.format = format;
            getAllObjectsResponse retVal = ((BulkJobService)(this)).getAllObjects(inValue);
            fileId = retVal.fileId;
            return retVal.ResHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getChangedAdgroupIdResponse BulkJobService.getChangedAdgroupId(getChangedAdgroupIdRequest request) {
            return base.Channel.getChangedAdgroupId(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getSelectedObjectsResponse BulkJobService.getSelectedObjects(getSelectedObjectsRequest request) {
            return base.Channel.getSelectedObjects(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelDownloadResponse BulkJobService.cancelDownload(cancelDownloadRequest request) {
            return base.Channel.cancelDownload(request);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllObjectsRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllObjectsRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("campaignIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public long[] campaignIds;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public bool includeQuality;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=2)]
        public bool includeTemp;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=3)]
        public int format;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllObjectsResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllObjectsResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string fileId;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFileStateRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getFileStateRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string fileId;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFileStateResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getFileStateResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public int isGenerated;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFilePathRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getFilePathRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string fileId;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getFilePathResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getFilePathResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string accountFilePath;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public string campaignFilePath;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=2)]
        public string adgroupFilePath;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=3)]
        public string keywordFilePath;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=4)]
        public string creativeFilePath;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllChangedObjectsRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllChangedObjectsRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAllChangedObjectsResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAllChangedObjectsResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedItemIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedItemIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedItemIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedItemIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedCampaignIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedCampaignIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedCampaignIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedCampaignIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedNewCreativeIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedNewCreativeIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedNewCreativeIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedNewCreativeIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedScaleRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedScaleRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedScaleResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedScaleResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedAdgroupIdRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedAdgroupIdRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getChangedAdgroupIdResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getChangedAdgroupIdResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSelectedObjectsRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getSelectedObjectsRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSelectedObjectsResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getSelectedObjectsResponse { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelDownloadRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class cancelDownloadRequest { }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="cancelDownloadResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class cancelDownloadResponse { }
    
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
