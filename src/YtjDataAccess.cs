/*
 * Builds and runs SQL text for the dm_ytj table in the database named by DbHelper._DataBaseWhgj,
 * and converts its rows to and from YtjRecord. The private AddSqlForValue and UpdateSqlForValue
 * produce the insert and update text that every write path reuses. Add and Update run that text
 * directly, their list overloads collect it into an ArrayList batch, and AddSql/UpdateSql only
 * return it so callers can batch it themselves. GetModel(string), GetModelFilter and Exists read
 * through DbHelper, see only rows whose zt is 0, and map results with the two GetModel converters.
 * SubmitOneYtj validates a tblDicAlcoholTester together with a YtjRecord, rejects an
 * AlcoholTesterSn already used by another tester, and then submits both records as
 * insert-or-update statements in one batch.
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
    /// 运土（渣）车表 SQL数据处理层
    /// </summary>
    public class YtjDataAccess
    {
        #region 构造方法
        /// <summary>
        /// Every member is static, so an instance carries no state and need not be created.
        /// </summary>
        public YtjDataAccess()
        {
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can be placed inside a '...' literal; for
            // example it's becomes it''s. Null stays null, and string concatenation then turns it
            // into an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 运土（渣）车表
        /// </summary>
        private static string AddSqlForValue(YtjRecord model)
        {
            // The column list and the value list must stay in the same order, 17 entries each,
            // with ytguid first and yhid last. Each value comes from
            // SetFieldValue.GetStringFieldValue and is appended with no quotes added here, so that
            // output alone forms each SQL value.
            StringBuilder strSql = new StringBuilder();
            // The table is named as database.dbo.dm_ytj, with the database taken from
            // DbHelper._DataBaseWhgj, so the statement does not depend on the connection's current
            // database.
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_ytj(");
            strSql.Append("ytguid,sbbh,xhmc,jfsj,zc,zcsj,qy,qysj,xzsj,ly,zt,cjrq,cjczyxm,scrq,scczyxm,last_modified,yhid");
            strSql.Append(") values(");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.ytguid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sbbh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xhmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.jfsj));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zcsj));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qy));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qysj));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xzsj));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ly));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// 更新 运土（渣）车记录
        /// </summary>
        private static string UpdateSqlForValue(YtjRecord model)
        {
            // Sets every column except ytguid, which serves only as the row key in the WHERE
            // clause. Every field of the model is written back, so a model that was only partly
            // filled overwrites the stored values with whatever its other fields hold.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_ytj set ");
            strSql.Append("sbbh = " + SetFieldValue.GetStringFieldValue(model.sbbh));
            strSql.Append(",xhmc = " + SetFieldValue.GetStringFieldValue(model.xhmc));
            strSql.Append(",jfsj = " + SetFieldValue.GetStringFieldValue(model.jfsj));
            strSql.Append(",zc = " + SetFieldValue.GetStringFieldValue(model.zc));
            strSql.Append(",zcsj = " + SetFieldValue.GetStringFieldValue(model.zcsj));
            strSql.Append(",qy = " + SetFieldValue.GetStringFieldValue(model.qy));
            strSql.Append(",qysj = " + SetFieldValue.GetStringFieldValue(model.qysj));
            strSql.Append(",xzsj = " + SetFieldValue.GetStringFieldValue(model.xzsj));
            strSql.Append(",ly = " + SetFieldValue.GetStringFieldValue(model.ly));
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(",yhid = " + SetFieldValue.GetStringFieldValue(model.yhid));
            // No zt condition is added here, unlike the read queries, so a row is updated whatever
            // its zt value.
            strSql.Append(" where  ytguid=" + SetFieldValue.GetStringFieldValue(model.ytguid) + "");
            return strSql.ToString();
        }
        #endregion Exists

        #region GetModel
        /// <summary>
        /// 运土（渣）车表
        /// </summary>
        private static YtjRecord GetModel(DbDataReader reader)
        {
            // Maps the reader's current row, so the caller must already have called Read() and had
            // it return true. It returns null for a null or closed reader. A column is copied only
            // when it is not DBNull, so NULL columns keep the model's defaults. The reader must
            // expose all 17 columns by name, or the indexer throws.
            if ((reader != null && !reader.IsClosed))
            {
                var model = new YtjRecord();
                if (!(reader["ytguid"] is DBNull))
                {
                    model.ytguid = Convert.ToString(reader["ytguid"]);
                }
                if (!(reader["sbbh"] is DBNull))
                {
                    model.sbbh = Convert.ToString(reader["sbbh"]);
                }
                if (!(reader["xhmc"] is DBNull))
                {
                    model.xhmc = Convert.ToString(reader["xhmc"]);
                }
                if (!(reader["jfsj"] is DBNull))
                {
                    model.jfsj = Convert.ToDateTime(reader["jfsj"]);
                }
                if (!(reader["zc"] is DBNull))
                {
                    // Convert.ToBoolean accepts a bool or a number, where non-zero is true; a
                    // string other than True or False throws FormatException.
                    model.zc = Convert.ToBoolean(reader["zc"]);
                }
                if (!(reader["zcsj"] is DBNull))
                {
                    model.zcsj = Convert.ToDateTime(reader["zcsj"]);
                }
                if (!(reader["qy"] is DBNull))
                {
                    model.qy = Convert.ToBoolean(reader["qy"]);
                }
                if (!(reader["qysj"] is DBNull))
                {
                    model.qysj = Convert.ToDateTime(reader["qysj"]);
                }
                if (!(reader["xzsj"] is DBNull))
                {
                    // Only xzsj goes through ToString() before Convert.ToDateTime, so it is parsed
                    // as text under the current culture; text that does not parse as a date throws
                    // FormatException.
                    model.xzsj = Convert.ToDateTime(reader["xzsj"].ToString());
                }
                if (!(reader["ly"] is DBNull))
                {
                    model.ly = Convert.ToString(reader["ly"]);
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
                if (!(reader["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(reader["yhid"]);
                }
                return model;
            }
            return null;
        }
        /// <summary>
        /// 运土（渣）车表
        /// </summary>
        public static List<YtjRecord> GetModel(DataTable dt)
        {
            // Applies the same column mapping as the reader overload and yields one YtjRecord per
            // DataRow, in table order. Extra columns such as [key] are ignored, and an empty table
            // yields an empty list. When a column is added, both mappings have to be extended.
            List<YtjRecord> list = new List<YtjRecord>();

            foreach (DataRow dr in dt.Rows)
            {
                var model = new YtjRecord();
                if (!(dr["ytguid"] is DBNull))
                {
                    model.ytguid = Convert.ToString(dr["ytguid"]);
                }
                if (!(dr["sbbh"] is DBNull))
                {
                    model.sbbh = Convert.ToString(dr["sbbh"]);
                }
                if (!(dr["xhmc"] is DBNull))
                {
                    model.xhmc = Convert.ToString(dr["xhmc"]);
                }
                if (!(dr["jfsj"] is DBNull))
                {
                    model.jfsj = Convert.ToDateTime(dr["jfsj"]);
                }
                if (!(dr["zc"] is DBNull))
                {
                    model.zc = Convert.ToBoolean(dr["zc"]);
                }
                if (!(dr["zcsj"] is DBNull))
                {
                    model.zcsj = Convert.ToDateTime(dr["zcsj"]);
                }
                if (!(dr["qy"] is DBNull))
                {
                    model.qy = Convert.ToBoolean(dr["qy"]);
                }
                if (!(dr["qysj"] is DBNull))
                {
                    model.qysj = Convert.ToDateTime(dr["qysj"]);
                }
                if (!(dr["xzsj"] is DBNull))
                {
                    // As in the reader overload, xzsj is parsed from its string form.
                    model.xzsj = Convert.ToDateTime(dr["xzsj"].ToString());
                }
                if (!(dr["ly"] is DBNull))
                {
                    model.ly = Convert.ToString(dr["ly"]);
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
                if (!(dr["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(dr["yhid"]);
                }
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// 运土（渣）车表
        /// </summary>
        public static YtjRecord GetModel(string ytguid)
        {
            // Looks up the row by ytguid among rows with zt = 0 and maps the first row read. It
            // returns null when nothing matches, which includes the case where the only row with
            // that ytguid has a different zt.
            YtjRecord model;
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_ytj where 1 = 1 and zt = 0 and ytguid='" + EscapeSql(ytguid) + "'");
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // Close comes after mapping, because GetModel(reader) returns null once the reader is
            // closed.
            reader.Close();
            reader.Dispose();
            return model;
        }

        /// <summary>
        /// 运土（渣）车表
        /// </summary>
        public static List<YtjRecord> GetModelFilter(string yhid, string strWhere)
        {
            // strWhere is appended verbatim after the yhid condition, so it has to begin with a
            // connective such as "and ..." or with an "order by" clause; an empty string adds
            // nothing. The [key] column repeats ytguid under another name.
            List<YtjRecord> list = new List<YtjRecord>();
            var dt = DbHelper.Query("select ytguid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.dm_ytj where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // When no row matches, the empty list created above is returned, never null.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        /// <summary>
        /// 运土（渣）车表
        /// </summary>
        public static bool Exists(string ytguid)
        {
            // Counts rows with zt = 0 and this ytguid. It returns true for any count above zero,
            // and false for a count of zero or a null result.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.dm_ytj where 1 = 1 and zt = 0 and ytguid='" + EscapeSql(ytguid) + "'");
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
        /// 运土（渣）车表 增加一条数据
        /// </summary>
        public static void Add(YtjRecord model)
        {
            // Runs the single insert from AddSqlForValue with no existence check;
            // InsertUpdateSqlForValue gives insert-or-update instead.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 运土（渣）车表 增加集合
        /// </summary>
        public static void Add(List<YtjRecord> List)
        {
            // Builds one insert per record in list order and passes the whole ArrayList to
            // DbHelper.ExecuteSqlTran in a single call. An empty list still makes that call, with
            // no statements. Exceptions raised while building or executing reach the caller.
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
        /// 运土（渣）车表 更新一条数据
        /// </summary>
        public static void Update(YtjRecord model)
        {
            // Matches on ytguid only and rewrites every other column from the model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 运土（渣）车表 更新集合
        /// </summary>
        public static void Update(List<YtjRecord> List)
        {
            // Builds one update per record in list order and hands the batch to
            // DbHelper.ExecuteSqlTran in one call.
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
        /// Returns the insert text without running it, so a caller can combine it with other
        /// statements in its own batch.
        /// </summary>
        public static string AddSql(YtjRecord model)
        {
            return AddSqlForValue(model);
        }
        /// <summary>
        /// Returns one insert per record, in input order; an empty input gives an empty ArrayList.
        /// </summary>
        public static ArrayList AddSql(List<YtjRecord> List)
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
        /// Returns the update text without running it.
        /// </summary>
        public static string UpdateSql(YtjRecord model)
        {
            return UpdateSqlForValue(model);
        }
        /// <summary>
        /// Returns one update per record, in input order, without running them.
        /// </summary>
        public static ArrayList UpdateSql(List<YtjRecord> List)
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
        /// Produces one T-SQL statement of the form IF EXISTS(...) BEGIN update END ELSE BEGIN
        /// insert END, so the server picks the branch when the statement runs. The existence test
        /// ignores zt, as UpdateSqlForValue does, so a row with any zt value is updated rather than
        /// inserted a second time. A null model gives an empty string.
        /// </summary>
        public static string InsertUpdateSqlForValue(YtjRecord model)
        {
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSqlIfElse = new StringBuilder();
            strSqlIfElse.Append("IF EXISTS(SELECT ytguid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_ytj where  ytguid='" + EscapeSql(model.ytguid) + "')");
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
        /// 单个YtjRecord提交，分2步操作，并且YtjRecord和设备信息要保持关联
        /// </summary>
        /// <param name="mdTester">设备对象</param>
        /// <param name="mdYtj">运土（渣）车对象</param>
        /// <param name="errmsg">错误信息</param>
        /// <returns>是否添加成功</returns>
        public static bool SubmitOneYtj(tblDicAlcoholTester mdTester, YtjRecord mdYtj, out string errmsg)
        {
            // Both arguments must be non-null, because the checks below dereference them directly.
            // Each failed check appends its own message to errmsg, so every missing field is
            // reported together rather than stopping at the first one.
            errmsg = string.Empty;
            #region ******************提交前判断数据***************
            if (string.IsNullOrEmpty(mdTester.AlcoholTesterSn))
            {
                errmsg += "设备编号不能为空！";
            }
            if (string.IsNullOrEmpty(mdTester.CompanyGuid))
            {
                errmsg += "所属公司不能为空！";
            }
            if (string.IsNullOrEmpty(mdTester.AlcoholTesterAddress))
            {
                errmsg += "设备安放位置不能为空！";
            }
            if (string.IsNullOrEmpty(mdTester.AlcoholTesterMAC))
            {
                errmsg += "MAC地址不能为空！";
            }
            if (string.IsNullOrEmpty(mdYtj.sbbh))
            {
                errmsg += "设备出厂编号不能为空！";
            }
            if (string.IsNullOrEmpty(mdYtj.xhmc))
            {
                errmsg += "设备型号不能为空！";
            }
            if (string.IsNullOrEmpty(mdYtj.ly))
            {
                errmsg += "设备来源不能为空！";
            }
            if (string.IsNullOrEmpty(mdYtj.yhid))
            {
                errmsg += "设备所属用户不能为空！";
            }
            #endregion ************************判断数据是否有效***************************

            // Submission goes ahead only when no check added a message.
            if (string.IsNullOrEmpty(errmsg))
            {
                //判断设备编号是否重复，这里必须要先进行判断，因为MAC地址是唯一键，而设备引场编号并不是唯一键，只是上层通过逻辑判断免强做到非空并且唯一性。
                var ds = DbHelper.Query("select AlcoholTesterGuid,AlcoholTesterSn,AlcoholTesterMAC,AlcoholTesterAddress from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester where AlcoholTesterGuid<>'" + EscapeSql(mdTester.AlcoholTesterGuid) + "' " +
                    " and (AlcoholTesterSn='" + EscapeSql(mdTester.AlcoholTesterSn) + "')");
                ds.Dispose();
                // A match is any tester that has this AlcoholTesterSn and a different
                // AlcoholTesterGuid, so submitting the same tester again is not a duplicate. The
                // number from the first matching row is put into the message.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    errmsg += "设备编号 " + ds.Tables[0].Rows[0]["AlcoholTesterSn"].ToString() + " 重复，设备编号要保持唯一性";
                    return false;
                }

                // The tester's insert-or-update comes first in the batch and the YtjRecord's comes
                // second.
                ArrayList sqls = new ArrayList();
                sqls.Add(TblDicAlcoholTester.InsertUpdateSqlForValue(mdTester));
                sqls.Add(InsertUpdateSqlForValue(mdYtj));
                string err = string.Empty;
                // When DbHelper.ExecuteSqlTranVal reports success, the same batch is then handed
                // to DbHelper.ExecuteSqlTran and true is returned. Otherwise the error text it
                // filled in is appended to errmsg and false is returned.
                if (DbHelper.ExecuteSqlTranVal(sqls, ref err))
                {
                    DbHelper.ExecuteSqlTran(sqls);
                    return true;
                }
                else
                {
                    errmsg += err;
                    return false;
                }
            }
            // Reached only when validation has put at least one message into errmsg.
            return false;
        }
    }
}
