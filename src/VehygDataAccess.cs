/*
 * Reads and writes rows of the dm_vehyg table in the database named by DbHelper._DataBaseWhgj,
 * keyed by sjid and, for most lookups, limited to rows with zt = 0. The code builds SQL text for
 * insert, update and upsert from a VehygRecord, then either runs it through DbHelper or returns it
 * to the caller for batching. Reads map each result row onto a VehygRecord, leaving properties
 * unset for null columns. Delete is a soft delete through the update path: zt becomes 1, and the
 * sjid-based lookups stop seeing the row. GetVehids lists the vehid values linked to one ygid.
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
    /// 车辆员工关联表
    /// </summary>
    public class VehygDataAccess
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value stays inside the quoted literal that callers
            // wrap around it, so a'b is sent as a''b. A null value becomes an empty string, so the
            // literal is written as '' rather than NULL.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成插入SQL语句
        /// </summary>
        /// <param name="model">类实体</param>
        /// <returns></returns>
        private static string AddSqlForValue(VehygRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // The three-part database.dbo.table name reaches dm_vehyg regardless of the
            // connection's current database. The 14 column names must stay in the same order as
            // the 14 values appended below.
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg(");
            strSql.Append("sjid,vehid,ygid,adate,aperson,unactive,utime,uperson,zt,cjrq,cjczyxm,scrq,scczyxm,last_modified");
            strSql.Append(")");
            strSql.Append(" values(");
            // Each value is formatted by SetFieldValue.GetStringFieldValue and spliced directly
            // into the statement. Only the first value omits the leading comma.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.sjid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.vehid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ygid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.adate));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.aperson));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.unactive));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.utime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.uperson));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjczyxm));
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
        private static string UpdateSqlForValue(VehygRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg set ");
            // Overwrites every column except sjid from the model, so properties left at their
            // defaults replace stored values.
            strSql.Append("vehid = " + SetFieldValue.GetStringFieldValue(model.vehid));
            strSql.Append(",ygid = " + SetFieldValue.GetStringFieldValue(model.ygid));
            strSql.Append(",adate = " + SetFieldValue.GetStringFieldValue(model.adate));
            strSql.Append(",aperson = " + SetFieldValue.GetStringFieldValue(model.aperson));
            strSql.Append(",unactive = " + SetFieldValue.GetStringFieldValue(model.unactive));
            strSql.Append(",utime = " + SetFieldValue.GetStringFieldValue(model.utime));
            strSql.Append(",uperson = " + SetFieldValue.GetStringFieldValue(model.uperson));
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified));
            // sjid picks the row, and zt = 0 limits the change to an active row. A row already
            // soft-deleted is left untouched, so a second Delete or an update of a deleted record
            // changes nothing.
            strSql.Append(" where 1=1 and zt= 0 and sjid=" + SetFieldValue.GetStringFieldValue(model.sjid));
            return strSql.ToString();
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        private static VehygRecord GetModel(DbDataReader reader)
        {
            // Maps only the reader's current row, so the caller must already have called Read and
            // got true. A null or closed reader yields null.
            if (reader != null && !reader.IsClosed)
            {
                VehygRecord model = new VehygRecord();
                // DBNull columns are skipped, so their properties keep the VehygRecord defaults.
                // Every listed column must be present in the result set, or the indexer throws.
                if (!(reader["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(reader["sjid"]);
                }
                if (!(reader["vehid"] is DBNull))
                {
                    model.vehid = Convert.ToString(reader["vehid"]);
                }
                if (!(reader["ygid"] is DBNull))
                {
                    model.ygid = Convert.ToString(reader["ygid"]);
                }
                if (!(reader["adate"] is DBNull))
                {
                    model.adate = Convert.ToDateTime(reader["adate"]);
                }
                if (!(reader["aperson"] is DBNull))
                {
                    model.aperson = Convert.ToString(reader["aperson"]);
                }
                if (!(reader["unactive"] is DBNull))
                {
                    // unactive goes through Convert.ToBoolean, and zt below through
                    // Convert.ToByte, which throws OverflowException for values outside 0 to 255.
                    model.unactive = Convert.ToBoolean(reader["unactive"]);
                }
                if (!(reader["utime"] is DBNull))
                {
                    model.utime = Convert.ToDateTime(reader["utime"]);
                }
                if (!(reader["uperson"] is DBNull))
                {
                    model.uperson = Convert.ToString(reader["uperson"]);
                }
                if (!(reader["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(reader["zt"]);
                }
                if (!(reader["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(reader["cjrq"]);
                }
                if (!(reader["cjczyxm"] is DBNull))
                {
                    model.cjczyxm = Convert.ToString(reader["cjczyxm"]);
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
        public static List<VehygRecord> GetModel(DataTable dt)
        {
            // One record is produced per DataRow, using the same null-skipping mapping as the
            // reader overload. An empty table gives an empty list, and a missing column makes the
            // DataRow indexer throw ArgumentException.
            List<VehygRecord> ModelList = new List<VehygRecord>();
            foreach (DataRow item in dt.Rows)
            {
                VehygRecord model = new VehygRecord();
                if (!(item["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(item["sjid"]);
                }
                if (!(item["vehid"] is DBNull))
                {
                    model.vehid = Convert.ToString(item["vehid"]);
                }
                if (!(item["ygid"] is DBNull))
                {
                    model.ygid = Convert.ToString(item["ygid"]);
                }
                if (!(item["adate"] is DBNull))
                {
                    model.adate = Convert.ToDateTime(item["adate"]);
                }
                if (!(item["aperson"] is DBNull))
                {
                    model.aperson = Convert.ToString(item["aperson"]);
                }
                if (!(item["unactive"] is DBNull))
                {
                    model.unactive = Convert.ToBoolean(item["unactive"]);
                }
                if (!(item["utime"] is DBNull))
                {
                    model.utime = Convert.ToDateTime(item["utime"]);
                }
                if (!(item["uperson"] is DBNull))
                {
                    model.uperson = Convert.ToString(item["uperson"]);
                }
                if (!(item["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(item["zt"]);
                }
                if (!(item["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(item["cjrq"]);
                }
                if (!(item["cjczyxm"] is DBNull))
                {
                    model.cjczyxm = Convert.ToString(item["cjczyxm"]);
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
        /// <param name="sjid">ID</param>
        public static VehygRecord GetModel(string sjid)
        {
            // Selects the active row with the given sjid; the escaped value is wrapped in quotes
            // here.
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg where 1 = 1 and zt = 0 and sjid='" + EscapeSql(sjid) + "'");
            VehygRecord model;
            try
            {
                // Only the first row is read, so if no active row matches, the result is null.
                if (reader.Read())
                {
                    model = GetModel(reader);
                }
                else
                {
                    model = null;
                }
            }
            finally
            {
                // Because this runs in finally, the reader is closed and disposed even when
                // mapping throws, and only after GetModel(reader) has finished using it.
                reader.Close();
                reader.Dispose();
            }
            return model;
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="yhid">用户ID</param>
        /// <param name="strWhere">附加条件</param>
        public static List<VehygRecord> GetModelFilter(string yhid, string strWhere)
        {
            List<VehygRecord> ModelList = new List<VehygRecord>();
            // Unlike the other lookups, this filter does not test zt, so soft-deleted rows come
            // back unless strWhere adds that condition. strWhere is appended verbatim, so a
            // non-empty value must start with a connector such as " and zt=0". The key column is a
            // copy of sjid that the mapping ignores.
            DataTable dt = DbHelper.Query("select sjid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg where  yhid='" + EscapeSql(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // With no rows, the empty list created above is returned, so the result is never null.
            if (dt.Rows.Count > 0)
            {
                ModelList = GetModel(dt);
            }
            return ModelList;
        }


        /// <summary>
        /// 获取员工关联的车辆ID
        /// </summary>
        /// <param name="ygid">员工ID</param>
        public static List<string> GetVehids(string ygid)
        {
            List<string> vehids = new List<string>();
            // Reads the active rows for one ygid, and each non-null vehid is added in table order.
            // Duplicate vehid values are kept, and an unknown ygid gives an empty list.
            DataTable dt = DbHelper.Query("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg where zt=0 and ygid='" + EscapeSql(ygid) + "'").Tables[0];
            dt.Dispose();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    if (!(item["vehid"] is DBNull))
                    {
                        vehids.Add(Convert.ToString(item["vehid"]));
                    }
                }
            }
            return vehids;
        }


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string sjid)
        {
            // Counts only active rows with this sjid.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg where 1 = 1 and zt = 0 and sjid='" + EscapeSql(sjid) + "'");
            if (obj == null)
            {
                return false;
            }
            else
            {
                // A count of 1 or more means the row exists. A null scalar and a count of 0 both
                // give false.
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
        public static void Add(VehygRecord model)
        {
            // Runs one insert through DbHelper.ExecuteSql and stores zt exactly as the model holds
            // it, so the row is visible to the lookups only when zt is 0.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 增加数据
        /// </summary>
        public static void Add(List<VehygRecord> List)
        {
            // Every statement is built before any is sent, so an error while building leaves the
            // database unchanged. The complete list is then passed to DbHelper.ExecuteSqlTran in
            // one call.
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (VehygRecord item in List)
                {
                    strSqlList.Add(AddSqlForValue(item));
                }
                DbHelper.ExecuteSqlTran(strSqlList);
            }
            catch (Exception exp)
            {
                // The exception is passed on to the caller.
                throw exp;
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(VehygRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// Builds one update per record, each matched on its own sjid and zt = 0, and passes the
        /// whole batch to DbHelper.ExecuteSqlTran.
        /// </summary>
        public static void Update(List<VehygRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (VehygRecord item in List)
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
        public static string AddSql(VehygRecord model)
        {
            // Returns the insert text without running it, for callers that assemble their own
            // batch.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 同步增加
        /// </summary>
        public static ArrayList AddSql(List<VehygRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (VehygRecord item in List)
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
        public static string UpdateSql(VehygRecord model)
        {
            // Returns the update text without running it, with the same active-row match as
            // Update.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 同步修改
        /// </summary>
        public static ArrayList UpdateSql(List<VehygRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (VehygRecord item in List)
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
        public static string InsertUpdateSqlForValue(VehygRecord model)
        {
            // A null model produces an empty string instead of a statement.
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            // Only an active row counts as existing: if one is found the update runs, otherwise
            // the insert, both inside one T-SQL IF…ELSE block. An sjid that exists only with zt 1
            // therefore takes the insert branch.
            strSql.Append("IF EXISTS(SELECT sjid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg where 1=1 and zt=0 and sjid='" + EscapeSql(model.sjid) + "')");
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
        public static string InsertUpdateSqlForValue(List<VehygRecord> List)
        {
            // This overload has no null check, so every element must be non-null. An empty list
            // gives an empty string.
            StringBuilder strSql = new StringBuilder();
            foreach (VehygRecord model in List)
            {
                strSql.Append("IF EXISTS(SELECT sjid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_vehyg where 1=1 and zt=0 and sjid='" + EscapeSql(model.sjid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }
            // Every block ends with ";", and Trim strips the trailing one; three records give "IF
            // … END;IF … END;IF … END".
            return strSql.ToString().Trim(';');
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Delete(string sjid)
        {
            // Soft delete: the active row is loaded, zt is set to 1 and last_modified to now, and
            // the row is written back through Update. An sjid with no active row leaves the
            // database unchanged.
            VehygRecord model = GetModel(sjid);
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
        public static void Delete(List<VehygRecord> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (VehygRecord item in List)
                {
                    // Changes the caller's objects in place, so every item ends with zt 1 and a
                    // new timestamp even if the batch later fails.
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
    }
}
