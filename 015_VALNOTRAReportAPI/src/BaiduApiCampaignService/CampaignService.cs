namespace VALNOTRA.Report.API.BaiduApiCampaignService {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", ConfigurationName="BaiduApiCampaignService.CampaignService")]
    public interface CampaignService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/CampaignService/getAllCampaignId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAllCampaignIdResponse getAllCampaignId(getAllCampaignIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/CampaignService/getCampaignByCampaignId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getCampaignByCampaignIdResponse getCampaignByCampaignId(getCampaignByCampaignIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/CampaignService/getAllCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAllCampaignResponse getAllCampaign(getAllCampaignRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/CampaignService/addCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addCampaignResponse addCampaign(addCampaignRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/CampaignService/updateCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        updateCampaignResponse updateCampaign(updateCampaignRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/CampaignService/deleteCampaign", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteCampaignResponse deleteCampaign(deleteCampaignRequest request);
    }
}
