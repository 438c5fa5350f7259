/*
 * Fetches one day's search-keyword rows for an account from an HTTP endpoint that returns JSON and
 * deserializes them into SearckKeyword objects. Callers reach it through a single shared instance.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using VALNOTRA.Report.Common.SearchKeyword;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.BLL.Comm;

namespace VALNOTRA.Report.BLL
{
    public class SearchKeywordProvider
    {

        #region 静态属性

        private static readonly SearchKeywordProvider Service = new SearchKeywordProvider();
        /// <summary>
        /// Every access returns the one instance created in the static field.
        /// </summary>
        public static SearchKeywordProvider Default
        {
            get { return SearchKeywordProvider.Service; }

        }

        #endregion

        /// <summary>
        /// Returns whatever JsonDeserialize yields for the response text; SearchKeywordDownloader
        /// skips a day when this is null.
        /// </summary>
        public List<SearckKeyword> GetSearchKeywordByDaily(DateTime date,
            long accountId, SearchEngineType searchEngineType)
        {
          
            // The path holds the account id, the date formatted as yyyy-MM-dd and the engine
            // enum's numeric value, in that order.
            string url = "http://skapi-host.example/apisk/get/" + accountId + "/" + date.ToString("yyyy-MM-dd") + "/" + (int)searchEngineType;
            //获取数据
            string jsonData = GetJsonData(url);
            var skList = JsonHelper.JsonDeserialize
                <List<SearckKeyword>>(jsonData);

            return skList;
        }

        /// <summary>
        /// Performs a GET and reads the whole body as UTF-8 text.
        /// </summary>
        private string GetJsonData(string url)
        {
            var responseText = string.Empty;
            var webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
            webRequest.Method = "GET";
            var response = (HttpWebResponse)webRequest.GetResponse();
            using (Stream ss = response.GetResponseStream())
            {
                // If there is no response stream, the method returns an empty string.
                if (ss != null)
                {
                    using (var readerStream = new StreamReader(ss, System.Text.Encoding.UTF8))
                    {
                        responseText = readerStream.ReadToEnd();
                    }
                }
            }
            return responseText;


        }
    }
}
