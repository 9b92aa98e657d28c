/*
 * Builds and runs SQL Server statements for the tblDicCompany table. It converts
 * DataModels.tblDicCompany objects into insert, update and insert-or-update text, and maps query
 * results back onto them. Two private builders, AddSqlForValue and UpdateSqlForValue, supply the
 * text for every write path, which either runs at once through DbHelper or is handed back for the
 * caller to execute. Reads return a DbDataReader or a DataTable from DbHelper, and the two
 * GetModel overloads copy each known column onto a model. Lookup keys from callers are escaped by
 * SqlText and placed in single quotes, and each table reference carries the
 * DbHelper._DataBaseOwuhai prefix and the dbo schema.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using JDBGeneral;
using JGeneral;
using eroStandComm;

namespace DbSql
{
    /// <summary>
    /// Has no fields and only static methods besides the empty constructor.
    /// </summary>
    public class TblDicCompany
    {
        public TblDicCompany()
        {
        }

        /// <summary>
        /// Doubles single quotes for use inside a '...' literal, e.g. a'b becomes a''b. Null stays
        /// null and then concatenates as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region private static string AddSqlForValue() 添加

        /// <summary> 

        /// 添加

        /// </summary>

        private static string AddSqlForValue(DataModels.tblDicCompany model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            // The columns listed next must match, one for one and in order, the values appended
            // after " values("; ID gets no value here.
            strSql.Append("insert into " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany(");


            strSql.Append("CompanyGuid,CompanyParentGuid,CompanySn,CompanyName,CompanyValuePath,CompanyMemo,InsertDatetime,ZoneGuid");

            strSql.Append(")");

            strSql.Append(" values(");

            strSql.Append(SetFieldValue.GetStringFieldValue(model.CompanyGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CompanyParentGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CompanySn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CompanyName));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CompanyValuePath));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CompanyMemo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ZoneGuid));
            strSql.Append(")");
            return strSql.ToString();
        }
        #endregion

        #region private static string UpdateSqlForValue() 修改

        /// <summary> 

        /// 修改

        /// </summary>

        private static string UpdateSqlForValue(DataModels.tblDicCompany model, string strWhere = null)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany set ");

            // Sets every column except ID and CompanyGuid from the model, including
            // InsertDatetime, whether or not that field changed.
            strSql.Append("CompanySn = " + SetFieldValue.GetStringFieldValue(model.CompanySn));
            strSql.Append(",CompanyParentGuid = " + SetFieldValue.GetStringFieldValue(model.CompanyParentGuid));
            strSql.Append(",CompanyName = " + SetFieldValue.GetStringFieldValue(model.CompanyName));
            strSql.Append(",CompanyValuePath = " + SetFieldValue.GetStringFieldValue(model.CompanyValuePath));
            strSql.Append(",CompanyMemo = " + SetFieldValue.GetStringFieldValue(model.CompanyMemo));
            strSql.Append(",InsertDatetime = " + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append(",ZoneGuid = " + SetFieldValue.GetStringFieldValue(model.ZoneGuid));
            // A null strWhere matches on CompanyGuid. A supplied one replaces that condition
            // entirely and is placed after where exactly as given.
            strSql.Append(" where  " + (strWhere ?? "CompanyGuid=" + SetFieldValue.GetStringFieldValue(model.CompanyGuid)));
            return strSql.ToString();
        }
        #endregion

        #region private static DataModels.tblDicCompany GetModel() 实体

        /// <summary> 

        /// 实体

        /// </summary>

        private static DataModels.tblDicCompany GetModel(DbDataReader reader)
        {
            // Copies the reader's current row, so Read must already have returned true. A null or
            // closed reader gives null, and DBNull columns leave their property at its default.
            if ((reader != null) && !reader.IsClosed)
            {
                DataModels.tblDicCompany model = new DataModels.tblDicCompany();
                if (!(reader["ID"] is DBNull)) { model.ID = Convert.ToInt32(reader["ID"]); }
                if (!(reader["CompanyGuid"] is DBNull)) { model.CompanyGuid = Convert.ToString(reader["CompanyGuid"]); }
                if (!(reader["CompanyParentGuid"] is DBNull)) { model.CompanyParentGuid = Convert.ToString(reader["CompanyParentGuid"]); }
                if (!(reader["CompanySn"] is DBNull)) { model.CompanySn = Convert.ToString(reader["CompanySn"]); }
                if (!(reader["CompanyName"] is DBNull)) { model.CompanyName = Convert.ToString(reader["CompanyName"]); }
                if (!(reader["CompanyValuePath"] is DBNull)) { model.CompanyValuePath = Convert.ToString(reader["CompanyValuePath"]); }
                if (!(reader["CompanyMemo"] is DBNull)) { model.CompanyMemo = Convert.ToString(reader["CompanyMemo"]); }
                if (!(reader["InsertDatetime"] is DBNull)) { model.InsertDatetime = Convert.ToDateTime(reader["InsertDatetime"]); }
                if (!(reader["ZoneGuid"] is DBNull)) { model.ZoneGuid = Convert.ToString(reader["ZoneGuid"]); }
                return model;
            }
            return null;
        }
        #endregion

        #region public static List GetModel() 实体

        /// <summary> 

        /// 实体

        /// </summary>

        public static List<DataModels.tblDicCompany> GetModel(DataTable dt)
        {
            List<DataModels.tblDicCompany> modelList = new List<DataModels.tblDicCompany>();
            // Applies the same mapping as the reader overload to every row; an empty table returns
            // an empty list.
            foreach (DataRow row in dt.Rows)
            {
                DataModels.tblDicCompany model = new DataModels.tblDicCompany();
                if (!(row["ID"] is DBNull)) { model.ID = Convert.ToInt32(row["ID"]); }
                if (!(row["CompanyGuid"] is DBNull)) { model.CompanyGuid = Convert.ToString(row["CompanyGuid"]); }
                if (!(row["CompanyParentGuid"] is DBNull)) { model.CompanyParentGuid = Convert.ToString(row["CompanyParentGuid"]); }
                if (!(row["CompanySn"] is DBNull)) { model.CompanySn = Convert.ToString(row["CompanySn"]); }
                if (!(row["CompanyName"] is DBNull)) { model.CompanyName = Convert.ToString(row["CompanyName"]); }
                if (!(row["CompanyValuePath"] is DBNull)) { model.CompanyValuePath = Convert.ToString(row["CompanyValuePath"]); }
                if (!(row["CompanyMemo"] is DBNull)) { model.CompanyMemo = Convert.ToString(row["CompanyMemo"]); }
                if (!(row["InsertDatetime"] is DBNull)) { model.InsertDatetime = Convert.ToDateTime(row["InsertDatetime"]); }
                if (!(row["ZoneGuid"] is DBNull)) { model.ZoneGuid = Convert.ToString(row["ZoneGuid"]); }
                modelList.Add(model);
            }
            return modelList;
        }

        /// <summary> 

        /// 实体

        /// </summary>

        public static DataModels.tblDicCompany GetModel(string CompanyGuid)
        {
            // Looks up by CompanyGuid only, without the zt filter used by GetModelFilter and
            // Exists.
            string strSql = "select * from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany where  CompanyGuid='" + SqlText(CompanyGuid) + "'";

            DataModels.tblDicCompany model;
            System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader(strSql);
            // Maps just the first row and returns null when none matches. The reader is closed and
            // disposed on both branches.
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

        /// <summary> 

        /// 实体

        /// </summary>

        public static List<DataModels.tblDicCompany> GetModelFilter(string yhid, string strWhere)
        {
            List<DataModels.tblDicCompany> modelList = new List<DataModels.tblDicCompany>();
            // Adds CompanySn as [key] before all columns and restricts to zt = 0 and the given
            // yhid. strWhere is then appended as given after a space, so it needs a leading "and"
            // or similar; null adds nothing.
            string strSql = "select CompanySn as [key],* from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany where 1 = 1 and zt = 0 and yhid='" + SqlText(yhid) + "' " + strWhere;

            System.Data.DataTable dt = DbHelper.Query(strSql).Tables[0];
            dt.Dispose();
            // An empty result returns the empty list made above.
            if (dt.Rows.Count > 0)
            {
                modelList = GetModel(dt);
            }
            return modelList;
        }
        #endregion

        #region public static bool Exists() 判断是否存在

        /// <summary> 

        /// 判断是否存在

        /// </summary>

        public static bool Exists(string CompanySn)
        {
            // Checks only zt = 0 rows for the serial; the value from DbHelper.GetSingle decides
            // the answer.
            object obj = DbHelper.GetSingle("select * from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany where 1 = 1 and zt = 0 and CompanySn='" + SqlText(CompanySn) + "'");
            // Null means false. Otherwise only an integer value above zero means true, e.g. 1
            // gives true and 0 gives false.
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
                return true;
            }
        }
        #endregion

        #region public static void Add() 添加

        /// <summary> 

        /// 添加

        /// </summary>

        public static void Add(DataModels.tblDicCompany model)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(AddSqlForValue(model));
            // Runs the single insert immediately through DbHelper.ExecuteSql.
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary> 

        /// 添加

        /// </summary>

        public static void Add(List<DataModels.tblDicCompany> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                // Every insert is built before DbHelper.ExecuteSqlTran is called, so a null entry
                // throws here before any statement is sent.
                foreach (DataModels.tblDicCompany model in List)
                {
                    list.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(list);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion

        #region public static void Update() 修改

        /// <summary> 

        /// 修改

        /// </summary>

        public static void Update(DataModels.tblDicCompany model)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary> 

        /// 修改

        /// </summary>

        public static void Update(List<DataModels.tblDicCompany> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                // Builds one guid-keyed update per model in list order, then hands the whole list
                // to DbHelper.ExecuteSqlTran.
                foreach (DataModels.tblDicCompany model in List)
                {
                    list.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(list);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion

        #region public static string AddSql() 添加

        /// <summary> 

        /// 添加

        /// </summary>

        public static string AddSql(DataModels.tblDicCompany model)
        {
            // Returns the insert text unexecuted, so it can be batched with other statements.
            return AddSqlForValue(model);
        }

        /// <summary> 

        /// 添加

        /// </summary>

        public static ArrayList AddSql(List<DataModels.tblDicCompany> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                // Produces one insert text per model in list order, with nothing run.
                foreach (DataModels.tblDicCompany model in List)
                {
                    list.Add(AddSqlForValue(model));
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return list;
        }
        #endregion

        #region public static string UpdateSql() 修改

        /// <summary> 

        /// 修改

        /// </summary>

        public static string UpdateSql(DataModels.tblDicCompany model)
        {
            return UpdateSqlForValue(model);
        }

        /// <summary> 

        /// 修改

        /// </summary>

        public static ArrayList UpdateSql(List<DataModels.tblDicCompany> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                foreach (DataModels.tblDicCompany model in List)
                {
                    // Produces one update text per model, keyed on its CompanyGuid, with nothing
                    // run.
                    list.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return list;
        }
        #endregion

        #region public static string InsertUpdateSqlForValue() 添加或修改

        /// <summary> 

        /// 添加或修改

        /// </summary>

        public static string InsertUpdateSqlForValue(DataModels.tblDicCompany model)
        {
            // Null yields an empty string. Otherwise one IF EXISTS block chooses between update
            // and insert by CompanyGuid, and the update's default where clause matches the same
            // guid.
            if (model == null) return string.Empty;
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("IF EXISTS(SELECT CompanyGuid FROM " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany where CompanyGuid='" + SqlText(model.CompanyGuid) + "')");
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

        /// 添加或修改

        /// </summary>

        public static string InsertUpdateSqlForValue(List<DataModels.tblDicCompany> List)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            foreach (DataModels.tblDicCompany model in List)
            {
                // The batch form keys on CompanySn among zt=0 rows instead of the guid. This
                // condition is reused for both the test and the update, so an updated row keeps
                // its stored CompanyGuid and all zt=0 rows with that serial change.
                string strWhere = "1=1 and zt=0 and CompanySn='" + SqlText(model.CompanySn) + "'";
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany where " + strWhere + ")");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model, strWhere));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Each block ends in a semicolon. Trim(';') drops the last one, and since the text
                // starts with IF nothing is lost at the front. An empty list gives an empty
                // string.
                strSql.Append(" END;");
            }
            return strSql.ToString().Trim(';');
        }

        #endregion

    }
}
