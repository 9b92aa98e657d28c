/*
 * Reads and writes rows of the bz_dyxx table in the database named by DbHelper._DataBaseWhgj by
 * building T-SQL text and passing it to DbHelper. Two private builders produce the insert and
 * update statements that every write path reuses. Those statements are run at once, wrapped in a
 * transaction for lists, or returned as strings for callers to batch. Two GetModel overloads map a
 * data reader row or a DataTable into bz_dyxx objects, skipping DBNull columns. Deletion is
 * logical: zt is set to 1, and reads, existence checks and updates filter on zt = 0, so a deleted
 * row drops out of them.
 */
using eroStandComm;
using JDBGeneral;
using DataModels;
using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;

namespace DbSql
{
    /// <summary>
    /// 数据访问类:bz_dyxx
    /// </summary>
    public class BzDyxxRepository
    {
        /// <summary>
        /// Empty constructor; every member is static and the class keeps no instance state.
        /// </summary>
        public BzDyxxRepository()
        { }

        /// <summary>
        /// 转义SQL字符串字面量中的单引号
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
            // becomes O''Neil; null becomes an empty string, so a null id is searched as '' rather
            // than throwing.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 添加(insert)的sql语句
        /// </summary>  
        /// <returns></returns>
        private static string AddSqlForValue(bz_dyxx model)
        {
            // Columns and values are appended in the same fixed order of fourteen fields, so
            // adding a column means editing both lists in step. Each value is rendered by
            // SetFieldValue.GetStringFieldValue, the same call the update builder uses, so both
            // statements format a field alike.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx(");
            strSql.Append("xxid,xxlb,xxdm,xxjx,xxmc,wx,dx,ty,zt,cjrq,zjr,scrq,scczyxm,last_modified");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.xxid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxlb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxdm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxjx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xxmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.wx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zjr));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(")");
            return strSql.ToString();
        }

        /// <summary>
        /// 修改的sql语句
        /// </summary>  
        /// <returns></returns>
        private static string UpdateSqlForValue(bz_dyxx model)
        {
            // Sets every column except xxid, which serves only as the key, so the whole model
            // overwrites the stored row; a field left unset in the model is written as whatever
            // GetStringFieldValue renders for its default.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx set ");
            strSql.Append("xxlb = " + SetFieldValue.GetStringFieldValue(model.xxlb));
            strSql.Append(",xxdm = " + SetFieldValue.GetStringFieldValue(model.xxdm));
            strSql.Append(",xxjx = " + SetFieldValue.GetStringFieldValue(model.xxjx));
            strSql.Append(",xxmc = " + SetFieldValue.GetStringFieldValue(model.xxmc));
            strSql.Append(",wx = " + SetFieldValue.GetStringFieldValue(model.wx));
            strSql.Append(",dx = " + SetFieldValue.GetStringFieldValue(model.dx));
            strSql.Append(",ty = " + SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",zjr = " + SetFieldValue.GetStringFieldValue(model.zjr));
            strSql.Append(",scrq = " + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified));
            // The zt = 0 filter means only active rows change; a row already marked deleted
            // matches nothing and the update affects no rows. Because the WHERE is tested against
            // the stored value, Delete can still move a row from zt 0 to 1 through this statement.
            strSql.Append(" where 1=1 and zt= 0 and xxid=" + SetFieldValue.GetStringFieldValue(model.xxid));
            return strSql.ToString();
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        private static bz_dyxx GetModel(System.Data.Common.DbDataReader reader)
        {
            // Expects the caller to have already called Read() so the reader sits on a row; a null
            // or closed reader yields null instead of an exception.
            if ((reader != null) && (!reader.IsClosed))
            {
                bz_dyxx model = new bz_dyxx();
                // Columns holding DBNull are skipped, leaving the property at its default from new
                // bz_dyxx(). Each named column must exist in the result set, or the indexer
                // throws.
                if (reader["xxid"] is System.DBNull == false)
                {
                    model.xxid = System.Convert.ToString(reader["xxid"]);
                }
                if (reader["xxlb"] is System.DBNull == false)
                {
                    model.xxlb = System.Convert.ToString(reader["xxlb"]);
                }
                if (reader["xxdm"] is System.DBNull == false)
                {
                    model.xxdm = System.Convert.ToString(reader["xxdm"]);
                }
                if (reader["xxjx"] is System.DBNull == false)
                {
                    model.xxjx = System.Convert.ToString(reader["xxjx"]);
                }
                if (reader["xxmc"] is System.DBNull == false)
                {
                    model.xxmc = System.Convert.ToString(reader["xxmc"]);
                }
                if (reader["wx"] is System.DBNull == false)
                {
                    // wx, dx and ty are read as booleans and zt as a byte, so the stored values
                    // must be convertible by System.Convert; a zt of 256 would overflow ToByte and
                    // throw.
                    model.wx = System.Convert.ToBoolean(reader["wx"]);
                }
                if (reader["dx"] is System.DBNull == false)
                {
                    model.dx = System.Convert.ToBoolean(reader["dx"]);
                }
                if (reader["ty"] is System.DBNull == false)
                {
                    model.ty = System.Convert.ToBoolean(reader["ty"]);
                }
                if (reader["zt"] is System.DBNull == false)
                {
                    model.zt = System.Convert.ToByte(reader["zt"]);
                }
                if (reader["cjrq"] is System.DBNull == false)
                {
                    model.cjrq = System.Convert.ToDateTime(reader["cjrq"]);
                }
                if (reader["zjr"] is System.DBNull == false)
                {
                    model.zjr = System.Convert.ToString(reader["zjr"]);
                }
                if (reader["scrq"] is System.DBNull == false)
                {
                    model.scrq = System.Convert.ToDateTime(reader["scrq"]);
                }
                if (reader["scczyxm"] is System.DBNull == false)
                {
                    model.scczyxm = System.Convert.ToString(reader["scczyxm"]);
                }
                if (reader["last_modified"] is System.DBNull == false)
                {
                    model.last_modified = System.Convert.ToDateTime(reader["last_modified"]);
                }
                return model;
            }
            return null;
        }

        /// <summary>
        /// 得到一个对象实体(DataSet)
        /// </summary>
        public static List<bz_dyxx> GetModel(System.Data.DataTable dt)
        {
            // Maps each row in table order into a new model with the same DBNull rule as the
            // reader overload; an empty table gives an empty list. Extra columns, such as the
            // [key] alias added by GetModelFilter, are ignored.
            List<bz_dyxx> list = new List<bz_dyxx>();
            foreach (DataRow row in dt.Rows)
            {
                bz_dyxx model = new bz_dyxx();
                if (row["xxid"] is System.DBNull == false)
                {
                    model.xxid = System.Convert.ToString(row["xxid"]);
                }
                if (row["xxlb"] is System.DBNull == false)
                {
                    model.xxlb = System.Convert.ToString(row["xxlb"]);
                }
                if (row["xxdm"] is System.DBNull == false)
                {
                    model.xxdm = System.Convert.ToString(row["xxdm"]);
                }
                if (row["xxjx"] is System.DBNull == false)
                {
                    model.xxjx = System.Convert.ToString(row["xxjx"]);
                }
                if (row["xxmc"] is System.DBNull == false)
                {
                    model.xxmc = System.Convert.ToString(row["xxmc"]);
                }
                if (row["wx"] is System.DBNull == false)
                {
                    model.wx = System.Convert.ToBoolean(row["wx"]);
                }
                if (row["dx"] is System.DBNull == false)
                {
                    model.dx = System.Convert.ToBoolean(row["dx"]);
                }
                if (row["ty"] is System.DBNull == false)
                {
                    model.ty = System.Convert.ToBoolean(row["ty"]);
                }
                if (row["zt"] is System.DBNull == false)
                {
                    model.zt = System.Convert.ToByte(row["zt"]);
                }
                if (row["cjrq"] is System.DBNull == false)
                {
                    model.cjrq = System.Convert.ToDateTime(row["cjrq"]);
                }
                if (row["zjr"] is System.DBNull == false)
                {
                    model.zjr = System.Convert.ToString(row["zjr"]);
                }
                if (row["scrq"] is System.DBNull == false)
                {
                    model.scrq = System.Convert.ToDateTime(row["scrq"]);
                }
                if (row["scczyxm"] is System.DBNull == false)
                {
                    model.scczyxm = System.Convert.ToString(row["scczyxm"]);
                }
                if (row["last_modified"] is System.DBNull == false)
                {
                    model.last_modified = System.Convert.ToDateTime(row["last_modified"]);
                }
                list.Add(model);
            }
            return list;
        }

        #region 获取sql语句查询
        /// <summary>
        /// 获取sql语句查询
        /// </summary>
        /// <param name="xxid"></param>
        /// <returns></returns>
        public static bz_dyxx GetModel(string xxid)
        {
            // Returns only an active row (zt = 0). The using block disposes the reader on both the
            // found and not-found paths, after GetModel has copied the values out.
            using (System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx where 1 = 1 and zt = 0 and xxid='" + EscapeSqlString(xxid) + "'"))
            {
                // Only the first matching row is mapped; if several active rows share the xxid,
                // the others are ignored.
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
        #endregion     

        #region 获取sql语句查询集合(请谨慎使用,会将该用户的全部信息的全部查询少出)
        /// <summary>
        /// 获取sql语句查询集合
        /// </summary>
        /// <param name="yhid"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public static List<bz_dyxx> GetModelFilter(string yhid, string strWhere)
        {
            List<bz_dyxx> list = new List<bz_dyxx>();

            // strWhere is appended as raw SQL after the yhid test, so callers must start it with a
            // connective such as ' and ...' and quote any values in it themselves; an empty string
            // adds nothing. xxid is also projected as [key] alongside all columns.
            System.Data.DataTable dt = DbHelper.Query("select xxid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx where 1 = 1 and zt = 0 and yhid='" + EscapeSqlString(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // With no rows the initial empty list is returned, never null, unlike GetDyxxForlb.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        #endregion

        #region 是否存在该记录(普通)
        public static bool Exists(string xxid)
        {
            // count(1) always yields one value, so the null check only covers GetSingle returning
            // null; any count above zero, duplicates included, gives true. Rows whose zt is not 0
            // are not counted.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx where 1 = 1 and zt = 0 and xxid='" + EscapeSqlString(xxid) + "'");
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
        #endregion

        #region  执行简单SQL语句
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(bz_dyxx model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            // The builder only wraps AddSqlForValue's text; the statement runs on its own, outside
            // any transaction.
            strSql.Append(AddSqlForValue(model));

            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 增加一组数据
        /// </summary>
        public static void Add(List<bz_dyxx> List)
        {

            // All inserts are built first and then run together through ExecuteSqlTran, so
            // building touches no database; an empty list passes an empty ArrayList.
            System.Collections.ArrayList strsqllist = new System.Collections.ArrayList();

            try
            {
                foreach (bz_dyxx model in List)
                {
                    strsqllist.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(strsqllist);
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(bz_dyxx model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 更新一组数据
        /// </summary>
        public static void Update(List<bz_dyxx> List)
        {

            // As with the list Add, statements are collected first and run in one ExecuteSqlTran
            // call; each keeps its own zt = 0 filter, so models whose rows are already deleted
            // change nothing.
            System.Collections.ArrayList strsqllist = new System.Collections.ArrayList();

            try
            {
                foreach (bz_dyxx model in List)
                {
                    strsqllist.Add(UpdateSqlForValue(model));
                }

                DbHelper.ExecuteSqlTran(strsqllist);
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        #endregion

        #region 返回SQL语句

        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static string AddSql(bz_dyxx model)
        {
            // Returns the same text Add would execute, for callers that combine it with other
            // statements in their own transaction.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 添加一组数据
        /// </summary>
        public static System.Collections.ArrayList AddSql(List<bz_dyxx> List)
        {
            // Builds one insert string per model in list order without executing anything.
            System.Collections.ArrayList strsqllist = new System.Collections.ArrayList();

            try
            {
                foreach (bz_dyxx model in List)
                {
                    strsqllist.Add(AddSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return strsqllist;
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        public static string UpdateSql(bz_dyxx model)
        {
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 修改一组数据
        /// </summary>
        public static System.Collections.ArrayList UpdateSql(List<bz_dyxx> List)
        {
            // Builds one update string per model in list order; nothing is executed here.
            System.Collections.ArrayList strsqllist = new System.Collections.ArrayList();

            try
            {
                foreach (bz_dyxx model in List)
                {
                    strsqllist.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return strsqllist;
        }

        /// <summary>
        /// 添加或修改一条数据
        /// </summary>
        public static string InsertUpdateSqlForValue(bz_dyxx model)
        {
            // A null model gives an empty string, so concatenating the result into a batch adds
            // nothing.
            if (model == null)
                return string.Empty;
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The existence test uses the same zt = 0 filter as the update. A row that exists but
            // is marked deleted therefore takes the ELSE branch, and an insert is attempted with
            // the same xxid. Here the escaped xxid is quoted directly, while the update and insert
            // render it through GetStringFieldValue.
            strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx where 1=1 and zt=0 and xxid='" + EscapeSqlString(model.xxid) + "')");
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
        /// 添加或修改一组数据
        /// </summary>
        public static string InsertUpdateSqlForValue(List<bz_dyxx> List)
        {
            // Concatenates one IF/ELSE block per model, each closed by ';'. Unlike the
            // single-model overload, there is no null check on the list or its items.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            foreach (bz_dyxx model in List)
            {
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx where 1=1 and zt=0 and xxid='" + EscapeSqlString(model.xxid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }

            // Trim strips the final separator, e.g. two models give 'IF ... END;IF ... END' with
            // no trailing ';'; an empty list returns an empty string.
            return (strSql.ToString()).Trim(new char[1] { ';' });
        }

        #endregion

        #region 删除记录
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="xxid">主键</param>
        public static void Delete(string xxid)
        {
            // Loads the active row first, so the update rewrites its stored values unchanged apart
            // from zt and last_modified; if no active row exists, nothing happens.
            bz_dyxx model = GetModel(xxid);
            if (model != null)
            {
                // zt = 1 marks the row deleted; since reads here filter on zt = 0, it disappears
                // from GetModel, Exists and later updates.
                model.zt = 1;
                model.last_modified = DateTime.Now;
                Update(model);
            }
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <param name="List">数据列表</param>
        public static void Delete(List<bz_dyxx> List)
        {

            // Unlike the single Delete, rows are not reloaded: each model's own field values are
            // written back along with zt = 1. The caller's objects are changed in place before the
            // transaction runs.
            System.Collections.ArrayList strsqllist = new System.Collections.ArrayList();

            try
            {
                foreach (bz_dyxx model in List)
                {
                    model.zt = 1;
                    // DateTime.Now is read once per model, so timestamps within one batch can
                    // differ slightly.
                    model.last_modified = DateTime.Now;
                    strsqllist.Add(UpdateSql(model));
                }
                DbHelper.ExecuteSqlTran(strsqllist);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        /// <summary>
        /// 根据类型获取打印对象
        /// </summary>
        /// <param name="xxlb"></param>
        /// <returns></returns>
        public static List<bz_dyxx> GetDyxxForlb(string xxlb)
        {
            // Filters on xxlb and on active rows; with no ORDER BY, the order of the returned rows
            // is whatever the database gives.
            System.Data.DataTable dt = DbHelper.Query("select * from " + DbHelper._DataBaseWhgj + ".dbo.bz_dyxx where xxlb='" + EscapeSqlString(xxlb) + "' and zt=0  ").Tables[0];
            // Starts as null, so a category with no active rows returns null rather than an empty
            // list, and callers must check for null.
            List<bz_dyxx> list = null;
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);

            }
            dt.Dispose();
            return list;
        }
    }
}
