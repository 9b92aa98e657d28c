/*
 * Maps rows of the dm_vehczja table, in the database named by DbHelper._DataBaseWhgj, to
 * VehicleCheckRecord objects and back, building SQL text by string concatenation. Reads go through
 * DbHelper.ExecuteReader or DbHelper.Query, and the GetModel overloads turn the results into
 * records. Writes are built by AddSqlForValue and UpdateSqlForValue, then either run at once, run
 * as a list through DbHelper.ExecuteSqlTran, or returned as text for the caller to run. Every
 * read, existence check and update here matches only rows with zt = 0. Deleting never removes a
 * row: it sets zt to 1 and last_modified to the current time through an update, and the row then
 * drops out of every query in this class.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using DataModels;
using JDBGeneral;
using System.Collections;
using System.Collections.Generic;

namespace DbSql
{
	/// <summary>
	/// 数据访问类:VehicleCheckDao
	/// </summary>
	public class VehicleCheckDao
	{
        #region  构造函数
        /// <summary>
        /// All members are static, so an instance carries no state and is not needed to call them.
        /// </summary>
        public VehicleCheckDao()
        { }
        #endregion

        #region 私有方法
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubling each quote keeps the value inside a quoted SQL literal, so O'Neil becomes
            // O''Neil and the query reads sjid='O''Neil'. Null is passed through unchanged;
            // concatenated into a query it yields an empty literal ''.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 新增值
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string AddSqlForValue(VehicleCheckRecord model)
        {
            // Builds one INSERT for all fourteen columns. The column list and the value list must
            // stay in the same order, so a new column has to be added to both at matching
            // positions. The text for each value comes wholly from
            // eroStandComm.SetFieldValue.GetStringFieldValue; no quotes are added here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_vehczja(");
            strSql.Append("sjid,vehid,sbid,adate,aperson,unactive,utim,uperson,zt,cjrq,cjczyxm,scrq,scczyxm,last_modified");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.vehid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sbid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.adate));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.aperson));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.unactive));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.utim));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.uperson));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(")");
            return strSql.ToString();
        }

        /// <summary>
        /// 更新值
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string UpdateSqlForValue(VehicleCheckRecord model)
        {
            // Sets every column except sjid, which serves only as the match key in the WHERE
            // clause, so a record's sjid cannot be changed through this statement. A record with
            // no stored zt = 0 row for its sjid makes the statement match nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_vehczja set ");
            strSql.Append("vehid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.vehid));
            strSql.Append(",sbid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.sbid));
            strSql.Append(",adate = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.adate));
            strSql.Append(",aperson = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.aperson));
            strSql.Append(",unactive = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.unactive));
            strSql.Append(",utim = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.utim));
            strSql.Append(",uperson = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.uperson));
            strSql.Append(",zt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",last_modified = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            // The zt filter tests the stored row before the SET applies, which is why Delete can
            // write zt = 1 through this statement: the row still holds zt = 0 when it is matched.
            strSql.Append(" where 1=1 and zt= 0 and sjid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));
            return strSql.ToString();
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        private static VehicleCheckRecord GetModel(DbDataReader reader)
        {
            // Reads only the current row, so the caller must already have called Read() and had it
            // return true. A null or closed reader yields null instead of a record.
            if (reader != null && !reader.IsClosed)
            {
                VehicleCheckRecord model = new VehicleCheckRecord();

                // Each column is copied only when it is not DBNull, so a NULL column leaves the
                // property at whatever VehicleCheckRecord initialises it to. Every column named
                // here must be present in the result set.
                if (!(reader["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(reader["sjid"]);
                }
                if (!(reader["vehid"] is DBNull))
                {
                    model.vehid = Convert.ToString(reader["vehid"]);
                }
                if (!(reader["sbid"] is DBNull))
                {
                    model.sbid = Convert.ToString(reader["sbid"]);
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
                    // unactive goes through Convert.ToBoolean and zt through Convert.ToByte, so
                    // stored values must fit those types; a zt outside 0–255 makes ToByte throw an
                    // OverflowException.
                    model.unactive = Convert.ToBoolean(reader["unactive"]);
                }
                if (!(reader["utim"] is DBNull))
                {
                    model.utim = Convert.ToDateTime(reader["utim"]);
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
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static List<VehicleCheckRecord> GetModel(DataTable dt)
        {
            // Converts every row of the table in order, with the same DBNull handling and
            // conversions as the reader overload. An empty table gives an empty list, not null,
            // and a null dt throws when Rows is read.
            List<VehicleCheckRecord> list = new List<VehicleCheckRecord>();
            foreach (DataRow row in dt.Rows)
            {
                VehicleCheckRecord model = new VehicleCheckRecord();

                if (!(row["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(row["sjid"]);
                }
                if (!(row["vehid"] is DBNull))
                {
                    model.vehid = Convert.ToString(row["vehid"]);
                }
                if (!(row["sbid"] is DBNull))
                {
                    model.sbid = Convert.ToString(row["sbid"]);
                }
                if (!(row["adate"] is DBNull))
                {
                    model.adate = Convert.ToDateTime(row["adate"]);
                }
                if (!(row["aperson"] is DBNull))
                {
                    model.aperson = Convert.ToString(row["aperson"]);
                }
                if (!(row["unactive"] is DBNull))
                {
                    model.unactive = Convert.ToBoolean(row["unactive"]);
                }
                if (!(row["utim"] is DBNull))
                {
                    model.utim = Convert.ToDateTime(row["utim"]);
                }
                if (!(row["uperson"] is DBNull))
                {
                    model.uperson = Convert.ToString(row["uperson"]);
                }
                if (!(row["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(row["zt"]);
                }
                if (!(row["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(row["cjrq"]);
                }
                if (!(row["cjczyxm"] is DBNull))
                {
                    model.cjczyxm = Convert.ToString(row["cjczyxm"]);
                }
                if (!(row["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(row["scrq"]);
                }
                if (!(row["scczyxm"] is DBNull))
                {
                    model.scczyxm = Convert.ToString(row["scczyxm"]);
                }
                if (!(row["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(row["last_modified"]);
                }


                list.Add(model);
            }
            return list;
        }

        #endregion

        #region  获取数据
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static VehicleCheckRecord GetModel(string sjid)
        {

            // Selects the zt = 0 row with this sjid and returns the first row read, or null when
            // nothing matches. The using block disposes the reader on both paths, after GetModel
            // has already copied the values out.
            using (DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehczja where 1 = 1 and zt = 0 and sjid='" + EscapeSqlText(sjid) + "'"))
            {
                if (reader.Read())
                {
                    return GetModel(reader);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns records with zt = 0 whose yhid equals the given value, narrowed further by
        /// strWhere. strWhere is appended verbatim after the yhid condition, so it must be empty or
        /// begin with a connective such as " and vehid='x'". yhid is used only as a filter and is
        /// not copied into the records. The extra [key] column is a copy of sjid that
        /// GetModel(DataTable) never reads.
        /// </summary>
        public static List<VehicleCheckRecord> GetModelFilter(string yhid, string strWhere)
        {
            List<VehicleCheckRecord> list = new List<VehicleCheckRecord>();

            // Only the first table of the returned DataSet is read. When it has no rows, the empty
            // list created above is returned.
            using (DataTable dt = DbHelper.Query("select sjid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehczja where 1 = 1 and zt = 0 and yhid='" + EscapeSqlText(yhid) + "' " + strWhere).Tables[0])
            {
                if (dt.Rows.Count > 0)
                {
                    list = GetModel(dt);
                }
            }

            return list;
        }
        #endregion

        #region 插入更新-是否存在
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="sjid">数据ID</param>
        /// <returns></returns>
        public static bool Exists(string sjid)
        {
            // count(1) counts active rows with this sjid. A null result counts as no match, and
            // any count above zero returns true, including when duplicates exist.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehczja where 1 = 1 and zt = 0 and sjid='" + EscapeSqlText(sjid) + "'");

            if (obj == null)
            {
                return false;
            }
            else
            {
                if (Convert.ToInt32(obj) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region 增删改
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(VehicleCheckRecord model)
        {
            // Runs the INSERT at once as a single statement.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 批量增加数据
        /// </summary>
        /// <param name="List"></param>
        public static void Add(List<VehicleCheckRecord> List)
        {
            // All INSERT statements are built before anything runs, then handed to
            // DbHelper.ExecuteSqlTran in one call. An exception while building, such as from a
            // null element, therefore occurs before any statement executes.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (VehicleCheckRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(VehicleCheckRecord model)
        {
            // Runs the UPDATE at once. A record whose sjid has no zt = 0 row matches nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 批量更新数据
        /// </summary>
        /// <param name="List"></param>
        public static void Update(List<VehicleCheckRecord> List)
        {
            // All UPDATE statements are built before anything runs, then passed to
            // DbHelper.ExecuteSqlTran in one call, in list order.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (VehicleCheckRecord model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 得到SQL-增加一条数据
        /// </summary>
        public static string AddSql(VehicleCheckRecord model)
        {
            // Returns the INSERT text without running it.
            return AddSqlForValue(model);
        }
        /// <summary>
        /// 批量SQL-增加数据
        /// </summary>
        /// <param name="List"></param>
        public static ArrayList AddSql(List<VehicleCheckRecord> List)
        {
            // Builds one INSERT per element in list order and returns them without running them.
            // An empty list gives an empty ArrayList.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (VehicleCheckRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strSql;
        }

        /// <summary>
        /// 得到SQL-更新一条数据
        /// </summary>
        public static string UpdateSql(VehicleCheckRecord model)
        {
            // Returns the UPDATE text without running it.
            return UpdateSqlForValue(model);
        }
        /// <summary>
        /// 批量SQL-更新数据
        /// </summary>
        /// <param name="List"></param>
        public static ArrayList UpdateSql(List<VehicleCheckRecord> List)
        {
            // Builds one UPDATE per element in list order and returns them without running them.
            // An empty list gives an empty ArrayList.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (VehicleCheckRecord model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strSql;
        }

        /// <summary>
        /// 插入或更新数据
        /// </summary>
        public static string InsertUpdateSqlForValue(VehicleCheckRecord model)
        {
            // A null record produces an empty string rather than SQL.
            if (model == null)
                return string.Empty;

            // Produces one T-SQL IF EXISTS … ELSE block: the UPDATE runs when a zt = 0 row with
            // this sjid exists, otherwise the INSERT runs. A stored row with this sjid but another
            // zt is not seen by the check, so the ELSE branch inserts a new row beside it. The
            // text is only returned, not executed.
            StringBuilder sbSelect = new StringBuilder();
            sbSelect.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_vehczja where 1=1 and zt=0 and sjid='" + EscapeSqlText(model.sjid) + "')");
            sbSelect.Append(" BEGIN ");
            sbSelect.Append(UpdateSqlForValue(model));
            sbSelect.Append(" END");
            sbSelect.Append(" ELSE");
            sbSelect.Append(" BEGIN ");
            sbSelect.Append(AddSqlForValue(model));
            sbSelect.Append(" END");
            return sbSelect.ToString();
        }

        /// <summary>
        /// 插入或更新数据
        /// </summary>
        public static string InsertUpdateSqlForValue(List<VehicleCheckRecord> List)
        {
            // Concatenates one IF EXISTS block per record, each ending in " END;". Unlike the
            // single-record overload, a null element throws here instead of being skipped.
            StringBuilder sbSelect = new StringBuilder();
            foreach (VehicleCheckRecord model in List)
            {
                sbSelect.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_vehczja where 1=1 and zt=0 and sjid='" + EscapeSqlText(model.sjid) + "')");
                sbSelect.Append(" BEGIN ");
                sbSelect.Append(UpdateSqlForValue(model));
                sbSelect.Append(" END");
                sbSelect.Append(" ELSE");
                sbSelect.Append(" BEGIN ");
                sbSelect.Append(AddSqlForValue(model));
                sbSelect.Append(" END;");
            }
            // Trim(';') removes only the final semicolon, so two records give "IF … END;IF … END".
            // An empty list gives an empty string.
            return sbSelect.ToString().Trim(';');
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Delete(string sjid)
        {
            // Loads the active row, sets zt to 1 and stamps last_modified, then writes all columns
            // back through Update. A sjid that is missing or already has another zt is ignored
            // without error.
            VehicleCheckRecord model = GetModel(sjid);
            if (model != null)
            {
                model.zt = 1;
                model.last_modified = DateTime.Now;
                VehicleCheckDao.Update(model);
            }
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public static void Delete(List<VehicleCheckRecord> List)
        {
            // Changes the caller's own objects, setting zt = 1 and the current time on each, then
            // runs all the UPDATE statements in one ExecuteSqlTran call. Nothing is reloaded here,
            // so every other column is written back exactly as the passed objects hold it.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (VehicleCheckRecord model in List)
                {
                    model.zt = 1;
                    model.last_modified = DateTime.Now;
                    strSql.Add(UpdateSql(model));
                }
                DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
