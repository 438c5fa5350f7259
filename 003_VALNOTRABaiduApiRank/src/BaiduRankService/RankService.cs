// Baidu SEM RankService proxy (contract, messages and the types beside AuthHeader and Failure),
// written in the svcutil form of 015's v3 proxies with only the members that
// BaiduTuiguangApiRankService uses.
#pragma warning disable 1591

namespace VALNOTRA.BaiduApiRank.BaiduRankService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", ConfigurationName="BaiduRankService.RankService")]
    public interface RankService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/RankService/getPreview", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getPreviewResponse getPreview(getPreviewRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPreviewRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getPreviewRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("keyWords", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string[] keyWords;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public int device;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=2)]
        public int region;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=3)]
        public int page;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=4)]
        public int display;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPreviewResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getPreviewResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("previewInfos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public PreviewInfo[] previewInfos;
    }
    
    /// <summary>
    /// 一个关键词的预览结果页
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class PreviewInfo {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string keyword { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string html { get; set; }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
    public partial class ResHeader {
        
        [System.Xml.Serialization.XmlElementAttribute("failures", Order=0)]
        public Failure[] failures { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int rquota { get; set; }
    }
}

#pragma warning restore 1591
