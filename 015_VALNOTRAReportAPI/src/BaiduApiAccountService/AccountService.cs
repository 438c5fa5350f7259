// Baidu SEM v3 AccountService proxy (contract, messages and data types), written in the svcutil
// form of AccountServiceClient.cs with only the members that the client and its callers use.
#pragma warning disable 1591

namespace VALNOTRA.Report.API.BaiduApiAccountService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", ConfigurationName="BaiduApiAccountService.AccountService")]
    public interface AccountService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/AccountService/getAccountInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAccountInfoResponse getAccountInfo(getAccountInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/AccountService/updateAccountInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        updateAccountInfoResponse updateAccountInfo(updateAccountInfoRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAccountInfoRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAccountInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute("requestData", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public string[] requestData;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public int extended;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAccountInfoResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class getAccountInfoResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public AccountInfoType accountInfoType;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateAccountInfoRequest", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateAccountInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public AuthHeader AuthHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public AccountInfoType accountInfoType;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=1)]
        public int extended;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateAccountInfoResponse", WrapperNamespace="https://api.baidu.com/valnotra/sms/v3", IsWrapped=true)]
    public class updateAccountInfoResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://api.baidu.com/valnotra/common/v2")]
        public ResHeader ResHeader;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", Order=0)]
        public AccountInfoType accountInfoType;
    }
    
    /// <summary>
    /// 账户信息
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class AccountInfoType {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public long userid { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public double balance { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public double cost { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public double payment { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public int budgetType { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool budgetTypeSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public double budget { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool budgetSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("regionTarget", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public int[] regionTarget { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("excludeIp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string[] excludeIp { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("openDomains", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string[] openDomains { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public string regDomain { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("budgetOfflineTime", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public OfflineTimeType[] budgetOfflineTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("weeklyBudget", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public double[] weeklyBudget { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=12)]
        public int userStat { get; set; }
    }
    
    /// <summary>
    /// 预算下线时间
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3")]
    public partial class OfflineTimeType {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public int flag { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public System.DateTime time { get; set; }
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
