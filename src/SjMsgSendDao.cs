/*
 * Stores sj_msg_send rows in a table under the database named by JDBGeneral.DbHelper._DataBaseWhgj
 * and turns test readings into outgoing notices. Insert, update and upsert statements are built by
 * string concatenation and run through DbHelper, and the GetModel overloads map result rows back
 * into models. Deletion is soft: it sets zt to 1, and each query here filters on zt = 0.
 * BuildTestdataMsg checks each tblTestData against fixed tiers and per-user thresholds, then hands
 * matches to BuildandsendGlmsg or BuildandsendGrmsg. Those post JSON through SendWxdx and store
 * one row per attempt. A running counter threads through these calls so each stored row gets its
 * own number.
 */
using DataModels;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace DbSql
{
    /// <summary>
    /// Every method is static, so callers use the class name and the instance constructor plays no
    /// part in any call.
    /// </summary>
    public class SjMsgSendDao
    {
        public SjMsgSendDao()
        { }

        #region  新增、更新sql语句生成
        /// <summary>
        /// 新增方法
        /// </summary>
        private static string AddSqlForValue(sj_msg_send model)
        {
            // Builds one INSERT that lists 21 columns in a fixed order, then appends the values in
            // that same order, so adding or moving a column means editing both lists together. zt
            // is not in the column list, so its value on a new row is not taken from the model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.sj_msg_send(");
            strSql.Append("sjid,dyb,dybid,yhid,lb,ryid,ygid,send_yhid,gsdwid,gsdwmc,xm,lxdh,wx_openid,xx_bt,xx_zbt,xx_lr,cjrq,fssj,fscg,fssb,bz");
            strSql.Append(")");
            strSql.Append(" values(");
            // Every value passes through GetStringFieldValue, whatever its type: string, DateTime
            // for cjrq and fssj, bool for fscg and fssb. That helper produces the literal text,
            // and SqlText is not applied here.
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dyb));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dybid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.lb));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.ryid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.ygid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.send_yhid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.gsdwid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.gsdwmc));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.xm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.lxdh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.wx_openid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.xx_bt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.xx_zbt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.xx_lr));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.fssj));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.fscg));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.fssb));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// 修改更新方法
        /// </summary>
        private static string UpdateSqlForValue(sj_msg_send model)
        {
            StringBuilder strSql = new StringBuilder();
            // Builds an UPDATE that rewrites every mapped column plus zt from the model. Any field
            // left unset on the model overwrites the stored value with whatever that field holds.
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.sj_msg_send set ");
            strSql.Append("dyb = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.dyb));
            strSql.Append(",dybid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.dybid));
            strSql.Append(",yhid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append(",lb = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.lb));
            strSql.Append(",ryid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.ryid));
            strSql.Append(",ygid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.ygid));
            strSql.Append(",send_yhid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.send_yhid));
            strSql.Append(",gsdwid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.gsdwid));
            strSql.Append(",gsdwmc = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.gsdwmc));
            strSql.Append(",xm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.xm));
            strSql.Append(",lxdh = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.lxdh));
            strSql.Append(",wx_openid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.wx_openid));
            strSql.Append(",xx_bt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.xx_bt));
            strSql.Append(",xx_zbt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.xx_zbt));
            strSql.Append(",xx_lr = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.xx_lr));
            strSql.Append(",cjrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",fssj = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.fssj));
            strSql.Append(",fscg = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.fscg));
            strSql.Append(",fssb = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.fssb));
            strSql.Append(",bz = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append(",zt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            // The filter tests the stored zt before the SET takes effect, and Delete relies on
            // this. A model carrying zt = 1 still matches its live row, and after that the row
            // drops out of every later update, because its zt is no longer 0.
            strSql.Append(" where 1=1 and zt= 0 and sjid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));
            return strSql.ToString();
        }
        /// <summary>
        /// 转义sql字符串值中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // A null value becomes an empty string, so a null id produces sjid='' in the callers'
            // queries instead of throwing.
            if (value == null)
            {
                return string.Empty;
            }
            // Doubles each single quote so the value stays inside its quoted literal. For example,
            // a'b becomes a''b.
            return value.Replace("'", "''");
        }

        #endregion

        #region  实体转换
        /// <summary>
        /// 得到一个对象
        /// </summary>
        private static sj_msg_send GetModel(DbDataReader reader)
        {
            // Maps the reader's current row and never advances the reader, so the caller must
            // already have called Read. A null or closed reader yields null.
            if (reader != null && !reader.IsClosed)
            {
                sj_msg_send model = new sj_msg_send();
                // Each column is copied only when it is not DBNull, and the model's default value
                // stays otherwise. Every column named here must exist in the result set. zt is not
                // copied into the model.
                if (!(reader["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(reader["sjid"]);
                }
                if (!(reader["dyb"] is DBNull))
                {
                    model.dyb = Convert.ToString(reader["dyb"]);
                }
                if (!(reader["dybid"] is DBNull))
                {
                    model.dybid = Convert.ToString(reader["dybid"]);
                }
                if (!(reader["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(reader["yhid"]);
                }
                if (!(reader["lb"] is DBNull))
                {
                    model.lb = Convert.ToString(reader["lb"]);
                }
                if (!(reader["ryid"] is DBNull))
                {
                    model.ryid = Convert.ToString(reader["ryid"]);
                }
                if (!(reader["ygid"] is DBNull))
                {
                    model.ygid = Convert.ToString(reader["ygid"]);
                }
                if (!(reader["send_yhid"] is DBNull))
                {
                    model.send_yhid = Convert.ToString(reader["send_yhid"]);
                }
                if (!(reader["gsdwid"] is DBNull))
                {
                    model.gsdwid = Convert.ToString(reader["gsdwid"]);
                }
                if (!(reader["gsdwmc"] is DBNull))
                {
                    model.gsdwmc = Convert.ToString(reader["gsdwmc"]);
                }
                if (!(reader["xm"] is DBNull))
                {
                    model.xm = Convert.ToString(reader["xm"]);
                }
                if (!(reader["lxdh"] is DBNull))
                {
                    model.lxdh = Convert.ToString(reader["lxdh"]);
                }
                if (!(reader["wx_openid"] is DBNull))
                {
                    model.wx_openid = Convert.ToString(reader["wx_openid"]);
                }
                if (!(reader["xx_bt"] is DBNull))
                {
                    model.xx_bt = Convert.ToString(reader["xx_bt"]);
                }
                if (!(reader["xx_zbt"] is DBNull))
                {
                    model.xx_zbt = Convert.ToString(reader["xx_zbt"]);
                }
                if (!(reader["xx_lr"] is DBNull))
                {
                    model.xx_lr = Convert.ToString(reader["xx_lr"]);
                }
                if (!(reader["cjrq"] is DBNull))
                {
                    // cjrq and fssj go through Convert.ToDateTime, and fscg and fssb go through
                    // Convert.ToBoolean, so those columns must hold values Convert accepts. The
                    // rest are read as strings.
                    model.cjrq = Convert.ToDateTime(reader["cjrq"]);
                }
                if (!(reader["fssj"] is DBNull))
                {
                    model.fssj = Convert.ToDateTime(reader["fssj"]);
                }
                if (!(reader["fscg"] is DBNull))
                {
                    model.fscg = Convert.ToBoolean(reader["fscg"]);
                }
                if (!(reader["fssb"] is DBNull))
                {
                    model.fssb = Convert.ToBoolean(reader["fssb"]);
                }
                if (!(reader["bz"] is DBNull))
                {
                    model.bz = Convert.ToString(reader["bz"]);
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 得到对象
        /// </summary>
        public static List<sj_msg_send> GetModel(DataTable dt)
        {
            // Applies the same column mapping as the reader overload to every row, keeping table
            // order. An empty table gives an empty list, not null.
            List<sj_msg_send> list = new List<sj_msg_send>();
            foreach (DataRow row in dt.Rows)
            {

                sj_msg_send model = new sj_msg_send();
                // The DataRow indexer throws ArgumentException for an absent column, so the table
                // must carry every column named below. Extra columns, such as the [key] alias
                // added by GetModelFilter, are ignored.
                if (!(row["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(row["sjid"]);
                }
                if (!(row["dyb"] is DBNull))
                {
                    model.dyb = Convert.ToString(row["dyb"]);
                }
                if (!(row["dybid"] is DBNull))
                {
                    model.dybid = Convert.ToString(row["dybid"]);
                }
                if (!(row["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(row["yhid"]);
                }
                if (!(row["lb"] is DBNull))
                {
                    model.lb = Convert.ToString(row["lb"]);
                }
                if (!(row["ryid"] is DBNull))
                {
                    model.ryid = Convert.ToString(row["ryid"]);
                }
                if (!(row["ygid"] is DBNull))
                {
                    model.ygid = Convert.ToString(row["ygid"]);
                }
                if (!(row["send_yhid"] is DBNull))
                {
                    model.send_yhid = Convert.ToString(row["send_yhid"]);
                }
                if (!(row["gsdwid"] is DBNull))
                {
                    model.gsdwid = Convert.ToString(row["gsdwid"]);
                }
                if (!(row["gsdwmc"] is DBNull))
                {
                    model.gsdwmc = Convert.ToString(row["gsdwmc"]);
                }
                if (!(row["xm"] is DBNull))
                {
                    model.xm = Convert.ToString(row["xm"]);
                }
                if (!(row["lxdh"] is DBNull))
                {
                    model.lxdh = Convert.ToString(row["lxdh"]);
                }
                if (!(row["wx_openid"] is DBNull))
                {
                    model.wx_openid = Convert.ToString(row["wx_openid"]);
                }
                if (!(row["xx_bt"] is DBNull))
                {
                    model.xx_bt = Convert.ToString(row["xx_bt"]);
                }
                if (!(row["xx_zbt"] is DBNull))
                {
                    model.xx_zbt = Convert.ToString(row["xx_zbt"]);
                }
                if (!(row["xx_lr"] is DBNull))
                {
                    model.xx_lr = Convert.ToString(row["xx_lr"]);
                }
                if (!(row["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(row["cjrq"]);
                }
                if (!(row["fssj"] is DBNull))
                {
                    model.fssj = Convert.ToDateTime(row["fssj"]);
                }
                if (!(row["fscg"] is DBNull))
                {
                    model.fscg = Convert.ToBoolean(row["fscg"]);
                }
                if (!(row["fssb"] is DBNull))
                {
                    model.fssb = Convert.ToBoolean(row["fssb"]);
                }
                if (!(row["bz"] is DBNull))
                {
                    model.bz = Convert.ToString(row["bz"]);
                }


                list.Add(model);
            }
            return list;
        }
        #endregion

        # region  查询记录
        /// <summary>
        /// 查询记录
        /// </summary>
        public static sj_msg_send GetModel(string sjid)
        {
            // Looks up one live row (zt = 0) by sjid. Only the first row is mapped, and null means
            // no live row has that id.
            DbDataReader reader;
            sj_msg_send model;
            reader = JDBGeneral.DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.sj_msg_send where 1 = 1 and zt = 0 and sjid='" + SqlText(sjid) + "'");
            // Read moves to the first row, and GetModel(reader) depends on this call having
            // happened before it.
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // The reader is closed and disposed on both branches, after the model has been fully
            // copied out.
            reader.Close();
            reader.Dispose();
            return model;
        }
        /// <summary>
        /// 查询记录
        /// </summary>
        public static List<sj_msg_send> GetModelFilter(string yhid, string strWhere)
        {
            // Returns the live rows for one yhid. strWhere is appended verbatim after the yhid
            // condition, so it must be empty or start with its own connector, for example " and
            // lb='glwx'".
            List<sj_msg_send> list = new List<sj_msg_send>();
            // The extra "sjid as [key]" column repeats sjid under a second name.
            // GetModel(DataTable) does not read it.
            DataTable dt = JDBGeneral.DbHelper.Query("select sjid as [key],* from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.sj_msg_send where 1 = 1 and zt = 0 and yhid='" + SqlText(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // With no rows, the empty list created above is returned, so callers never receive
            // null.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        #endregion
        #region  数据校验
        /// <summary>
        /// 是否存在相同记录
        /// </summary>
        public static bool Exists(string sjid)
        {
            // Counts live rows with this sjid. A null scalar or a count of zero gives false, and
            // any positive count gives true.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(1) from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.sj_msg_send where 1 = 1 and zt = 0 and sjid='" + SqlText(sjid) + "'");
            if (obj == null)
            {
                return false;
            }
            if (Convert.ToInt32(obj) <= 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region  执行数据库操作
        /// <summary>
        /// 新增方法
        /// </summary>
        public static void Add(sj_msg_send model)
        {
            // Runs the single INSERT from AddSqlForValue with no existence check first. For
            // insert-or-update behaviour, callers use InsertUpdateSqlForValue instead.
            StringBuilder strSql;
            strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 新增方法
        /// </summary>
        public static void Add(List<sj_msg_send> List)
        {
            // Collects one INSERT per item in list order and passes the whole batch to
            // ExecuteSqlTran in a single call. BuildandsendGlmsg and BuildandsendGrmsg save their
            // rows this way.
            ArrayList sqlList;
            sqlList = new ArrayList();
            try
            {
                foreach (sj_msg_send Item in List)
                {
                    sqlList.Add(AddSqlForValue(Item));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(sqlList);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 修改更新方法
        /// </summary>
        public static void Update(sj_msg_send model)
        {
            // Runs the UPDATE from UpdateSqlForValue. A model whose sjid has no live row changes
            // no row.
            StringBuilder strSql;
            strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 修改更新方法
        /// </summary>
        public static void Update(List<sj_msg_send> List)
        {
            // Batches like Add(List): one UPDATE per item, in list order, all passed together to
            // ExecuteSqlTran.
            ArrayList sqlList;
            sqlList = new ArrayList();
            try
            {
                foreach (sj_msg_send Item in List)
                {
                    sqlList.Add(UpdateSqlForValue(Item));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(sqlList);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 新增方法
        /// </summary>
        public static string AddSql(sj_msg_send model)
        {
            // Returns the INSERT text without running it, so it can be combined with other
            // statements into one batch.
            return AddSqlForValue(model);
        }
        /// <summary>
        /// 新增方法
        /// </summary>
        public static ArrayList AddSql(List<sj_msg_send> List)
        {
            // Returns one INSERT string per item in list order. An empty list gives an empty
            // ArrayList.
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (sj_msg_send Item in List)
                {
                    sqlList.Add(AddSqlForValue(Item));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sqlList;

        }
        /// <summary>
        /// 修改更新方法
        /// </summary>
        public static string UpdateSql(sj_msg_send model)
        {
            // Returns the UPDATE text without running it. Delete(List) uses this to build its
            // soft-delete statements.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 修改更新方法
        /// </summary>
        public static ArrayList UpdateSql(List<sj_msg_send> List)
        {
            // Returns one UPDATE string per item, in the same order as the input list.
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (sj_msg_send Item in List)
                {
                    sqlList.Add(UpdateSqlForValue(Item));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sqlList;

        }
        /// <summary>
        /// 新增更新方法
        /// </summary>
        public static string InsertUpdateSqlForValue(sj_msg_send model)
        {
            // Builds one IF EXISTS … ELSE block that updates the live row with this sjid when
            // there is one and inserts a new row otherwise. A null model yields an empty string
            // instead of throwing.
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            // The existence test uses the same zt = 0 and sjid filter as UpdateSqlForValue, so the
            // UPDATE branch runs only when it will match a row. A soft-deleted row with the same
            // sjid sends control to the INSERT branch.
            strSql.Append("IF EXISTS(SELECT yhid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.sj_msg_send where 1=1 and zt=0 and sjid='" + SqlText(model.sjid) + "')");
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
        /// Concatenates one IF/ELSE block per model into a single script, ending each block with a
        /// semicolon. An empty list yields an empty string.
        /// </summary>
        public static string InsertUpdateSqlForValue(List<sj_msg_send> List)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (sj_msg_send model in List)
            {
                strSql.Append("IF EXISTS(SELECT yhid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.sj_msg_send where 1=1 and zt=0 and sjid='" + SqlText(model.sjid) + "')");

                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }
            // Trim(';') removes the semicolon after the final END. No leading one can exist
            // because every block starts with IF. For two models the result reads IF…END;IF…END.
            return strSql.ToString().Trim(';');
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public static void Delete(string sjid)
        {
            // Soft delete: reads the live row, sets zt to 1 and writes it back through Update, so
            // the row stays in the table but leaves every zt = 0 query. An unknown or already
            // deleted sjid does nothing, because GetModel returns null for it.
            sj_msg_send model = GetModel(sjid);
            if (model != null)
            {
                model.zt = 1;
                Update(model);
            }
        }
        /// <summary>
        /// Sets zt to 1 on each item the caller passed, so the caller's own objects change as well.
        /// All the UPDATE statements then go in one ExecuteSqlTran call, and every other column is
        /// written from the items as given.
        /// </summary>
        public static void Delete(List<sj_msg_send> List)
        {
            ArrayList sqlList;
            sqlList = new ArrayList();
            try
            {
                foreach (sj_msg_send Item in List)
                {
                    Item.zt = 1;
                    sqlList.Add(UpdateSql(Item));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(sqlList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Maps the rows returned by st_gr_needsendmsg in BuildandsendGlmsg into need_sendmsg_gl
        /// objects, one per row in table order. Each column named below must be present, or the
        /// DataRow indexer throws.
        /// </summary>
        public static List<need_sendmsg_gl> GetNeedsendmsgForgl(DataTable dt)
        {
            List<need_sendmsg_gl> list = new List<need_sendmsg_gl>();
            foreach (DataRow row in dt.Rows)
            {

                need_sendmsg_gl model = new need_sendmsg_gl();
                if (!(row["yg_id"] is DBNull))
                {
                    model.yg_id = Convert.ToString(row["yg_id"]);
                }
                if (!(row["yg_sn"] is DBNull))
                {
                    model.yg_sn = Convert.ToString(row["yg_sn"]);
                }
                if (!(row["yg_xm"] is DBNull))
                {
                    model.yg_xm = Convert.ToString(row["yg_xm"]);
                }
                if (!(row["yg_guid"] is DBNull))
                {
                    model.yg_guid = Convert.ToString(row["yg_guid"]);
                }
                if (!(row["ygdw_lid"] is DBNull))
                {
                    model.ygdw_lid = Convert.ToString(row["ygdw_lid"]);
                }
                if (!(row["ygdw_lid_f"] is DBNull))
                {
                    model.ygdw_lid_f = Convert.ToString(row["ygdw_lid_f"]);
                }
                if (!(row["ygdw_zt"] is DBNull))
                {
                    // ygdw_zt goes through Convert.ToByte, so a stored value outside 0–255 throws
                    // OverflowException.
                    model.ygdw_zt = Convert.ToByte(row["ygdw_zt"]);
                }
                if (!(row["ygdwid"] is DBNull))
                {
                    model.ygdwid = Convert.ToString(row["ygdwid"]);
                }
                if (!(row["ygdwmc"] is DBNull))
                {
                    model.ygdwmc = Convert.ToString(row["ygdwmc"]);
                }

                if (!(row["gly_ryid"] is DBNull))
                {
                    model.gly_ryid = Convert.ToString(row["gly_ryid"]);
                }
                if (!(row["glxx_wx"] is DBNull))
                {
                    // glxx_wx and glxx_dx become booleans. For each recipient, they decide which
                    // of the two sends BuildandsendGlmsg attempts.
                    model.glxx_wx = Convert.ToBoolean(row["glxx_wx"]);
                }
                if (!(row["glxx_dx"] is DBNull))
                {
                    model.glxx_dx = Convert.ToBoolean(row["glxx_dx"]);
                }
                if (!(row["gly_xm"] is DBNull))
                {
                    model.gly_xm = Convert.ToString(row["gly_xm"]);
                }
                if (!(row["gly_lxdh"] is DBNull))
                {
                    model.gly_lxdh = Convert.ToString(row["gly_lxdh"]);
                }
                if (!(row["gly_dm"] is DBNull))
                {
                    model.gly_dm = Convert.ToString(row["gly_dm"]);
                }
                if (!(row["gly_dwid"] is DBNull))
                {
                    model.gly_dwid = Convert.ToString(row["gly_dwid"]);
                }
                if (!(row["glydw_lid"] is DBNull))
                {
                    model.glydw_lid = Convert.ToString(row["glydw_lid"]);
                }
                if (!(row["glydw_lid_f"] is DBNull))
                {
                    model.glydw_lid_f = Convert.ToString(row["glydw_lid_f"]);
                }
                if (!(row["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(row["yhid"]);
                }
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// Looks up an openid in sj_wx_userInfo by phone number. Unlike the other queries, the
        /// table name has no database prefix, so which database is read is left to
        /// GetOnWxopidSingle.
        /// </summary>
        private static bool GetOpenidForlxdh(string lxdh, out string open_id)
        {
            open_id = string.Empty;
            bool _key = false;
            object _obj = JDBGeneral.DbHelper.GetOnWxopidSingle("select openid from sj_wx_userInfo where telnumber='" + SqlText(lxdh) + "'");
            // A non-null scalar sets open_id from its ToString and returns true. Null leaves
            // open_id empty and returns false, and both message builders then skip the wx send and
            // store no row for it.
            if (_obj != null)
            {
                open_id = _obj.ToString();
                _key = true;
            }
            return _key;
        }

        /// <summary>
        /// Posts a JSON body to _MsgsendUrlWx and returns true only when the response confirms
        /// every channel the body asked for. msg collects the failure reasons, which the callers
        /// prepend to bz.
        /// </summary>
        private static bool SendWxdx(JObject arrSendDatum, out string msg)
        {
            bool _isok = false;
            msg = string.Empty;
            bool _issuccwx = false;
            bool _issuccdx = false;
            try
            {
                WebRequest request = WebRequest.Create(JDBGeneral.DbHelper._MsgsendUrlWx);
                request.Method = "post";
                string msg_data = arrSendDatum.ToString();
                // The body is UTF-8 JSON. ContentLength must be the byte count, not the character
                // count, because the Chinese text lines take several bytes per character.
                byte[] data = Encoding.UTF8.GetBytes(msg_data);
                request.ContentType = "application/json";
                request.ContentLength = data.Length;
                // The request stream must be written and closed before GetResponse, which sends
                // the request and waits for the reply.
                Stream out_stream = request.GetRequestStream();
                out_stream.Write(data, 0, data.Length);
                out_stream.Close();
                StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream());
                string result = reader.ReadToEnd();
                reader.Close();
                // The reply must be JSON with a statusCode field. A missing field makes the
                // JObject indexer return null, and the ToString call then throws, which the catch
                // below turns into a false result.
                JObject _jo = JObject.Parse(result);
                string types = _jo["statusCode"].ToString();
                // statusCode is compared as text after ToString, so the numeric 200 and the string
                // "200" both match.
                if (types == "200")
                {
                    // Only the first element of data is inspected. With an empty array, both flags
                    // stay false, so the call returns false with an empty msg.
                    JArray _jarr = JArray.Parse(_jo["data"].ToString());
                    if (_jarr.Count > 0)
                    {
                        JObject _jo_t = JObject.Parse(_jarr[0].ToString());
                        // The request flags come from serialized bools, whose token text is
                        // "True", hence the case-insensitive comparison. A channel the body did
                        // not request counts as succeeded.
                        if (string.Equals(arrSendDatum["wxsend"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                        {
                            if (string.Equals(_jo_t["wxpush"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                            {
                                _issuccwx = true;
                            }
                            else
                            {
                                _issuccwx = false;
                                // Each failed channel appends its own label and the service's info
                                // text, so if both channels fail, msg holds both reasons.
                                msg += "微信发送失败：" + _jo_t["wxpushinfo"].ToString() + "；";
                            }
                        }
                        else
                        {
                            _issuccwx = true;
                        }
                        if (string.Equals(arrSendDatum["gmssend"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                        {
                            if (string.Equals(_jo_t["gmspush"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                            {
                                _issuccdx = true;
                            }
                            else
                            {
                                _issuccdx = false;
                                msg += "短信发送失败：" + _jo_t["gmspushinfo"].ToString();
                            }
                        }
                        else
                        {
                            _issuccdx = true;
                        }
                    }
                    // Both parts must hold. For example, a body with wxsend true and gmssend
                    // false, answered with wxpush "false", leaves _issuccwx false, and the call
                    // returns false.
                    _isok = _issuccwx && _issuccdx;
                }
                else if (types == "400")
                {
                    // A 400 status appends the service message. Any other status leaves the result
                    // false and msg empty.
                    _isok = false;
                    msg += _jo["message"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Network errors, non-JSON replies and missing fields all land here. msg keeps any
                // text gathered before the failure and adds the exception message.
                _isok = false;
                msg = msg + ex.Message;
            }
            return _isok;
        }

        /// <summary>
        /// 生成检查不合格管理短信数据
        /// </summary>
        /// <returns></returns>
        private static bool BuildandsendGlmsg(tblTestData objTestdata, templet_wx modelWx, string xxid, string xx_lr, string xx_bt, string sjid, int oldMsgnumb, out int newMsgnumb, out string errmsg)
        {
            // Finds the recipients for one reading and message code via st_gr_needsendmsg, sends
            // each the wx and/or dx notice their flags allow, and stores one sj_msg_send row per
            // attempt, whether or not it succeeded. newMsgnumb returns oldMsgnumb plus the number
            // of rows created, and the caller must pass it back in on the next call so the numbers
            // given to bunchid do not repeat. modelWx is the caller's template and is changed in
            // place.
            bool _isok = true;
            string _sqlstr = string.Empty;
            errmsg = string.Empty;
            // EmployeeSn and xxid are passed as quoted literals through SqlText. The procedure's
            // result columns must match the names GetNeedsendmsgForgl reads.
            _sqlstr += " exec " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.st_gr_needsendmsg '" + SqlText(objTestdata.EmployeeSn) + "','" + SqlText(xxid) + "'";
            DataTable _dt = JDBGeneral.DbHelper.Query(_sqlstr).Tables[0];
            List<need_sendmsg_gl> _datasource = GetNeedsendmsgForgl(_dt);
            _dt.Dispose();
            // Set before the recipient check, so when there are no recipients the counter comes
            // back unchanged.
            newMsgnumb = oldMsgnumb;
            if (_datasource.Count > 0)
            {
                string _msgjson = string.Empty;
                string _id = string.Empty;
                // One timestamp serves the whole batch, so cjrq and fssj are equal on every row
                // saved by this call.
                DateTime _nowtime = DateTime.Now;
                List<sj_msg_send> _send_datasource = new List<sj_msg_send>();
                sj_msg_send _model;
                JObject _send_Jobj = new JObject();
                string errmsg1 = string.Empty;
                foreach (need_sendmsg_gl item in _datasource)
                {
                    _id = string.Empty;
                    _msgjson = string.Empty;
                    // modelWx is shared across recipients and channels. lxdh, key1, key2, the
                    // channel flags and gmsinfo are overwritten on each send, and a value set for
                    // one send stays in the template for the next.
                    modelWx.lxdh = item.gly_lxdh;
                    // This send needs both the recipient's glxx_wx flag and an openid found for
                    // the recipient's phone.
                    if (item.glxx_wx && GetOpenidForlxdh(item.gly_lxdh, out _id)) //生成微信发送数据
                    {
                        // The counter rises before the id is built. With oldMsgnumb 3 and a
                        // recipient taking both channels, the rows get numbers 4 and 5, and
                        // newMsgnumb returns 5.
                        newMsgnumb += 1;
                        _msgjson = string.Empty;
                        _model = new sj_msg_send();
                        _model.sjid = JDBGeneral.JImportData.bunchid(sjid, newMsgnumb);
                        _model.dyb = "gqjc";
                        // The test record number is left-padded with zeros to eight characters, so
                        // 1234 becomes 00001234. A longer number is kept whole.
                        _model.dybid = objTestdata.TestRecNumber.ToString().PadLeft(8, '0');
                        _model.yhid = item.yhid;
                        _model.lb = "glwx";
                        _model.ryid = item.gly_ryid;
                        _model.ygid = item.yg_guid;
                        _model.send_yhid = item.yhid;
                        _model.gsdwid = item.ygdwid;
                        _model.gsdwmc = item.ygdwmc;
                        _model.xm = item.gly_xm;
                        _model.lxdh = item.gly_lxdh;
                        _model.wx_openid = _id;
                        // The wx title is the test date plus the unit name plus the caller's
                        // title. The dx title below uses the full date and time and no unit name.
                        _model.xx_bt = objTestdata.TestDatetime.ToString("yyyy-MM-dd") + item.ygdwmc + xx_bt;
                        // xx_lr is five lines joined by CRLF: name, staff number, unit, the
                        // caller's record text and the test time.
                        _msgjson += "姓名：" + item.yg_xm + "\r\n";
                        _msgjson += "工号：" + item.yg_sn + "\r\n";
                        _msgjson += "单位：" + item.ygdwmc + "\r\n";
                        _msgjson += "记录：" + xx_lr + "\r\n";
                        _msgjson += "时间：" + objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss");
                        _model.xx_lr = _msgjson;
                        // bz keeps the employee number and the test time to the millisecond. If
                        // the send fails, the error text is prepended to it.
                        _msgjson = "ygsn：" + objTestdata.EmployeeSn + "；testtime：" + objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss:fff");
                        _model.bz = _msgjson;
                        _model.cjrq = _nowtime;
                        _model.fssj = _nowtime;

                        modelWx.key1 = item.yg_xm;
                        modelWx.key2 = objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss");
                        modelWx.wxsend = true;
                        modelWx.gmssend = false;
                        // Empty key3, key4 and key5 become "-", and longer ones are cut to 20
                        // characters, so these JSON fields are never empty or over-long. For
                        // example, a 25-character key4 keeps its first 20.
                        modelWx.key3 = string.IsNullOrEmpty(modelWx.key3) ? "-" : modelWx.key3;
                        modelWx.key4 = string.IsNullOrEmpty(modelWx.key4) ? "-" : modelWx.key4;
                        modelWx.key5 = string.IsNullOrEmpty(modelWx.key5) ? "-" : modelWx.key5;
                        if (modelWx.key3.Length > 20)
                        {
                            modelWx.key3 = modelWx.key3.Substring(0, 20);
                        }
                        if (modelWx.key4.Length > 20)
                        {
                            modelWx.key4 = modelWx.key4.Substring(0, 20);
                        }
                        if (modelWx.key5.Length > 20)
                        {
                            modelWx.key5 = modelWx.key5.Substring(0, 20);
                        }
                        // The template is serialized by JGeneral.JsonHelper and re-parsed, so
                        // SendWxdx can read wxsend and gmssend back as tokens.
                        _send_Jobj = JObject.Parse(JGeneral.JsonHelper.SerializeObject(modelWx));
                        _model.fscg = SendWxdx(_send_Jobj, out errmsg1);
                        if (!_model.fscg)
                        {
                            // fscg records the send outcome on the row. On a failure, SendWxdx's
                            // message is also prepended to bz.
                            _model.bz = errmsg1 + _model.bz;
                        }
                        _send_datasource.Add(_model);
                    }
                    // The dx send depends only on glxx_dx, needs no openid, and runs after the wx
                    // send for the same recipient.
                    if (item.glxx_dx)
                    {
                        newMsgnumb += 1;
                        _msgjson = string.Empty;
                        _model = new sj_msg_send();
                        _model.sjid = JDBGeneral.JImportData.bunchid(sjid, newMsgnumb);
                        _model.dyb = "gqjc";
                        _model.dybid = objTestdata.TestRecNumber.ToString().PadLeft(8, '0');
                        _model.yhid = item.yhid;
                        _model.lb = "gldx";
                        _model.ryid = item.gly_ryid;
                        _model.ygid = item.yg_guid;
                        _model.send_yhid = item.yhid;
                        _model.gsdwid = item.ygdwid;
                        _model.gsdwmc = item.ygdwmc;
                        _model.xm = item.gly_xm;
                        _model.lxdh = item.gly_lxdh;
                        _model.xx_bt = objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss") + xx_bt;

                        _msgjson += "姓名：" + item.yg_xm + "\r\n";
                        _msgjson += "工号：" + item.yg_sn + "\r\n";
                        _msgjson += "单位：" + item.ygdwmc + "\r\n";
                        _msgjson += "记录：" + xx_lr + "\r\n";
                        _msgjson += "时间：" + objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss");
                        _model.xx_lr = _msgjson;
                        _model.bz = "ygsn：" + objTestdata.EmployeeSn + "；testtime：" + objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss:fff");
                        _model.cjrq = _nowtime;
                        _model.fssj = _nowtime;

                        // The dx body is the caller's title followed by the five-line text. The
                        // flags are flipped so that only this channel is requested.
                        modelWx.gmsinfo = xx_bt + "\r\n" + _msgjson;
                        modelWx.wxsend = false;
                        modelWx.gmssend = true;
                        _send_Jobj = JObject.Parse(JGeneral.JsonHelper.SerializeObject(modelWx));
                        _model.fscg = SendWxdx(_send_Jobj, out errmsg1);
                        if (!_model.fscg)
                        {
                            _model.bz = errmsg1 + _model.bz;
                        }
                        _send_datasource.Add(_model);
                    }
                }
                // Rows are saved only after every send in the loop has been attempted, in one
                // Add(List) batch. If the loop throws, none of this call's rows are saved.
                if (_send_datasource.Count > 0)
                {
                    Add(_send_datasource);
                }
            }
            return _isok;
        }
        /// <summary>
        /// 生产单位个人信息短信数据
        /// </summary>
        /// <returns></returns>
        private static bool BuildandsendGrmsg(tblTestData objTestdata, templet_wx grWx, bool _wx, bool _dx, string xx_lr, string xx_bt, string sjid, int oldMsgnumb, out int newMsgnumb, out string errmsg)
        {
            // Sends the tested employee's own notice on the channels chosen by _wx and _dx and
            // stores one row per attempt, with the same counter contract as BuildandsendGlmsg. The
            // employee is looked up by EmployeeSn; if none is found, nothing is sent and
            // newMsgnumb equals oldMsgnumb.
            bool _isok = true;
            errmsg = string.Empty;
            newMsgnumb = oldMsgnumb;
            EmployeeView _vmodel = YgDataAccess.GetModel(objTestdata.EmployeeSn);
            if (_vmodel != null)
            {
                string _msgjson = string.Empty;
                string _id = string.Empty;
                DateTime _nowtime = DateTime.Now;
                List<sj_msg_send> _send_datasource = new List<sj_msg_send>();
                sj_msg_send _model;
                JObject _send_Jobj = new JObject();
                _id = string.Empty;
                _msgjson = string.Empty;
                // lxdh_sj is used both to find the openid and as the address for the dx send.
                grWx.lxdh = _vmodel.lxdh_sj;
                // As on the management path, the wx row exists only when an openid is found for
                // that phone.
                if (_wx && GetOpenidForlxdh(_vmodel.lxdh_sj, out _id)) //生成微信发送数据
                {
                    newMsgnumb += 1;
                    _model = new sj_msg_send();
                    _model.sjid = JDBGeneral.JImportData.bunchid(sjid, newMsgnumb);
                    _model.dyb = "gqjc";
                    _model.dybid = objTestdata.TestRecNumber.ToString().PadLeft(8, '0');
                    _model.yhid = _vmodel.yhid;
                    _model.lb = "grwx";
                    // Personal rows leave ryid empty, whereas management rows store the
                    // recipient's gly_ryid.
                    _model.ryid = string.Empty;
                    _model.ygid = _vmodel.ygid;
                    _model.send_yhid = _vmodel.yhid;
                    _model.gsdwid = _vmodel.dwid;
                    _model.gsdwmc = _vmodel.dwmc;
                    _model.xm = _vmodel.xm;
                    _model.lxdh = _vmodel.lxdh_sj;
                    _model.wx_openid = _id;
                    _model.xx_bt = objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss") + xx_bt;
                    // xx_lr is the full text from BuildTestdataMsg, already prefixed with the name
                    // and test time.
                    _model.xx_lr = xx_lr;
                    _msgjson = "ygsn：" + objTestdata.EmployeeSn + "；testtime：" + objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss:fff");
                    _model.bz = _msgjson;
                    _model.cjrq = _nowtime;
                    _model.fssj = _nowtime;

                    // key1 is the employee's name followed by the phone number in parentheses.
                    grWx.key1 = _model.xm + "(" + _model.lxdh + ")";
                    grWx.key2 = objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss");
                    grWx.wxsend = true;
                    grWx.gmssend = false;
                    grWx.key3 = string.IsNullOrEmpty(grWx.key3) ? "-" : grWx.key3;
                    grWx.key4 = string.IsNullOrEmpty(grWx.key4) ? "-" : grWx.key4;
                    grWx.key5 = string.IsNullOrEmpty(grWx.key5) ? "-" : grWx.key5;
                    if (grWx.key3.Length > 20)
                    {
                        grWx.key3 = grWx.key3.Substring(0, 20);
                    }
                    if (grWx.key4.Length > 20)
                    {
                        grWx.key4 = grWx.key4.Substring(0, 20);
                    }
                    if (grWx.key5.Length > 20)
                    {
                        grWx.key5 = grWx.key5.Substring(0, 20);
                    }
                    _send_Jobj = JObject.Parse(JGeneral.JsonHelper.SerializeObject(grWx));
                    // errmsg is overwritten by each SendWxdx call. When both channels run, the dx
                    // call's text replaces the wx call's in the out value, though each row's bz
                    // keeps its own.
                    _model.fscg = SendWxdx(_send_Jobj, out errmsg);
                    if (!_model.fscg)
                    {
                        _model.bz = errmsg + _model.bz;
                    }
                    _send_datasource.Add(_model);
                }
                if (_dx)
                {
                    newMsgnumb += 1;
                    _model = new sj_msg_send();
                    _model.sjid = JDBGeneral.JImportData.bunchid(sjid, newMsgnumb);
                    _model.dyb = "gqjc";
                    _model.dybid = objTestdata.TestRecNumber.ToString().PadLeft(8, '0');
                    _model.yhid = _vmodel.yhid;
                    _model.lb = "grdx";
                    _model.ryid = string.Empty;
                    _model.ygid = _vmodel.ygid;
                    _model.send_yhid = _vmodel.yhid;
                    _model.gsdwid = _vmodel.dwid;
                    _model.gsdwmc = _vmodel.dwmc;
                    _model.xm = _vmodel.xm;
                    _model.lxdh = _vmodel.lxdh_sj;
                    _model.xx_bt = objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss") + xx_bt;
                    _model.xx_lr = xx_lr;
                    _msgjson = "ygsn：" + objTestdata.EmployeeSn + "；testtime：" + objTestdata.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss:fff");
                    _model.bz = _msgjson;
                    _model.cjrq = _nowtime;
                    _model.fssj = _nowtime;

                    // The dx send uses a fresh template rather than grWx, so it carries only the
                    // phone, the text and the flags, without the key fields prepared for wx.
                    templet_wx modelwx = new templet_wx();
                    modelwx.lxdh = _vmodel.lxdh_sj;
                    modelwx.gmsinfo = xx_bt + "\r\n" + xx_lr;
                    modelwx.wxsend = false;
                    modelwx.gmssend = true;
                    _send_Jobj = JObject.Parse(JGeneral.JsonHelper.SerializeObject(modelwx));
                    _model.fscg = SendWxdx(_send_Jobj, out errmsg);
                    if (!_model.fscg)
                    {
                        _model.bz = errmsg + _model.bz;
                    }
                    _send_datasource.Add(_model);
                }

                // Both rows, when present, are saved together after both sends have been
                // attempted.
                if (_send_datasource.Count > 0)
                {
                    Add(_send_datasource);
                }
            }
            return _isok;
        }

        ///  <summary>
        /// 根据检查数据生成健康消息
        ///  </summary>
        ///  <returns></returns>
        public static bool BuildTestdataMsg(List<tblTestData> aTestdate)
        {
            // Settings, the feature list and the thresholds are fetched once, using only the first
            // item's EmployeeSn, and then applied to every item in the list. Each reading is
            // checked against the management rules and then the personal rules. An empty list, or
            // a false _needsend, sends nothing.
            if (aTestdate.Count > 0)
            {
                bool _needsend = false;
                // NeedSendMsg returns the user's settings and sets _needsend, which gates all
                // sending below. glwx, gldx, grwx and grdx on the result choose the paths taken
                // for each reading.
                dm_yh_msgdefine _yhmodel = UserSettingsStore.NeedSendMsg(aTestdate[0].EmployeeSn, out _needsend);
                if (_needsend)
                {
                    // One base id per call. bunchid combines it with the running counter to form
                    // each stored row's sjid.
                    string _sjid = JDBGeneral.JImportData.GetTableid();
                    string xxid = string.Empty;
                    string msgstr = string.Empty;
                    string msgzbt = string.Empty;
                    string xxlr = string.Empty;
                    string errmsg = string.Empty;
                    int oldnumb = 0;
                    int newnumb = 0;
                    // Loaded once per call for the user's yhid: the enabled feature codes (checked
                    // below for xyjc, jjjc and syph), the numeric thresholds and the other text
                    // settings.
                    List<string> _vlist_Funcname = GqjcDataAccess.GetUsedFunc(_yhmodel.yhid);
                    Dictionary<string, double> _vDic_exception = UserSettingsStore.GetYhsysconfigForExcepnumb(_yhmodel.yhid);
                    Dictionary<string, string> _vDic_other = UserSettingsStore.GetYhsysconfigForOther(_yhmodel.yhid);

                    foreach (var item in aTestdate)
                    {
                        // The counter steps once per reading before any sends. With two readings
                        // that each store two rows, the first reading's rows get 2 and 3, the
                        // counter then moves to 4, and the second reading's rows get 5 and 6.
                        oldnumb += 1;
                        if (_yhmodel.glwx || _yhmodel.gldx) //需要发送管理消息
                        {
                            // One template per reading is shared by the TestStatusSn, xyjc, jjjc
                            // and syph checks below. Each check overwrites key3 to key5 before
                            // sending.
                            templet_wx modelWx = new templet_wx();
                            if (item.TestStatusSn == "1")  //饮酒
                            {
                                // Status "1" and status "2" each set their own message code, label
                                // and subtitle. The content line quotes TestValue in mg/100ml.
                                xxid = "01001";
                                msgstr = "饮酒";
                                msgzbt = "检测出饮酒";
                                xxlr = "检测值：" + item.TestValue.ToString() + " mg/100ml";
                                modelWx.key4 = "饮酒";
                            }
                            else if (item.TestStatusSn == "2") //醉酒
                            {
                                xxid = "01002";
                                msgstr = "醉酒";
                                msgzbt = "检测出醉酒";
                                xxlr = "检测值：" + item.TestValue.ToString() + " mg/100ml";
                                modelWx.key4 = "醉酒";
                            }
                            // Any other status sends no management notice for this reading.
                            // Recipients are resolved per message code inside BuildandsendGlmsg.
                            if (item.TestStatusSn == "1" || item.TestStatusSn == "2") //饮酒 醉酒
                            {
                                errmsg = string.Empty;
                                modelWx.key3 = "酒精";
                                modelWx.key4 = msgstr;
                                // key5 shows TestValue to two decimals, for example 0.25 mg/100ml,
                                // while xxlr uses the default ToString.
                                modelWx.key5 = item.TestValue.ToString("0.00") + " mg/100ml";
                                BuildandsendGlmsg(item, modelWx, xxid, xxlr, msgzbt, _sjid, oldnumb, out newnumb, out errmsg);
                                // The counter is carried forward after every send call, so the
                                // next call continues the numbering.
                                oldnumb = newnumb;
                            }
                            if (_vlist_Funcname.Contains("xyjc"))
                            {
                                msgzbt = string.Empty;
                                xxlr = "检测值：";
                                // xxlr lists only readings that differ from DefaultValueForInt, so
                                // a missing reading is left out of the text.
                                if (item.TestSystolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                {
                                    xxlr += item.TestSystolicPressure.ToString() + "(高压)；";
                                }
                                if (item.TestDiastolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                {
                                    xxlr += item.TestDiastolicPressure.ToString() + "(低压)";
                                }
                                // Tiers are tested from highest to lowest, and the first match
                                // wins. Each side needs the other reading above 0, so a lone value
                                // matches no tier. For 150/95: not 180+ or 110+, not 160–179 or
                                // 100–109, but 150 is in 140–159 with 95 under 100, giving code
                                // 01003.
                                if (item.TestSystolicPressure >= 180 && item.TestDiastolicPressure > 0 || item.TestDiastolicPressure >= 110 && item.TestSystolicPressure > 0)
                                {
                                    xxid = "01005";
                                    msgstr = "3级(重度)高血压";
                                    msgzbt = "检测出3级(重度)高血压";
                                }
                                else if (item.TestSystolicPressure >= 160 && item.TestSystolicPressure < 180 && item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 110 ||
                                    item.TestDiastolicPressure >= 100 && item.TestDiastolicPressure < 110 && item.TestSystolicPressure > 0 && item.TestSystolicPressure < 180)
                                {
                                    xxid = "01004";
                                    msgstr = "2级(中度)高血压";
                                    msgzbt = "检测出2级(中度)高血压";
                                }
                                else if (item.TestSystolicPressure >= 140 && item.TestSystolicPressure < 160 && item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 100 ||
                                    item.TestDiastolicPressure >= 90 && item.TestDiastolicPressure < 100 && item.TestSystolicPressure > 0 && item.TestSystolicPressure < 160)
                                {
                                    xxid = "01003";
                                    msgstr = "1级(轻度)高血压";
                                    msgzbt = "检测出1级(轻度)高血压";
                                }
                                else if (item.TestSystolicPressure > 0 && item.TestSystolicPressure < 90 && item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 90 ||
                                    item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 60 && item.TestSystolicPressure > 0 && item.TestSystolicPressure < 140)
                                {
                                    // The low tier matches when both readings are between 0 and
                                    // 90, or when the lower reading is under 60 and the upper
                                    // under 140. For example, 100/55 fails every higher tier and
                                    // lands here.
                                    xxid = "01006";
                                    msgstr = "低血压";
                                    msgzbt = "检测出低血压";
                                }
                                // msgzbt was cleared before the tier checks, so no match means no
                                // send. xxid and msgstr are only read when msgzbt is set.
                                if (!string.IsNullOrEmpty(msgzbt)) //血压
                                {
                                    errmsg = string.Empty;
                                    modelWx.key3 = "血压";
                                    modelWx.key4 = msgstr;
                                    modelWx.key5 = xxlr.Replace("检测值：", string.Empty);
                                    BuildandsendGlmsg(item, modelWx, xxid, xxlr, msgzbt, _sjid, oldnumb, out newnumb, out errmsg);
                                    oldnumb = newnumb;
                                }
                            }
                            // This check uses the user's own thresholds and needs both keys. It
                            // runs independently of the tiers above, so one reading can produce
                            // two notices: with thresholds 140 and 90, a 150/95 reading sends code
                            // 01003 and then code 01007.
                            if (_vlist_Funcname.Contains("xyjc") && _vDic_exception.ContainsKey("xyjc_gy_excepnumber") && _vDic_exception.ContainsKey("xyjc_dy_excepnumber")) //血压异常
                            {
                                msgzbt = string.Empty;
                                xxlr = "检测值：";
                                if (item.TestSystolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                {
                                    xxlr += item.TestSystolicPressure.ToString() + "(高压)；";
                                }
                                if (item.TestDiastolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                {
                                    xxlr += item.TestDiastolicPressure.ToString() + "(低压)；";
                                }
                                // Threshold text is added only for thresholds that differ from
                                // DefaultValueForDouble. Values are cast to int for display, so
                                // 140.0 prints as 140.
                                if (_vDic_exception["xyjc_gy_excepnumber"] != eroStandComm.DefaultValue.DefaultValueForDouble)
                                {
                                    xxlr += "血压异常值定义：高压≥" + ((int)_vDic_exception["xyjc_gy_excepnumber"]).ToString() + "；";
                                }
                                if (_vDic_exception["xyjc_dy_excepnumber"] != eroStandComm.DefaultValue.DefaultValueForDouble)
                                {
                                    xxlr += "、低压≥" + ((int)_vDic_exception["xyjc_dy_excepnumber"]).ToString();
                                }
                                // Either reading at or above its threshold triggers. For example,
                                // with thresholds 140 and 90, a 135/92 reading sends because 92 ≥
                                // 90.
                                if (item.TestSystolicPressure >= _vDic_exception["xyjc_gy_excepnumber"] ||
                                    item.TestDiastolicPressure >= _vDic_exception["xyjc_dy_excepnumber"])
                                {
                                    xxid = "01007";
                                    msgstr = "血压检测不合格";
                                    msgzbt = "血压检测不合格";
                                }
                                if (!string.IsNullOrEmpty(msgzbt)) //血压
                                {
                                    errmsg = string.Empty;
                                    modelWx.key3 = "血压";
                                    modelWx.key4 = msgstr;
                                    // key5 is rebuilt with only the readings, because xxlr now
                                    // also carries the threshold text.
                                    string xyvalue = string.Empty;
                                    if (item.TestSystolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                    {
                                        xyvalue += item.TestSystolicPressure.ToString() + "(高压)；";
                                    }
                                    if (item.TestDiastolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                    {
                                        xyvalue += item.TestDiastolicPressure.ToString() + "(低压)";
                                    }
                                    modelWx.key5 = xyvalue;
                                    BuildandsendGlmsg(item, modelWx, xxid, xxlr, msgzbt, _sjid, oldnumb, out newnumb, out errmsg);
                                    oldnumb = newnumb;
                                }
                            }
                            // This check requires the jjjc feature and a twjc_excepnumber
                            // threshold. A temperature equal to DefaultValueForDecimal is written
                            // in the text as a placeholder word instead of a number.
                            if (_vlist_Funcname.Contains("jjjc") && _vDic_exception.ContainsKey("twjc_excepnumber")) //发烧
                            {
                                msgzbt = string.Empty;
                                xxlr = "体温实测值：";
                                if (item.TestTemperature == eroStandComm.DefaultValue.DefaultValueForDecimal)
                                {
                                    xxlr += "无";
                                }
                                else
                                {
                                    xxlr += item.TestTemperature.ToString("0.00");
                                }
                                // The test is strictly greater than, after converting the
                                // threshold to decimal. With a threshold of 37.5, a reading of
                                // 37.50 sends nothing and 37.60 sends code 01011.
                                if (item.TestTemperature > (decimal)_vDic_exception["twjc_excepnumber"])
                                {
                                    xxid = "01011";
                                    msgstr = "发烧";
                                    msgzbt = "检测到发烧";
                                }
                                if (!string.IsNullOrEmpty(msgzbt))
                                {
                                    modelWx.key3 = "体温";
                                    modelWx.key4 = msgstr;
                                    modelWx.key5 = item.TestTemperature.ToString("0.00") + "℃";
                                    errmsg = string.Empty;
                                    BuildandsendGlmsg(item, modelWx, xxid, xxlr, msgzbt, _sjid, oldnumb, out newnumb, out errmsg);
                                    oldnumb = newnumb;
                                }
                            }
                            // Requires the syph feature and its threshold. Only a score strictly
                            // below the threshold sends code 01009; an equal score does not.
                            if (_vlist_Funcname.Contains("syph") && _vDic_exception.ContainsKey("syph_excepnumber")) //手眼平衡
                            {
                                msgzbt = string.Empty;
                                xxlr = "手眼平衡得分：";
                                // A Game value equal to DefaultValueForDouble is written as a
                                // placeholder word in the text.
                                if (item.Game == eroStandComm.DefaultValue.DefaultValueForDouble)
                                {
                                    xxlr += "无";
                                }
                                else
                                {
                                    xxlr += item.Game.ToString("0.00");
                                }
                                if (item.Game < _vDic_exception["syph_excepnumber"])
                                {
                                    xxid = "01009";
                                    msgstr = "手眼平衡不合格";
                                    msgzbt = "手眼平衡不合格";
                                }
                                if (!string.IsNullOrEmpty(msgzbt))
                                {
                                    modelWx.key3 = "手眼平衡";
                                    modelWx.key4 = msgstr;
                                    modelWx.key5 = "得分 " + item.Game.ToString("0.00");
                                    errmsg = string.Empty;
                                    BuildandsendGlmsg(item, modelWx, xxid, xxlr, msgzbt, _sjid, oldnumb, out newnumb, out errmsg);
                                    oldnumb = newnumb;
                                }
                            }
                        }

                        if (_yhmodel.grwx || _yhmodel.grdx) //需发送个人信息
                        {
                            // The personal text is rebuilt for each reading. xxkey3 to xxkey5
                            // become the template's key3 to key5.
                            xxlr = string.Empty;
                            msgzbt = string.Empty;
                            templet_wx modelwx_gr = new templet_wx();
                            string xxkey3 = string.Empty;
                            string xxkey4 = string.Empty;
                            string xxkey5 = string.Empty;
                            // When pub_sendmsg_grlr is "all", every reading produces a summary,
                            // because the TestStatusSn line is always written. Any other value, or
                            // no setting, switches to anomalies only, where a reading with no
                            // failed check sends nothing.
                            if (_vDic_other.ContainsKey("pub_sendmsg_grlr") && _vDic_other["pub_sendmsg_grlr"] == "all")
                            {
                                msgzbt = " 岗前检测数据";
                                msgstr = "岗前检测数据";
                                // Status "0", "1" and "2" each get their own wording. Every other
                                // status, including null or empty, falls into the last branch.
                                if (item.TestStatusSn == "0")
                                {
                                    xxlr += "酒测：正常";
                                }
                                else if (item.TestStatusSn == "1")
                                {
                                    xxlr += "酒测：饮酒";
                                }
                                else if (item.TestStatusSn == "2")
                                {
                                    xxlr += "酒测：醉酒";
                                }
                                else
                                {
                                    xxlr += "酒测：未测";
                                }
                                // The measured value is appended in parentheses, to two decimals,
                                // whenever it differs from DefaultValueForDecimal, even for status
                                // "0".
                                if (item.TestValue != eroStandComm.DefaultValue.DefaultValueForDecimal)
                                {
                                    xxlr += "(" + item.TestValue.ToString("0.00") + ")";
                                }
                                // xxkey3 takes this line before the line break is added, so the
                                // template field stays on one line. Temperature is appended to it
                                // below, only when a reading exists.
                                xxkey3 = xxlr;
                                xxlr += "\r\n";
                                if (_vlist_Funcname.Contains("jjjc"))
                                {
                                    xxlr += "体温：";
                                    // The temperature label goes into xxlr even without a reading,
                                    // leaving nothing after its colon.
                                    if (item.TestTemperature != eroStandComm.DefaultValue.DefaultValueForDecimal)
                                    {
                                        xxlr += item.TestTemperature.ToString("0.00") + "℃";
                                        xxkey3 += "；体温：" + item.TestTemperature.ToString("0.00") + "℃";
                                    }
                                    xxlr += "\r\n";
                                }
                                if (_vlist_Funcname.Contains("xyjc"))
                                {
                                    xxkey4 = "血压：";
                                    if (item.TestSystolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                    {
                                        xxkey4 += item.TestSystolicPressure.ToString() + "(高压)；";
                                    }
                                    if (item.TestDiastolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                    {
                                        xxkey4 += item.TestDiastolicPressure.ToString() + "(低压)；";
                                    }
                                    // The not-tested word is added only when both readings equal
                                    // the default. When just one is missing, only that part is
                                    // dropped.
                                    if (item.TestSystolicPressure == eroStandComm.DefaultValue.DefaultValueForInt && item.TestDiastolicPressure == eroStandComm.DefaultValue.DefaultValueForInt)
                                    {
                                        xxkey4 += "未测";
                                    }
                                    xxlr += xxkey4 + "\r\n";
                                }
                                if (_vlist_Funcname.Contains("syph"))
                                {
                                    xxkey5 = "手眼平衡：";
                                    if (item.Game != eroStandComm.DefaultValue.DefaultValueForDouble)
                                    {
                                        xxkey5 += item.Game.ToString("0.00");
                                    }
                                    xxlr += xxkey5 + "\r\n";
                                }
                            }
                            else
                            {
                                // Anomaly mode: each check adds to xxlr only when it fails, so an
                                // all-normal reading leaves xxlr empty and no personal notice goes
                                // out.
                                msgzbt = " 岗前检测异常";
                                msgstr = "岗前检测数据异常";
                                xxlr = string.Empty;
                                bool needsend = false;
                                if (item.TestStatusSn == "1")  //饮酒
                                {
                                    // Status "1" formats TestValue to one decimal, while status
                                    // "2" uses the default ToString.
                                    xxkey3 = "饮酒:" + item.TestValue.ToString("0.0") + ";";
                                }
                                else if (item.TestStatusSn == "2") //醉酒
                                {
                                    xxkey3 = "醉酒:" + item.TestValue.ToString() + ";";
                                }
                                // Fever here needs the jjjc feature, the threshold, and a
                                // non-default reading strictly above it. That is the management
                                // check plus a guard against the default value.
                                if (_vlist_Funcname.Contains("jjjc") && _vDic_exception.ContainsKey("twjc_excepnumber") && item.TestTemperature != eroStandComm.DefaultValue.DefaultValueForDecimal && item.TestTemperature > (decimal)_vDic_exception["twjc_excepnumber"]) //发烧
                                {
                                    xxkey3 += "发烧:" + item.TestTemperature.ToString("0.0");
                                }
                                // xxkey3 is appended without a line break, so whatever follows
                                // starts on the same line.
                                xxlr += xxkey3;
                                if (_vlist_Funcname.Contains("xyjc"))
                                {
                                    needsend = false;
                                    // Same tiers, in the same order, as the management check.
                                    // needsend records whether any tier matched, and only then are
                                    // the readings appended as upper/lower, for example 150/95
                                    // after the tier label.
                                    if (item.TestSystolicPressure >= 180 && item.TestDiastolicPressure > 0 || item.TestDiastolicPressure >= 110 && item.TestSystolicPressure > 0) //3级高压
                                    {
                                        needsend = true;
                                        xxkey4 += "3级高血压:";
                                    }
                                    else if (item.TestSystolicPressure >= 160 && item.TestSystolicPressure < 180 && item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 110 ||
                                        item.TestDiastolicPressure >= 100 && item.TestDiastolicPressure < 110 && item.TestSystolicPressure > 0 && item.TestSystolicPressure < 180)
                                    {
                                        needsend = true;
                                        xxkey4 += "2级高血压：";
                                    }
                                    else if (item.TestSystolicPressure >= 140 && item.TestSystolicPressure < 160 && item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 100 ||
                                        item.TestDiastolicPressure >= 90 && item.TestDiastolicPressure < 100 && item.TestSystolicPressure > 0 && item.TestSystolicPressure < 160)
                                    {
                                        needsend = true;
                                        xxkey4 += "1级高血压：";
                                    }
                                    else if (item.TestSystolicPressure > 0 && item.TestSystolicPressure < 90 && item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 90 ||
                                        item.TestDiastolicPressure > 0 && item.TestDiastolicPressure < 60 && item.TestSystolicPressure > 0 && item.TestSystolicPressure < 140)
                                    {
                                        needsend = true;
                                        xxkey4 += "低血压：";
                                    }
                                    if (needsend)
                                    {
                                        if (item.TestSystolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                        {
                                            xxkey4 += item.TestSystolicPressure.ToString() + "/";
                                        }
                                        if (item.TestDiastolicPressure != eroStandComm.DefaultValue.DefaultValueForInt)
                                        {
                                            xxkey4 += item.TestDiastolicPressure.ToString();
                                        }
                                        xxlr += xxkey4 + "\r\n";
                                    }
                                }
                                // Unlike the management check, this is skipped when the score
                                // equals the default value. Only a score strictly below the
                                // threshold is reported.
                                if (_vlist_Funcname.Contains("syph") && _vDic_exception.ContainsKey("syph_excepnumber") && item.Game != eroStandComm.DefaultValue.DefaultValueForDouble)
                                {
                                    if (item.Game < _vDic_exception["syph_excepnumber"])
                                    {
                                        xxkey5 += "手眼平衡不合格：" + item.Game.ToString("0.00");
                                        xxlr += xxkey5 + "\r\n";
                                    }
                                }
                            }
                            // Nothing is sent when xxlr is empty, which cannot happen in
                            // full-summary mode.
                            if (!string.IsNullOrEmpty(xxlr))
                            {
                                modelwx_gr.key3 = xxkey3;
                                modelwx_gr.key4 = xxkey4;
                                modelwx_gr.key5 = xxkey5;
                                // The name and the test time to the millisecond become the first
                                // two lines. ygxm comes from the settings fetched for the first
                                // item and is used for every reading.
                                xxlr = "姓名：" + _yhmodel.ygxm + "\r\n时间：" + item.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss:fff") + "\r\n" + xxlr;
                                // The user's grwx and grdx flags choose the channels, and the
                                // counter continues from where the management sends left it.
                                BuildandsendGrmsg(item, modelwx_gr, _yhmodel.grwx, _yhmodel.grdx, xxlr, msgzbt, _sjid, oldnumb, out newnumb, out errmsg);
                                oldnumb = newnumb;
                            }
                        }
                    }
                }
            }
            return false;
        }

    }
    #endregion
}
