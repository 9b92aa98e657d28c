/*
 * Maps rows of table dm_xtsz_gqjc, in the database named by JDBGeneral.DbHelper._DataBaseWhgj, to
 * GqjcSettingRecord objects and turns records back into INSERT and UPDATE statements built as
 * plain SQL text. Read paths run a query through DbHelper and copy each non-DBNull column into a
 * new record through one of the GetModel overloads. Single writes run one statement with
 * ExecuteSql, batch writes collect every statement into an ArrayList before one ExecuteSqlTran
 * call, and the AddSql, UpdateSql and InsertUpdateSqlForValue methods only return text for the
 * caller to run. Deleting sets zt to 1 and re-runs the UPDATE instead of removing the row, and
 * most reads and every update match only rows whose zt is 0.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using DataModels;

namespace DbSql
{
    /// <summary>
    /// 数据访问类:dm_xtsz_gqjc
    /// </summary>
    public class GqjcDataAccess
    {
        #region 私有方法

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeValue(string value)
        {
            // Doubles each single quote so the value can sit between quotes in the SQL text; for
            // example a'b becomes a''b. A null input stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成新增指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        private static string AddSqlForValue(GqjcSettingRecord model)
        {
            // Builds one INSERT with fifteen columns, and the values appear in exactly the order
            // of the column list, so a column added to one list must be added at the same position
            // in the other. Each value is formatted by GetStringFieldValue and joined with commas.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc(");
            strSql.Append("sjid,yhid,dm,mc,idx,frm,qy,zt,cjrq,cjczyxm,tyrq,last_modified,except_stop,trytimes,gd");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.mc));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.idx));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.frm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.qy));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.tyrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.except_stop));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.trytimes));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.gd));
            strSql.Append(")");

            return strSql.ToString();
        }

        /// <summary>
        /// 生成更新指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        private static string UpdateSqlForValue(GqjcSettingRecord model)
        {
            // Builds one UPDATE that sets every column except sjid and yhid, which serve only as
            // the match keys in the WHERE clause.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc set ");
            strSql.Append(" dm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append(",mc = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.mc));
            strSql.Append(",idx = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.idx));
            strSql.Append(",frm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.frm));
            strSql.Append(",qy = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.qy));
            strSql.Append(",zt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",tyrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.tyrq));
            strSql.Append(",last_modified = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(",except_stop = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.except_stop));
            strSql.Append(",trytimes = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.trytimes));
            strSql.Append(",gd = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.gd));
            // The zt = 0 condition means only rows not yet marked deleted can change. Delete
            // depends on this: the row still has zt 0 when the statement runs, so it matches and
            // its zt is then set to 1.
            strSql.Append(" where 1=1 and zt= 0 and yhid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid) + " and sjid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));

            return strSql.ToString();
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        static private GqjcSettingRecord GetModel(DbDataReader reader)
        {
            // A null or closed reader gives null. Otherwise the reader must already sit on a row,
            // meaning Read returned true, before any column is read.
            if ((reader != null) && (reader.IsClosed == false))
            {
                GqjcSettingRecord model = new GqjcSettingRecord();

                if (!(reader["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(reader["sjid"]);
                }
                if (!(reader["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(reader["yhid"]);
                }
                if (!(reader["dm"] is DBNull))
                {
                    model.dm = Convert.ToString(reader["dm"]);
                }
                if (!(reader["mc"] is DBNull))
                {
                    model.mc = Convert.ToString(reader["mc"]);
                }
                if (!(reader["idx"] is DBNull))
                {
                    // idx, zt and trytimes go through Convert.ToByte, so a stored value above 255
                    // or below 0 throws OverflowException.
                    model.idx = Convert.ToByte(reader["idx"]);
                }
                if (!(reader["frm"] is DBNull))
                {
                    model.frm = Convert.ToString(reader["frm"]);
                }
                if (!(reader["qy"] is DBNull))
                {
                    model.qy = Convert.ToBoolean(reader["qy"]);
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
                if (!(reader["tyrq"] is DBNull))
                {
                    model.tyrq = Convert.ToDateTime(reader["tyrq"]);
                }
                if (!(reader["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(reader["last_modified"]);
                }
                if (!(reader["except_stop"] is DBNull))
                {
                    model.except_stop = Convert.ToBoolean(reader["except_stop"]);
                }
                if (!(reader["trytimes"] is DBNull))
                {
                    model.trytimes = Convert.ToByte(reader["trytimes"]);
                }
                if (!(reader["gd"] is DBNull))
                {
                    model.gd = Convert.ToBoolean(reader["gd"]);
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        static public GqjcSettingRecord GetModel(DataRow row)
        {
            // Fills a new record from one DataRow in the same column order as the reader overload.
            // A DBNull column leaves that property at its default, and a column missing from the
            // row makes the indexer throw.
            if (row["sjid"] != null)
            {
                GqjcSettingRecord model = new GqjcSettingRecord();

                if (!(row["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(row["sjid"]);
                }
                if (!(row["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(row["yhid"]);
                }
                if (!(row["dm"] is DBNull))
                {
                    model.dm = Convert.ToString(row["dm"]);
                }
                if (!(row["mc"] is DBNull))
                {
                    model.mc = Convert.ToString(row["mc"]);
                }
                if (!(row["idx"] is DBNull))
                {
                    model.idx = Convert.ToByte(row["idx"]);
                }
                if (!(row["frm"] is DBNull))
                {
                    model.frm = Convert.ToString(row["frm"]);
                }
                if (!(row["qy"] is DBNull))
                {
                    model.qy = Convert.ToBoolean(row["qy"]);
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
                if (!(row["tyrq"] is DBNull))
                {
                    model.tyrq = Convert.ToDateTime(row["tyrq"]);
                }
                if (!(row["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(row["last_modified"]);
                }
                if (!(row["except_stop"] is DBNull))
                {
                    model.except_stop = Convert.ToBoolean(row["except_stop"]);
                }
                if (!(row["trytimes"] is DBNull))
                {
                    model.trytimes = Convert.ToByte(row["trytimes"]);
                }
                if (!(row["gd"] is DBNull))
                {
                    model.gd = Convert.ToBoolean(row["gd"]);
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到对象实体列表
        /// </summary>
        static public System.Collections.Generic.List<GqjcSettingRecord> GetModel(DataTable dt)
        {
            // Adds one record for each row, in table order, with no filtering, so an empty table
            // gives an empty list rather than null.
            System.Collections.Generic.List<GqjcSettingRecord> list = new System.Collections.Generic.List<GqjcSettingRecord>();

            foreach (DataRow row in dt.Rows)
            {
                GqjcSettingRecord model = new GqjcSettingRecord();

                if (!(row["sjid"] is DBNull))
                {
                    model.sjid = Convert.ToString(row["sjid"]);
                }
                if (!(row["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(row["yhid"]);
                }
                if (!(row["dm"] is DBNull))
                {
                    model.dm = Convert.ToString(row["dm"]);
                }
                if (!(row["mc"] is DBNull))
                {
                    model.mc = Convert.ToString(row["mc"]);
                }
                if (!(row["idx"] is DBNull))
                {
                    model.idx = Convert.ToByte(row["idx"]);
                }
                if (!(row["frm"] is DBNull))
                {
                    model.frm = Convert.ToString(row["frm"]);
                }
                if (!(row["qy"] is DBNull))
                {
                    model.qy = Convert.ToBoolean(row["qy"]);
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
                if (!(row["tyrq"] is DBNull))
                {
                    model.tyrq = Convert.ToDateTime(row["tyrq"]);
                }
                if (!(row["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(row["last_modified"]);
                }
                if (!(row["except_stop"] is DBNull))
                {
                    model.except_stop = Convert.ToBoolean(row["except_stop"]);
                }
                if (!(row["trytimes"] is DBNull))
                {
                    model.trytimes = Convert.ToByte(row["trytimes"]);
                }
                if (!(row["gd"] is DBNull))
                {
                    model.gd = Convert.ToBoolean(row["gd"]);
                }
                list.Add(model);
            }
            return list;
        }
        #endregion
        #region 方法
        /// <summary>
        /// 获取指定数据模型
        /// </summary>
        public static GqjcSettingRecord GetModel(string sjid)
        {
            GqjcSettingRecord model;
            // Looks up one row by sjid among rows with zt 0 only, so a row already marked deleted
            // gives null.
            DbDataReader dr = JDBGeneral.DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc where 1 = 1 and zt = 0 and sjid='" + SafeValue(sjid) + "'");
            // Only the first row returned is mapped; any further rows with the same sjid are
            // ignored.
            if (dr.Read())
            {
                model = GetModel(dr);
            }
            else
            {
                model = null;
            }
            // The reader is closed and disposed here, after the record has been filled, because
            // GetModel(DbDataReader) returns null once the reader is closed.
            dr.Close();
            dr.Dispose();
            return model;
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        public static System.Collections.Generic.List<GqjcSettingRecord> GetModelFilter(string yhid, string strWhere)
        {
            System.Collections.Generic.List<GqjcSettingRecord> list = null;
            // strWhere is appended straight after the yhid condition, so it must begin with a
            // connector such as "and" or "order by", or be empty. Unlike GetModel(string), this
            // query has no zt filter, so rows with zt 1 are included. Each row also gets a [key]
            // column that copies sjid.
            DataTable dt = JDBGeneral.DbHelper.Query("select sjid as [key],* from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc where  yhid='" + SafeValue(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // Returns null, not an empty list, when no row matches, so callers must check for null
            // before iterating.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        public static System.Collections.Generic.List<string> GetUsedFunc(string yhid)
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            // Selects every row for the given yhid whose qy is 1, with no zt filter.
            DataTable dt = JDBGeneral.DbHelper.Query("select * from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc where yhid='" + SafeValue(yhid) + "' and qy=1").Tables[0];
            dt.Dispose();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Rows whose dm is DBNull are skipped, so the list can be shorter than the row
                    // count; no match gives an empty list.
                    if (!(row["dm"] is DBNull))
                    {
                        list.Add(row["dm"].ToString());
                    }
                }
            }
            return list;
        }
        #endregion
        #region  方法
        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Exists(string sjid)
        {
            // Counts matching rows with zt 0. A null scalar or a count of zero gives false, and
            // any count from 1 up gives true.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(1) from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc where 1 = 1 and zt = 0 and sjid='" + SafeValue(sjid) + "'");
            if (obj == null)
            {
                return false;
            }
            else
            {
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
        public static void Add(GqjcSettingRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // Runs a single INSERT built by AddSqlForValue through ExecuteSql.
            strSql.Append(AddSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        public static void Add(System.Collections.Generic.List<GqjcSettingRecord> List)
        {
            // Every statement is built before anything is sent, so a failure while building, such
            // as a null element in the list, throws before any row is written.
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (GqjcSettingRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
                // The whole batch goes to ExecuteSqlTran in one call, in the same order as the
                // input list.
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(GqjcSettingRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // Runs the UPDATE from UpdateSqlForValue; it changes nothing when no row has zt 0 for
            // this yhid and sjid.
            strSql.Append(UpdateSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量更新一组数据
        /// </summary>
        public static void Update(System.Collections.Generic.List<GqjcSettingRecord> List)
        {

            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (GqjcSettingRecord model in List)
                {
                    // Collects one UPDATE per record, in list order, and sends them together
                    // through ExecuteSqlTran.
                    strSql.Add(UpdateSqlForValue(model));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw (e);

            }
        }

        /// <summary>
        /// 生成新增指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static string AddSql(GqjcSettingRecord model)
        {
            // Returns the INSERT text without running it, so callers can combine it with other
            // statements.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 批量生成新增指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static System.Collections.ArrayList AddSql(System.Collections.Generic.List<GqjcSettingRecord> List)
        {
            // Returns one INSERT string per record, in input order, in an ArrayList without
            // executing any of them.
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (GqjcSettingRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            return strSql;
        }

        /// <summary>
        /// 生成更新指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static string UpdateSql(GqjcSettingRecord model)
        {
            // Returns the UPDATE text without running it; the same zt = 0 match on yhid and sjid
            // applies when the caller runs it.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 生成更新指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static System.Collections.ArrayList UpdateSql(System.Collections.Generic.List<GqjcSettingRecord> List)
        {
            // Returns one UPDATE string per record, in input order, in an ArrayList without
            // executing any of them.
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (GqjcSettingRecord model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            return strSql;
        }

        /// <summary>
        /// 生成更新记录的sql，如果记录为空，那么添加，如果不为空那么更新(根据主键判断记录是否存在
        /// </summary>
        public static string InsertUpdateSqlForValue(GqjcSettingRecord model)
        {
            // A null model gives an empty string, so the result can be joined into a larger batch
            // without a check.
            if (model == null)
            {
                return string.Empty;
            }
            //根据主键判断记录是否存在，如果不存在则插入，否则更新
            StringBuilder strSql = new StringBuilder();
            // Wraps the statements in an IF EXISTS test on sjid among rows with zt 0. A row with
            // the same sjid but zt 1 counts as absent, so the ELSE branch inserts a new row.
            strSql.Append("IF EXISTS(SELECT yhid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc where 1=1 and zt=0 and sjid='" + SafeValue(model.sjid) + "')");
            strSql.Append(" BEGIN ");
            strSql.Append(UpdateSqlForValue(model));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            // The result is one T-SQL block of the form IF EXISTS(...) BEGIN update END ELSE BEGIN
            // insert END.
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }

        /// <summary>
        /// 生成更新记录的sql，如果记录为空，那么添加，如果不为空那么更新(根据主键判断记录是否存在
        /// </summary>
        public static string InsertUpdateSqlForValue(System.Collections.Generic.List<GqjcSettingRecord> List)
        {
            //根据主键判断记录是否存在，如果不存在则插入，否则更新
            StringBuilder strSql = new StringBuilder();
            // Writes one IF EXISTS block for each record, with no null check on elements, so a
            // null element throws. An empty list gives an empty string.
            foreach (GqjcSettingRecord model in List)
            {
                strSql.Append("IF EXISTS(SELECT yhid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_xtsz_gqjc where 1=1 and zt=0 and sjid='" + SafeValue(model.sjid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Each block ends with a semicolon so the blocks stay apart as separate
                // statements.
                strSql.Append(" END;");
            }
            // Trim removes the semicolon after the last block; for two records the text ends in
            // "END; IF ... END".
            return strSql.ToString().Trim(';');
        }



        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Delete(string sjid)
        {
            // Reads the current row first, so a missing sjid, or a row that already has zt 1,
            // makes this call do nothing.
            GqjcSettingRecord model = GetModel(sjid);
            if (model != null)
            {
                // The record is marked with zt 1 and a fresh last_modified, and the ordinary
                // UPDATE then writes all of its columns back.
                model.zt = 1;
                model.last_modified = System.DateTime.Now;
                Update(model);
            }
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public static void Delete(System.Collections.Generic.List<GqjcSettingRecord> List)
        {
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                // This loop changes the records the caller passed in, setting zt to 1 and
                // last_modified to now on each, so the caller sees those values afterwards.
                foreach (GqjcSettingRecord model in List)
                {
                    model.zt = 1;
                    model.last_modified = System.DateTime.Now;
                    strSql.Add(UpdateSql(model));
                }
                // Sends all the soft-delete updates in one ExecuteSqlTran call; records whose row
                // no longer has zt 0 match nothing.
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        #endregion  方法
    }
}
