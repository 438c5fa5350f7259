/*
 * Fetches a remote JSON crawler configuration over HTTP GET and returns its values only when the
 * remote version differs from the caller's. GetCrawlerConfig fetches the text through HttpGet,
 * checks the status, reads the "default" object and compares its CrawlerConfigVersion. One shared
 * instance is exposed through Instance.
 */
namespace VALNOTRA.Baidu.Medical.Business
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.IO;
	using System.Net;

	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	public class CrawlerConfigUpgrader
	{
		private const string RefererUrlFormat = "http://app.crawlerconfig.example/baidumedicalbidding/crawler/config";

		/// <summary>
		/// Built once at type initialization; with the private constructor, Instance is the only
		/// way to get an object.
		/// </summary>
		private static readonly CrawlerConfigUpgrader DefalutInstance = new CrawlerConfigUpgrader();

		public static CrawlerConfigUpgrader Instance
		{
			get
			{
				return DefalutInstance;
			}
		}

		private CrawlerConfigUpgrader()
		{
		}

		public Dictionary<string, string> GetCrawlerConfig(int currentVersion)
		{
			Dictionary<string, string> latestConfigMap = new Dictionary<string, string>();
			Dictionary<string, string> remoteConfigMap = new Dictionary<string, string>();

			try
			{
				string retString = HttpGet(RefererUrlFormat);
				var json = JObject.Parse(retString);
				var statusText = json["status"].ToString();
				// Any status other than "0" returns null, the same result as no upgrade.
				if (statusText != "0")
				{
					return null;
				}
				
				var configJObj = json["config"];
				
				// Takes the first child of "config", then the first value under its "default" key;
				// a missing key or empty config throws.
				var jObj = configJObj.Children().ToList()[0].Children()["default"].ToList()[0];
				string defaultText = jObj.ToString();
				remoteConfigMap = JsonConvert.DeserializeObject<Dictionary<string, string>>(defaultText);

				// Throws if the version key is absent or not an integer.
				int newVersion = int.Parse(remoteConfigMap["CrawlerConfigVersion"]);
				//如果有升级
				if (newVersion != currentVersion)
				{
					foreach (var kvp in remoteConfigMap)
					{
						// Turns each newline into a literal backslash-n, so "a\nb" becomes
						// "a\\nb".
						latestConfigMap.Add(kvp.Key, kvp.Value.Replace("\n", "\\n"));
					}

					return latestConfigMap;
				}

				return null;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private string HttpGet(string url)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "GET";
				request.ContentType = "text/html;charset=UTF-8";

				HttpWebResponse response = (HttpWebResponse)request.GetResponse();
				Stream myResponseStream = response.GetResponseStream();
				// The body is decoded as UTF-8 whatever charset the response declares.
				StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("utf-8"));
				string retString = myStreamReader.ReadToEnd();
				myStreamReader.Close();
				myResponseStream.Close();
				response.Close();

				return retString;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
