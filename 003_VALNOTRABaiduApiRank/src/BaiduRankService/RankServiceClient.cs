namespace VALNOTRA.BaiduApiRank.BaiduRankService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RankServiceClient : System.ServiceModel.ClientBase<RankService>, RankService {
        public RankServiceClient() {
            this.Endpoint.Behaviors.Add(new VALNOTRA.Report.API.BaiduSoapHeaderBehavior());
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPreviewResponse RankService.getPreview(getPreviewRequest request) {
            return base.Channel.getPreview(request);
        }
        
        public VALNOTRA.BaiduApiRank.BaiduRankService.ResHeader getPreview(VALNOTRA.BaiduApiRank.BaiduRankService.AuthHeader AuthHeader, string[] keyWords, int device, int region, int page, int display, out VALNOTRA.BaiduApiRank.BaiduRankService.PreviewInfo[] previewInfos) {
            getPreviewRequest inValue = new getPreviewRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.keyWords = keyWords;
            inValue.device = device;
            inValue.region = region;
            inValue.page = page;
            inValue.display = display;
            VALNOTRA.BaiduApiRank.BaiduRankService.getPreviewResponse retVal = ((RankService)(this)).getPreview(inValue);
            previewInfos = retVal.previewInfos;
            return retVal.ResHeader;
        }
    }
}
