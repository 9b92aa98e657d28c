/*
 * Builds T-SQL text for the tblAttendance table in the database named by DbHelper._DataBaseOwuhai,
 * runs it through DbHelper, and maps result rows back to tblAttendance objects. Two private
 * builders produce the insert and update statements, and every write method goes through them.
 * Single writes run the text with ExecuteSql, list writes hand all statements to ExecuteSqlTran in
 * one call, and the AddSql/UpdateSql/InsertUpdate methods only return the text so a caller can run
 * it later. Reads come back through ExecuteReader or Query and are converted by the GetModel
 * overloads. The upsert builders wrap an update and an insert in an IF EXISTS block, keyed either
 * on ID or on EmployeeGuid plus SignDatetime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DataModels;
using JDBGeneral;
using eroStandComm;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Data.Common;

namespace DbSql
{
    //tblAttendance
    public class TblAttendance
    {
        public TblAttendance()
        { }
        /// <summary>
        /// Builds one insert statement from the model. Each value is rendered by
        /// SetFieldValue.GetStringFieldValue, so the column list and the value list must keep the
        /// same order if a column is added.
        /// </summary>
        private static string AddSqlForValue(tblAttendance model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance(");
            // ID is not in the column list, so the model's ID is never written by an insert.
            strSql.Append("EmployeeGuid,SignDatetime,SignTypeSn,AttendanceMemo,InsertDateTime,SignMAC");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.EmployeeGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.SignDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.SignTypeSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AttendanceMemo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDateTime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.SignMAC));
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// When strWhere is null the row is matched on EmployeeGuid and SignDatetime. A
        /// caller-supplied strWhere is used as is after "where".
        /// </summary>
        private static string UpdateSqlForValue(tblAttendance model, string strWhere = null)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance set ");
            strSql.Append("EmployeeGuid = " + SetFieldValue.GetStringFieldValue(model.EmployeeGuid));
            strSql.Append(",SignDatetime = " + SetFieldValue.GetStringFieldValue(model.SignDatetime));
            strSql.Append(",SignTypeSn = " + SetFieldValue.GetStringFieldValue(model.SignTypeSn));
            strSql.Append(",AttendanceMemo = " + SetFieldValue.GetStringFieldValue(model.AttendanceMemo));
            strSql.Append(",InsertDateTime = " + SetFieldValue.GetStringFieldValue(model.InsertDateTime));
            strSql.Append(",SignMAC = " + SetFieldValue.GetStringFieldValue(model.SignMAC));
            // Single quotes in EmployeeGuid are doubled, so a value a'b becomes 'a''b'.
            // SignDatetime is written to millisecond precision, so it must equal the stored value
            // to that precision or no row is updated.
            strSql.Append(" where  " + (strWhere ?? "EmployeeGuid='" + (model.EmployeeGuid ?? string.Empty).Replace("'", "''") + "' and SignDatetime='" + model.SignDatetime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'"));
            return strSql.ToString();
        }
        /// <summary>
        /// 将list转换成实体类
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static tblAttendance GetModel(DbDataReader reader)
        {
            // Returns null for a null or closed reader. Otherwise the caller must already have
            // moved the reader onto a row with Read().
            if (reader != null && !reader.IsClosed)
            {
                tblAttendance model = new tblAttendance();
                // Each column is copied only when it is not DBNull. A NULL column leaves the
                // property at whatever a new tblAttendance holds.
                if (!(reader["ID"] is System.DBNull))
                    model.ID = Convert.ToInt32(reader["ID"]);
                if (!(reader["EmployeeGuid"] is System.DBNull))
                    model.EmployeeGuid = Convert.ToString(reader["EmployeeGuid"]);
                if (!(reader["SignDatetime"] is System.DBNull))
                    model.SignDatetime = Convert.ToDateTime(reader["SignDatetime"]);
                if (!(reader["SignTypeSn"] is System.DBNull))
                    model.SignTypeSn = Convert.ToInt32(reader["SignTypeSn"]);
                if (!(reader["AttendanceMemo"] is System.DBNull))
                    model.AttendanceMemo = Convert.ToString(reader["AttendanceMemo"]);

                if (!(reader["InsertDateTime"] is DBNull))
                    model.InsertDateTime = System.Convert.ToDateTime(reader["InsertDateTime"]);
                if (!(reader["SignMAC"] is DBNull))
                    model.SignMAC = Convert.ToString(reader["SignMAC"]);

                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 将dt行转换成实体类
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<tblAttendance> GetModel(DataTable dt)
        {
            List<tblAttendance> list = new List<tblAttendance>();
            // Every row becomes one model in table order, and an empty table gives an empty list.
            // Each named column must exist in dt, or the DataRow indexer throws.
            foreach (DataRow r in dt.Rows)
            {
                tblAttendance model = new tblAttendance();

                if (!(r["ID"] is System.DBNull))
                    model.ID = Convert.ToInt32(r["ID"]);
                if (!(r["EmployeeGuid"] is System.DBNull))
                    model.EmployeeGuid = Convert.ToString(r["EmployeeGuid"]);
                if (!(r["SignDatetime"] is System.DBNull))
                    model.SignDatetime = Convert.ToDateTime(r["SignDatetime"]);
                if (!(r["SignTypeSn"] is System.DBNull))
                    model.SignTypeSn = Convert.ToInt32(r["SignTypeSn"]);
                if (!(r["AttendanceMemo"] is System.DBNull))
                    model.AttendanceMemo = Convert.ToString(r["AttendanceMemo"]);
                if (!(r["InsertDateTime"] is DBNull))
                    model.InsertDateTime = System.Convert.ToDateTime(r["InsertDateTime"]);
                if (!(r["SignMAC"] is DBNull))
                    model.SignMAC = Convert.ToString(r["SignMAC"]);
                list.Add(model);
            }
            return list;

        }


        /// <summary>
        /// 得到一个对象
        /// </summary>
        public static tblAttendance GetModel(int ID)
        {
            // Only rows with zt = 0 are returned, so a row with another zt value reads as not
            // found even when the ID exists.
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance where 1 = 1 and zt = 0 and "
                + "ID='" + ID + "'");
            tblAttendance reValue;
            // Only the first row is read. A missing ID gives null.
            if (reader.Read())
            {
                reValue = GetModel(reader);
            }
            else
            {
                reValue = null;
            }
            // The reader is closed here only when Read and GetModel return normally.
            reader.Close();
            reader.Dispose();
            return reValue;
        }

        /// <summary>
        /// 根据条件查询考勤列表
        /// </summary>
        /// <param name="yhid">用户账号</param>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public static List<tblAttendance> GetModelFilter(string yhid, string strWhere)
        {
            List<tblAttendance> list = new List<tblAttendance>();
            // strWhere is appended after "1 = 1 and", so it must be a complete, non-empty
            // condition. The extra [key] column is ignored by GetModel.
            DataTable dt = DbHelper.Query("select ID as [key],* from " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance where 1 = 1 and " + strWhere).Tables[0];
            dt.Dispose();
            // With no rows the empty list created above is returned rather than null.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }


        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Exists(int ID)
        {
            // Only the first column of the first row is used, and the zt = 0 filter applies here
            // too.
            object obj = DbHelper.GetSingle("select * from " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance where 1 = 1 and zt = 0 and "
                + "ID='" + ID + "'");
            if (obj == null)
            {
                return false;
            }
            else
            {
                // A null result or a value that converts to zero or less gives false. Any positive
                // value gives true.
                if (Convert.ToInt32(obj) <= 0 )
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(tblAttendance model)
        {
            string sql = string.Empty;
            StringBuilder strSql = new StringBuilder();
            // The insert runs immediately through DbHelper.ExecuteSql.
            sql = AddSqlForValue(model);
            strSql.Append(sql);
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 增加多条数据 【列表】
        /// </summary>
        public static void Add(List<tblAttendance> List)
        {
            // All insert statements are built before anything runs. If building one throws,
            // ExecuteSqlTran is never called.
            ArrayList alStrSql = new ArrayList();
            try
            {
                foreach (tblAttendance model in List)
                {
                    alStrSql.Add(AddSqlForValue(model));
                }
                // The whole list of statements is passed to ExecuteSqlTran in a single call.
                DbHelper.ExecuteSqlTran(alStrSql);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        public static void Update(tblAttendance model)
        {
            string sql = string.Empty; ;
            StringBuilder strSql = new StringBuilder();
            // Uses the default EmployeeGuid-and-SignDatetime match, not ID.
            sql = UpdateSqlForValue(model);
            strSql.Append(sql);
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 修改多条数据 【列表】
        /// </summary>
        /// <param name="List"></param>
        public static void Update(List<tblAttendance> List)
        {
            ArrayList alStrSql = new ArrayList();

            try
            {
                foreach (tblAttendance model in List)
                {
                    // Each statement matches its row on EmployeeGuid and SignDatetime. All of them
                    // are then passed to ExecuteSqlTran together.
                    alStrSql.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(alStrSql);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static string AddSql(tblAttendance model)
        {
            // Returns the insert text without running it.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 增加多条数据 【列表】
        /// </summary>
        public static ArrayList AddSql(List<tblAttendance> List)
        {
            // Collects one insert string per model in list order without executing, so a caller
            // can merge them into its own batch.
            ArrayList alStrSql = new ArrayList();
            try
            {
                foreach (tblAttendance model in List)
                {
                    alStrSql.Add(AddSqlForValue(model));
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            return alStrSql;
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        public static string UpdateSql(tblAttendance model)
        {
            // Returns the update text, keyed on EmployeeGuid and SignDatetime, without running it.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 修改多条数据 【列表】
        /// </summary>
        /// <param name="List"></param>
        public static ArrayList UpdateSql(List<tblAttendance> List)
        {
            // One update string per model in list order, nothing executed.
            ArrayList alStrSql = new ArrayList();
            try
            {
                foreach (tblAttendance model in List)
                {
                    alStrSql.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            return alStrSql;
        }

        /// <summary>
        /// 根据model判断insert或update
        /// </summary>
        /// <param name="model"></param>
        public static string InsertUpdateSqlForValue(tblAttendance model)
        {
            // A null model gives an empty string, so a caller joining results gets no statement
            // for it.
            if (model == null) { return String.Empty; }
            StringBuilder str = new StringBuilder();
            // Matches on ID. A model whose ID does not exist falls to the insert branch, and since
            // the insert omits ID, the new row does not take this ID.
            string strWhere = "ID='" + model.ID + "'";
            str.Append("IF EXISTS(SELECT EmployeeGuid FROM " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance where  " + strWhere + ")");
            str.Append(" BEGIN ");
            // The same ID condition is passed in, so the update touches the row the EXISTS test
            // found. EmployeeGuid and SignDatetime are overwritten as well.
            str.Append(UpdateSqlForValue(model, strWhere));
            str.Append(" END");
            str.Append(" ELSE");
            str.Append(" BEGIN ");
            // Reached only when no row has this ID.
            str.Append(AddSqlForValue(model));
            str.Append(" END");
            return str.ToString();
        }
        /// <summary>
        /// 根据model判断insert或update
        /// </summary>
        /// <param name="model"></param>
        public static string InsertUpdateSqlForValue_cz(tblAttendance model)
        {
            if (model == null) { return String.Empty; }
            StringBuilder str = new StringBuilder();
            // Uses the same EmployeeGuid and SignDatetime condition as the default update below,
            // so the existence test and the update match the same rows.
            str.Append("IF EXISTS(SELECT EmployeeGuid FROM " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance where  EmployeeGuid='" + (model.EmployeeGuid ?? string.Empty).Replace("'", "''") + "' and SignDatetime='" + model.SignDatetime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "')");
            str.Append(" BEGIN ");
            // No strWhere is passed, so the update uses its built-in key, which is consistent with
            // the IF EXISTS test above.
            str.Append(UpdateSqlForValue(model));
            str.Append(" END");
            str.Append(" ELSE");
            str.Append(" BEGIN ");
            str.Append(AddSqlForValue(model));
            str.Append(" END");
            return str.ToString();
        }

        /// <summary>
        /// 根据model判断insert或update
        /// </summary>
        /// <param name="model"></param>
        public static string InsertUpdateSqlForValue(List<tblAttendance> List)
        {
            StringBuilder str = new StringBuilder();
            // Emits one IF EXISTS ... BEGIN ... END ELSE BEGIN ... END block per model, each keyed
            // on that model's ID. An empty list returns an empty string.
            foreach (tblAttendance model in List)
            {
                string strWhere = "ID='" + model.ID + "'";
                str.Append("IF EXISTS(SELECT EmployeeGuid FROM " + DbHelper._DataBaseOwuhai + ".dbo.tblAttendance where  " + strWhere + ")");
                str.Append(" BEGIN ");
                str.Append(UpdateSqlForValue(model, strWhere));
                str.Append(" END");
                str.Append(" ELSE");
                str.Append(" BEGIN ");
                str.Append(AddSqlForValue(model));
                // Blocks are separated by ';'. For two models the text reads block1;block2; and
                // the Trim below removes the trailing ';' so the last block ends with END.
                str.Append(" END;");
            }
            return str.ToString().Trim(';');
        }


    }
}
