/*
 * Reads the signed-in account's details from the remote service and supplies a fixed table of
 * region codes and names. GetAccountInfo follows the shared provider steps: post the user id taken
 * from the cookie, retry on network errors, reject empty or HTML replies, then deserialize the
 * data node.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALNOTRA.Medical.Material.Entity;

namespace VALNOTRA.Medical.Material
{
    public class OnlineAccountProvider : OnlineProviderBase
    {
        public OnlineAccountProvider(string httpCookie)
            : base(httpCookie)
        {
        }

        /// <summary>
        ///  获取账户信息
        /// </summary>
        /// <returns></returns>
        public AccountProperty GetAccountInfo()
        {
            AccountProperty account = new AccountProperty();
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                var webUtility = new HttpWebUtility(userId, requestedCookie);
                // Runs through DoRetryFunction, so a WebException or TimeoutException gets one
                // more attempt after a 1 second pause.
                string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestAccountUrl, postData));

                CheckResponseResult(result);//检查返回结果
                JObject obj = JObject.Parse(result);
                JToken data = obj["data"];
                account = JsonConvert.DeserializeObject<AccountProperty>(data.ToString());
            }
            catch (Exception ex)
            {
                // HandleException always rethrows, so the return below is reached only after a
                // successful parse.
                HandleException(ex);
            }
            return account;
        }

        /// <summary>
        /// 获取账户地域信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> GetAreaInfo()
        {
            // A new dictionary is built on each call, so a caller that changes it does not affect
            // later calls.
            Dictionary<int, string> list = new Dictionary<int, string>()
            {
                {1,"北京"},{3,"天津"},{13,"河北"},{22,"内蒙古"},{26,"山西"},{15,"黑龙江"},{18,"吉林"},{21,"辽宁"},
                {2,"上海"},{9,"安徽"},{5,"福建"},{19,"江苏"},{20,"江西"},{25,"山东"},{32,"浙江"},
                {14,"河南"},{16,"湖北"},{17,"湖南"},
                {4,"广东"},{12,"广西"},{8,"海南"},
                {33,"重庆"},{10,"贵州"},{28,"四川"},{29,"西藏"},{31,"云南"},
                {11,"甘肃"},{23,"宁夏"},{24,"青海"},{27,"陕西"},{30,"新疆"},
                {34,"香港"},{35,"台湾"},{36,"澳门"},{7,"日本"},{37,"其他国家"}
            };
            return list;
        }
    }
}
