/*
 * Reads and writes rows of the dm_dyxx table in the database named by DbHelper._DataBaseWhgj,
 * keyed by the pair yhid and xxid and limited to active rows where zt is 0. Insert, update and
 * upsert statements are built as SQL text from a DyxxRecord and then either run through DbHelper
 * or returned to the caller for batching. Reads map each result row onto a DyxxRecord, skipping
 * null columns. Deleting is a soft delete: zt becomes 1 through the normal update path, after
 * which lookups no longer see the row. GetDyxxForyh joins the user rows onto bz_dyxx so that every
 * active entry of a category is listed for a user.
 */
using DataModels;
using eroStandComm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using JDBGeneral;
using System.Text;

namespace DbSql
{
    /// <summary>
    /// 打印信息
    /// </summary>
    public class DyxxDataAccess
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value stays inside the quoted literal that callers
            // wrap around it; for example O'Neil becomes O''Neil. A null value becomes an empty
            // string, so the literal is written as '' rather than NULL.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成插入SQL语句
        /// </summary>
        /// <param name="model">类实体</param>
        /// <returns></returns>
        private static string AddSqlForValue(DyxxRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // The three-part name database.dbo.table lets the statement reach dm_dyxx whatever
            // database the connection opened on. The 15 column names must stay in the same order
            // as the 15 values appended below.
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_dyxx(");
            strSql.Append("yhid,xxid,xxlb,xxdm,xxjx,xxmc,wx,dx,ty,zt,cjrq,dyr,scrq,scczyxm,last_modified");
            strSql.Append(")");
            strSql.Append(" values(");
            // Each value is rendered into SQL text by SetFieldValue.GetStringFieldValue and
            // spliced in directly. The first value has no leading comma; each later one adds its
            // own.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxlb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxdm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxjx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.wx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dyr));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(")");
            return strSql.ToString();
        }

        /// <summary>
        /// 生成update语句
        /// </summary>
        /// <param name="model">类实体</param>
        /// <returns></returns>
        private static string UpdateSqlForValue(DyxxRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except yhid and xxid is overwritten from the model, so a property left
            // at its default writes that default over the stored value.
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_dyxx set ");
            strSql.Append("xxlb = " + SetFieldValue.GetStringFieldValue(model.xxlb));
            strSql.Append(",xxdm = " + SetFieldValue.GetStringFieldValue(model.xxdm));
            strSql.Append(",xxjx = " + SetFieldValue.GetStringFieldValue(model.xxjx));
            strSql.Append(",xxmc = " + SetFieldValue.GetStringFieldValue(model.xxmc));
            strSql.Append(",wx = " + SetFieldValue.GetStringFieldValue(model.wx));
            strSql.Append(",dx = " + SetFieldValue.GetStringFieldValue(model.dx));
            strSql.Append(",ty = " + SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",dyr = " + SetFieldValue.GetStringFieldValue(model.dyr));
            strSql.Append(",scrq = " + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified));
            // yhid and xxid pick the row, and zt = 0 restricts the match to active rows. A row
            // already at zt 1 is left unchanged, so a repeated soft delete or an update of a
            // deleted record affects nothing. 1=1 lets each condition start with "and".
            strSql.Append(" where 1=1 and zt= 0 and yhid=" + SetFieldValue.GetStringFieldValue(model.yhid) + " and xxid=" + SetFieldValue.GetStringFieldValue(model.xxid));
            return strSql.ToString();
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        private static DyxxRecord GetModel(DbDataReader reader)
        {
            // Maps only the current row, so the caller must already have called Read and got true.
            // A null or closed reader yields null instead of a record.
            if (reader != null && !reader.IsClosed)
            {
                DyxxRecord model = new DyxxRecord();
                // A DBNull column is skipped and its property keeps the default from the
                // DyxxRecord constructor. Every column named here must exist in the result set, or
                // the indexer throws.
                if (!(reader["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(reader["yhid"]);
                }
                if (!(reader["xxid"] is DBNull))
                {
                    model.xxid = Convert.ToString(reader["xxid"]);
                }
                if (!(reader["xxlb"] is DBNull))
                {
                    model.xxlb = Convert.ToString(reader["xxlb"]);
                }
                if (!(reader["xxdm"] is DBNull))
                {
                    model.xxdm = Convert.ToString(reader["xxdm"]);
                }
                if (!(reader["xxjx"] is DBNull))
                {
                    model.xxjx = Convert.ToString(reader["xxjx"]);
                }
                if (!(reader["xxmc"] is DBNull))
                {
                    model.xxmc = Convert.ToString(reader["xxmc"]);
                }
                if (!(reader["wx"] is DBNull))
                {
                    // wx, dx and ty go through Convert.ToBoolean, which accepts a bit value or a
                    // numeric 0/1.
                    model.wx = Convert.ToBoolean(reader["wx"]);
                }
                if (!(reader["dx"] is DBNull))
                {
                    model.dx = Convert.ToBoolean(reader["dx"]);
                }
                if (!(reader["ty"] is DBNull))
                {
                    model.ty = Convert.ToBoolean(reader["ty"]);
                }
                if (!(reader["zt"] is DBNull))
                {
                    // Convert.ToByte throws OverflowException if zt holds a value outside 0 to
                    // 255.
                    model.zt = Convert.ToByte(reader["zt"]);
                }
                if (!(reader["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(reader["cjrq"]);
                }
                if (!(reader["dyr"] is DBNull))
                {
                    model.dyr = Convert.ToString(reader["dyr"]);
                }
                if (!(reader["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(reader["scrq"]);
                }
                if (!(reader["scczyxm"] is DBNull))
                {
                    model.scczyxm = Convert.ToString(reader["scczyxm"]);
                }
                if (!(reader["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(reader["last_modified"]);
                }
                return model;
            }
            return null;
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="dt">数据表</param>
        public static List<DyxxRecord> GetModel(DataTable dt)
        {
            // Builds one record per DataRow in table order, using the same null-skipping mapping
            // as the reader overload. An empty table gives an empty list. The table must contain
            // every listed column, or the DataRow indexer throws ArgumentException.
            List<DyxxRecord> ModelList = new List<DyxxRecord>();
            foreach (DataRow item in dt.Rows)
            {
                DyxxRecord model = new DyxxRecord();
                if (!(item["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(item["yhid"]);
                }
                if (!(item["xxid"] is DBNull))
                {
                    model.xxid = Convert.ToString(item["xxid"]);
                }
                if (!(item["xxlb"] is DBNull))
                {
                    model.xxlb = Convert.ToString(item["xxlb"]);
                }
                if (!(item["xxdm"] is DBNull))
                {
                    model.xxdm = Convert.ToString(item["xxdm"]);
                }
                if (!(item["xxjx"] is DBNull))
                {
                    model.xxjx = Convert.ToString(item["xxjx"]);
                }
                if (!(item["xxmc"] is DBNull))
                {
                    model.xxmc = Convert.ToString(item["xxmc"]);
                }
                if (!(item["wx"] is DBNull))
                {
                    model.wx = Convert.ToBoolean(item["wx"]);
                }
                if (!(item["dx"] is DBNull))
                {
                    model.dx = Convert.ToBoolean(item["dx"]);
                }
                if (!(item["ty"] is DBNull))
                {
                    model.ty = Convert.ToBoolean(item["ty"]);
                }
                if (!(item["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(item["zt"]);
                }
                if (!(item["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(item["cjrq"]);
                }
                if (!(item["dyr"] is DBNull))
                {
                    model.dyr = Convert.ToString(item["dyr"]);
                }
                if (!(item["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(item["scrq"]);
                }
                if (!(item["scczyxm"] is DBNull))
                {
                    model.scczyxm = Convert.ToString(item["scczyxm"]);
                }
                if (!(item["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(item["last_modified"]);
                }
                ModelList.Add(model);
            }
            return ModelList;
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="yhid">yhid</param>
        /// <param name="xxid">xxid</param>
        public static DyxxRecord GetModel(string yhid, string xxid)
        {
            // Selects the active row for the key pair. Both key values are escaped and quoted
            // here, unlike the unquoted values in the update statement.
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_dyxx where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' and xxid='" + EscapeSql(xxid) + "'");
            DyxxRecord model;
            // Only the first row is read, so if several active rows share the key pair, one of
            // them is returned and the rest are ignored. No match gives null.
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // The reader is closed and disposed only after mapping, because GetModel(reader) needs
            // the reader to be open.
            reader.Close();
            reader.Dispose();
            return model;
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="yhid">yhid</param>
        /// <param name="strWhere">附加条件</param>
        public static List<DyxxRecord> GetModelFilter(string yhid, string strWhere)
        {
            List<DyxxRecord> ModelList = new List<DyxxRecord>();
            // strWhere is appended verbatim after the yhid condition, so a non-empty value must
            // begin with a connector such as " and xxlb='…'" or " order by …". The extra key
            // column, a copy of xxid, is not read by the mapping.
            DataTable dt = DbHelper.Query("select xxid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.dm_dyxx where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // With no rows, the list created above is returned, so the result is never null.
            if (dt.Rows.Count > 0)
            {
                ModelList = GetModel(dt);
            }
            return ModelList;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string yhid, string xxid)
        {
            // Counts only active rows for the key pair.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.dm_dyxx where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' and xxid='" + EscapeSql(xxid) + "'");
            if (obj == null)
            {
                return false;
            }
            else
            {
                // Any count of 1 or more means the record exists. A null scalar is treated the
                // same as a count of 0.
                if (Convert.ToInt32(obj) <= 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(DyxxRecord model)
        {
            // Runs a single insert through DbHelper.ExecuteSql and writes the model's zt as given,
            // so callers set it to 0 for the row to be visible to the lookups.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 增加数据
        /// </summary>
        public static void Add(List<DyxxRecord> List)
        {
            // All statements are built before anything is sent, so a failure while building leaves
            // the database untouched. The whole list then goes to DbHelper.ExecuteSqlTran in one
            // call.
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DyxxRecord item in List)
                {
                    strSqlList.Add(AddSqlForValue(item));
                }
                DbHelper.ExecuteSqlTran(strSqlList);
            }
            catch (Exception exp)
            {
                // Lets any exception reach the caller.
                throw exp;
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(DyxxRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// Builds one update per record, each matched on its own yhid, xxid and zt = 0, and passes
        /// the batch to DbHelper.ExecuteSqlTran.
        /// </summary>
        public static void Update(List<DyxxRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DyxxRecord item in List)
                {
                    strSqlList.Add(UpdateSqlForValue(item));
                }
                DbHelper.ExecuteSqlTran(strSqlList);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 同步增加
        /// </summary>
        public static string AddSql(DyxxRecord model)
        {
            // Returns the insert text without running it, so the caller can combine it with other
            // statements in its own batch.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 同步增加
        /// </summary>
        public static ArrayList AddSql(List<DyxxRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DyxxRecord item in List)
                {
                    strSqlList.Add(AddSqlForValue(item));
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return strSqlList;
        }

        /// <summary>
        /// 同步修改
        /// </summary>
        public static string UpdateSql(DyxxRecord model)
        {
            // Returns the update text without running it, with the same active-row match as
            // Update.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 同步修改
        /// </summary>
        public static ArrayList UpdateSql(List<DyxxRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DyxxRecord item in List)
                {
                    strSqlList.Add(UpdateSqlForValue(item));
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return strSqlList;
        }

        /// <summary>
        /// 生成动态插入或更新
        /// </summary>
        public static string InsertUpdateSqlForValue(DyxxRecord model)
        {
            // A null model yields an empty string instead of a statement.
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            // Only an active row (zt = 0) counts as existing. In that case the update runs;
            // otherwise the insert runs, all within one T-SQL IF…ELSE batch.
            strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_dyxx where 1=1 and zt=0 and yhid='" + EscapeSql(model.yhid) + "' and xxid='" + EscapeSql(model.xxid) + "')");
            strSql.Append(" BEGIN ");
            strSql.Append(UpdateSqlForValue(model));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }

        /// <summary>
        /// 生成动态插入或更新
        /// </summary>
        public static string InsertUpdateSqlForValue(List<DyxxRecord> List)
        {
            // This overload has no null check, so every element must be non-null. An empty list
            // yields an empty string.
            StringBuilder strSql = new StringBuilder();
            foreach (DyxxRecord model in List)
            {
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_dyxx where 1=1 and zt=0 and yhid='" + EscapeSql(model.yhid) + "' and xxid='" + EscapeSql(model.xxid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }
            // Each block ends with ";", and Trim removes the last one; two records give "IF …
            // END;IF … END".
            return strSql.ToString().Trim(';');
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Delete(string yhid, string xxid)
        {
            // Soft delete: the active row is loaded, zt is set to 1 and last_modified to now, and
            // the whole row is written back. If no active row exists, nothing happens.
            DyxxRecord model = GetModel(yhid, xxid);
            if (model != null)
            {
                model.zt = 1;
                model.last_modified = DateTime.Now;
                Update(model);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public static void Delete(List<DyxxRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DyxxRecord item in List)
                {
                    // Changes the caller's objects in place, so after this call every item in the
                    // list has zt 1 and a fresh timestamp. Each statement matches its row only
                    // while that row is still active.
                    item.zt = 1;
                    item.last_modified = DateTime.Now;
                    strSqlList.Add(UpdateSql(item));
                }
                DbHelper.ExecuteSqlTran(strSqlList);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        #region 获取打印相关消息
        /// <summary>
        /// 获取用户打印消息
        /// </summary>
        /// <param name="yhid">用户ID</param>
        /// <param name="xxlb">信息类别</param>
        /// <returns></returns>
        public static List<DyxxRecord> GetDyxxForyh(string yhid,string xxlb)
        {
            string sql = string.Empty;
            // The first four message columns come from bz_dyxx, so they are filled even when the
            // user has no dm_dyxx row; in that case the dm_dyxx columns, including yhid, come back
            // null and stay at their defaults.
            sql += " select  dmxx.yhid,bzxx.xxid,bzxx.xxlb,bzxx.xxdm,bzxx.xxjx,bzxx.xxmc,dmxx.wx,dmxx.dx,dmxx.ty,dmxx.zt,dmxx.cjrq,dmxx.dyr,dmxx.scrq,dmxx.scczyxm,dmxx.last_modified";
            // The user filter sits in the ON clause of the right join rather than in WHERE, so
            // bz_dyxx rows without a matching user row still appear. dm_dyxx.zt is not filtered,
            // so soft-deleted user rows are joined as well.
            sql += " from "+DbHelper._DataBaseWhgj+".dbo.dm_dyxx dmxx right join  "+DbHelper._DataBaseWhgj+".dbo.bz_dyxx bzxx on dmxx.xxid=bzxx.xxid and dmxx.yhid='"+EscapeSql(yhid)+"' ";
            // Only active bz_dyxx entries of the requested category are listed.
            sql += " where bzxx.xxlb='"+EscapeSql(xxlb)+"' and bzxx.zt=0 ";
            DataTable dt = DbHelper.Query(sql).Tables[0];
            List<DyxxRecord> list = GetModel(dt);
            dt.Dispose();
            return list;
        }
        #endregion


    }
}
