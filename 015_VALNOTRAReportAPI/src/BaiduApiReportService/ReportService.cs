namespace VALNOTRA.Report.API.BaiduApiReportService {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.baidu.com/valnotra/sms/v3", ConfigurationName="BaiduApiReportService.ReportService")]
    public interface ReportService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/ReportService/getRealTimeData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getRealTimeDataResponse getRealTimeData(getRealTimeDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/ReportService/getProfessionalReportId", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getProfessionalReportIdResponse getProfessionalReportId(getProfessionalReportIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/ReportService/getReportState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getReportStateResponse getReportState(getReportStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/ReportService/getReportFileUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getReportFileUrlResponse getReportFileUrl(getReportFileUrlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/ReportService/getRealTimeQueryData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getRealTimeQueryDataResponse getRealTimeQueryData(getRealTimeQueryDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.baidu.com/valnotra/sms/v3/ReportService/getRealTimePairData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getRealTimePairDataResponse getRealTimePairData(getRealTimePairDataRequest request);
    }
}
