/*
 * Reads and writes rows of the tblQuestionAnswer table, in the database named by
 * DbHelper._DataBaseRenvora, as DataModels.tblQuestionAnswer objects carrying EmployeeSn,
 * RightQty, TotalQty, MAC, times and DownloadUserName. AddSqlForValue and UpdateSqlForValue build
 * the insert and update text that each write method reuses: run at once, sent as a list to
 * DbHelper.ExecuteSqlTran, returned to the caller, or wrapped in IF EXISTS upserts keyed on
 * QuestionAnswerGuid. Reads map either one DbDataReader row, for a lookup by ID, or each DataTable
 * row, for filtered lists. All members are static and keep no state between calls.
 */
using DataModels;
using eroStandComm;
using JDBGeneral;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Web;

namespace DbSql
{
    /// <summary>
    /// Holds only static members; the public constructor creates an instance with no fields.
    /// </summary>
    public class TblQuestionAnswer
    {
        public TblQuestionAnswer()
        { }

        #region  ExtensionMethod
        #region 自定义方法

        #region 拼凑新增sql
        /// <summary>
        /// Builds one insert for the eight non-ID columns. Column names and appended values pair by
        /// position, so their orders must stay the same; ID is not inserted, leaving it to the
        /// database. Each value is the text SetFieldValue.GetStringFieldValue returns for that
        /// property.
        /// </summary>
        private static string AddSqlForValue(DataModels.tblQuestionAnswer model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into "+DbHelper._DataBaseRenvora+".dbo.tblQuestionAnswer(");
            strSql.Append("QuestionAnswerGuid,EmployeeSn,RightQty,TotalQty,MAC,AnswerDatetime,InsertDatetime,DownloadUserName");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.QuestionAnswerGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.RightQty));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TotalQty));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.MAC));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AnswerDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DownloadUserName));
            strSql.Append(")");
            return strSql.ToString();
        }
        #endregion

        #region 拼凑修改sql
        /// <summary>
        /// Builds an update that rewrites all eight non-ID columns, so fields left unset on the
        /// model overwrite stored values. A null strWhere selects the row by ID; a non-null one is
        /// used verbatim as the whole condition, which the upsert builders use to match by
        /// QuestionAnswerGuid.
        /// </summary>
        private static string UpdateSqlForValue(DataModels.tblQuestionAnswer model, string strWhere = null)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update "+DbHelper._DataBaseRenvora+".dbo.tblQuestionAnswer set ");
            strSql.Append("QuestionAnswerGuid = " + SetFieldValue.GetStringFieldValue(model.QuestionAnswerGuid));
            strSql.Append(",EmployeeSn = " + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append(",RightQty = " + SetFieldValue.GetStringFieldValue(model.RightQty));
            strSql.Append(",TotalQty = " + SetFieldValue.GetStringFieldValue(model.TotalQty));
            strSql.Append(",MAC = " + SetFieldValue.GetStringFieldValue(model.MAC));
            strSql.Append(",AnswerDatetime = " + SetFieldValue.GetStringFieldValue(model.AnswerDatetime));
            strSql.Append(",InsertDatetime = " + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append(",DownloadUserName = " + SetFieldValue.GetStringFieldValue(model.DownloadUserName));
            // No "and" is added, so strWhere must be a full condition; with none, model ID 3 gives
            // ID= followed by GetStringFieldValue's text for 3.
            strSql.Append(" where  " + (strWhere ?? "ID=" + SetFieldValue.GetStringFieldValue(model.ID)));
            return strSql.ToString();
        }
        #endregion

        #region reader数据转化model
        /// <summary>
        /// Maps the reader's current row after a successful Read, or returns null when the reader
        /// is null or closed. A missing column among these nine throws, and a DBNull value leaves
        /// that property as a new model has it.
        /// </summary>
        private static DataModels.tblQuestionAnswer GetModel(DbDataReader reader)
        {
            if (reader != null && !reader.IsClosed)
            {
                DataModels.tblQuestionAnswer model = new DataModels.tblQuestionAnswer();
                if (reader["ID"] is DBNull == false)
                {
                    model.ID = Convert.ToInt32(reader["ID"]);
                }
                if (reader["QuestionAnswerGuid"] is DBNull == false)
                {
                    model.QuestionAnswerGuid = Convert.ToString(reader["QuestionAnswerGuid"]);
                }
                if (reader["EmployeeSn"] is DBNull == false)
                {
                    model.EmployeeSn = Convert.ToString(reader["EmployeeSn"]);
                }
                if (reader["RightQty"] is DBNull == false)
                {
                    model.RightQty = Convert.ToInt32(reader["RightQty"]);
                }
                if (reader["TotalQty"] is DBNull == false)
                {
                    model.TotalQty = Convert.ToInt32(reader["TotalQty"]);
                }
                if (reader["MAC"] is DBNull == false)
                {
                    model.MAC = Convert.ToString(reader["MAC"]);
                }
                if (reader["AnswerDatetime"] is DBNull == false)
                {
                    model.AnswerDatetime = Convert.ToDateTime(reader["AnswerDatetime"]);
                }
                if (reader["InsertDatetime"] is DBNull == false)
                {
                    model.InsertDatetime = Convert.ToDateTime(reader["InsertDatetime"]);
                }
                if (reader["DownloadUserName"] is DBNull == false)
                {
                    model.DownloadUserName = Convert.ToString(reader["DownloadUserName"]);
                }

                return model;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region datatable转化List
        /// <summary>
        /// Maps every row of dt into a new list; an empty table gives an empty list, not null.
        /// Extra columns such as GetModelFilter's key alias are ignored, while a missing one makes
        /// the DataRow indexer throw ArgumentException.
        /// </summary>
        public static List<DataModels.tblQuestionAnswer> GetModel(DataTable dt)
        {
            List<DataModels.tblQuestionAnswer> list        = new List<DataModels.tblQuestionAnswer>();
            foreach (DataRow dr in dt.Rows)
            { 
                DataModels.tblQuestionAnswer model = new DataModels.tblQuestionAnswer();
                if (dr["ID"] is DBNull == false)
                {
                    model.ID = Convert.ToInt32(dr["ID"]);
                }
                if (dr["QuestionAnswerGuid"] is DBNull == false)
                {
                    model.QuestionAnswerGuid = Convert.ToString(dr["QuestionAnswerGuid"]);
                }
                if (dr["EmployeeSn"] is DBNull == false)
                {
                    model.EmployeeSn = Convert.ToString(dr["EmployeeSn"]);
                }
                if (dr["RightQty"] is DBNull == false)
                {
                    model.RightQty = Convert.ToInt32(dr["RightQty"]);
                }
                if (dr["TotalQty"] is DBNull == false)
                {
                    model.TotalQty = Convert.ToInt32(dr["TotalQty"]);
                }
                if (dr["MAC"] is DBNull == false)
                {
                    model.MAC = Convert.ToString(dr["MAC"]);
                }
                if (dr["AnswerDatetime"] is DBNull == false)
                {
                    model.AnswerDatetime = Convert.ToDateTime(dr["AnswerDatetime"]);
                }
                if (dr["InsertDatetime"] is DBNull == false)
                {
                    model.InsertDatetime = Convert.ToDateTime(dr["InsertDatetime"]);
                }
                if (dr["DownloadUserName"] is DBNull == false)
                {
                    model.DownloadUserName = Convert.ToString(dr["DownloadUserName"]);
                }

                list.Add(model);
            }
            return list;            
        }
        #endregion


        #endregion

        #region 单项查询

        #region 根据key查询
        /// <summary>
        /// Returns the row with this ID, or null when none matches; the ID is quoted, for example
        /// ID='12', and only the first row is read.
        /// </summary>
        public static DataModels.tblQuestionAnswer GetModel(int ID)
        {

            DataModels.tblQuestionAnswer model;
            var reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseRenvora + ".dbo.tblQuestionAnswer where  ID='" + ID + "'");
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // Closing comes after GetModel has copied the row, because GetModel returns null for a
            // closed reader.
            reader.Close();
            reader.Dispose();
            return model;
        }
        #endregion


        #region 根据查询条件查询

        #region 条件筛选
        /// <summary>
        /// Returns rows with zt = 0 for the given yhid, with quotes in yhid doubled, so a'b becomes
        /// 'a''b', and null treated as ''. strWhere is appended unchanged and needs its own leading
        /// "and", for example " and RightQty &gt;= 8". No match gives an empty list.
        /// </summary>
        public static List<DataModels.tblQuestionAnswer> GetModelFilter(string yhid,string strWhere)
        {
            List<DataModels.tblQuestionAnswer> list = new List<DataModels.tblQuestionAnswer>();
            DataSet ds       = DbHelper.Query("select ID as [key],* from "+DbHelper._DataBaseRenvora+".dbo.tblQuestionAnswer where 1 = 1 and zt = 0 and yhid='"+(yhid ?? "").Replace("'", "''")+"' " + strWhere+"");
            DataTable dt     = ds.Tables[0];
            dt.Dispose();
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            
            return list;
        }

        #endregion

        #endregion


        #region 判断是否已经存在
        /// <summary>
        /// Unlike the lookup by ID, this check also requires zt = 0, so a row with another zt value
        /// counts as absent. A null GetSingle result gives false; otherwise only a value that
        /// converts to a positive int gives true.
        /// </summary>
        public static bool Exists(int ID)
        {
            object obj = DbHelper.GetSingle("select * from "+DbHelper._DataBaseRenvora+".dbo.tblQuestionAnswer where 1 = 1 and zt = 0 and ID='" + ID + "'");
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

        #endregion

        #region 单项新增和修改

        #region 新增
        public static void Add(DataModels.tblQuestionAnswer model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion

        #region 批量插入
        /// <summary>
        /// Builds all inserts first, so a null element throws before anything is sent, then passes
        /// the list to DbHelper.ExecuteSqlTran in one call.
        /// </summary>
        public static void Add(List<DataModels.tblQuestionAnswer> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblQuestionAnswer model in List)
                {
                    sqlList.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(sqlList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 修改
        public static void Update(DataModels.tblQuestionAnswer model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion
        
        #region 批量修改
        /// <summary>
        /// Builds an ID-keyed update per model, then sends them together in one
        /// DbHelper.ExecuteSqlTran call; a null element stops the call before anything is sent.
        /// </summary>
        public static void Update(List<DataModels.tblQuestionAnswer> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblQuestionAnswer model in List)
                {
                    sqlList.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(sqlList);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #endregion

        #region 返回Sql字符串

        #region 新增
        /// <summary>
        /// Returns the insert text unexecuted, for a caller to run or combine with other
        /// statements.
        /// </summary>
        public static string AddSql(DataModels.tblQuestionAnswer model)
        {
            return AddSqlForValue(model);
        }
        #endregion

        #region 批量新增Sql
        /// <summary>
        /// Returns one insert string per model in list order; an empty list gives an empty
        /// ArrayList.
        /// </summary>
        public static ArrayList AddSql(List<DataModels.tblQuestionAnswer> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblQuestionAnswer model in List)
                {
                    sqlList.Add(AddSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sqlList;
        }
        #endregion

        #region 修改
        public static string UpdateSql(DataModels.tblQuestionAnswer model)
        {
            return UpdateSqlForValue(model);
        }
        #endregion

        #region 批量修改
        /// <summary>
        /// Returns one ID-keyed update string per model in list order, without running them.
        /// </summary>
        public static ArrayList UpdateSql(List<DataModels.tblQuestionAnswer> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblQuestionAnswer model in List)
                {
                    sqlList.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sqlList;
        }
        #endregion


        #endregion

        #region 新增和修改（先根据主键查询最近数据，再做修改，否则新增）

        #region 单个新增或修改sql
        /// <summary>
        /// Builds an IF EXISTS ... ELSE batch that updates the row matching the model's
        /// QuestionAnswerGuid or inserts the model when none matches. A null model gives an empty
        /// string.
        /// </summary>
        public static string InsertUpdateSqlForValue(DataModels.tblQuestionAnswer model)
        {
            if (model == null)
            {
                return string.Empty;
            }

            StringBuilder strSql = new StringBuilder();
            // One condition serves both the existence test and the update, so both reach the same
            // rows; quotes are doubled and a null Guid is matched as ''.
            string strWhere = "QuestionAnswerGuid='" + (model.QuestionAnswerGuid ?? "").Replace("'", "''") + "'";
            strSql.Append("IF EXISTS(SELECT QuestionAnswerGuid FROM "+DbHelper._DataBaseRenvora+".dbo.tblQuestionAnswer where " + strWhere + ")");
            strSql.Append(" BEGIN ");
            strSql.Append(UpdateSqlForValue(model, strWhere));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");

            return strSql.ToString();           
        }
        #endregion

        #region 批量新增或修改sql
        /// <summary>
        /// Chains one Guid-keyed IF EXISTS block per model, each ending in a semicolon, so rows are
        /// matched the same way as in the single-model version. Two models give IF ... END; IF ...
        /// END; before trimming; an empty list gives an empty string.
        /// </summary>
        public static string InsertUpdateSqlForValue(List<DataModels.tblQuestionAnswer> List)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (DataModels.tblQuestionAnswer model in List)
            {
                string strWhere = "QuestionAnswerGuid='" + (model.QuestionAnswerGuid ?? "").Replace("'", "''") + "'";
                strSql.Append("IF EXISTS(SELECT QuestionAnswerGuid FROM "+DbHelper._DataBaseRenvora+".dbo.tblQuestionAnswer where " + strWhere + ")");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model, strWhere));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");

            }

            // Trim drops the last block's trailing semicolon; no leading one can occur, since each
            // block starts with IF.
            return strSql.ToString().Trim(new char[] { ';' });           
        }
        #endregion

        #endregion


        #endregion
    }
}
