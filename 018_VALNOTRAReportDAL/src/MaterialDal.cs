/*
 * Loads, saves and deletes locally stored advertising material (accounts, plans, units, keywords
 * and creatives) in SQLite tables. Each method branches on the account, plan or object type
 * (BaiduAccount, QihuAccount and their plans, units, keywords and ads), and most SogouAccount
 * branches throw. Read methods build a SQL string, run it through SqlLiteHelper.ExecuteReader and
 * map each row into a model object by parsing the column text. Save methods build REPLACE
 * statements with SQLiteParameter values and run a whole batch through
 * SqlLiteHelper.ExecuteSqlTran. Account tables go through helper overloads without engine or
 * account arguments, while every material table goes through overloads that take the engine type
 * and account id. The LocalStatus column links the flows: saves store it, UpdateObjectsLocalStatus
 * changes it, GetUploadKeywords and GetUploadAds select rows where it is not 0, and
 * UpdateObjectIds renames ids together with the parent links of their children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using VALNOTRA.Report.DAL.Comm;
using VALNOTRA.Report.Model;
using VALNOTRABaiduModel = VALNOTRA.Report.Model.VALNOTRABaiduModel;
using VALNOTRAQihuModel = VALNOTRA.Report.Model.VALNOTRAQihuModel;

namespace VALNOTRA.Report.DAL
{
  /// <summary>
  /// Has no fields, so every call works only from its arguments and the database, and one instance
  /// can serve any account. Read methods map columns by name and parse their text, so a renamed
  /// column, or a NULL in a numeric column, raises an exception from the parse, and the catch
  /// blocks hand it on to the caller unchanged.
  /// </summary>
  internal class MaterialDal : IMaterialDal
  {
    #region Get Material
    /// <summary>
    /// 获取本地已存在的账户计划
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public List<VALNOTRAPlanBase> GetLocalPlans(VALNOTRAAccountBase account, long[] planIds)
    {
      // The catch only rethrows, so a failed query or an unparsable column ends the whole call and
      // no partial list is returned.
      try
      {
        List<VALNOTRAPlanBase> res = new List<VALNOTRAPlanBase>();

        #region Baidu
        // The runtime type of the account picks the table set. An account that matches none of the
        // three checked types falls through every branch and gets the empty list.
        if (account is BaiduAccount)
        {
          string sql = "select * from tblBaiduTuiguangPlan";
          // Null or empty planIds means no filter, so every plan of the account is returned.
          // Example: planIds {3, 7} yields "select * from tblBaiduTuiguangPlan where Id in (3,7)
          // order by name ;".
          if (planIds != null && planIds.Any())
          {
            string[] ids = planIds.Select(p => p.ToString()).ToArray();
            sql += " where Id in (" + string.Join(",", ids) + ")";
          }
          sql += " order by name ;";
          // SearchEngineType.Baidu and account.ID route the query through the helper overload used
          // for all material tables; GetAllAccount reads the account tables through the overload
          // without them. The null is the parameter list, because the statement has no
          // placeholders.
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
          while (reader.Read())
          {
            BaiduPlan obj = new BaiduPlan();
            // AccountId is not a column of the row; it comes from the account argument.
            // UpdateObjectsLocalStatus later reads it from the first object to know which account
            // the ids belong to.
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            obj.Name = reader["Name"].ToString();
            // Status, ShowType and LocalStatus are stored as integers and cast straight to their
            // enums, so a number that is not a defined member still becomes an enum value without
            // error.
            obj.Status = (BaiduPlanStatus)int.Parse(reader["Status"].ToString());
            // Baidu tables store Pause through DbType.Boolean and read it back with
            // Convert.ToBoolean. The Qihu branches store 1 or 0 and compare the text with "1".
            obj.Paused = Convert.ToBoolean(reader["Pause"]);
            obj.Budget = double.Parse(reader["Budget"].ToString());
            // RegionTarget, ExcludeIp and the negative-word lists are flat strings that
            // ObjectUtility.GetArray splits back into arrays. UpdatePlanMaterial writes them with
            // ObjectUtility.GetStringFrom.
            obj.RegionTarget = ObjectUtility.GetArray<int>(reader["RegionTarget"].ToString());
            obj.ShowType = (BaiduPlanShowType)int.Parse(reader["ShowProb"].ToString());
            obj.PriceRatio = float.Parse(reader["PriceRatio"].ToString());
            obj.ExcludeIp = ObjectUtility.GetArray<string>(reader["ExcludeIp"].ToString());
            obj.NegativeWords = ObjectUtility.GetArray<string>(reader["NegativeWords"].ToString());
            obj.ExactNegativeWords = ObjectUtility.GetArray<string>(reader["ExactNegativeWords"].ToString());
            // BudgetOfflineTime and Schedule hold XML. An empty column is skipped, so the property
            // keeps its default and the XML helper is never handed empty text.
            if (!string.IsNullOrEmpty(reader["BudgetOfflineTime"].ToString()))
            {
              obj.BudgetOfflineTime = XmlSerializerHelper.GetObjectFromXml<VALNOTRABaiduModel.BudgetOfflineTime[]>(reader["BudgetOfflineTime"].ToString());
            }
            if (!string.IsNullOrEmpty(reader["Schedule"].ToString()))
            {
              obj.Schedule = XmlSerializerHelper.GetObjectFromXml<VALNOTRABaiduModel.Schedule[]>(reader["Schedule"].ToString());
            }
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());

            res.Add(obj);
          }
        }
        #endregion

        #region Qihu
        else if (account is QihuAccount)
        {
          // The Qihu plan table is read with fewer columns than the Baidu one: there is no
          // ShowProb, PriceRatio, ExcludeIp or negative words. Instead it adds startDate and
          // endDate stored as numeric timestamps.
          string sql = "select * from tblValnotraTuiguangPlan";
          if (planIds != null && planIds.Any())
          {
            string[] ids = planIds.Select(p => p.ToString()).ToArray();
            sql += " where Id in (" + string.Join(",", ids) + ")";
          }
          sql += " order by name ;";
          // This is the same material-table helper path as the Baidu branch, but under
          // SearchEngineType.Qihu.
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
          while (reader.Read())
          {
            QihuPlan obj = new QihuPlan();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            obj.Name = reader["Name"].ToString();
            obj.Status = (QihuPlanStatus)int.Parse(reader["Status"].ToString());
            // Any Pause text other than exactly "1" reads as not paused. That includes "0" and the
            // empty text of a NULL.
            obj.Paused = reader["Pause"].ToString() == "1" ? true : false;
            obj.Budget = double.Parse(reader["Budget"].ToString());
            // DbHelper.GetNoralTimeFromTimeStamp turns the stored number back into a DateTime.
            // UpdatePlanMaterial writes it with DbHelper.ConvertDateTimeToTimeStamp.
            obj.StartDate = DbHelper.GetNoralTimeFromTimeStamp(reader["startDate"].ToString());
            // An endDate of "0" means the plan has no end date and becomes null.
            // UpdatePlanMaterial writes 0 when EndDate has no value, so the two round-trip; any
            // other text is converted as a timestamp.
            obj.EndDate = reader["endDate"].ToString() != "0" ? DbHelper.GetNoralTimeFromTimeStamp(reader["endDate"].ToString()) : (DateTime?)null;
            obj.RegionTarget = ObjectUtility.GetArray<int>(reader["RegionTarget"].ToString());
            if (!string.IsNullOrEmpty(reader["Schedule"].ToString()))
            {
              obj.Schedule = XmlSerializerHelper.GetObjectFromXml<VALNOTRAQihuModel.QihuSchedule[]>(reader["Schedule"].ToString());
            }
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());

            res.Add(obj);
          }
        }
        #endregion

        #region Sogou
        else if (account is SogouAccount)
        {
          // Sogou accounts are not handled by the read methods. The branch throws, and the catch
          // below passes the exception to the caller.
          throw new Exception("Sogou add");
        }
        #endregion

        return res;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    /// <summary>
    /// 获取本地已存在的账户计划单元
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public List<VALNOTRAUnitBase> GetLocalUnits(VALNOTRAAccountBase account, long? planId)
    {
      // A missing planId becomes an empty array, which the array overload treats as no filter. So
      // a null planId returns every unit of the account, not none.
      if (planId.HasValue)
      {
        return GetLocalUnits(account, new long[] { planId.Value });
      }
      else
      {
        return GetLocalUnits(account, new long[] { });
      }
    }
    /// <summary>
    /// 获取本地已存在的账户计划单元
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public List<VALNOTRAUnitBase> GetLocalUnits(VALNOTRAAccountBase account, long[] planIds)
    {
      try
      {
        List<VALNOTRAUnitBase> res = new List<VALNOTRAUnitBase>();

        #region Baidu
        if (account is BaiduAccount)
        {
          string sql = "select * from tblBaiduTuiguangUnit";
          // The filter is on PlanId, not Id, so units are selected by their parent plans. Example:
          // planIds {4} adds " where PlanId in (4)".
          if (planIds != null && planIds.Any())
          {
            string strCondition = " where PlanId in (" + string.Join(",", planIds.Select(id => id.ToString()).ToArray()) + ")";
            sql += strCondition;
          }
          sql += " order by name ;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
          while (reader.Read())
          {
            BaiduUnit obj = new BaiduUnit();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            // ParentID holds the owning plan's id. UpdateUnitMaterial writes it back into the
            // PlanId column.
            obj.ParentID = long.Parse(reader["PlanId"].ToString());
            obj.Name = reader["Name"].ToString();
            obj.Status = (BaiduUnitStatus)int.Parse(reader["Status"].ToString());
            obj.Paused = Convert.ToBoolean(reader["Pause"]);
            obj.NegativeWords = ObjectUtility.GetArray<string>(reader["NegativeWords"].ToString());
            obj.ExactNegativeWords = ObjectUtility.GetArray<string>(reader["ExactNegativeWords"].ToString());
            // UnitPrice is parsed as float. A NULL column gives empty text, float.Parse throws,
            // and the whole read ends.
            obj.Price = float.Parse(reader["UnitPrice"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());

            res.Add(obj);
          }
        }
        #endregion

        #region Qihu
        else if (account is QihuAccount)
        {
          // The inner join adds the plan name, so a unit whose PlanId has no row in
          // tblValnotraTuiguangPlan is left out of the result. u.* keeps the unit's own Id and
          // Name, and the plan's name comes back under the alias planName.
          string sql = " select u.*,p.Name as planName  from tblValnotraTuiguangPlan as p  inner join tblValnotraTuiguangUnit as u on p.[Id]=u.[PlanId] ";
          if (planIds != null && planIds.Any())
          {
            string strCondition = " where PlanId in (" + string.Join(",", planIds.Select(id => id.ToString()).ToArray()) + ")";
            sql += strCondition;
          }
          sql += " order by name;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
          while (reader.Read())
          {
            QihuUnit obj = new QihuUnit();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            // ParentID and, further down, PlanId are both filled from the same PlanId column, so
            // the two properties hold the same number for each unit read here.
            obj.ParentID = long.Parse(reader["PlanId"].ToString());
            obj.Name = reader["Name"].ToString();
            obj.Status = (QihuUnitStatus)int.Parse(reader["Status"].ToString());
            obj.Paused = reader["Pause"].ToString() == "1" ? true : false;
            obj.NegativeWords = ObjectUtility.GetArray<string>(reader["NegativeWords"].ToString());
            obj.ExactNegativeWords = ObjectUtility.GetArray<string>(reader["ExactNegativeWords"].ToString());
            obj.Price = float.Parse(reader["UnitPrice"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            obj.PlanId = long.Parse(reader["PlanId"].ToString());
            // planName is the alias from the join, not a column of the unit table.
            obj.PlanName = reader["planName"].ToString();

            res.Add(obj);
          }
        }
        #endregion

        #region Sogou
        else if (account is SogouAccount)
        {
          throw new Exception("Sogou add");
        }
        #endregion

        return res;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    /// <summary>
    /// 获取本地已存在的账户推广词
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public List<VALNOTRAKeywordBase> GetLocalKeywords(VALNOTRAAccountBase account, long? planId, long? unitId)
    {
      try
      {
        List<VALNOTRAKeywordBase> res = new List<VALNOTRAKeywordBase>();

        #region Baidu
        if (account is BaiduAccount)
        {
          // "where 1=1" is always true, so each optional filter can start with " and" whether or
          // not the other one was added. Example: planId 5 with unitId null gives "... where 1=1
          // and PlanId =5  order by Keyword;". If both are null, every keyword of the account is
          // returned.
          string sql = "select * from tblBaiduTuiguangKeyword where 1=1";
          if (planId.HasValue)
          {
            // The nullable long is concatenated directly. HasValue was checked first, so its text
            // is just the number.
            sql += " and PlanId =" + planId + " ";
          }
          if (unitId.HasValue)
          {
            sql += " and UnitId  =" + unitId + " ";
          }
          sql += " order by Keyword;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
          while (reader.Read())
          {
            BaiduKeyword obj = new BaiduKeyword();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            // A keyword's ParentID is its unit, and its plan is kept separately in PlanID. Both
            // parents are available without a join.
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.PlanID = long.Parse(reader["PlanId"].ToString());
            obj.Name = reader["Keyword"].ToString();
            obj.Status = (BaiduWordStatus)int.Parse(reader["Status"].ToString());
            obj.Paused = Convert.ToBoolean(reader["Pause"]);
            obj.Price = float.Parse(reader["Price"].ToString());
            obj.PcDestinationUrl = reader["PcDestinationUrl"].ToString();
            obj.MobileDestinationUrl = reader["MobileDestinationUrl"].ToString();
            // PcQuality and MobileQuality come from the Quality and Mobilequality columns. Both
            // must hold integer text, or int.Parse throws.
            obj.PcQuality = int.Parse(reader["Quality"].ToString());
            obj.MobileQuality = int.Parse(reader["Mobilequality"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            obj.MatchType = (BaiduWordMatchType)int.Parse(reader["MatchType"].ToString());
            // IsPCTracked and IsMobileTracked are saved as booleans by UpdateKeywordMaterial and
            // read back here with Convert.ToBoolean.
            obj.IsPCTracked = Convert.ToBoolean(reader["IsPCTracked"]);
            obj.IsMobileTracked = Convert.ToBoolean(reader["IsMobileTracked"]);
            res.Add(obj);
          }
        }
        #endregion

        #region Qihu
        else if (account is QihuAccount)
        {
          // The Qihu keyword table stores PlanName and UnitName on each row, written there by
          // UpdateKeywordMaterial, so no join is needed.
          string sql = "select * from tblValnotraTuiguangKeyword where 1=1";
          if (planId.HasValue)
          {
            sql += " and PlanId =" + planId + " ";
          }
          if (unitId.HasValue)
          {
            sql += " and UnitId  =" + unitId + " ";
          }
          sql += " order by Keyword;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
          while (reader.Read())
          {
            QihuKeyword obj = new QihuKeyword();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            obj.Name = reader["Keyword"].ToString();
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.PlanID = long.Parse(reader["PlanId"].ToString());
            obj.MatchType = (QihuWordMatchType)int.Parse(reader["MatchType"].ToString());
            obj.PcLinkUrl = reader["LinkUrl"].ToString();
            obj.PlanName = reader["PlanName"].ToString();
            obj.UnitName = reader["UnitName"].ToString();
            // Only PcQScore is guarded, with empty text becoming 0. MQScore has no such check and
            // must hold integer text.
            obj.PcQScore = !string.IsNullOrEmpty(reader["PcQScore"].ToString()) ? int.Parse(reader["PcQScore"].ToString()) : 0;
            obj.MQScore = int.Parse(reader["MQScore"].ToString());
            obj.Price = float.Parse(reader["Price"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            // UpdateKeywordMaterial saves this flag as 1 or 0 for the Qihu table, and it is read
            // back here with Convert.ToBoolean.
            obj.IsPCTracked = Convert.ToBoolean(reader["IsPCTracked"]);
            obj.Status = (QihuWordStatus)int.Parse(reader["Status"].ToString());
            res.Add(obj);
          }
        }
        #endregion

        #region Sogou
        else if (account is SogouAccount)
        {
          throw new Exception("Sogou add");
        }
        #endregion

        return res;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    /// <summary>
    /// 获取本地已存在的账户推广词
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public List<VALNOTRAKeywordBase> GetLocalKeywords(VALNOTRAAccountBase account, long[] unitIds)
    {
      try
      {
        List<VALNOTRAKeywordBase> res = new List<VALNOTRAKeywordBase>();

        #region Baidu
        if (account is BaiduAccount)
        {
          string sql = "select * from tblBaiduTuiguangKeyword ";
          // This overload filters on UnitId, so it returns the keywords of the given units. Null
          // or empty unitIds return every keyword of the account. Example: unitIds {21, 22} adds "
          // where UnitId in (21,22)".
          if (unitIds != null && unitIds.Any())
          {
            string strCondition = " where UnitId in (" + string.Join(",", unitIds.Select(id => id.ToString()).ToArray()) + ")";
            sql += strCondition;
          }
          sql += " order by Keyword;";
          // Rows are mapped exactly as in the planId/unitId overload, so both overloads return the
          // same BaiduKeyword shape.
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
          while (reader.Read())
          {
            BaiduKeyword obj = new BaiduKeyword();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.PlanID = long.Parse(reader["PlanId"].ToString());
            obj.Name = reader["Keyword"].ToString();
            obj.Status = (BaiduWordStatus)int.Parse(reader["Status"].ToString());
            obj.Paused = Convert.ToBoolean(reader["Pause"]);
            obj.Price = float.Parse(reader["Price"].ToString());
            obj.PcDestinationUrl = reader["PcDestinationUrl"].ToString();
            obj.MobileDestinationUrl = reader["MobileDestinationUrl"].ToString();
            obj.PcQuality = int.Parse(reader["Quality"].ToString());
            obj.MobileQuality = int.Parse(reader["Mobilequality"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            obj.MatchType = (BaiduWordMatchType)int.Parse(reader["MatchType"].ToString());
            obj.IsPCTracked = Convert.ToBoolean(reader["IsPCTracked"]);
            obj.IsMobileTracked = Convert.ToBoolean(reader["IsMobileTracked"]);
            res.Add(obj);
          }
        }
        #endregion

        #region Qihu
        else if (account is QihuAccount)
        {
          string sql = "select * from tblValnotraTuiguangKeyword ";
          if (unitIds != null && unitIds.Any())
          {
            // The Qihu keyword table also carries UnitId, so units are matched here without a
            // join.
            string strCondition = " where UnitId in (" + string.Join(",", unitIds.Select(id => id.ToString()).ToArray()) + ")";
            sql += strCondition;
          }
          sql += " order by Keyword;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
          while (reader.Read())
          {
            QihuKeyword obj = new QihuKeyword();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            obj.Name = reader["Keyword"].ToString();
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.PlanID = long.Parse(reader["PlanId"].ToString());
            obj.MatchType = (QihuWordMatchType)int.Parse(reader["MatchType"].ToString());
            obj.PcLinkUrl = reader["LinkUrl"].ToString();
            obj.PlanName = reader["PlanName"].ToString();
            obj.UnitName = reader["UnitName"].ToString();
            obj.PcQScore = !string.IsNullOrEmpty(reader["PcQScore"].ToString()) ? int.Parse(reader["PcQScore"].ToString()) : 0;
            obj.MQScore = int.Parse(reader["MQScore"].ToString());
            obj.Price = float.Parse(reader["Price"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            obj.Status = (QihuWordStatus)int.Parse(reader["Status"].ToString());
            // Pause is compared as text with "1", matching the 1 or 0 integer that
            // UpdateKeywordMaterial writes for this table.
            obj.Paused = reader["Pause"].ToString() == "1" ? true : false;
            res.Add(obj);
          }
        }
        #endregion

        #region Sogou
        else if (account is SogouAccount)
        {
          throw new Exception("Sogou add");
        }
        #endregion

        return res;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    /// <summary>
    /// 获取本地已存在的账户创意
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public List<VALNOTRAAdBase> GetLocalAds(VALNOTRAAccountBase account, long? planId, long? unitId)
    {
      try
      {
        List<VALNOTRAAdBase> res = new List<VALNOTRAAdBase>();

        #region Baidu
        if (account is BaiduAccount)
        {
          // This uses the same optional-filter scheme as GetLocalKeywords: "where 1=1" lets planId
          // and unitId each add an " and" clause independently. Creatives are sorted by Title.
          string sql = "select * from tblBaiduTuiguangCreative where 1=1";
          if (planId.HasValue)
          {
            sql += " and PlanId =" + planId + " ";
          }
          if (unitId.HasValue)
          {
            sql += " and UnitId  =" + unitId + " ";
          }
          sql += " order by Title;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
          while (reader.Read())
          {
            BaiduAd obj = new BaiduAd();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.PlanID = long.Parse(reader["PlanId"].ToString());
            // A creative's Title column fills the model's Name. UpdateCreativeMaterial writes Name
            // back to Title.
            obj.Name = reader["Title"].ToString();
            obj.Status = (BaiduAdStatus)int.Parse(reader["Status"].ToString());
            obj.Paused = Convert.ToBoolean(reader["Pause"]);
            obj.Description1 = reader["Description1"].ToString();
            obj.Description2 = reader["Description2"].ToString();
            obj.PcDestinationUrl = reader["PcDestinationUrl"].ToString();
            obj.PcDisplayUrl = reader["PcDisplayUrl"].ToString();
            obj.MobileDestinationUrl = reader["MobileDestinationUrl"].ToString();
            obj.MobileDisplayUrl = reader["MobileDisplayUrl"].ToString();
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            res.Add(obj);
          }
        }
        #endregion

        #region Qihu
        else if (account is QihuAccount)
        {
          // The creative table is joined to the plan and unit tables to get PlanName and UnitName.
          // Both joins are inner, so a creative whose plan or unit row is missing drops out.
          string sql = @"select a.*,p.[Name] as PlanName,u.[Name] as UnitName  from tblCreative as a
 inner join tblValnotraTuiguangPlan as p on a.PlanId=p.id 
 Inner Join tblValnotraTuiguangUnit as u on a.UnitId=u.id ";
          // This query has no WHERE, so the " and ..." text appended here extends the ON condition
          // of the last join. For an inner join that removes non-matching rows just as a WHERE
          // would. Example: planId 5 gives "... on a.UnitId=u.id  and a.PlanId =5  order by
          // a.Title;".
          if (planId.HasValue)
          {
            sql += " and a.PlanId =" + planId + " ";
          }
          if (unitId.HasValue)
          {
            sql += " and a.UnitId  =" + unitId + " ";
          }
          sql += " order by a.Title;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
          while (reader.Read())
          {
            QihuAd obj = new QihuAd();
            obj.AccountId = account.ID;
            // The columns are read under the lower-case names (id, title, status and so on) that
            // UpdateCreativeMaterial uses when it writes tblCreative rows.
            obj.ID = long.Parse(reader["id"].ToString());
            // PlanId is the plan link and ParentID is the unit, matching the columns that
            // UpdateCreativeMaterial writes from them.
            obj.PlanId = long.Parse(reader["PlanId"].ToString());
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.Name = reader["title"].ToString();
            obj.Description1 = reader["description1"].ToString();
            obj.Description2 = reader["description2"].ToString();
            obj.DestinationUrl = reader["destinationUrl"].ToString();
            obj.DisplayUrl = reader["displayUrl"].ToString();
            obj.Status = (QihuAdStatus)int.Parse(reader["status"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            obj.PlanName = reader["PlanName"].ToString();
            obj.UnitName = reader["UnitName"].ToString();
            res.Add(obj);
          }
        }
        #endregion

        #region Sogou
        else if (account is SogouAccount)
        {
          throw new Exception("Sogou add");
        }
        #endregion

        return res;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    /// <summary>
    /// 获取本地已存在的账户创意
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public List<VALNOTRAAdBase> GetLocalAds(VALNOTRAAccountBase account, long[] unitIds)
    {
      try
      {
        List<VALNOTRAAdBase> res = new List<VALNOTRAAdBase>();

        #region Baidu
        if (account is BaiduAccount)
        {
          string sql = "select * from tblBaiduTuiguangCreative";
          // Null or empty unitIds leave the query unfiltered, so all creatives of the account come
          // back sorted by Title. Example: unitIds {21} adds " where UnitId in (21)".
          if (unitIds != null && unitIds.Any())
          {
            string strCondition = " where UnitId in (" + string.Join(",", unitIds.Select(id => id.ToString()).ToArray()) + ")";
            sql += strCondition;
          }
          sql += " order by Title;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
          while (reader.Read())
          {
            BaiduAd obj = new BaiduAd();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["Id"].ToString());
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.PlanID = long.Parse(reader["PlanId"].ToString());
            obj.Name = reader["Title"].ToString();
            obj.Status = (BaiduAdStatus)int.Parse(reader["Status"].ToString());
            obj.Paused = Convert.ToBoolean(reader["Pause"]);
            obj.Description1 = reader["Description1"].ToString();
            obj.Description2 = reader["Description2"].ToString();
            obj.PcDestinationUrl = reader["PcDestinationUrl"].ToString();
            obj.PcDisplayUrl = reader["PcDisplayUrl"].ToString();
            obj.MobileDestinationUrl = reader["MobileDestinationUrl"].ToString();
            obj.MobileDisplayUrl = reader["MobileDisplayUrl"].ToString();
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            res.Add(obj);
          }
        }
        #endregion

        #region Qihu
        else if (account is QihuAccount)
        {
          // This has the same two inner joins as the other GetLocalAds overload. The join text
          // ends without a WHERE, so the id filter below starts one.
          string sql = @"select a.*,p.[Name] as PlanName,u.[Name] as UnitName  from tblCreative as a
 inner join tblValnotraTuiguangPlan as p on a.PlanId=p.id 
 Inner Join tblValnotraTuiguangUnit as u on a.UnitId=u.id ";
          if (unitIds != null && unitIds.Any())
          {
            string strCondition = " where UnitId in (" + string.Join(",", unitIds.Select(id => id.ToString()).ToArray()) + ")";
            sql += strCondition;
          }
          sql += " order by Title;";
          var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
          while (reader.Read())
          {
            QihuAd obj = new QihuAd();
            obj.AccountId = account.ID;
            obj.ID = long.Parse(reader["id"].ToString());
            obj.PlanId = long.Parse(reader["PlanId"].ToString());
            obj.ParentID = long.Parse(reader["UnitId"].ToString());
            obj.Name = reader["title"].ToString();
            obj.Description1 = reader["description1"].ToString();
            obj.Description2 = reader["description2"].ToString();
            obj.DestinationUrl = reader["destinationUrl"].ToString();
            obj.DisplayUrl = reader["displayUrl"].ToString();
            obj.Status = (QihuAdStatus)int.Parse(reader["status"].ToString());
            // addTime and updateTime are stored as numeric timestamps and are converted back with
            // DbHelper.GetNoralTimeFromTimeStamp.
            obj.AddTime = DbHelper.GetNoralTimeFromTimeStamp(reader["addTime"].ToString());
            obj.UpdateTime = DbHelper.GetNoralTimeFromTimeStamp(reader["updateTime"].ToString());
            obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
            obj.PlanName = reader["PlanName"].ToString();
            obj.UnitName = reader["UnitName"].ToString();
            res.Add(obj);
          }
        }
        #endregion

        #region Sogou
        else if (account is SogouAccount)
        {
          throw new Exception("Sogou add");
        }
        #endregion

        return res;
      }
      catch (Exception e)
      {
        throw e;
      }
    }

    #region 总账户
    /// <summary>
    /// 获取所有账户
    /// </summary>
    /// <returns></returns>
    public List<VALNOTRAAccountBase> GetAllAccount()
    {
      try
      {
        #region language physical maipulation
        // Accounts of both engines are read from their own tables and collected into one list
        // before sorting.
        List<VALNOTRAAccountBase> res = new List<VALNOTRAAccountBase>();
        //baidu
        string sql = "select * from tblBaiduTuiguangAccount order by UserName;";
        // The account tables are read through the helper overload with no engine or account
        // arguments, unlike every material table in this class.
        var reader = SqlLiteHelper.ExecuteReader(sql);
        while (reader.Read())
        {
          BaiduAccount obj = new BaiduAccount();
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.Name = reader["UserName"].ToString();
          // Passwords are stored encrypted. SecurityHelper.DecryptVALNOTRA reverses the
          // SecurityHelper.EncryptVALNOTRA applied in UpdateAccountMaterial, so callers get the
          // plain value.
          obj.Password = SecurityHelper.DecryptVALNOTRA(reader["Password"].ToString());
          obj.Token = reader["Token"].ToString();
          obj.Balance = double.Parse(reader["Balance"].ToString());
          obj.Cost = double.Parse(reader["Cost"].ToString());
          obj.Payment = double.Parse(reader["Payment"].ToString());
          obj.BudgetType = (BaiduBudgetType)int.Parse(reader["BudgetType"].ToString());
          obj.Budget = double.Parse(reader["Budget"].ToString());
          obj.RegionTarget = ObjectUtility.GetArray<int>(reader["RegionTarget"].ToString());
          obj.ExcludeIp = ObjectUtility.GetArray<string>(reader["ExcludeIp"].ToString());
          obj.OpenDomains = ObjectUtility.GetArray<string>(reader["OpenDomains"].ToString());
          obj.RegDomain = reader["RegDomain"].ToString();
          // BudgetOfflineTime goes to the XML helper as whatever text the column holds.
          // UpdateAccountMaterial writes it with XmlSerializerHelper.Serialize.
          obj.BudgetOfflineTime = XmlSerializerHelper.GetObjectFromXml<OffLineTimeType[]>(reader["BudgetOfflineTime"].ToString());
          // WeeklyBudget is a flat list that ObjectUtility.GetArray<double> parses into doubles.
          obj.WeeklyBudget = ObjectUtility.GetArray<double>(reader["WeeklyBudget"].ToString());
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          res.Add(obj);
        }
        //qihu360
        sql = "select * from tblQihu360TuiguangAccount order by UserName;";
        reader = SqlLiteHelper.ExecuteReader(sql);
        while (reader.Read())
        {
          QihuAccount obj = new QihuAccount();
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.Name = reader["UserName"].ToString();
          obj.Password = SecurityHelper.DecryptVALNOTRA(reader["Password"].ToString());
          obj.APIKey = reader["ApiKey"].ToString();
          obj.APISecret = reader["APISecret"].ToString();
          obj.AccsessToken = reader["AccessToken"].ToString();
          // The access token time is stored as a timestamp number and converted back to a
          // DateTime. UpdateAccountMaterial writes it with DbHelper.ConvertDateTimeToTimeStamp.
          obj.AccsessTokenGetTime = DbHelper.GetNoralTimeFromTimeStamp(reader["AccessTokenGetTime"].ToString());
          obj.Balance = double.Parse(reader["Balance"].ToString());
          // The model's Cost comes from this table's TotalCost column.
          obj.Cost = double.Parse(reader["TotalCost"].ToString());
          obj.Budget = double.Parse(reader["Budget"].ToString());
          // A NULL ExcludeIp stays null and is not split. Any non-NULL value, even an empty one,
          // goes through ObjectUtility.GetArray.
          obj.ExcludeIp = reader["ExcludeIp"] == DBNull.Value ? null : ObjectUtility.GetArray<string>(reader["ExcludeIp"].ToString());
          obj.AccountDomains = ObjectUtility.GetArray<string>(reader["AccountDomains"].ToString());
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          res.Add(obj);
        }

        // OrderBy is a stable sort, so accounts are grouped by SeachEngineType and each group
        // keeps the UserName order from its own query.
        return res.OrderBy(acc => acc.SeachEngineType).ToList();
        #endregion
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    /// <summary>
    /// 删除账户
    /// </summary>
    /// <returns></returns>
    public bool DelAccount(SearchEngineType searchEngineType, long accountId)
    {
      try
      {
        if (searchEngineType == SearchEngineType.Baidu)
        {
          // Only the account row is removed. Any other engine still returns true.
          // The account's plans and children are not touched here.
          string sql = "delete from tblBaiduTuiguangAccount where Id=" + accountId + "; ";
          SqlLiteHelper.ExecuteNonQuery(sql);
        }
        else if (searchEngineType == SearchEngineType.Qihu)
        {
          // The Qihu delete passes the id as an Int64 parameter. Like the Baidu branch, it runs
          // against the account tables with no engine or account arguments.
          SqlLiteHelper.ExecuteNonQuery("delete from tblQihu360TuiguangAccount where Id=@Id;", new SQLiteParameter("@Id", DbType.Int64) { Value = accountId });
        }
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion

    #region 计划
    /// <summary>
    /// 删除计划
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public bool DelPlans(SearchEngineType searchEngineType, long accountId, long[] planIds)
    {
      // Null or empty planIds return false before any SQL runs, so an empty list never turns into
      // an unfiltered delete. Example: planIds {4, 9} give " where Id in (4,9)" for the plan
      // table.
      string strCondition = string.Empty;
      if (planIds != null && planIds.Any())
      {
        strCondition = " where Id in (" + string.Join(",", planIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return false;
      }

      // The child tables link to plans by PlanId. This second condition therefore selects the
      // units, creatives and keywords under the same plans directly, without first looking up unit
      // ids.
      string strCondition2 = string.Empty;
      if (planIds != null && planIds.Any())
      {
        strCondition2 = " where PlanId in (" + string.Join(",", planIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return false;
      }
      if (searchEngineType == SearchEngineType.Baidu)
      {
        string plansSql = "delete from tblBaiduTuiguangPlan ";
        plansSql += strCondition;
        plansSql += ";";
        string unitsSql = "delete from tblBaiduTuiguangUnit ";
        unitsSql += strCondition2;
        unitsSql += ";";
        string adsSql = "delete from tblBaiduTuiguangCreative ";
        adsSql += strCondition2;
        adsSql += ";";
        string keywordsSql = "delete from tblBaiduTuiguangKeyword ";
        keywordsSql += strCondition2;
        keywordsSql += ";";
        // All four statements are joined into one string and handed to ExecuteSqlTran with the
        // engine and account, so plans and their descendants are removed in one call. For {4, 9}
        // the string begins "delete from tblBaiduTuiguangPlan  where Id in (4,9);delete from
        // tblBaiduTuiguangUnit  where PlanId in (4,9);".
        SqlLiteHelper.ExecuteSqlTran(plansSql + unitsSql + adsSql + keywordsSql, searchEngineType, accountId);
        return true;
      }
      else if (searchEngineType == SearchEngineType.Qihu)
      {
        // Qihu creatives live in tblCreative rather than a tblValnotraTuiguang table. The same
        // four-table delete applies.
        string plansSql = "delete from tblValnotraTuiguangPlan ";
        plansSql += strCondition;
        plansSql += ";";
        string unitsSql = "delete from tblValnotraTuiguangUnit ";
        unitsSql += strCondition2;
        unitsSql += ";";
        string adsSql = "delete from tblCreative ";
        adsSql += strCondition2;
        adsSql += ";";
        string keywordsSql = "delete from tblValnotraTuiguangKeyword ";
        keywordsSql += strCondition2;
        keywordsSql += ";";
        SqlLiteHelper.ExecuteSqlTran(plansSql + unitsSql + adsSql + keywordsSql, searchEngineType, accountId);
        return true;
      }
      else
      {
        // Any engine other than the two handled throws here, whereas DelAccount returns true for
        // it.
        throw new NotImplementedException(searchEngineType.ToString());
      }
    }
    #endregion

    #region 单元
    /// <summary>
    /// 删除单元
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public bool DelUnits(SearchEngineType searchEngineType, long accountId, long[] UnitIds)
    {
      // Null or empty UnitIds return false and nothing is deleted. Units are removed by Id and
      // their creatives and keywords by UnitId; the plan rows are not touched.
      string strCondition = string.Empty;
      if (UnitIds != null && UnitIds.Any())
      {
        strCondition = " where Id in (" + string.Join(",", UnitIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return false;
      }
      string strCondition2 = string.Empty;
      if (UnitIds != null && UnitIds.Any())
      {
        strCondition2 = " where UnitId in (" + string.Join(",", UnitIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return false;
      }
      if (searchEngineType == SearchEngineType.Baidu)
      {
        string unitsSql = "delete from tblBaiduTuiguangUnit ";
        unitsSql += strCondition;
        unitsSql += ";";
        string adsSql = "delete from tblBaiduTuiguangCreative ";
        adsSql += strCondition2;
        adsSql += ";";
        string keywordsSql = "delete from tblBaiduTuiguangKeyword ";
        keywordsSql += strCondition2;
        keywordsSql += ";";
        // One ExecuteSqlTran call runs the three deletes. For UnitIds {21} it runs "delete from
        // tblBaiduTuiguangUnit  where Id in (21);" and then the creative and keyword deletes on
        // UnitId in (21).
        SqlLiteHelper.ExecuteSqlTran(unitsSql + adsSql + keywordsSql, searchEngineType, accountId);
        return true;
      }
      else if (searchEngineType == SearchEngineType.Qihu)
      {
        // The Qihu unit delete has the same three steps, with tblCreative as the creative table.
        string unitsSql = "delete from tblValnotraTuiguangUnit ";
        unitsSql += strCondition;
        unitsSql += ";";
        string adsSql = "delete from tblCreative ";
        adsSql += strCondition2;
        adsSql += ";";
        string keywordsSql = "delete from tblValnotraTuiguangKeyword ";
        keywordsSql += strCondition2;
        keywordsSql += ";";
        SqlLiteHelper.ExecuteSqlTran(unitsSql + adsSql + keywordsSql, searchEngineType, accountId);
        return true;
      }
      else
      {
        throw new NotImplementedException(searchEngineType.ToString());
      }
    }
    #endregion

    #region 推广词
    /// <summary>
    /// 删除推广词
    /// </summary>
    /// <returns></returns>
    public bool DelKeywords(SearchEngineType searchEngineType, long accountId, long[] keywordIds)
    {
      // Keywords have no child rows, so only their own table is touched. Null or empty keywordIds
      // return false.
      string strCondition = string.Empty;
      if (keywordIds != null && keywordIds.Any())
      {
        strCondition = " where Id in (" + string.Join(",", keywordIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return false;
      }
      if (searchEngineType == SearchEngineType.Baidu)
      {
        string keywordsSql = "delete from tblBaiduTuiguangKeyword ";
        keywordsSql += strCondition;
        keywordsSql += ";";
        // Even this single statement goes through ExecuteSqlTran with the engine and account, the
        // helper path that every material delete uses.
        SqlLiteHelper.ExecuteSqlTran(keywordsSql, searchEngineType, accountId);
        return true;
      }
      else if (searchEngineType == SearchEngineType.Qihu)
      {
        string keywordsSql = "delete from tblValnotraTuiguangKeyword ";
        keywordsSql += strCondition;
        keywordsSql += ";";
        SqlLiteHelper.ExecuteSqlTran(keywordsSql, searchEngineType, accountId);
        return true;
      }
      else
      {
        throw new NotImplementedException(searchEngineType.ToString());
      }
    }
    #endregion

    #region 创意
    /// <summary>
    /// 删除创意
    /// </summary>
    /// <returns></returns>
    public bool DelAds(SearchEngineType searchEngineType, long accountId, long[] AdIds)
    {
      // Creatives are removed by Id from tblBaiduTuiguangCreative or tblCreative. Null or empty
      // AdIds return false and nothing runs.
      string strCondition = string.Empty;
      if (AdIds != null && AdIds.Any())
      {
        strCondition = " where Id in (" + string.Join(",", AdIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return false;
      }
      if (searchEngineType == SearchEngineType.Baidu)
      {
        string adsSql = "delete from tblBaiduTuiguangCreative ";
        adsSql += strCondition;
        adsSql += ";";
        SqlLiteHelper.ExecuteSqlTran(adsSql, searchEngineType, accountId);
        return true;
      }
      else if (searchEngineType == SearchEngineType.Qihu)
      {
        string adsSql = "delete from tblCreative ";
        adsSql += strCondition;
        adsSql += ";";
        SqlLiteHelper.ExecuteSqlTran(adsSql, searchEngineType, accountId);
        return true;
      }
      else
      {
        throw new NotImplementedException(searchEngineType.ToString());
      }
    }
    #endregion
    #endregion

    #region Update Material

    #region 账户
    /// <summary>
    /// 更新本地账户信息
    /// </summary>
    /// <param name="account"></param>
    /// <returns></returns>
    public bool UpdateAccountMaterial(VALNOTRAAccountBase account)
    {
      try
      {
        // A null account returns false instead of throwing.
        if (account == null)
        {
          return false;
        }
        string sql = string.Empty;
        // prams is filled only by the BaiduAccount branch and is used by the shared execute call
        // at the end. The QihuAccount branch builds its own array and returns early.
        List<SQLiteParameter> prams = new List<SQLiteParameter>();

        #region baidu
        if (account is BaiduAccount)
        {
          BaiduAccount baidu = account as BaiduAccount;
          // REPLACE removes any row with the same key and inserts a new one. Columns missing from
          // this list take their default value again on every save.
          sql = @"replace into [tblBaiduTuiguangAccount](LocalStatus,Id,UserName,Password,Token,Balance,Cost,Payment,BudgetType,Budget,RegionTarget,ExcludeIp,OpenDomains,RegDomain,BudgetOfflineTime,WeeklyBudget,LastUpdateTime)
values(@LocalStatus,@Id,@UserName,@Password,@Token,@Balance,@Cost,@Payment,@BudgetType,@Budget,@RegionTarget,@ExcludeIp,@OpenDomains,@RegDomain,@BudgetOfflineTime,@WeeklyBudget,strftime('%s','now','localtime'));";
          // LastUpdateTime comes from SQLite strftime('%s','now','localtime'), which counts the
          // local wall-clock time as epoch seconds. At UTC+8 that is 28800 more than the true Unix
          // time.
          prams.Add(new SQLiteParameter("@LocalStatus", DbType.Int32) { Value = baidu.LocalStatus });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = baidu.ID });
          prams.Add(new SQLiteParameter("@UserName", DbType.String) { Value = baidu.Name });
          // The password is encrypted with SecurityHelper.EncryptVALNOTRA before it is stored;
          // GetAllAccount decrypts it when reading.
          prams.Add(new SQLiteParameter("@Password", DbType.String) { Value = SecurityHelper.EncryptVALNOTRA(baidu.Password) });
          prams.Add(new SQLiteParameter("@Token", DbType.String) { Value = baidu.Token });
          prams.Add(new SQLiteParameter("@Balance", DbType.Decimal) { Value = baidu.Balance });
          prams.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = baidu.Cost });
          prams.Add(new SQLiteParameter("@Payment", DbType.Decimal) { Value = baidu.Payment });
          prams.Add(new SQLiteParameter("@BudgetType", DbType.Int32) { Value = baidu.BudgetType });
          prams.Add(new SQLiteParameter("@Budget", DbType.Decimal) { Value = baidu.Budget });
          // Array properties are flattened with ObjectUtility.GetStringFrom, the counterpart of
          // the ObjectUtility.GetArray calls in GetAllAccount.
          prams.Add(new SQLiteParameter("@RegionTarget", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.RegionTarget) });
          prams.Add(new SQLiteParameter("@ExcludeIp", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.ExcludeIp) });
          prams.Add(new SQLiteParameter("@OpenDomains", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.OpenDomains) });
          prams.Add(new SQLiteParameter("@RegDomain", DbType.String) { Value = baidu.RegDomain });
          // BudgetOfflineTime is stored as XML from XmlSerializerHelper.Serialize. GetAllAccount
          // reads it back with XmlSerializerHelper.GetObjectFromXml<OffLineTimeType[]>.
          prams.Add(new SQLiteParameter("@BudgetOfflineTime", DbType.String) { Value = XmlSerializerHelper.Serialize(baidu.BudgetOfflineTime) });
          prams.Add(new SQLiteParameter("@WeeklyBudget", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.WeeklyBudget) });

        }
        #endregion

        #region qihu
        else if (account is QihuAccount)
        {
          QihuAccount qihu = account as QihuAccount;
          // The Qihu account row is written whole. AccountType is fixed at 1 on every save, and
          // ParentId comes from qihu.ParentID.
          sql = @"replace into [tblQihu360TuiguangAccount](LocalStatus,Id,ParentId,UserName,Password,ApiKey,ApiSecret,AccessToken,AccessTokenGetTime,AccountType,AccountDomains,LastUpdateTime,TotalCost,Balance,Budget,ExcludeIp)
values(@LocalStatus,@Id,@ParentId,@UserName,@Password,@ApiKey,@ApiSecret,@AccessToken,@AccessTokenGetTime,@AccountType,@AccountDomains,strftime('%s','now','localtime'),@TotalCost,@Balance,@Budget,@ExcludeIp);";

          // AccountDomains is joined with "," by string.Join directly. A null AccountDomains makes
          // string.Join throw ArgumentNullException, which the catch rethrows.
          SQLiteParameter[] sqlparas = {
new SQLiteParameter("@Id", DbType.Int64) { Value = qihu.ID },
new SQLiteParameter("@ParentId", DbType.Int64) { Value = qihu.ParentID },
new SQLiteParameter("@UserName", DbType.String) { Value = qihu.Name },
new SQLiteParameter("@Password", DbType.String) { Value = SecurityHelper.EncryptVALNOTRA( qihu.Password) },
new SQLiteParameter("@ApiKey", DbType.String){Value = qihu.APIKey},
new SQLiteParameter("@ApiSecret", DbType.String) { Value = qihu.APISecret },
new SQLiteParameter("@AccountType", DbType.Int32) { Value = 1 },
new SQLiteParameter("@AccountDomains", DbType.String){Value = string.Join(",",qihu.AccountDomains)},
new SQLiteParameter("@TotalCost", DbType.Decimal){Value = qihu.Cost},
new SQLiteParameter("@AccessToken", DbType.String){Value = qihu.AccsessToken},
new SQLiteParameter("@AccessTokenGetTime", DbType.Int64){Value = DbHelper.ConvertDateTimeToTimeStamp(qihu.AccsessTokenGetTime)},
new SQLiteParameter("@Balance", DbType.Single){Value = qihu.Balance},
new SQLiteParameter("@Budget",DbType.Single){Value=qihu.Budget},
new SQLiteParameter("@LocalStatus",DbType.Int32){Value=(int)account.LocalStatus},
new SQLiteParameter("@ExcludeIp",DbType.String){Value=ObjectUtility.GetStringFrom(qihu.ExcludeIp)}
};
          // This branch executes and returns on its own, so it never reaches the shared call below
          // that uses prams.
          SqlLiteHelper.ExecuteNonQuery(sql, sqlparas);
          return true;
        }
        #endregion

        #region sogou
        else if (account is SogouAccount)
        {
        }
        #endregion
        else
        {
          // An account of any unrecognised type throws NotSupportedException naming its
          // SeachEngineType.
          throw new NotSupportedException(account.SeachEngineType.ToString());
        }
        // The BaiduAccount branch reaches this shared call with its statement and parameter list
        // set.
        SqlLiteHelper.ExecuteNonQuery(sql, prams.ToArray());
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion

    #region 计划
    /// <summary>
    /// 更新本地计划信息
    /// </summary>
    /// <returns></returns>
    public bool UpdatePlanMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAPlanBase> plans)
    {
      try
      {
        // One SqlPara (a statement plus its parameters) is built per plan, and all of them run
        // together through ExecuteSqlTran for the given engine and account. Plans of other types
        // are skipped without error. An empty sequence still reaches ExecuteSqlTran, with an empty
        // list.
        List<SqlPara> sqls = new List<SqlPara>();
        foreach (VALNOTRAPlanBase plan in plans)
        {
          #region baidu
          // Each plan's own type picks the table. The searchEngineType argument only goes to
          // ExecuteSqlTran and is not compared with it.
          if (plan is BaiduPlan)
          {
            BaiduPlan baidu = plan as BaiduPlan;
            SqlPara sqlobj = new SqlPara();
            sqlobj.Sql = @"replace into [tblBaiduTuiguangPlan](LocalStatus,Id,Status,Pause,Name,Budget,RegionTarget,Schedule,ShowProb,DeviceType,PriceRatio,ExcludeIp,NegativeWords,ExactNegativeWords,BudgetOfflineTime,LastUpdateTime)
values(@LocalStatus,@Id,@Status,@Pause,@Name,@Budget,@RegionTarget,@Schedule,@ShowProb,@DeviceType,@PriceRatio,@ExcludeIp,@NegativeWords,@ExactNegativeWords,@BudgetOfflineTime,strftime('%s','now','localtime'));";
            List<SQLiteParameter> prams = new List<SQLiteParameter>();
            prams.Add(new SQLiteParameter("@LocalStatus", DbType.Int32) { Value = (int)baidu.LocalStatus });
            prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = baidu.ID });
            prams.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = (int)baidu.Status });
            // Pause is written as DbType.Boolean for Baidu tables, and GetLocalPlans reads it with
            // Convert.ToBoolean.
            prams.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = baidu.Paused });
            prams.Add(new SQLiteParameter("@Name", DbType.String) { Value = baidu.Name });
            prams.Add(new SQLiteParameter("@Budget", DbType.Decimal) { Value = baidu.Budget });
            prams.Add(new SQLiteParameter("@RegionTarget", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.RegionTarget) });
            // Schedule and BudgetOfflineTime are saved as XML. The plan readers skip deserializing
            // them when the column is empty.
            prams.Add(new SQLiteParameter("@Schedule", DbType.String) { Value = XmlSerializerHelper.Serialize(baidu.Schedule) });
            prams.Add(new SQLiteParameter("@ShowProb", DbType.Int32) { Value = baidu.ShowType });
            // DeviceType has no model value here and is written as 0 on every save.
            prams.Add(new SQLiteParameter("@DeviceType", DbType.Int32) { Value = 0 });
            prams.Add(new SQLiteParameter("@PriceRatio", DbType.Decimal) { Value = baidu.PriceRatio });
            prams.Add(new SQLiteParameter("@ExcludeIp", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.ExcludeIp) });
            prams.Add(new SQLiteParameter("@NegativeWords", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.NegativeWords) });
            prams.Add(new SQLiteParameter("@ExactNegativeWords", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.ExactNegativeWords) });
            prams.Add(new SQLiteParameter("@BudgetOfflineTime", DbType.String) { Value = XmlSerializerHelper.Serialize(baidu.BudgetOfflineTime) });
            sqlobj.Parameters = prams.ToArray();
            sqls.Add(sqlobj);
          }
          #endregion

          #region qihu
          else if (plan is QihuPlan)
          {
            QihuPlan qihu = plan as QihuPlan;
            SqlPara sqlobj = new SqlPara();
            // The Qihu plan row also stores startDate and endDate as timestamps, and gets
            // LastUpdateTime from strftime('%s','now','localtime').
            sqlobj.Sql = @"replace into [tblValnotraTuiguangPlan](LocalStatus,Id,Name,Status,Pause,Budget,RegionTarget,LastUpdateTime,Schedule,startDate ,endDate) 
                                       values(@LocalStatus,@Id,@Name,@Status,@Pause,@Budget,@RegionTarget,strftime('%s','now','localtime'),@Schedule,@startDate ,@endDate);";
            // @endDate is 0 when EndDate is null, and GetLocalPlans turns "0" back into null; a
            // set EndDate is written through DbHelper.ConvertDateTimeToTimeStamp. Pause is stored
            // as 1 or 0 so the readers can compare its text with "1".
            SQLiteParameter[] sqlpars = { 
                                        new SQLiteParameter("@Id",DbType.Int64){Value=qihu.ID},
                                        new SQLiteParameter("@Name",DbType.String){Value=qihu.Name},
                                        new SQLiteParameter("@Status",DbType.Int32){Value=(int)qihu.Status},
                                        new SQLiteParameter("@Budget",DbType.Decimal){Value=qihu.Budget},
                                        new SQLiteParameter("@RegionTarget",DbType.String){Value=ObjectUtility.GetStringFrom(qihu.RegionTarget)},
                                        new SQLiteParameter("@Pause",DbType.Int32){Value=(qihu.Paused?1:0)},
                                        new SQLiteParameter("@Schedule",DbType.String){Value=XmlSerializerHelper.Serialize(qihu.Schedule)},
                                        new SQLiteParameter("@startDate",DbType.Int32){Value=DbHelper.ConvertDateTimeToTimeStamp(qihu.StartDate)},
                                        new SQLiteParameter("@endDate",DbType.Int32){Value=qihu.EndDate.HasValue?DbHelper.ConvertDateTimeToTimeStamp(qihu.EndDate.Value):0},
                                        new SQLiteParameter("@LocalStatus",DbType.Int32){Value=(int)qihu.LocalStatus},
                                        };
            sqlobj.Parameters = sqlpars;
            sqls.Add(sqlobj);
          }
          #endregion
        }
        // The whole batch runs through ExecuteSqlTran with the caller's engine and account.
        SqlLiteHelper.ExecuteSqlTran(sqls, searchEngineType, accountId);
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion

    #region 单元
    /// <summary>
    /// 更新本地单元信息
    /// </summary>
    /// <param name="searchEngineType"></param>
    /// <param name="accountId"></param>
    /// <param name="units"></param>
    /// <returns></returns>
    public bool UpdateUnitMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAUnitBase> units)
    {
      try
      {
        // This follows the same batch pattern as UpdatePlanMaterial: one SqlPara per unit, other
        // types skipped, and one ExecuteSqlTran at the end.
        List<SqlPara> sqls = new List<SqlPara>();
        foreach (VALNOTRAUnitBase unit in units)
        {
          #region baidu
          if (unit is BaiduUnit)
          {
            BaiduUnit baidu = unit as BaiduUnit;
            SqlPara sqlobj = new SqlPara();
            sqlobj.Sql = @"replace into [tblBaiduTuiguangUnit](LocalStatus,Id,PlanId,Status,Pause,Name,UnitPrice,NegativeWords,ExactNegativeWords,LastUpdateTime) 
                                       values(@LocalStatus,@Id,@PlanId,@Status,@Pause,@Name,@UnitPrice,@NegativeWords,@ExactNegativeWords,strftime('%s','now','localtime'));";
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            pars.Add(new SQLiteParameter("@LocalStatus", DbType.Int32) { Value = (int)baidu.LocalStatus });
            pars.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = baidu.ID });
            // A unit's ParentID is written to PlanId. That is the column that DelPlans,
            // UpdateObjectIds and GetLocalUnits use to find the units of a plan.
            pars.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = baidu.ParentID });
            pars.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = (int)baidu.Status });
            pars.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = baidu.Paused });
            pars.Add(new SQLiteParameter("@Name", DbType.String) { Value = baidu.Name });
            pars.Add(new SQLiteParameter("@UnitPrice", DbType.Decimal) { Value = baidu.Price });
            pars.Add(new SQLiteParameter("@NegativeWords", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.NegativeWords) });
            pars.Add(new SQLiteParameter("@ExactNegativeWords", DbType.String) { Value = ObjectUtility.GetStringFrom(baidu.ExactNegativeWords) });
            sqlobj.Parameters = pars.ToArray();
            sqls.Add(sqlobj);
          }
          #endregion

          #region qihu
          else if (unit is QihuUnit)
          {
            QihuUnit qihu = unit as QihuUnit;
            SqlPara sqlobj = new SqlPara();
            // The Qihu unit row has the same fields as the Baidu one, but Pause is written as 1 or
            // 0 instead of a boolean.
            sqlobj.Sql = @"replace into [tblValnotraTuiguangUnit](LocalStatus,Id,Name,Status,Pause,PlanId,UnitPrice,LastUpdateTime,NegativeWords ,ExactNegativeWords )values(@LocalStatus,@Id,@Name,@Status,@Pause,@PlanId,@UnitPrice,strftime('%s','now','localtime'),@NegativeWords ,@ExactNegativeWords );";
            SQLiteParameter[] sqlpars = { 
                                        new SQLiteParameter("@Id",DbType.Int64){Value=qihu.ID},
                                        new SQLiteParameter("@Name",DbType.String){Value=qihu.Name},
                                        new SQLiteParameter("@Status",DbType.Int32){Value=(int)qihu.Status},
                                        new SQLiteParameter("@PlanId",DbType.Int64){Value=qihu.ParentID},
                                        new SQLiteParameter("@UnitPrice",DbType.Decimal){Value=qihu.Price},
                                        new SQLiteParameter("@Pause",DbType.Int32){Value=(qihu.Paused?1:0)},
                                        new SQLiteParameter("@NegativeWords",DbType.String){Value=ObjectUtility.GetStringFrom(qihu.NegativeWords)},
                                        new SQLiteParameter("@ExactNegativeWords",DbType.String){Value=ObjectUtility.GetStringFrom(qihu.ExactNegativeWords)},
                                        new SQLiteParameter("@LocalStatus",DbType.Int32){Value=(int)qihu.LocalStatus},
                                        };
            sqlobj.Parameters = sqlpars;
            sqls.Add(sqlobj);
          }
          #endregion
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, searchEngineType, accountId);
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion

    #region 推广词
    /// <summary>
    /// 更新本地推广词信息
    /// </summary>
    /// <returns></returns>
    public bool UpdateKeywordMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAKeywordBase> keywords)
    {
      try
      {
        // Keywords are saved in one ExecuteSqlTran batch with one SqlPara each; other types are
        // skipped.
        List<SqlPara> sqls = new List<SqlPara>();
        foreach (VALNOTRAKeywordBase word in keywords)
        {
          #region baidu
          if (word is BaiduKeyword)
          {
            BaiduKeyword baidu = word as BaiduKeyword;
            SqlPara sqlobj = new SqlPara();
            sqlobj.Sql = @"replace into [tblBaiduTuiguangKeyword](LocalStatus,Id,UnitId,PlanId,Status,Pause,Keyword,MatchType,PhraseType,Price,PcDestinationUrl,MobileDestinationUrl,Quality,Mobilequality,Reliable,Reason,Mobilereliable,Mobilereason,IsPcTracked,IsMobileTracked,LastUpdateTime)
values (@LocalStatus,@Id,@UnitId,@PlanId,@Status,@Pause,@Keyword,@MatchType,@PhraseType,@Price,@PcDestinationUrl,@MobileDestinationUrl,@Quality,@Mobilequality,@Reliable,@Reason,@Mobilereliable,@Mobilereason,@IsPcTracked,@IsMobileTracked,strftime('%s','now','localtime'));";
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            pars.Add(new SQLiteParameter("@LocalStatus", DbType.Int32) { Value = (int)baidu.LocalStatus });
            pars.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = baidu.ID });
            // Both PlanId and UnitId are stored, so keywords can be selected, deleted or re-linked
            // by either parent without a join.
            pars.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = baidu.PlanID });
            pars.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = baidu.ParentID });
            pars.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = (int)baidu.Status });
            pars.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = baidu.Paused });
            pars.Add(new SQLiteParameter("@Keyword", DbType.String) { Value = baidu.Name });
            pars.Add(new SQLiteParameter("@MatchType", DbType.Int32) { Value = (int)baidu.MatchType });
            // PhraseType, Reliable, Reason, Mobilereliable and Mobilereason have no model values
            // here and are written as 0 on every save.
            pars.Add(new SQLiteParameter("@PhraseType", DbType.Int32) { Value = 0 });
            pars.Add(new SQLiteParameter("@Price", DbType.Decimal) { Value = baidu.Price });
            pars.Add(new SQLiteParameter("@PcDestinationUrl", DbType.String) { Value = baidu.PcDestinationUrl });
            pars.Add(new SQLiteParameter("@MobileDestinationUrl", DbType.String) { Value = baidu.MobileDestinationUrl });
            pars.Add(new SQLiteParameter("@Quality", DbType.Int32) { Value = baidu.PcQuality });
            pars.Add(new SQLiteParameter("@Mobilequality", DbType.Int32) { Value = baidu.MobileQuality });
            pars.Add(new SQLiteParameter("@Reliable", DbType.Int32) { Value = 0 });
            pars.Add(new SQLiteParameter("@Reason", DbType.Int32) { Value = 0 });
            pars.Add(new SQLiteParameter("@Mobilereliable", DbType.Int32) { Value = 0 });
            pars.Add(new SQLiteParameter("@Mobilereason", DbType.Int32) { Value = 0 });
            pars.Add(new SQLiteParameter("@IsPcTracked", DbType.Boolean) { Value = baidu.IsPCTracked });
            pars.Add(new SQLiteParameter("@IsMobileTracked", DbType.Boolean) { Value = baidu.IsMobileTracked });
            sqlobj.Parameters = pars.ToArray();
            sqls.Add(sqlobj);
          }
          #endregion

          #region qihu
          else if (word is QihuKeyword)
          {
            QihuKeyword qihu = word as QihuKeyword;
            SqlPara sqlobj = new SqlPara();
            // PlanName and UnitName are copied onto each Qihu keyword row, which is where
            // GetLocalKeywords reads them from.
            sqlobj.Sql = @"replace into [tblValnotraTuiguangKeyword](LocalStatus,Id,Keyword,Status,UnitId,PlanId,LastUpdateTime,
LinkUrl,MobileLinkUrl,MatchType,Price,PcQScore,MQScore,PlanName,UnitName,Show, Click, Cost,Conversion, AvgPrice,Pause,IsPcTracked)values(@LocalStatus,@Id,@Keyword,@Status,@UnitId,@PlanId,strftime('%s','now','localtime'),@LinkUrl,@MobileLinkUrl,@MatchType,@Price,@PcQScore,@MQScore,@PlanName,@UnitName,@Show, @Click, @Cost,@Conversion, @AvgPrice,@Pause,@IsPcTracked );";
            // Show, Click, Cost, Conversion, AvgPrice and MQScore are written as 0, and
            // MobileLinkUrl as an empty string, so each save resets those columns whatever they
            // held before. Pause and IsPcTracked are stored as 1 or 0.
            SQLiteParameter[] sqlpars = { 
                                        new SQLiteParameter("@Id",DbType.Int64){Value=qihu.ID},
                                        new SQLiteParameter("@Keyword",DbType.String){Value=qihu.Name},
                                        new SQLiteParameter("@Status",DbType.Int32){Value=(int)qihu.Status},
                                        new SQLiteParameter("@UnitId",DbType.Int64){Value=qihu.ParentID},
                                        new SQLiteParameter("@PlanId",DbType.Int64){Value=qihu.PlanID},
                                        new SQLiteParameter("@LinkUrl",DbType.String){Value=qihu.PcLinkUrl},
                                        new SQLiteParameter("@MobileLinkUrl",DbType.String){Value=string.Empty},
                                        new SQLiteParameter("@MatchType",DbType.Int32){Value=(int)qihu.MatchType},
                                        new SQLiteParameter("@Price",DbType.Decimal){Value=qihu.Price},
                                        new SQLiteParameter("@PcQScore",DbType.Int32){Value=qihu.PcQScore},
                                        new SQLiteParameter("@MQScore",DbType.Int32){Value=0},
                                        new SQLiteParameter("@PlanName",DbType.String){Value=qihu.PlanName},
                                        new SQLiteParameter("@UnitName",DbType.String){Value=qihu.UnitName},
                                        new SQLiteParameter("@Show",DbType.Int32){Value=0},
                                        new SQLiteParameter("@Click",DbType.Int32){Value=0},
                                        new SQLiteParameter("@Conversion",DbType.Decimal){Value=0},
                                        new SQLiteParameter("@AvgPrice",DbType.Decimal){Value=0},
                                        new SQLiteParameter("@Cost",DbType.Decimal){Value=0},
                                        new SQLiteParameter("@Pause",DbType.Int32){Value=(qihu.Paused?1:0)},
                                        new SQLiteParameter("@LocalStatus",DbType.Int32){Value=(int)qihu.LocalStatus},
                                        new SQLiteParameter("@IsPcTracked",DbType.Int32){Value=(qihu.IsPCTracked?1:0)},
                                        };
            sqlobj.Parameters = sqlpars;
            sqls.Add(sqlobj);
          }
          #endregion
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, searchEngineType, accountId);
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion

    #region 创意
    /// <summary>
    /// 更新本地创意信息
    /// </summary>
    /// <returns></returns>
    public bool UpdateCreativeMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAAdBase> ads)
    {
      try
      {
        // Creatives follow the same batch pattern: one SqlPara per creative, other types skipped,
        // and one ExecuteSqlTran for the whole set.
        List<SqlPara> sqls = new List<SqlPara>();
        foreach (VALNOTRAAdBase ad in ads)
        {
          #region baidu
          if (ad is BaiduAd)
          {
            BaiduAd baidu = ad as BaiduAd;
            SqlPara sqlobj = new SqlPara();
            sqlobj.Sql = @"replace into [tblBaiduTuiguangCreative](LocalStatus,Id,UnitId,PlanId,Status,Pause,Title,Description1,Description2,PcDestinationUrl,PcDisplayUrl,MobileDestinationUrl,MobileDisplayUrl,LastUpdateTime)
values(@LocalStatus,@Id,@UnitId,@PlanId,@Status,@Pause,@Title,@Description1,@Description2,@PcDestinationUrl,@PcDisplayUrl,@MobileDestinationUrl,@MobileDisplayUrl,strftime('%s','now','localtime'));";
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            pars.Add(new SQLiteParameter("@LocalStatus", DbType.Int32) { Value = (int)baidu.LocalStatus });
            pars.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = baidu.ID });
            pars.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = baidu.PlanID });
            pars.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = baidu.ParentID });
            pars.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = (int)baidu.Status });
            pars.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = baidu.Paused });
            // The model's Name goes to the Title column, and the readers map Title back to Name.
            pars.Add(new SQLiteParameter("@Title", DbType.String) { Value = baidu.Name });
            pars.Add(new SQLiteParameter("@Description1", DbType.String) { Value = baidu.Description1 });
            pars.Add(new SQLiteParameter("@Description2", DbType.String) { Value = baidu.Description2 });
            pars.Add(new SQLiteParameter("@PcDestinationUrl", DbType.String) { Value = baidu.PcDestinationUrl });
            pars.Add(new SQLiteParameter("@PcDisplayUrl", DbType.String) { Value = baidu.PcDisplayUrl });
            pars.Add(new SQLiteParameter("@MobileDestinationUrl", DbType.String) { Value = baidu.MobileDestinationUrl });
            pars.Add(new SQLiteParameter("@MobileDisplayUrl", DbType.String) { Value = baidu.MobileDisplayUrl });
            sqlobj.Parameters = pars.ToArray();
            sqls.Add(sqlobj);
          }
          #endregion

          #region qihu
          else if (ad is QihuAd)
          {
            QihuAd qihu = ad as QihuAd;
            SqlPara sqlobj = new SqlPara();
            // Qihu creatives use lower-case column names and store addTime and updateTime as
            // timestamps converted by DbHelper.ConvertDateTimeToTimeStamp. PlanId comes from the
            // PlanId property and UnitId from ParentID.
            sqlobj.Sql = @"replace into [tblCreative](LocalStatus,id ,PlanId ,UnitId ,title ,description1 ,description2 ,destinationUrl ,displayUrl ,status ,addTime ,updateTime,Pause,LastUpdateTime )values(@LocalStatus,@id ,@PlanId ,@UnitId ,@title ,@description1 ,@description2 ,@destinationUrl ,@displayUrl ,@status ,@addTime ,@updateTime,@Pause,strftime('%s','now','localtime') );";
            SQLiteParameter[] sqlpars = { 
                                        new SQLiteParameter("@id",DbType.Int64){Value=qihu.ID},
                                        new SQLiteParameter("@PlanId",DbType.Int64){Value=qihu.PlanId},
                                        new SQLiteParameter("@UnitId",DbType.Int64){Value=qihu.ParentID},
                                        new SQLiteParameter("@title",DbType.String){Value=qihu.Name},
                                        new SQLiteParameter("@description1",DbType.String){Value=qihu.Description1},
                                        new SQLiteParameter("@description2",DbType.String){Value=qihu.Description2},
                                        new SQLiteParameter("@destinationUrl",DbType.String){Value=qihu.DestinationUrl},
                                        new SQLiteParameter("@displayUrl",DbType.String){Value=qihu.DisplayUrl},
                                        new SQLiteParameter("@status",DbType.Int32){Value=(int)qihu.Status},
                                        new SQLiteParameter("@addTime",DbType.Int32){Value=DbHelper.ConvertDateTimeToTimeStamp(qihu.AddTime)},
                                        new SQLiteParameter("@updateTime",DbType.Int32){Value=DbHelper.ConvertDateTimeToTimeStamp(qihu.UpdateTime)},
                                        new SQLiteParameter("@LocalStatus",DbType.Int32){Value=(int)qihu.LocalStatus},
                                        new SQLiteParameter("@Pause",DbType.Int32){Value=(qihu.Paused?1:0)},
                                        };
            sqlobj.Parameters = sqlpars;
            sqls.Add(sqlobj);

          }
          #endregion
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, searchEngineType, accountId);
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion
    #endregion

    #region Upload Material
    /// <summary>
    /// 更新对象的本地状态
    /// </summary>
    /// <param name="objs"></param>
    /// <param name="status"></param>
    /// <returns></returns>
    public bool UpdateObjectsLocalStatus(IEnumerable<VALNOTRAObjectBase> objs, LocalStatus status)
    {
      // Null or empty objs return false without touching the database.
      if (objs == null || !objs.Any())
      {
        return false;
      }
      // The account, engine and detail type come from the first object only and are applied to
      // every id. All objects must therefore share the first one's account and detail type for
      // their ids to reach the right table.
      VALNOTRAObjectBase first = objs.FirstOrDefault();
      return UpdateObjectsLocalStatus(first.AccountId, first.SeachEngineType, first.VALNOTRAModelDetailType, objs.Select(obj => obj.ID), status);
    }
    /// <summary>
    /// 更新对象的本地状态
    /// </summary>
    /// <param name="searchType"></param>
    /// <param name="detailType"></param>
    /// <param name="ids"></param>
    /// <param name="status"></param>
    /// <returns></returns>
    public bool UpdateObjectsLocalStatus(long accountId, SearchEngineType searchType, VALNOTRAModelDetailType detailType, IEnumerable<long> ids, LocalStatus status)
    {
      // Null or empty ids return false and nothing is updated.
      if (ids == null || !ids.Any())
      {
        return false;
      }

      string sql = string.Empty;
      string tablename = string.Empty;
      // detailType alone chooses the table. searchType is only passed on to the helper and is not
      // checked against it.
      if (detailType == VALNOTRAModelDetailType.BaiduAccount)
      {
        tablename = "tblBaiduTuiguangAccount";
      }
      else if (detailType == VALNOTRAModelDetailType.BaiduPlan)
      {
        tablename = "tblBaiduTuiguangPlan";
      }
      else if (detailType == VALNOTRAModelDetailType.BaiduUnit)
      {
        tablename = "tblBaiduTuiguangUnit";
      }
      else if (detailType == VALNOTRAModelDetailType.BaiduKeyword)
      {
        tablename = "tblBaiduTuiguangKeyword";
      }
      else if (detailType == VALNOTRAModelDetailType.BaiduAd)
      {
        tablename = "tblBaiduTuiguangCreative";
      }
      else if (detailType == VALNOTRAModelDetailType.QihuAccount)
      {
        tablename = "tblQihu360TuiguangAccount";
      }
      else if (detailType == VALNOTRAModelDetailType.QihuPlan)
      {
        tablename = "tblValnotraTuiguangPlan";
      }
      else if (detailType == VALNOTRAModelDetailType.QihuUnit)
      {
        tablename = "tblValnotraTuiguangUnit";
      }
      else if (detailType == VALNOTRAModelDetailType.QihuKeyword)
      {
        tablename = "tblValnotraTuiguangKeyword";
      }
      else if (detailType == VALNOTRAModelDetailType.QihuCreative)
      {
        tablename = "tblCreative";
      }
      else
      {
        // Any detail type not listed above, SogouAccount included, throws NotImplementedException.
        throw new NotImplementedException(detailType.ToString());
      }

      List<SQLiteParameter> prams = new List<SQLiteParameter>();
      // The ids go into the IN list as numbers, and only the status is a parameter. Example: ids
      // {11, 12} with BaiduPlan give "update [tblBaiduTuiguangPlan] set LocalStatus =
      // @LocalStatus,LastUpdateTime =strftime(...) where Id in (11,12)".
      string condition = " where Id in (" + string.Join(",", ids.Select(id => id.ToString()).ToArray()) + ")";

      sql = "update [" + tablename + "] set LocalStatus = @LocalStatus,LastUpdateTime =strftime('%s','now','localtime') ";
      sql += condition;
      prams.Add(new SQLiteParameter("@LocalStatus", DbType.Int32) { Value = status });

      // Account tables go through the helper overload without engine or account arguments,
      // matching GetAllAccount and DelAccount. Every other table uses the overload that takes
      // them.
      if (detailType == VALNOTRAModelDetailType.BaiduAccount || detailType == VALNOTRAModelDetailType.QihuAccount || detailType == VALNOTRAModelDetailType.SogouAccount)
      {
        SqlLiteHelper.ExecuteNonQuery(sql, prams.ToArray());
      }
      else
      {
        SqlLiteHelper.ExecuteNonQuery(sql, searchType, accountId, prams.ToArray());
      }
      // Returns true once the statement has run, whether or not any row matched.
      return true;
    }
    /// <summary>
    /// 更新对象的id
    /// </summary>
    /// <param name="accountId"></param>
    /// <param name="detailType"></param>
    /// <param name="ids">key old id,value new id</param>
    /// <returns></returns>
    public bool UpdateObjectIds(long accountId, VALNOTRAModelDetailType detailType, Dictionary<long, long> ids)
    {
      // Null or empty ids return false. Each key is an old id and its value is the new id that
      // replaces it.
      if (ids == null || ids.Count == 0)
      {
        return false;
      }
      // Each statement gets a fresh SqlPara and parameter list, so entries in sqls never share
      // parameter arrays. The objects created here are replaced before their first use.
      List<SqlPara> sqls = new List<SqlPara>();
      SqlPara sqlObj = new SqlPara();
      List<SQLiteParameter> prams = new List<SQLiteParameter>();
      // For a plan, its own row is renamed along with the PlanId of its units, keywords and
      // creatives, so parent lookups keep working. Example: {5 → 1001} queues four updates that
      // change Id 5 to 1001 in the plan table and PlanId 5 to 1001 in the three child tables.
      if (detailType == VALNOTRAModelDetailType.BaiduPlan)
      {
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangPlan] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangUnit] set PlanId = @newId,LastUpdateTime = strftime('%s','now','localtime') where PlanId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangKeyword] set PlanId = @newId,LastUpdateTime = strftime('%s','now','localtime') where PlanId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangCreative] set PlanId = @newId,LastUpdateTime = strftime('%s','now','localtime') where PlanId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        // The updates for every pair run in one ExecuteSqlTran call under SearchEngineType.Baidu
        // and the given account.
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Baidu, accountId);
      }
      else if (detailType == VALNOTRAModelDetailType.BaiduUnit)
      {
        // Renaming a unit changes its Id and the UnitId of its keywords and creatives. The plan
        // link stays as it is.
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangUnit] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangKeyword] set UnitId = @newId,LastUpdateTime = strftime('%s','now','localtime') where UnitId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangCreative] set UnitId = @newId,LastUpdateTime = strftime('%s','now','localtime') where UnitId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Baidu, accountId);
      }
      else if (detailType == VALNOTRAModelDetailType.BaiduKeyword)
      {
        // Keywords have no children, so only their own Id changes.
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangKeyword] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Baidu, accountId);
      }
      else if (detailType == VALNOTRAModelDetailType.BaiduAd)
      {
        // Creatives likewise have no children, so only their own Id changes.
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblBaiduTuiguangCreative] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Baidu, accountId);
      }
      else if (detailType == VALNOTRAModelDetailType.QihuPlan)
      {
        // Renaming a Qihu plan touches the same four tables, with tblCreative as the creative
        // table.
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblValnotraTuiguangPlan] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);

          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblValnotraTuiguangUnit] set PlanId = @newId,LastUpdateTime = strftime('%s','now','localtime') where PlanId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblValnotraTuiguangKeyword] set PlanId = @newId,LastUpdateTime = strftime('%s','now','localtime') where PlanId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblCreative] set PlanId = @newId,LastUpdateTime = strftime('%s','now','localtime') where PlanId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Qihu, accountId);
      }
      else if (detailType == VALNOTRAModelDetailType.QihuUnit)
      {
        // Renaming a Qihu unit changes its Id and the UnitId in tblValnotraTuiguangKeyword and
        // tblCreative.
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblValnotraTuiguangUnit] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblValnotraTuiguangKeyword] set UnitId = @newId,LastUpdateTime = strftime('%s','now','localtime') where UnitId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblCreative] set UnitId = @newId,LastUpdateTime = strftime('%s','now','localtime') where UnitId =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Qihu, accountId);
      }
      else if (detailType == VALNOTRAModelDetailType.QihuKeyword)
      {
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblValnotraTuiguangKeyword] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Qihu, accountId);
      }
      else if (detailType == VALNOTRAModelDetailType.QihuCreative)
      {
        foreach (KeyValuePair<long, long> iditem in ids)
        {
          sqlObj = new SqlPara();
          prams = new List<SQLiteParameter>();
          sqlObj.Sql = @"update [tblCreative] set Id = @newId,LastUpdateTime = strftime('%s','now','localtime') where Id =@Id;";
          prams.Add(new SQLiteParameter("@newId", DbType.Int64) { Value = iditem.Value });
          prams.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = iditem.Key });
          sqlObj.Parameters = prams.ToArray();
          sqls.Add(sqlObj);
        }
        SqlLiteHelper.ExecuteSqlTran(sqls, SearchEngineType.Qihu, accountId);
      }
      else
      {
        // Account types and any other detail type throw NotImplementedException; account ids are
        // not renamed by this method.
        throw new NotImplementedException(detailType.ToString());
      }
      // Returns true once the batch has run, even if no row had the old id.
      return true;
    }


    #region ad
    /// <summary>
    /// 获取需要首次上传的创意
    /// </summary>
    /// <returns></returns>
    public List<VALNOTRAAdBase> GetUploadAds(VALNOTRAAccountBase account, long[] planIds)
    {
      // Collects creatives whose LocalStatus is not 0. UpdateObjectsLocalStatus is what changes
      // that column.
      List<VALNOTRAAdBase> res = new List<VALNOTRAAdBase>();
      string condition = string.Empty;
      // planIds is optional here: null or empty drops the " and PlanId in (...)" clause, and every
      // pending creative is returned. Example: planIds {4} give "select * from
      // tblBaiduTuiguangCreative where LocalStatus != 0 and PlanId in (4);".
      if (planIds != null && planIds.Any())
      {
        condition = " and PlanId in (" + string.Join(",", planIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      #region baidu
      if (account is BaiduAccount)
      {
        string sql = "select * from tblBaiduTuiguangCreative where LocalStatus != 0";
        sql += condition;
        sql += ";";
        var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
        while (reader.Read())
        {
          BaiduAd obj = new BaiduAd();
          obj.AccountId = account.ID;
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.ParentID = long.Parse(reader["UnitId"].ToString());
          obj.PlanID = long.Parse(reader["PlanId"].ToString());
          obj.Name = reader["Title"].ToString();
          obj.Status = (BaiduAdStatus)int.Parse(reader["Status"].ToString());
          obj.Paused = Convert.ToBoolean(reader["Pause"]);
          obj.Description1 = reader["Description1"].ToString();
          obj.Description2 = reader["Description2"].ToString();
          obj.PcDestinationUrl = reader["PcDestinationUrl"].ToString();
          obj.PcDisplayUrl = reader["PcDisplayUrl"].ToString();
          obj.MobileDestinationUrl = reader["MobileDestinationUrl"].ToString();
          obj.MobileDisplayUrl = reader["MobileDisplayUrl"].ToString();
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          res.Add(obj);
        }
      }
      #endregion

      #region qihu
      // These are separate ifs, not else-ifs. A QihuAccount or SogouAccount never matches the
      // Baidu test, so each type still takes one path, and Qihu and Sogou accounts throw.
      if (account is QihuAccount)
      {
        throw new Exception("qihu ad");
      }
      #endregion

      #region sogou
      if (account is SogouAccount)
      {
        throw new Exception("Sogou ad");
      }
      #endregion

      return res;
    }
    #endregion

    #region keyword
    /// <summary>
    /// 获取需要首次上传的推广词
    /// </summary>
    /// <returns></returns>
    public List<VALNOTRAKeywordBase> GetUploadKeywords(VALNOTRAAccountBase account, long[] planIds)
    {
      // This selects keywords the same way GetUploadAds selects creatives: LocalStatus other than
      // 0, optionally narrowed to the given plans, with no ordering clause.
      List<VALNOTRAKeywordBase> res = new List<VALNOTRAKeywordBase>();
      string condition = string.Empty;
      if (planIds != null && planIds.Any())
      {
        condition = " and PlanId in (" + string.Join(",", planIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      #region baidu
      if (account is BaiduAccount)
      {
        string sql = "select * from tblBaiduTuiguangKeyword where LocalStatus != 0";
        sql += condition;
        sql += ";";
        var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
        while (reader.Read())
        {
          BaiduKeyword obj = new BaiduKeyword();
          obj.AccountId = account.ID;
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.ParentID = long.Parse(reader["UnitId"].ToString());
          obj.PlanID = long.Parse(reader["PlanId"].ToString());
          obj.Name = reader["Keyword"].ToString();
          obj.Status = (BaiduWordStatus)int.Parse(reader["Status"].ToString());
          obj.Paused = Convert.ToBoolean(reader["Pause"]);
          obj.Price = float.Parse(reader["Price"].ToString());
          obj.PcDestinationUrl = reader["PcDestinationUrl"].ToString();
          obj.MobileDestinationUrl = reader["MobileDestinationUrl"].ToString();
          obj.PcQuality = int.Parse(reader["Quality"].ToString());
          obj.MobileQuality = int.Parse(reader["Mobilequality"].ToString());
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          obj.MatchType = (BaiduWordMatchType)int.Parse(reader["MatchType"].ToString());
          obj.IsPCTracked = Convert.ToBoolean(reader["IsPCTracked"]);
          obj.IsMobileTracked = Convert.ToBoolean(reader["IsMobileTracked"]);
          res.Add(obj);
        }
      }
      #endregion

      #region qihu
      else if (account is QihuAccount)
      {
        // Unlike GetUploadAds, this method handles QihuAccount, and it maps the same fields as the
        // unitIds overload of GetLocalKeywords.
        string sql = "select * from tblValnotraTuiguangKeyword where LocalStatus != 0";
        sql += condition;
        sql += ";";
        var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
        while (reader.Read())
        {
          QihuKeyword obj = new QihuKeyword();
          obj.AccountId = account.ID;
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.Name = reader["Keyword"].ToString();
          obj.ParentID = long.Parse(reader["UnitId"].ToString());
          obj.PlanID = long.Parse(reader["PlanId"].ToString());
          obj.MatchType = (QihuWordMatchType)int.Parse(reader["MatchType"].ToString());
          obj.PcLinkUrl = reader["LinkUrl"].ToString();
          obj.PlanName = reader["PlanName"].ToString();
          obj.UnitName = reader["UnitName"].ToString();
          obj.PcQScore = !string.IsNullOrEmpty(reader["PcQScore"].ToString()) ? int.Parse(reader["PcQScore"].ToString()) : 0;
          obj.MQScore = int.Parse(reader["MQScore"].ToString());
          obj.Price = float.Parse(reader["Price"].ToString());
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          obj.Status = (QihuWordStatus)int.Parse(reader["Status"].ToString());
          obj.Paused = reader["Pause"].ToString() == "1" ? true : false;
          res.Add(obj);
        }
      }
      #endregion

      #region sogou
      else if (account is SogouAccount)
      {
        throw new Exception("Sogou add");
      }
      #endregion

      return res;
    }
    #endregion

    #region unit
    /// <summary>
    /// 获取需要首次上传的单元
    /// </summary>
    /// <returns></returns>
    public List<VALNOTRAUnitBase> GetUploadUnits(VALNOTRAAccountBase account, long[] unitIds)
    {
      // Unlike the keyword and creative upload readers, this one does not filter on LocalStatus
      // and needs explicit ids. Null or empty unitIds return an empty list before any query runs.
      List<VALNOTRAUnitBase> res = new List<VALNOTRAUnitBase>();
      string condition = string.Empty;
      if (unitIds != null && unitIds.Any())
      {
        // Units are selected by their own Id, not by PlanId. Example: unitIds {21, 22} give
        // "select * from tblBaiduTuiguangUnit where Id in (21,22);".
        condition = " where Id in (" + string.Join(",", unitIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return res;
      }
      #region baidu
      if (account is BaiduAccount)
      {
        string sql = "select * from tblBaiduTuiguangUnit";
        sql += condition;
        sql += ";";
        var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
        while (reader.Read())
        {
          BaiduUnit obj = new BaiduUnit();
          obj.AccountId = account.ID;
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.ParentID = long.Parse(reader["PlanId"].ToString());
          obj.Name = reader["Name"].ToString();
          obj.Status = (BaiduUnitStatus)int.Parse(reader["Status"].ToString());
          obj.Paused = Convert.ToBoolean(reader["Pause"]);
          obj.NegativeWords = ObjectUtility.GetArray<string>(reader["NegativeWords"].ToString());
          obj.ExactNegativeWords = ObjectUtility.GetArray<string>(reader["ExactNegativeWords"].ToString());
          obj.Price = float.Parse(reader["UnitPrice"].ToString());
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          res.Add(obj);
        }
      }
      #endregion

      #region qihu
      else if (account is QihuAccount)
      {
        string sql = "select * from tblValnotraTuiguangUnit";
        sql += condition;
        sql += ";";
        var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
        while (reader.Read())
        {
          QihuUnit obj = new QihuUnit();
          obj.AccountId = account.ID;
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.ParentID = long.Parse(reader["PlanId"].ToString());
          obj.Name = reader["Name"].ToString();
          obj.Status = (QihuUnitStatus)int.Parse(reader["Status"].ToString());
          obj.Paused = reader["Pause"].ToString() == "1" ? true : false;
          obj.NegativeWords = ObjectUtility.GetArray<string>(reader["NegativeWords"].ToString());
          obj.ExactNegativeWords = ObjectUtility.GetArray<string>(reader["ExactNegativeWords"].ToString());
          obj.Price = float.Parse(reader["UnitPrice"].ToString());
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          res.Add(obj);
        }
      }
      #endregion

      #region sogou
      else if (account is SogouAccount)
      {
        throw new Exception("Sogou add");
      }
      #endregion

      return res;
    }
    #endregion

    #region plan
    /// <summary>
    /// 获取需要上传的计划
    /// </summary>
    /// <returns></returns>
    public List<VALNOTRAPlanBase> GetUploadPlans(VALNOTRAAccountBase account, long[] planIds)
    {
      // Plans are likewise fetched only by explicit Id, with no LocalStatus filter. Null or empty
      // planIds return an empty list without running a query.
      List<VALNOTRAPlanBase> res = new List<VALNOTRAPlanBase>();
      string condition = string.Empty;
      if (planIds != null && planIds.Any())
      {
        condition = " where Id in (" + string.Join(",", planIds.Select(id => id.ToString()).ToArray()) + ")";
      }
      else
      {
        return res;
      }
      #region baidu
      if (account is BaiduAccount)
      {
        string sql = "select * from tblBaiduTuiguangPlan";
        sql += condition;
        sql += ";";
        var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.ID, null);
        while (reader.Read())
        {
          // The Baidu branch maps every column that GetLocalPlans maps, including the optional XML
          // fields.
          BaiduPlan obj = new BaiduPlan();
          obj.AccountId = account.ID;
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.Name = reader["Name"].ToString();
          obj.Status = (BaiduPlanStatus)int.Parse(reader["Status"].ToString());
          obj.Paused = Convert.ToBoolean(reader["Pause"]);
          obj.Budget = double.Parse(reader["Budget"].ToString());
          obj.RegionTarget = ObjectUtility.GetArray<int>(reader["RegionTarget"].ToString());
          obj.ShowType = (BaiduPlanShowType)int.Parse(reader["ShowProb"].ToString());
          obj.PriceRatio = float.Parse(reader["PriceRatio"].ToString());
          obj.ExcludeIp = ObjectUtility.GetArray<string>(reader["ExcludeIp"].ToString());
          obj.NegativeWords = ObjectUtility.GetArray<string>(reader["NegativeWords"].ToString());
          obj.ExactNegativeWords = ObjectUtility.GetArray<string>(reader["ExactNegativeWords"].ToString());
          if (!string.IsNullOrEmpty(reader["BudgetOfflineTime"].ToString()))
          {
            obj.BudgetOfflineTime = XmlSerializerHelper.GetObjectFromXml<VALNOTRABaiduModel.BudgetOfflineTime[]>(reader["BudgetOfflineTime"].ToString());
          }
          if (!string.IsNullOrEmpty(reader["Schedule"].ToString()))
          {
            obj.Schedule = XmlSerializerHelper.GetObjectFromXml<VALNOTRABaiduModel.Schedule[]>(reader["Schedule"].ToString());
          }
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          res.Add(obj);
        }
      }
      #endregion

      #region qihu
      else if (account is QihuAccount)
      {
        string sql = "select * from tblValnotraTuiguangPlan";
        sql += condition;
        sql += ";";
        var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.ID, null);
        while (reader.Read())
        {
          // The Qihu branch fills only Id, Name, Status, Pause and LocalStatus. Budget, region,
          // schedule and dates keep their defaults, unlike in GetLocalPlans.
          QihuPlan obj = new QihuPlan();
          obj.AccountId = account.ID;
          obj.ID = long.Parse(reader["Id"].ToString());
          obj.Name = reader["Name"].ToString();
          obj.Status = (QihuPlanStatus)int.Parse(reader["Status"].ToString());
          obj.Paused = reader["Pause"].ToString() == "1" ? true : false;
          obj.LocalStatus = (LocalStatus)int.Parse(reader["LocalStatus"].ToString());
          res.Add(obj);
        }
      }
      #endregion

      #region sogou
      else if (account is SogouAccount)
      {
        throw new Exception("Sogou add");
      }
      #endregion

      return res;
    }
    #endregion
    #endregion
  }
}
