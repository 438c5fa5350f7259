namespace VALNOTRA.Report.API.BaiduApiBulkJobService {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", ConfigurationName="BaiduApiBulkJobService.BulkJobService")]
    public interface BulkJobService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getFileState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getFileStateResponse getFileState(getFileStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getAllChangedObjects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAllChangedObjectsResponse getAllChangedObjects(getAllChangedObjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getChangedItemId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChangedItemIdResponse getChangedItemId(getChangedItemIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getFilePath", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getFilePathResponse getFilePath(getFilePathRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getChangedCampaignId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChangedCampaignIdResponse getChangedCampaignId(getChangedCampaignIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getChangedId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChangedIdResponse getChangedId(getChangedIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getChangedNewCreativeId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChangedNewCreativeIdResponse getChangedNewCreativeId(getChangedNewCreativeIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getChangedScale", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChangedScaleResponse getChangedScale(getChangedScaleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getAllObjects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAllObjectsResponse getAllObjects(getAllObjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getChangedAdgroupId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChangedAdgroupIdResponse getChangedAdgroupId(getChangedAdgroupIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/getSelectedObjects", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSelectedObjectsResponse getSelectedObjects(getSelectedObjectsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/BulkJobService/cancelDownload", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        cancelDownloadResponse cancelDownload(cancelDownloadRequest request);
    }
}
