/*
 * Builds and runs SQL Server statements for the tblDicAlcoholTester table. It turns
 * DataModels.tblDicAlcoholTester objects into insert, update and insert-or-update text, and turns
 * query results back into those objects. Statement text is assembled by string concatenation:
 * model fields are formatted by SetFieldValue.GetStringFieldValue, while lookup keys passed in by
 * callers go through SqlText and are wrapped in single quotes. The private AddSqlForValue and
 * UpdateSqlForValue builders supply the text for every write path, which either runs at once
 * through DbHelper or is returned for the caller to execute. Reads come back from DbHelper as a
 * reader or a DataTable, and the two GetModel overloads map them column by column.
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
    /// Has no fields and, apart from the empty constructor, only static methods, so it is used
    /// without creating an instance.
    /// </summary>
    public class TblDicAlcoholTester
    {
        public TblDicAlcoholTester()
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal, e.g. ab'c becomes
        /// ab''c. Null passes through as null, and concatenating null into the query yields an
        /// empty string, so a null key is compared against ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region private static string AddSqlForValue() 添加

        /// <summary> 

        /// 添加

        /// </summary>

        private static string AddSqlForValue(DataModels.tblDicAlcoholTester model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            // The column list appended next must stay in the same order as the values appended
            // after " values(". ID is not listed, so this insert supplies no ID value.
            strSql.Append("insert into " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester(");


            strSql.Append("AlcoholTesterGuid,AlcoholTesterSn,CompanyGuid,DepartmentGuid,AlcoholTesterMAC,AlcoholTesterAddress,FaceActiveFile,AlcoholTesterMemo,HeartbeatDatetime,InsertDatetime,AlcoholTesterType,ServerApkVersion,ClientApkVersion,ServerApkPath,ServerApkUploadDatetime,ClientApkDownloadDatetime,RomFreeSpace,AppVersion");

            strSql.Append(")");

            strSql.Append(" values(");

            // The first value has no leading comma and every later one adds its own. The same
            // SetFieldValue.GetStringFieldValue helper is called for the text, date and number
            // fields alike, so that helper alone decides how each value is written into the values
            // list.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.AlcoholTesterGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AlcoholTesterSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CompanyGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DepartmentGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AlcoholTesterMAC));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AlcoholTesterAddress));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.FaceActiveFile));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AlcoholTesterMemo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.HeartbeatDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AlcoholTesterType));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ServerApkVersion));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ClientApkVersion));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ServerApkPath));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ServerApkUploadDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ClientApkDownloadDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.RomFreeSpace));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AppVersion));
            strSql.Append(")");
            return strSql.ToString();
        }
        #endregion

        #region private static string UpdateSqlForValue() 修改

        /// <summary> 

        /// 修改

        /// </summary>

        private static string UpdateSqlForValue(DataModels.tblDicAlcoholTester model, string strWhere = null)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Sets every column except ID and AlcoholTesterGuid from the model, whether or not
            // that field changed, including InsertDatetime.
            strSql.Append("update " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester set ");

            strSql.Append(" AlcoholTesterSn = " + SetFieldValue.GetStringFieldValue(model.AlcoholTesterSn));
            strSql.Append(",CompanyGuid = " + SetFieldValue.GetStringFieldValue(model.CompanyGuid));
            strSql.Append(",DepartmentGuid = " + SetFieldValue.GetStringFieldValue(model.DepartmentGuid));
            strSql.Append(",AlcoholTesterMAC = " + SetFieldValue.GetStringFieldValue(model.AlcoholTesterMAC));
            strSql.Append(",AlcoholTesterAddress = " + SetFieldValue.GetStringFieldValue(model.AlcoholTesterAddress));
            strSql.Append(",FaceActiveFile = " + SetFieldValue.GetStringFieldValue(model.FaceActiveFile));
            strSql.Append(",AlcoholTesterMemo = " + SetFieldValue.GetStringFieldValue(model.AlcoholTesterMemo));
            strSql.Append(",HeartbeatDatetime = " + SetFieldValue.GetStringFieldValue(model.HeartbeatDatetime));
            strSql.Append(",InsertDatetime = " + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append(",AlcoholTesterType = " + SetFieldValue.GetStringFieldValue(model.AlcoholTesterType));
            strSql.Append(",ServerApkVersion = " + SetFieldValue.GetStringFieldValue(model.ServerApkVersion));
            strSql.Append(",ClientApkVersion = " + SetFieldValue.GetStringFieldValue(model.ClientApkVersion));
            strSql.Append(",ServerApkPath = " + SetFieldValue.GetStringFieldValue(model.ServerApkPath));
            strSql.Append(",ServerApkUploadDatetime = " + SetFieldValue.GetStringFieldValue(model.ServerApkUploadDatetime));
            strSql.Append(",ClientApkDownloadDatetime = " + SetFieldValue.GetStringFieldValue(model.ClientApkDownloadDatetime));
            strSql.Append(",RomFreeSpace = " + SetFieldValue.GetStringFieldValue(model.RomFreeSpace));
            strSql.Append(",AppVersion = " + SetFieldValue.GetStringFieldValue(model.AppVersion));
            // When strWhere is null, the row is matched by AlcoholTesterGuid, giving "where
            // AlcoholTesterGuid=" plus the formatted guid. A non-null strWhere replaces that
            // condition entirely and must be a complete condition without the where keyword.
            strSql.Append(" where " + (strWhere ?? "AlcoholTesterGuid=" + SetFieldValue.GetStringFieldValue(model.AlcoholTesterGuid)));
            return strSql.ToString();
        }
        #endregion

        #region private static DataModels.tblDicAlcoholTester GetModel() 实体

        /// <summary> 

        /// 实体

        /// </summary>

        private static DataModels.tblDicAlcoholTester GetModel(DbDataReader reader)
        {
            // Maps the row the reader is currently on, so the caller must already have called Read
            // and got true. A null or closed reader gives null. Every column named below must be
            // in the result set, and a DBNull column leaves that property at the model's default.
            if ((reader != null) && !reader.IsClosed)
            {
                DataModels.tblDicAlcoholTester model = new DataModels.tblDicAlcoholTester();
                // ID and RomFreeSpace go through Convert.ToInt32, the four date columns through
                // Convert.ToDateTime, and every other column is read as a string.
                if (!(reader["ID"] is DBNull)) { model.ID = Convert.ToInt32(reader["ID"]); }
                if (!(reader["AlcoholTesterGuid"] is DBNull)) { model.AlcoholTesterGuid = Convert.ToString(reader["AlcoholTesterGuid"]); }
                if (!(reader["AlcoholTesterSn"] is DBNull)) { model.AlcoholTesterSn = Convert.ToString(reader["AlcoholTesterSn"]); }
                if (!(reader["CompanyGuid"] is DBNull)) { model.CompanyGuid = Convert.ToString(reader["CompanyGuid"]); }
                if (!(reader["DepartmentGuid"] is DBNull)) { model.DepartmentGuid = Convert.ToString(reader["DepartmentGuid"]); }
                if (!(reader["AlcoholTesterMAC"] is DBNull)) { model.AlcoholTesterMAC = Convert.ToString(reader["AlcoholTesterMAC"]); }
                if (!(reader["AlcoholTesterAddress"] is DBNull)) { model.AlcoholTesterAddress = Convert.ToString(reader["AlcoholTesterAddress"]); }
                if (!(reader["FaceActiveFile"] is DBNull)) { model.FaceActiveFile = Convert.ToString(reader["FaceActiveFile"]); }
                if (!(reader["AlcoholTesterMemo"] is DBNull)) { model.AlcoholTesterMemo = Convert.ToString(reader["AlcoholTesterMemo"]); }
                if (!(reader["HeartbeatDatetime"] is DBNull)) { model.HeartbeatDatetime = Convert.ToDateTime(reader["HeartbeatDatetime"]); }
                if (!(reader["InsertDatetime"] is DBNull)) { model.InsertDatetime = Convert.ToDateTime(reader["InsertDatetime"]); }
                if (!(reader["AlcoholTesterType"] is DBNull)) { model.AlcoholTesterType = Convert.ToString(reader["AlcoholTesterType"]); }
                if (!(reader["ServerApkVersion"] is DBNull)) { model.ServerApkVersion = Convert.ToString(reader["ServerApkVersion"]); }
                if (!(reader["ClientApkVersion"] is DBNull)) { model.ClientApkVersion = Convert.ToString(reader["ClientApkVersion"]); }
                if (!(reader["ServerApkPath"] is DBNull)) { model.ServerApkPath = Convert.ToString(reader["ServerApkPath"]); }
                if (!(reader["ServerApkUploadDatetime"] is DBNull)) { model.ServerApkUploadDatetime = Convert.ToDateTime(reader["ServerApkUploadDatetime"]); }
                if (!(reader["ClientApkDownloadDatetime"] is DBNull)) { model.ClientApkDownloadDatetime = Convert.ToDateTime(reader["ClientApkDownloadDatetime"]); }
                if (!(reader["RomFreeSpace"] is DBNull)) { model.RomFreeSpace = Convert.ToInt32(reader["RomFreeSpace"]); }
                if (!(reader["AppVersion"] is DBNull)) { model.AppVersion = Convert.ToString(reader["AppVersion"]); }
                return model;
            }
            return null;
        }
        #endregion

        #region public static List<DataModels.tblDicAlcoholTester> GetModel() 实体

        /// <summary> 

        /// 实体

        /// </summary>

        public static List<DataModels.tblDicAlcoholTester> GetModel(DataTable dt)
        {
            List<DataModels.tblDicAlcoholTester> modelList = new List<DataModels.tblDicAlcoholTester>();
            // Builds one model per row with the same column mapping as the reader overload, so the
            // two mappings have to be kept in step. An empty table gives an empty list, not null.
            foreach (DataRow row in dt.Rows)
            {
                DataModels.tblDicAlcoholTester model = new DataModels.tblDicAlcoholTester();
                if (!(row["ID"] is DBNull)) { model.ID = Convert.ToInt32(row["ID"]); }
                if (!(row["AlcoholTesterGuid"] is DBNull)) { model.AlcoholTesterGuid = Convert.ToString(row["AlcoholTesterGuid"]); }
                if (!(row["AlcoholTesterSn"] is DBNull)) { model.AlcoholTesterSn = Convert.ToString(row["AlcoholTesterSn"]); }
                if (!(row["CompanyGuid"] is DBNull)) { model.CompanyGuid = Convert.ToString(row["CompanyGuid"]); }
                if (!(row["DepartmentGuid"] is DBNull)) { model.DepartmentGuid = Convert.ToString(row["DepartmentGuid"]); }
                if (!(row["AlcoholTesterMAC"] is DBNull)) { model.AlcoholTesterMAC = Convert.ToString(row["AlcoholTesterMAC"]); }
                if (!(row["AlcoholTesterAddress"] is DBNull)) { model.AlcoholTesterAddress = Convert.ToString(row["AlcoholTesterAddress"]); }
                if (!(row["FaceActiveFile"] is DBNull)) { model.FaceActiveFile = Convert.ToString(row["FaceActiveFile"]); }
                if (!(row["AlcoholTesterMemo"] is DBNull)) { model.AlcoholTesterMemo = Convert.ToString(row["AlcoholTesterMemo"]); }
                if (!(row["HeartbeatDatetime"] is DBNull)) { model.HeartbeatDatetime = Convert.ToDateTime(row["HeartbeatDatetime"]); }
                if (!(row["InsertDatetime"] is DBNull)) { model.InsertDatetime = Convert.ToDateTime(row["InsertDatetime"]); }
                if (!(row["AlcoholTesterType"] is DBNull)) { model.AlcoholTesterType = Convert.ToString(row["AlcoholTesterType"]); }
                if (!(row["ServerApkVersion"] is DBNull)) { model.ServerApkVersion = Convert.ToString(row["ServerApkVersion"]); }
                if (!(row["ClientApkVersion"] is DBNull)) { model.ClientApkVersion = Convert.ToString(row["ClientApkVersion"]); }
                if (!(row["ServerApkPath"] is DBNull)) { model.ServerApkPath = Convert.ToString(row["ServerApkPath"]); }
                if (!(row["ServerApkUploadDatetime"] is DBNull)) { model.ServerApkUploadDatetime = Convert.ToDateTime(row["ServerApkUploadDatetime"]); }
                if (!(row["ClientApkDownloadDatetime"] is DBNull)) { model.ClientApkDownloadDatetime = Convert.ToDateTime(row["ClientApkDownloadDatetime"]); }
                if (!(row["RomFreeSpace"] is DBNull)) { model.RomFreeSpace = Convert.ToInt32(row["RomFreeSpace"]); }
                if (!(row["AppVersion"] is DBNull)) { model.AppVersion = Convert.ToString(row["AppVersion"]); }
                modelList.Add(model);
            }
            return modelList;
        }

        /// <summary> 

        /// 实体

        /// </summary>

        public static DataModels.tblDicAlcoholTester GetModel(string AlcoholTesterGuid, bool useSn)
        {
            string strSql = "select * from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester ";
            // The single string argument is matched against AlcoholTesterSn when useSn is true and
            // against AlcoholTesterGuid otherwise, quoted through SqlText either way. Unlike
            // GetModelFilter and Exists, rows are not filtered on zt here.
            if (useSn)
            {
                strSql += " where  AlcoholTesterSn='" + SqlText(AlcoholTesterGuid) + "'";
            }
            else
            {
                strSql += " where  AlcoholTesterGuid='" + SqlText(AlcoholTesterGuid) + "'";
            }
            DataModels.tblDicAlcoholTester model;
            System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader(strSql);
            // Only the first matching row is mapped, and no match yields null. The reader is
            // closed and disposed on both branches before the model is returned.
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

        public static List<DataModels.tblDicAlcoholTester> GetModelFilter(string yhid, string strWhere)
        {
            List<DataModels.tblDicAlcoholTester> modelList = new List<DataModels.tblDicAlcoholTester>();
            // Aliases AlcoholTesterSn as [key] ahead of all columns and keeps only zt = 0 rows for
            // the given yhid. strWhere is appended as given after a space, so it must begin with a
            // joiner such as "and ..." or an order by clause; a null strWhere adds nothing.
            string strSql = "select AlcoholTesterSn as [key],* from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester where 1 = 1 and zt = 0 and yhid='" + SqlText(yhid) + "' " + strWhere;

            System.Data.DataTable dt = DbHelper.Query(strSql).Tables[0];
            dt.Dispose();
            // With no rows, the empty list created above is returned and GetModel is not called.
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

        public static bool Exists(string AlcoholTesterSn)
        {
            // Looks only at rows with zt = 0 for the given serial; the single value returned by
            // DbHelper.GetSingle decides the answer.
            object obj = DbHelper.GetSingle("select * from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester where 1 = 1 and zt = 0 and AlcoholTesterSn='" + SqlText(AlcoholTesterSn) + "'");
            // A null result means false. Otherwise the value is converted to an integer and only a
            // value above zero means true, e.g. 0 gives false and 3 gives true.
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

        public static void Add(DataModels.tblDicAlcoholTester model)
        {
            StringBuilder strSql = new StringBuilder();

            // Runs the single insert immediately through DbHelper.ExecuteSql.
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary> 

        /// 添加

        /// </summary>

        public static void Add(List<DataModels.tblDicAlcoholTester> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                // All insert texts are built before any is sent, so a null model in the list
                // throws here and nothing reaches DbHelper.ExecuteSqlTran. The statements are
                // passed on in list order.
                foreach (DataModels.tblDicAlcoholTester model in List)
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

        public static void Update(DataModels.tblDicAlcoholTester model)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(UpdateSqlForValue(model));
            // Runs one update matched by AlcoholTesterGuid; a guid that matches no row changes
            // nothing.
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary> 

        /// 修改

        /// </summary>

        public static void Update(List<DataModels.tblDicAlcoholTester> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                // Each update is built, keyed on its model's AlcoholTesterGuid, before any runs.
                // The full list then goes to DbHelper.ExecuteSqlTran in input order.
                foreach (DataModels.tblDicAlcoholTester model in List)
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

        public static string AddSql(DataModels.tblDicAlcoholTester model)
        {
            // Returns the insert text without running it, so the caller can combine it with other
            // statements.
            return AddSqlForValue(model);
        }

        /// <summary> 

        /// 添加

        /// </summary>

        public static ArrayList AddSql(List<DataModels.tblDicAlcoholTester> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                // Produces one insert text per model in input order; nothing is executed.
                foreach (DataModels.tblDicAlcoholTester model in List)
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

        public static string UpdateSql(DataModels.tblDicAlcoholTester model)
        {
            return UpdateSqlForValue(model);
        }

        /// <summary> 

        /// 修改

        /// </summary>

        public static ArrayList UpdateSql(List<DataModels.tblDicAlcoholTester> List)
        {
            ArrayList list = new ArrayList();
            try
            {
                foreach (DataModels.tblDicAlcoholTester model in List)
                {
                    // Produces one update text per model, each keyed on that model's
                    // AlcoholTesterGuid; nothing is executed.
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

        public static string InsertUpdateSqlForValue(DataModels.tblDicAlcoholTester model)
        {
            // A null model gives an empty string rather than a statement.
            if (model == null) return string.Empty;
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Produces a single T-SQL block of the form IF EXISTS(...) BEGIN update END ELSE BEGIN
            // insert END keyed on AlcoholTesterGuid. The existence test and the update's default
            // where clause both match on the guid, so they address the same row.
            strSql.Append("IF EXISTS(SELECT AlcoholTesterGuid FROM " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester where  AlcoholTesterGuid='" + SqlText(model.AlcoholTesterGuid) + "')");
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

        public static string InsertUpdateSqlForValue(List<DataModels.tblDicAlcoholTester> List)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            foreach (DataModels.tblDicAlcoholTester model in List)
            {
                // Keys each block on AlcoholTesterSn among zt=0 rows instead of the guid. The same
                // strWhere serves both the existence test and the update, so an existing row keeps
                // its stored AlcoholTesterGuid, and every zt=0 row with that serial is updated.
                string strWhere = "1=1 and zt=0 and AlcoholTesterSn='" + SqlText(model.AlcoholTesterSn) + "'";
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseOwuhai + ".dbo.tblDicAlcoholTester where " + strWhere + ")");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model, strWhere));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Blocks are joined by semicolons into one string. The final Trim(';') removes the
                // trailing one; the text starts with IF, so nothing is lost at the front. An empty
                // list gives an empty string.
                strSql.Append(" END;");
            }
            return strSql.ToString().Trim(';');
        }

        #endregion

    }
}
