/*
 * Builds and runs SQL text for the dm_ytjyg table in the DbHelper._DataBaseWhgj database, keyed by
 * sjid and holding ygid and ytguid columns, and converts its rows to and from YtjYgRecord.
 * AddSqlForValue, which is public here, and the private UpdateSqlForValue produce the text that
 * Add, Update, the AddSql/UpdateSql helpers and both InsertUpdateSqlForValue overloads reuse. The
 * reads, and the WHERE clause of every update, consider only rows with zt = 0. Delete never
 * removes a row: it sets zt to 1 and stamps last_modified, after which the row drops out of
 * GetModel, Exists and any later update.
 */
using DataModels;
using eroStandComm;
using JDBGeneral;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace DbSql
{
    /// <summary>
    /// 运土（渣）车运_关联表 SQL数据处理层
    /// </summary>
    public class YtjYgDataAccess
    {
        #region 构造方法
        public YtjYgDataAccess()
        {
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a key can sit inside the '...' literals below; a null value
            // becomes the empty literal '' once concatenated.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 运土（渣）车运_关联表
        /// </summary>
        public static string AddSqlForValue(YtjYgRecord model)
        {
            // The nine columns and nine values stay in matching order, with sjid first. zt is
            // written from the model, so a new row needs zt = 0 to be visible to the zt = 0 reads
            // and updates.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg(");
            strSql.Append("sjid,ygid,ytguid,zt,cjrq,cjczyxm,scrq,scczyxm,last_modified");
            strSql.Append(") values(");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.sjid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ygid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ytguid));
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
        /// 更新 运土（渣）车运_关联记录
        /// </summary>
        private static string UpdateSqlForValue(YtjYgRecord model)
        {
            // Rewrites every column except sjid, which is the key in the WHERE clause, so ytguid
            // and ygid can both change through an update.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg set ");
            strSql.Append("ygid = " + SetFieldValue.GetStringFieldValue(model.ygid));
            strSql.Append(",ytguid = " + SetFieldValue.GetStringFieldValue(model.ytguid));
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified));
            // With zt = 0 in the WHERE clause, an update reaches only rows still at zt = 0. Once
            // Delete has set a row to 1, later updates, including a second Delete, match nothing.
            strSql.Append(" where 1=1 and zt= 0 and sjid=" + SetFieldValue.GetStringFieldValue(model.sjid) + "");
            return strSql.ToString();
        }
        #endregion Exists

        #region GetModel
        /// <summary>
        /// 运土（渣）车运_关联表
        /// </summary>
        public static YtjYgRecord GetModel(DbDataReader reader)
        {
            // Returns null for a null or closed reader and otherwise maps the current row. DBNull
            // columns are skipped so they keep the model's defaults, and only the nine table
            // columns are read.
            if ((reader != null && !reader.IsClosed))
            {
                var model = new YtjYgRecord();
                if (!(reader["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(reader["sjid"]);
                }
                if (!(reader["ygid"] is DBNull))
                {
                    model.ygid = Convert.ToString(reader["ygid"]);
                }
                if (!(reader["ytguid"] is DBNull))
                {
                    model.ytguid = Convert.ToString(reader["ytguid"]);
                }
                if (!(reader["zt"] is DBNull))
                {
                    // Convert.ToByte throws OverflowException for a stored value outside 0 to 255.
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
        /// 运土（渣）车运_关联表
        /// </summary>
        public static List<YtjYgRecord> GetModel(DataTable dt)
        {
            // Yields one record per DataRow, in table order, with the same column handling as the
            // reader overload. The [key] column added by GetModelFilter is ignored, and an empty
            // table gives an empty list.
            List<YtjYgRecord> list = new List<YtjYgRecord>();

            foreach (DataRow dr in dt.Rows)
            {
                var model = new YtjYgRecord();
                if (!(dr["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(dr["sjid"]);
                }
                if (!(dr["ygid"] is DBNull))
                {
                    model.ygid = Convert.ToString(dr["ygid"]);
                }
                if (!(dr["ytguid"] is DBNull))
                {
                    model.ytguid = Convert.ToString(dr["ytguid"]);
                }
                if (!(dr["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(dr["zt"]);
                }
                if (!(dr["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(dr["cjrq"]);
                }
                if (!(dr["cjczyxm"] is DBNull))
                {
                    model.cjczyxm = Convert.ToString(dr["cjczyxm"]);
                }
                if (!(dr["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(dr["scrq"]);
                }
                if (!(dr["scczyxm"] is DBNull))
                {
                    model.scczyxm = Convert.ToString(dr["scczyxm"]);
                }
                if (!(dr["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(dr["last_modified"]);
                }
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// 运土（渣）车运_关联表
        /// </summary>
        public static YtjYgRecord GetModel(string sjid)
        {
            // Returns the first zt = 0 row with this sjid, or null when there is none;
            // Delete(string) relies on that null to skip missing rows.
            YtjYgRecord model;
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg where 1 = 1 and zt = 0 and sjid='" + EscapeSql(sjid) + "'");
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // The reader is closed only after mapping, because GetModel(reader) returns null for a
            // closed reader.
            reader.Close();
            reader.Dispose();
            return model;
        }

        /// <summary>
        /// 运土（渣）车运_关联表
        /// </summary>
        public static List<YtjYgRecord> GetModelFilter(string yhid, string strWhere)
        {
            List<YtjYgRecord> list = new List<YtjYgRecord>();
            // strWhere is appended verbatim after the yhid condition, so it has to start with a
            // connective such as "and ..."; [key] repeats sjid.
            var dt = DbHelper.Query("select sjid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // When no row matches, the empty list created above is returned, never null.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        /// <summary>
        /// 运土（渣）车运_关联表
        /// </summary>
        public static bool Exists(string sjid)
        {
            // Returns true only for a count above zero among zt = 0 rows with this sjid; a null
            // result counts as false.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg where 1 = 1 and zt = 0 and sjid='" + EscapeSql(sjid) + "'");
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
        #endregion GetModel

        #region 增，删，改
        /// <summary>
        /// 运土（渣）车运_关联表 增加一条数据
        /// </summary>
        public static void Add(YtjYgRecord model)
        {
            // Inserts one row with no existence check.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 运土（渣）车运_关联表 增加集合
        /// </summary>
        public static void Add(List<YtjYgRecord> List)
        {
            // Builds one insert per record in list order and passes them to
            // DbHelper.ExecuteSqlTran in one call; exceptions reach the caller.
            ArrayList sqls = new ArrayList();
            try
            {
                foreach (var model in List)
                {
                    sqls.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(sqls);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 运土（渣）车运_关联表 更新一条数据
        /// </summary>
        public static void Update(YtjYgRecord model)
        {
            // Because the WHERE clause also requires zt = 0, updating a row that already has zt =
            // 1 matches no row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 运土（渣）车运_关联表 更新集合
        /// </summary>
        public static void Update(List<YtjYgRecord> List)
        {
            // Builds one update per record and hands the whole batch to DbHelper.ExecuteSqlTran in
            // one call.
            ArrayList sqls = new ArrayList();
            try
            {
                foreach (var model in List)
                {
                    sqls.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(sqls);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion 增，删，改
        /// <summary>
        /// Returns the insert text without running it, so it can be combined into a caller's own
        /// batch.
        /// </summary>
        public static string AddSql(YtjYgRecord model)
        {
            return AddSqlForValue(model);
        }
        public static ArrayList AddSql(List<YtjYgRecord> List)
        {
            ArrayList sqls = new ArrayList();
            try
            {
                foreach (var model in List)
                {
                    sqls.Add(AddSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sqls;
        }
        /// <summary>
        /// Returns the update text without running it; it carries the same zt = 0 condition.
        /// </summary>
        public static string UpdateSql(YtjYgRecord model)
        {
            return UpdateSqlForValue(model);
        }
        public static ArrayList UpdateSql(List<YtjYgRecord> List)
        {
            ArrayList sqls = new ArrayList();
            try
            {
                foreach (var model in List)
                {
                    sqls.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sqls;
        }
        /// <summary>
        /// Wraps the update and the insert in IF EXISTS ... ELSE so the server chooses the branch
        /// when the statement runs; both the test and the update filter on zt = 0. A null model
        /// gives an empty string.
        /// </summary>
        public static string InsertUpdateSqlForValue(YtjYgRecord model)
        {
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSqlIfElse = new StringBuilder();
            strSqlIfElse.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg where 1=1 and zt=0 and sjid='" + EscapeSql(model.sjid) + "')");
            strSqlIfElse.Append(" BEGIN ");
            strSqlIfElse.Append(UpdateSqlForValue(model));
            strSqlIfElse.Append(" END");
            strSqlIfElse.Append(" ELSE");
            strSqlIfElse.Append(" BEGIN ");
            strSqlIfElse.Append(AddSqlForValue(model));
            strSqlIfElse.Append(" END");
            return strSqlIfElse.ToString();
        }

        /// <summary>
        /// Concatenates one IF/ELSE block per record, each ending in a semicolon, into a single
        /// string. An empty list gives an empty string, and a null element throws, unlike the
        /// single-record overload.
        /// </summary>
        public static string InsertUpdateSqlForValue(List<YtjYgRecord> List)
        {
            StringBuilder strSqlIfElse = new StringBuilder();

            foreach (var m in List)
            {
                strSqlIfElse.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_ytjyg where 1=1 and zt=0 and sjid='" + EscapeSql(m.sjid) + "')");
                strSqlIfElse.Append(" BEGIN ");
                strSqlIfElse.Append(UpdateSqlForValue(m));
                strSqlIfElse.Append(" END");
                strSqlIfElse.Append(" ELSE");
                strSqlIfElse.Append(" BEGIN ");
                strSqlIfElse.Append(AddSqlForValue(m));
                strSqlIfElse.Append(" END;");
            }
            // Trim(';') removes only the trailing semicolon, so two records give block1;block2.
            return strSqlIfElse.ToString().Trim(';');
        }
        /// <summary>
        /// 单条删除(内部会判断,如果记录不存在，将不会去修改)
        /// </summary>
        public static void Delete(string sjid)
        {
            // Reloads the zt = 0 row first and writes nothing when there is none. Otherwise zt
            // becomes 1 and last_modified the local time, and Update writes every column back from
            // the loaded values.
            YtjYgRecord model = GetModel(sjid);
            if (model != null)
            {
                model.zt = 1;
                model.last_modified = DateTime.Now;
                Update(model);
            }
        }
        /// <summary>
        /// 集合删除(内部会判断,如果记录不存在，将不会去修改)
        /// </summary>
        /// <param name="List">要删除的集合</param>
        public static void Delete(List<YtjYgRecord> List)
        {
            // Unlike the single overload, this does not reload rows. The caller's models are
            // changed in place, with zt set to 1 and last_modified set, and every one of their
            // columns is written, so callers should pass complete records. Rows that are missing
            // or already at zt = 1 are matched by no update.
            ArrayList sqls = new ArrayList();
            try
            {
                foreach (var model in List)
                {
                    model.zt = 1;
                    model.last_modified = DateTime.Now;
                    // UpdateSql goes through the same UpdateSqlForValue, so each statement keeps
                    // the zt = 0 condition.
                    sqls.Add(UpdateSql(model));
                }
                DbHelper.ExecuteSqlTran(sqls);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
