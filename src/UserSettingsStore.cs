/*
 * Reads and writes rows of the dm_xtsz table in the database named by DbHelper._DataBaseWhgj,
 * building every statement as SQL text. The private builders AddSqlForValue and UpdateSqlForValue
 * turn one dm_xtsz model into insert or update text. Public methods either run that text through
 * DbHelper.ExecuteSql, batch several statements into DbHelper.ExecuteSqlTran, or return the text
 * for the caller to run. Rows are keyed by the yhid and sjid pair; most reads filter on zt = 0,
 * and Delete sets zt to 1 through an update instead of removing the row. The remaining methods map
 * specific setting rows, or a stored procedure's result, into dictionaries, out parameters or a
 * dm_yh_msgdefine.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Collections;
using DataModels;
using JDBGeneral;
using eroStandComm;
namespace DbSql
{   
    /// <summary>
    /// Every member is static and the class keeps no state, so the constructor does nothing.
    /// </summary>
    public class UserSettingsStore
	{
		public UserSettingsStore()
		{}

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubling each quote lets the value sit inside a single-quoted SQL literal, so O'Neil
            // becomes O''Neil. Null is returned as null, and string concatenation then renders it
            // as empty text, so yhid=null produces yhid=''.
            return value == null ? null : value.Replace("'", "''");
        }

        #region  
        /// <summary>
        /// Insert插入SQL拼接
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string AddSqlForValue(dm_xtsz model)
        {
            // Builds one insert statement. The column list and the value list below must stay in
            // the same order, because values are matched to columns by position. zt is not in the
            // column list, so its value on insert is left to the table.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz(");
            strSql.Append("yhid,sjid,mkid,yycx,dm,mc,ty,xs,gd,khd,lx,dqz,mrz,qzfw,bz,tyrq,tyczyid,tyczyxm,last_modified");
            strSql.Append(")");
            strSql.Append(" values(");
            // Whatever GetStringFieldValue returns is placed between the commas unchanged; no
            // quotes are added here, so that call supplies the literal's quoting.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sjid) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.mkid) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yycx) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dm) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.mc) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ty) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xs) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gd) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.khd) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lx) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dqz) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.mrz) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qzfw) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bz) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.tyrq) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.tyczyid) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.tyczyxm) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified) + "");
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// update值拼接
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string UpdateSqlForValue(dm_xtsz model)
        {
            // Sets every column except the yhid and sjid key pair. zt is included, so any update
            // writes the model's current zt; Delete relies on this to mark rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz set ");
            strSql.Append("mkid = " + SetFieldValue.GetStringFieldValue(model.mkid) + "");
            strSql.Append(",yycx = " + SetFieldValue.GetStringFieldValue(model.yycx) + "");
            strSql.Append(",dm = " + SetFieldValue.GetStringFieldValue(model.dm) + "");
            strSql.Append(",mc = " + SetFieldValue.GetStringFieldValue(model.mc) + "");
            strSql.Append(",ty = " + SetFieldValue.GetStringFieldValue(model.ty) + "");
            strSql.Append(",xs = " + SetFieldValue.GetStringFieldValue(model.xs) + "");
            strSql.Append(",gd = " + SetFieldValue.GetStringFieldValue(model.gd) + "");
            strSql.Append(",khd = " + SetFieldValue.GetStringFieldValue(model.khd) + "");
            strSql.Append(",lx = " + SetFieldValue.GetStringFieldValue(model.lx) + "");
            strSql.Append(",dqz = " + SetFieldValue.GetStringFieldValue(model.dqz) + "");
            strSql.Append(",mrz = " + SetFieldValue.GetStringFieldValue(model.mrz) + "");
            strSql.Append(",qzfw = " + SetFieldValue.GetStringFieldValue(model.qzfw) + "");
            strSql.Append(",bz = " + SetFieldValue.GetStringFieldValue(model.bz) + "");
            strSql.Append(",tyrq = " + SetFieldValue.GetStringFieldValue(model.tyrq) + "");
            strSql.Append(",tyczyid = " + SetFieldValue.GetStringFieldValue(model.tyczyid) + "");
            strSql.Append(",tyczyxm = " + SetFieldValue.GetStringFieldValue(model.tyczyxm) + "");
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified) + "");
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt) + "");
            // The row is matched on yhid and sjid only, with no zt filter, so an update also
            // reaches rows already marked zt = 1.
            strSql.Append(" where  yhid=" + SetFieldValue.GetStringFieldValue(model.yhid) + " and sjid=" + SetFieldValue.GetStringFieldValue(model.sjid) + "");
            return strSql.ToString();
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static dm_xtsz GetModel(DbDataReader reader)
        {
            // The caller must already have called Read so the reader sits on a row. A null or
            // closed reader yields null. Each column is read by name, so a result set missing one
            // of these columns throws.
            if (reader != null && !reader.IsClosed)
            {
                // zt is not read here, so a model from this method keeps whatever zt a new dm_xtsz
                // gives it. Delete sets zt explicitly before writing it back.
                dm_xtsz model = new dm_xtsz();
                // A DBNull column is skipped, so that property keeps its default instead of
                // failing the conversion. mkid becomes Int32; ty, xs, gd and khd become bool; tyrq
                // and last_modified become DateTime.
                if (!(reader["yhid"] is System.DBNull))
                {
                    model.yhid = System.Convert.ToString(reader["yhid"]);
                }
                if (!(reader["sjid"] is System.DBNull))
                {
                    model.sjid = System.Convert.ToString(reader["sjid"]);
                }
                if (!(reader["mkid"] is System.DBNull))
                {
                    model.mkid = System.Convert.ToInt32(reader["mkid"]);
                }
                if (!(reader["yycx"] is System.DBNull))
                {
                    model.yycx = System.Convert.ToString(reader["yycx"]);
                }
                if (!(reader["dm"] is System.DBNull))
                {
                    model.dm = System.Convert.ToString(reader["dm"]);
                }
                if (!(reader["mc"] is System.DBNull))
                {
                    model.mc = System.Convert.ToString(reader["mc"]);
                }
                if (!(reader["ty"] is System.DBNull))
                {
                    model.ty = System.Convert.ToBoolean(reader["ty"]);
                }
                if (!(reader["xs"] is System.DBNull))
                {
                    model.xs = System.Convert.ToBoolean(reader["xs"]);
                }
                if (!(reader["gd"] is System.DBNull))
                {
                    model.gd = System.Convert.ToBoolean(reader["gd"]);
                }
                if (!(reader["khd"] is System.DBNull))
                {
                    model.khd = System.Convert.ToBoolean(reader["khd"]);
                }
                if (!(reader["lx"] is System.DBNull))
                {
                    model.lx = System.Convert.ToString(reader["lx"]);
                }
                if (!(reader["dqz"] is System.DBNull))
                {
                    model.dqz = System.Convert.ToString(reader["dqz"]);
                }
                if (!(reader["mrz"] is System.DBNull))
                {
                    model.mrz = System.Convert.ToString(reader["mrz"]);
                }
                if (!(reader["qzfw"] is System.DBNull))
                {
                    model.qzfw = System.Convert.ToString(reader["qzfw"]);
                }
                if (!(reader["bz"] is System.DBNull))
                {
                    model.bz = System.Convert.ToString(reader["bz"]);
                }
                if (!(reader["tyrq"] is System.DBNull))
                {
                    model.tyrq = System.Convert.ToDateTime(reader["tyrq"]);
                }
                if (!(reader["tyczyid"] is System.DBNull))
                {
                    model.tyczyid = System.Convert.ToString(reader["tyczyid"]);
                }
                if (!(reader["tyczyxm"] is System.DBNull))
                {
                    model.tyczyxm = System.Convert.ToString(reader["tyczyxm"]);
                }
                if (!(reader["last_modified"] is System.DBNull))
                {
                    model.last_modified = System.Convert.ToDateTime(reader["last_modified"]);
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<dm_xtsz> GetModel(System.Data.DataTable dt)
        {
            // Applies the same column mapping as the reader overload to every row, in table order.
            // An empty table gives an empty list.
            List<dm_xtsz> list = new List<dm_xtsz>();
            foreach (DataRow row in dt.Rows)
            {
                dm_xtsz model = new dm_xtsz();
                if (!(row["yhid"] is System.DBNull))
                {
                    model.yhid = System.Convert.ToString(row["yhid"]);
                }
                if (!(row["sjid"] is System.DBNull))
                {
                    model.sjid = System.Convert.ToString(row["sjid"]);
                }
                if (!(row["mkid"] is System.DBNull))
                {
                    model.mkid = System.Convert.ToInt32(row["mkid"]);
                }
                if (!(row["yycx"] is System.DBNull))
                {
                    model.yycx = System.Convert.ToString(row["yycx"]);
                }
                if (!(row["dm"] is System.DBNull))
                {
                    model.dm = System.Convert.ToString(row["dm"]);
                }
                if (!(row["mc"] is System.DBNull))
                {
                    model.mc = System.Convert.ToString(row["mc"]);
                }
                if (!(row["ty"] is System.DBNull))
                {
                    model.ty = System.Convert.ToBoolean(row["ty"]);
                }
                if (!(row["xs"] is System.DBNull))
                {
                    model.xs = System.Convert.ToBoolean(row["xs"]);
                }
                if (!(row["gd"] is System.DBNull))
                {
                    model.gd = System.Convert.ToBoolean(row["gd"]);
                }
                if (!(row["khd"] is System.DBNull))
                {
                    model.khd = System.Convert.ToBoolean(row["khd"]);
                }
                if (!(row["lx"] is System.DBNull))
                {
                    model.lx = System.Convert.ToString(row["lx"]);
                }
                if (!(row["dqz"] is System.DBNull))
                {
                    model.dqz = System.Convert.ToString(row["dqz"]);
                }
                if (!(row["mrz"] is System.DBNull))
                {
                    model.mrz = System.Convert.ToString(row["mrz"]);
                }
                if (!(row["qzfw"] is System.DBNull))
                {
                    model.qzfw = System.Convert.ToString(row["qzfw"]);
                }
                if (!(row["bz"] is System.DBNull))
                {
                    model.bz = System.Convert.ToString(row["bz"]);
                }
                if (!(row["tyrq"] is System.DBNull))
                {
                    model.tyrq = System.Convert.ToDateTime(row["tyrq"]);
                }
                if (!(row["tyczyid"] is System.DBNull))
                {
                    model.tyczyid = System.Convert.ToString(row["tyczyid"]);
                }
                if (!(row["tyczyxm"] is System.DBNull))
                {
                    model.tyczyxm = System.Convert.ToString(row["tyczyxm"]);
                }
                if (!(row["last_modified"] is System.DBNull))
                {
                    model.last_modified = System.Convert.ToDateTime(row["last_modified"]);
                }
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="yhid"></param>
        /// <param name="sjid"></param>
        /// <returns></returns>
        public static dm_xtsz GetModel(string yhid, string sjid)
        {
            // This initial instance is always replaced, either by the mapped row or by null.
            dm_xtsz model = new dm_xtsz();
            // Both key values go through EscapeSql before being quoted. Only rows with zt = 0 are
            // returned, so a row marked deleted reads as absent.
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where zt = 0 and yhid='" + EscapeSql(yhid) + "' and sjid='" + EscapeSql(sjid) + "'");
            // Only the first matching row is mapped, and any further rows are ignored. With no
            // match the method returns null.
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            reader.Close();
            reader.Dispose();
            return model;
        }

        public static List<dm_xtsz> GetModelFilter(string yhid, string strWhere)
        {
            List<dm_xtsz> list = new List<dm_xtsz>();
            // Returns sjid a second time under the alias key, followed by all columns. strWhere is
            // appended after the yhid condition exactly as given, so it must be a fragment that
            // continues the where clause, such as " and mkid = 3". An empty string adds nothing.
            System.Data.DataTable dt = DbHelper.Query("select sjid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // With no rows the list stays empty rather than null.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string yhid, string sjid)
        {
            // Counts matching rows with zt = 0. A null scalar is treated as no row, and any count
            // above zero means the row exists.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' and sjid='" + EscapeSql(sjid) + "'");
            if (obj == null)
            {
                return false;
            }
            else
            {
                if (System.Convert.ToInt32(obj) > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(dm_xtsz model)
        {
            // Runs a single insert directly, with no transaction around it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }
        public static void Add(List<dm_xtsz> List)
        {
            // Builds one insert per model in list order and hands the whole batch to
            // ExecuteSqlTran, so the inserts are run together.
            ArrayList arr = new ArrayList();
            try
            {
                foreach (dm_xtsz model in List)
                {
                    arr.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(arr);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 更新一条数据信息
        /// </summary>
        public static void Update(dm_xtsz model)
        {
            // Runs a single update directly; the row is located by the model's yhid and sjid.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }
        public static void Update(List<dm_xtsz> List)
        {
            ArrayList arr = new ArrayList();
            try
            {
                // Builds one update per model in list order and runs the batch through
                // ExecuteSqlTran.
                foreach (dm_xtsz model in List)
                {
                    arr.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(arr);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        #region 供暖专用
        /// <summary>
        /// Insert插入SQL拼接
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string AddSql(dm_xtsz model)
        {
            // Returns the insert text without running it, so a caller can combine it with other
            // statements in its own batch or transaction.
            return AddSqlForValue(model);
        }
        /// <summary>
        /// update语句拼接
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string UpdateSql(dm_xtsz model)
        {
            // Returns the update text without running it, for the same purpose as AddSql.
            return UpdateSqlForValue(model);
        }
        /// <summary>
        /// Returns one insert string per model, in list order, and runs nothing.
        /// </summary>
        public static ArrayList AddSql(List<dm_xtsz> List)
        {
            ArrayList arr = new ArrayList();
            try
            {
                foreach (dm_xtsz model in List)
                {
                    arr.Add(AddSqlForValue(model));
                }
                return arr;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Returns one update string per model, in list order, and runs nothing.
        /// </summary>
        public static ArrayList UpdateSql(List<dm_xtsz> List)
        {
            ArrayList arr = new ArrayList();
            try
            {
                foreach (dm_xtsz model in List)
                {
                    arr.Add(UpdateSqlForValue(model));
                }
                return arr;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        #endregion
        /// <summary>
        /// 联合查询插入更新拼接
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string InsertUpdateSqlForValue(dm_xtsz model)
        {
            // A null model yields an empty string, so no statement is produced.
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            // Produces IF EXISTS(...) BEGIN update END ELSE BEGIN insert END. The existence test
            // ignores zt, so a row marked zt = 1 takes the update branch and is not inserted
            // again. That update writes model.zt, so a model with zt = 0 makes the row visible
            // again.
            strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where  yhid='" + EscapeSql(model.yhid) + "' and sjid='" + EscapeSql(model.sjid) + "')");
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
        /// Same upsert per model, joined into one string. Unlike the single-model overload, this
        /// one does not check for null models. An empty list gives an empty string.
        /// </summary>
        public static string InsertUpdateSqlForValue(List<dm_xtsz> List)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (dm_xtsz model in List)
            {
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where yhid='" + EscapeSql(model.yhid) + "' and sjid='" + EscapeSql(model.sjid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Each block ends with END; so the blocks are separated. The Trim below removes
                // the final semicolon, so for two models the text ends in the second block's END.
                strSql.Append(" END;");
            }
            return strSql.ToString().Trim(';');
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Delete(string yhid, string sjid)
        {
            // This is a soft delete. The lookup only finds rows with zt = 0, so deleting a missing
            // or already deleted key does nothing. Otherwise zt becomes 1, last_modified is
            // stamped with the local time, and the full row is written back.
            dm_xtsz model = UserSettingsStore.GetModel(yhid, sjid);
            if (model != null)
            {
                model.zt = 1;
                model.last_modified = System.DateTime.Now;
                Update(model);
            }
        }

        /// <summary>
        /// 删除多条数据
        /// </summary>
        public static void Delete(List<dm_xtsz> List)
        {
            // The passed models are changed in place: each gets zt = 1 and a new last_modified.
            // All updates then run in one ExecuteSqlTran batch. There is no existence check, so
            // the models' other fields are written too.
            ArrayList arr = new ArrayList();
            try
            {
                foreach (dm_xtsz model in List)
                {
                    model.zt = 1;
                    model.last_modified = System.DateTime.Now;
                    arr.Add(UpdateSql(model));
                }
                DbHelper.ExecuteSqlTran(arr);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
		#endregion  BasicMethod

        #region 消息发送是否启用（10.18添加）
        /// <summary>
        /// Runs the stored procedure st_dm_gr_msgdefine with the escaped employee value and maps
        /// only the first row of its first result table. With no row it returns null and sendmsg
        /// stays false.
        /// </summary>
        public static dm_yh_msgdefine NeedSendMsg(string employeesn, out bool sendmsg)
        {
            sendmsg = false;
            string strSql = "exec " + DbHelper._DataBaseWhgj + ".dbo.st_dm_gr_msgdefine '" + EscapeSql(employeesn) + "'";
            dm_yh_msgdefine model = null;
            System.Data.DataTable dt = DbHelper.Query(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                model = new dm_yh_msgdefine();
                System.Data.DataRow row = dt.Rows[0];
                if (!(row["yhid"] is System.DBNull))
                {
                    model.yhid = System.Convert.ToString(row["yhid"]);
                }
                if (!(row["ygxm"] is System.DBNull))
                {
                    model.ygxm = System.Convert.ToString(row["ygxm"]);
                }
                if (!(row["glwx_sjid"] is System.DBNull))
                {
                    model.glwx_sjid = System.Convert.ToString(row["glwx_sjid"]);
                }
                if (!(row["glwx_dm"] is System.DBNull))
                {
                    model.glwx_dm = System.Convert.ToString(row["glwx_dm"]);
                }
                if (!(row["glwx_mc"] is System.DBNull))
                {
                    model.glwx_mc = System.Convert.ToString(row["glwx_mc"]);
                }
                if (!(row["glwx"] is System.DBNull))
                {
                    model.glwx = System.Convert.ToBoolean(row["glwx"]);
                }
                if (!(row["gldx_sjid"] is System.DBNull))
                {
                    model.gldx_sjid = System.Convert.ToString(row["gldx_sjid"]);
                }
                if (!(row["gldx_dm"] is System.DBNull))
                {
                    model.gldx_dm = System.Convert.ToString(row["gldx_dm"]);
                }
                if (!(row["gldx_mc"] is System.DBNull))
                {
                    model.gldx_mc = System.Convert.ToString(row["gldx_mc"]);
                }
                if (!(row["gldx"] is System.DBNull))
                {
                    model.gldx = System.Convert.ToBoolean(row["gldx"]);
                }
                if (!(row["grwx_sjid"] is System.DBNull))
                {
                    model.grwx_sjid = System.Convert.ToString(row["grwx_sjid"]);
                }
                if (!(row["grwx_dm"] is System.DBNull))
                {
                    model.grwx_dm = System.Convert.ToString(row["grwx_dm"]);
                }
                if (!(row["grwx_mc"] is System.DBNull))
                {
                    model.grwx_mc = System.Convert.ToString(row["grwx_mc"]);
                }
                if (!(row["grwx"] is System.DBNull))
                {
                    model.grwx = System.Convert.ToBoolean(row["grwx"]);
                }
                if (!(row["grdx_sjid"] is System.DBNull))
                {
                    model.grdx_sjid = System.Convert.ToString(row["grdx_sjid"]);
                }
                if (!(row["grdx_dm"] is System.DBNull))
                {
                    model.grdx_dm = System.Convert.ToString(row["grdx_dm"]);
                }
                if (!(row["grdx_mc"] is System.DBNull))
                {
                    model.grdx_mc = System.Convert.ToString(row["grdx_mc"]);
                }
                if (!(row["grdx"] is System.DBNull))
                {
                    model.grdx = System.Convert.ToBoolean(row["grdx"]);
                }
                if (!(row["grlr_sjid"] is System.DBNull))
                {
                    model.grlr_sjid = System.Convert.ToString(row["grlr_sjid"]);
                }
                if (!(row["grlr_dm"] is System.DBNull))
                {
                    model.grlr_dm = System.Convert.ToString(row["grlr_dm"]);
                }
                if (!(row["grlr_mc"] is System.DBNull))
                {
                    model.grlr_mc = System.Convert.ToString(row["grlr_mc"]);
                }
                if (!(row["grlr_all"] is System.DBNull))
                {
                    model.grlr_all = System.Convert.ToBoolean(row["grlr_all"]);
                }
                // sendmsg is true when any one of the four flags glwx, gldx, grwx or grdx is set.
                // For example, only grdx true gives true. grlr_all does not take part, and DBNull
                // flags keep their defaults.
                sendmsg = model.glwx || model.gldx || model.grwx || model.grdx;
            }
            dt.Dispose();
            return model;
        }
        #endregion

        #region 供暖--异常值参数
        /// <summary>
        /// 异常值参数
        /// </summary>
        /// <param name="yhid"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetYhsysconfigForExcepnumb(string yhid)
        {
            // Reads the rows with ty = 0 and zt = 0 for this yhid whose dm is one of the seven
            // listed codes, ordered by sjid. Only dm and dqz are used below.
            System.Data.DataTable dt = DbHelper.Query("select yhid,sjid,yycx,dm,mc,ty,xs,lx,dqz from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where ty=0 and zt = 0 and " +
                " yhid='" + EscapeSql(yhid) + "' and (dm='jjjc_yj_excepnumber' or dm='jjjc_zj_excepnumber' or " +
                " dm='xyjc_gy_excepnumber' or dm='xyjc_dy_excepnumber' or dm='twjc_excepnumber' or dm='aqdt_excepnumber' or dm='syph_excepnumber' ) order by sjid").Tables[0];
            dt.Dispose();
            Dictionary<string, double> dic = new Dictionary<string, double>();
            if (dt.Rows.Count > 0)
            {
                string _dm = string.Empty;
                double _val = 0;
                foreach (DataRow row in dt.Rows)
                {
                    _dm = string.Empty;
                    _val = 0;
                    if (!(row["dm"] is System.DBNull))
                    {
                        _dm = System.Convert.ToString(row["dm"]);
                    }
                    if (!(row["dqz"] is System.DBNull))
                    {
                        // A dqz that cannot be converted becomes 0 instead of throwing. For
                        // example, "38.5" gives 38.5, while text that is not a number gives 0.
                        try
                        {
                            _val = System.Convert.ToDouble(row["dqz"]);
                        }
                        catch (System.Exception)
                        {

                            _val = 0;
                        }
                    }
                    // Rows with an empty dm or a zero value are left out, so a code set to 0 looks
                    // the same as a missing code. Dictionary.Add throws if two rows share the same
                    // dm.
                    if (!string.IsNullOrEmpty(_dm) && (_val) != 0)
                    {
                        dic.Add(_dm, _val);
                    }
                }
            }
           
            return dic;
        }
        /// <summary>
        /// 其他参数
        /// </summary>
        /// <param name="yhid"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetYhsysconfigForOther(string yhid)
        {
            // Reads only the pub_sendmsg_grlr code, with the same ty = 0 and zt = 0 filter, and
            // keeps dqz as text instead of converting it to a number.
            System.Data.DataTable dt = DbHelper.Query("select yhid,sjid,yycx,dm,mc,ty,xs,lx,dqz from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where ty=0 and zt = 0 and " +
                " yhid='" + EscapeSql(yhid) + "' and (dm='pub_sendmsg_grlr') order by sjid").Tables[0];
            dt.Dispose();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (dt.Rows.Count > 0)
            {
                string _dm = string.Empty;
                string _val = string.Empty;
                foreach (DataRow row in dt.Rows)
                {
                    _dm = string.Empty;
                    _val = string.Empty;
                    if (!(row["dm"] is System.DBNull))
                    {
                        _dm = System.Convert.ToString(row["dm"]);
                    }
                    if (!(row["dqz"] is System.DBNull))
                    {
                        _val =row["dqz"].ToString();
                    }
                    // Rows with an empty code or empty value are skipped. As above, a duplicate dm
                    // makes Add throw.
                    if (!string.IsNullOrEmpty(_dm) && !string.IsNullOrEmpty(_val))
                    {
                        dic.Add(_dm, _val);
                    }
                }
            }
            return dic;
        }
        #endregion
        /// <summary>
        /// 取异常高压低压值
        /// </summary>
        /// <param name="yhid"></param>
        /// <param name="_gxy_gy"></param>
        /// <param name="_gxy_dy"></param>
        public static void GetYcxydy(string yhid, out double _gxy_gy, out double _gxy_dy)
        {
            object obj = DbHelper.GetSingle("select ISNULL(dqz,'160') from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where zt = 0 and yhid='" + EscapeSql(yhid) + "' and sjid='001_013'");
            if (obj == null)
            {
                _gxy_gy = 160;
            }
            else
            {
                _gxy_gy = Convert.ToDouble(obj);
            }
            // Same pattern for sjid 001_014, with 100 as the default for both a null dqz and a
            // missing row.
            obj = DbHelper.GetSingle(" select ISNULL(dqz,'100') from " + DbHelper._DataBaseWhgj + ".dbo.dm_xtsz where zt = 0 and yhid='" + EscapeSql(yhid) + "' and sjid='001_014'");
            if (obj == null)
            {
                _gxy_dy = 100;
            }
            else
            {
                _gxy_dy = Convert.ToDouble(obj);
            }
        }
	}
}
