/*
 * Maps rows of the tblCarInspectAnswerDetails table, in the database named by
 * DbHelper._DataBaseRenvora, to and from DataModels.tblCarInspectAnswerDetails objects by building
 * SQL text and handing it to DbHelper. Two private builders, AddSqlForValue and UpdateSqlForValue,
 * produce the insert and update statements that every write path reuses: run at once, sent as a
 * list to DbHelper.ExecuteSqlTran, returned as strings, or wrapped in IF EXISTS upserts. Reads
 * come back either through a DbDataReader, for a single row by ID, or through a DataTable, for
 * filtered lists, and each path has its own column-by-column mapper. All members are static and
 * keep no state between calls.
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
    /// Holds only static members; the public constructor creates an instance with no fields, so
    /// callers use the class name directly.
    /// </summary>
    public class TblCarInspectAnswerDetails
    {
        public TblCarInspectAnswerDetails()
        { }

        #region  ExtensionMethod
        #region 自定义方法

        #region 拼凑新增sql
        /// <summary>
        /// Builds one insert statement for the model. The column list and the appended values must
        /// stay in the same order, because SQL pairs them by position; adding a field means editing
        /// both here, the update builder and both mappers. ID appears in neither list, so the
        /// database supplies it. Each value is whatever SetFieldValue.GetStringFieldValue returns
        /// for that property, spliced in as text.
        /// </summary>
        private static string AddSqlForValue(DataModels.tblCarInspectAnswerDetails model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into "+DbHelper._DataBaseRenvora+".dbo.tblCarInspectAnswerDetails(");
            strSql.Append("CarInspectAnswerDetailsGuid,CarInspectAnswerGuid,QuestionSn,EmployeeSn,UserAnswer,RightAnswer,Score,AnswerDatetime,InsertDatetime,isOk,CarNo,MAC,FileName,Description,Solution,SolvedDate,Finished,HandlePerson");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.CarInspectAnswerDetailsGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CarInspectAnswerGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.QuestionSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.UserAnswer));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.RightAnswer));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Score));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AnswerDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.isOk));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CarNo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.MAC));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.FileName));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Description));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Solution));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.SolvedDate));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Finished));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.HandlePerson));
            strSql.Append(")");
            return strSql.ToString();
        }
        #endregion

        #region 拼凑修改sql
        /// <summary>
        /// Builds an update that rewrites all eighteen non-ID columns from the model, including
        /// ones the caller did not change, so a partly filled model overwrites stored values. When
        /// strWhere is null the row is chosen by ID; a non-null strWhere is used verbatim, which is
        /// how InsertUpdateSqlForValue targets a row by its Guid instead.
        /// </summary>
        private static string UpdateSqlForValue(DataModels.tblCarInspectAnswerDetails model, string strWhere = null)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update "+DbHelper._DataBaseRenvora+".dbo.tblCarInspectAnswerDetails set ");
            strSql.Append("CarInspectAnswerDetailsGuid = " + SetFieldValue.GetStringFieldValue(model.CarInspectAnswerDetailsGuid));
            strSql.Append(",CarInspectAnswerGuid = " + SetFieldValue.GetStringFieldValue(model.CarInspectAnswerGuid));
            strSql.Append(",QuestionSn = " + SetFieldValue.GetStringFieldValue(model.QuestionSn));
            strSql.Append(",EmployeeSn = " + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append(",UserAnswer = " + SetFieldValue.GetStringFieldValue(model.UserAnswer));
            strSql.Append(",RightAnswer = " + SetFieldValue.GetStringFieldValue(model.RightAnswer));
            strSql.Append(",Score = " + SetFieldValue.GetStringFieldValue(model.Score));
            strSql.Append(",AnswerDatetime = " + SetFieldValue.GetStringFieldValue(model.AnswerDatetime));
            strSql.Append(",InsertDatetime = " + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append(",isOk = " + SetFieldValue.GetStringFieldValue(model.isOk));
            strSql.Append(",CarNo = " + SetFieldValue.GetStringFieldValue(model.CarNo));
            strSql.Append(",MAC = " + SetFieldValue.GetStringFieldValue(model.MAC));
            strSql.Append(",FileName = " + SetFieldValue.GetStringFieldValue(model.FileName));
            strSql.Append(",Description = " + SetFieldValue.GetStringFieldValue(model.Description));
            strSql.Append(",Solution = " + SetFieldValue.GetStringFieldValue(model.Solution));
            strSql.Append(",SolvedDate = " + SetFieldValue.GetStringFieldValue(model.SolvedDate));
            strSql.Append(",Finished = " + SetFieldValue.GetStringFieldValue(model.Finished));
            strSql.Append(",HandlePerson = " + SetFieldValue.GetStringFieldValue(model.HandlePerson));
            // The clause has no leading "and", so a supplied strWhere must be a complete
            // condition. Without one, a model whose ID is 7 gives ID= followed by the text
            // GetStringFieldValue returns for 7.
            strSql.Append(" where  " + (strWhere ?? "ID=" + SetFieldValue.GetStringFieldValue(model.ID)));
            return strSql.ToString();
        }
        #endregion

        #region reader数据转化model
        /// <summary>
        /// Maps the reader's current row; the caller must already have called Read and got true.
        /// Returns null when the reader is null or closed. Columns are looked up by name, so a
        /// result set lacking any of these nineteen columns throws; a DBNull value skips the
        /// assignment and leaves the property as a new model has it.
        /// </summary>
        private static DataModels.tblCarInspectAnswerDetails GetModel(DbDataReader reader)
        {
            if (reader != null && !reader.IsClosed)
            {
                DataModels.tblCarInspectAnswerDetails model = new DataModels.tblCarInspectAnswerDetails();
                if (reader["ID"] is DBNull == false)
                {
                    model.ID = Convert.ToInt32(reader["ID"]);
                }
                if (reader["CarInspectAnswerDetailsGuid"] is DBNull == false)
                {
                    model.CarInspectAnswerDetailsGuid = Convert.ToString(reader["CarInspectAnswerDetailsGuid"]);
                }
                if (reader["CarInspectAnswerGuid"] is DBNull == false)
                {
                    model.CarInspectAnswerGuid = Convert.ToString(reader["CarInspectAnswerGuid"]);
                }
                if (reader["QuestionSn"] is DBNull == false)
                {
                    model.QuestionSn = Convert.ToString(reader["QuestionSn"]);
                }
                if (reader["EmployeeSn"] is DBNull == false)
                {
                    model.EmployeeSn = Convert.ToString(reader["EmployeeSn"]);
                }
                if (reader["UserAnswer"] is DBNull == false)
                {
                    model.UserAnswer = Convert.ToString(reader["UserAnswer"]);
                }
                if (reader["RightAnswer"] is DBNull == false)
                {
                    model.RightAnswer = Convert.ToString(reader["RightAnswer"]);
                }
                if (reader["Score"] is DBNull == false)
                {
                    model.Score = Convert.ToInt32(reader["Score"]);
                }
                if (reader["AnswerDatetime"] is DBNull == false)
                {
                    model.AnswerDatetime = Convert.ToDateTime(reader["AnswerDatetime"]);
                }
                if (reader["InsertDatetime"] is DBNull == false)
                {
                    model.InsertDatetime = Convert.ToDateTime(reader["InsertDatetime"]);
                }
                if (reader["isOk"] is DBNull == false)
                {
                    // Convert.ToBoolean takes a bool as is and turns a number into false only when
                    // it is 0, so a bit column reads as expected.
                    model.isOk = Convert.ToBoolean(reader["isOk"]);
                }
                if (reader["CarNo"] is DBNull == false)
                {
                    model.CarNo = Convert.ToString(reader["CarNo"]);
                }
                if (reader["MAC"] is DBNull == false)
                {
                    model.MAC = Convert.ToString(reader["MAC"]);
                }
                if (reader["FileName"] is DBNull == false)
                {
                    model.FileName = Convert.ToString(reader["FileName"]);
                }
                if (reader["Description"] is DBNull == false)
                {
                    model.Description = Convert.ToString(reader["Description"]);
                }
                if (reader["Solution"] is DBNull == false)
                {
                    model.Solution = Convert.ToString(reader["Solution"]);
                }
                if (reader["SolvedDate"] is DBNull == false)
                {
                    model.SolvedDate = Convert.ToDateTime(reader["SolvedDate"]);
                }
                if (reader["Finished"] is DBNull == false)
                {
                    model.Finished = Convert.ToBoolean(reader["Finished"]);
                }
                if (reader["HandlePerson"] is DBNull == false)
                {
                    model.HandlePerson = Convert.ToString(reader["HandlePerson"]);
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
        /// Applies the same mapping as the reader version to every row of dt and returns a new
        /// list, empty but never null when dt has no rows. Extra columns, such as the key alias
        /// GetModelFilter adds, are ignored; a missing column makes the DataRow indexer throw
        /// ArgumentException.
        /// </summary>
        public static List<DataModels.tblCarInspectAnswerDetails> GetModel(DataTable dt)
        {
            List<DataModels.tblCarInspectAnswerDetails> list        = new List<DataModels.tblCarInspectAnswerDetails>();
            foreach (DataRow dr in dt.Rows)
            { 
                DataModels.tblCarInspectAnswerDetails model = new DataModels.tblCarInspectAnswerDetails();
                if (dr["ID"] is DBNull == false)
                {
                    model.ID = Convert.ToInt32(dr["ID"]);
                }
                if (dr["CarInspectAnswerDetailsGuid"] is DBNull == false)
                {
                    model.CarInspectAnswerDetailsGuid = Convert.ToString(dr["CarInspectAnswerDetailsGuid"]);
                }
                if (dr["CarInspectAnswerGuid"] is DBNull == false)
                {
                    model.CarInspectAnswerGuid = Convert.ToString(dr["CarInspectAnswerGuid"]);
                }
                if (dr["QuestionSn"] is DBNull == false)
                {
                    model.QuestionSn = Convert.ToString(dr["QuestionSn"]);
                }
                if (dr["EmployeeSn"] is DBNull == false)
                {
                    model.EmployeeSn = Convert.ToString(dr["EmployeeSn"]);
                }
                if (dr["UserAnswer"] is DBNull == false)
                {
                    model.UserAnswer = Convert.ToString(dr["UserAnswer"]);
                }
                if (dr["RightAnswer"] is DBNull == false)
                {
                    model.RightAnswer = Convert.ToString(dr["RightAnswer"]);
                }
                if (dr["Score"] is DBNull == false)
                {
                    model.Score = Convert.ToInt32(dr["Score"]);
                }
                if (dr["AnswerDatetime"] is DBNull == false)
                {
                    model.AnswerDatetime = Convert.ToDateTime(dr["AnswerDatetime"]);
                }
                if (dr["InsertDatetime"] is DBNull == false)
                {
                    model.InsertDatetime = Convert.ToDateTime(dr["InsertDatetime"]);
                }
                if (dr["isOk"] is DBNull == false)
                {
                    model.isOk = Convert.ToBoolean(dr["isOk"]);
                }
                if (dr["CarNo"] is DBNull == false)
                {
                    model.CarNo = Convert.ToString(dr["CarNo"]);
                }
                if (dr["MAC"] is DBNull == false)
                {
                    model.MAC = Convert.ToString(dr["MAC"]);
                }
                if (dr["FileName"] is DBNull == false)
                {
                    model.FileName = Convert.ToString(dr["FileName"]);
                }
                if (dr["Description"] is DBNull == false)
                {
                    model.Description = Convert.ToString(dr["Description"]);
                }
                if (dr["Solution"] is DBNull == false)
                {
                    model.Solution = Convert.ToString(dr["Solution"]);
                }
                if (dr["SolvedDate"] is DBNull == false)
                {
                    model.SolvedDate = Convert.ToDateTime(dr["SolvedDate"]);
                }
                if (dr["Finished"] is DBNull == false)
                {
                    model.Finished = Convert.ToBoolean(dr["Finished"]);
                }
                if (dr["HandlePerson"] is DBNull == false)
                {
                    model.HandlePerson = Convert.ToString(dr["HandlePerson"]);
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
        /// Reads the row with the given ID, or returns null when none matches. The ID is written
        /// inside quotes, so ID 42 gives ID='42' and SQL Server converts the text to the column's
        /// type. Only the first row is read.
        /// </summary>
        public static DataModels.tblCarInspectAnswerDetails GetModel(int ID)
        {

            DataModels.tblCarInspectAnswerDetails model;
            var reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseRenvora + ".dbo.tblCarInspectAnswerDetails where  ID='" + ID + "'");
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // The reader is closed only after GetModel has copied the row out, because GetModel
            // returns null for a closed reader.
            reader.Close();
            reader.Dispose();
            return model;
        }
        #endregion


        #region 根据查询条件查询

        #region 条件筛选
        /// <summary>
        /// Returns rows with zt = 0 that belong to yhid, narrowed further by strWhere. Single
        /// quotes in yhid are doubled, so a'b becomes 'a''b' in the query, and a null yhid is
        /// matched as ''. strWhere is appended as is after a space, so it must start with its own
        /// "and", for example " and Score &gt; 60"; passing an empty string adds no condition. No
        /// match gives an empty list.
        /// </summary>
        public static List<DataModels.tblCarInspectAnswerDetails> GetModelFilter(string yhid,string strWhere)
        {
            List<DataModels.tblCarInspectAnswerDetails> list = new List<DataModels.tblCarInspectAnswerDetails>();
            DataSet ds       = DbHelper.Query("select ID as [key],* from "+DbHelper._DataBaseRenvora+".dbo.tblCarInspectAnswerDetails where 1 = 1 and zt = 0 and yhid='"+(yhid ?? "").Replace("'", "''")+"' " + strWhere+"");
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
        /// Reports whether a row with this ID exists. A null result from DbHelper.GetSingle gives
        /// false; otherwise the value is converted to an int and only a positive value counts as
        /// present.
        /// </summary>
        public static bool Exists(int ID)
        {
            object obj = DbHelper.GetSingle("select * from "+DbHelper._DataBaseRenvora+".dbo.tblCarInspectAnswerDetails where ID='" + ID + "'");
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
        /// <summary>
        /// Runs the single insert from AddSqlForValue at once through DbHelper.ExecuteSql.
        /// </summary>
        public static void Add(DataModels.tblCarInspectAnswerDetails model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion

        #region 批量插入
        /// <summary>
        /// Builds every insert before anything is sent, then passes the whole list to
        /// DbHelper.ExecuteSqlTran in one call. If building a statement throws, for example on a
        /// null element, nothing is sent. An empty list passes an empty ArrayList.
        /// </summary>
        public static void Add(List<DataModels.tblCarInspectAnswerDetails> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblCarInspectAnswerDetails model in List)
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
        /// <summary>
        /// Updates the row whose ID equals model.ID, overwriting every other column with the
        /// model's values.
        /// </summary>
        public static void Update(DataModels.tblCarInspectAnswerDetails model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion
        
        #region 批量修改
        /// <summary>
        /// Same pattern as the batch insert: all updates, each keyed by its model's ID, are built
        /// first and then sent together in one DbHelper.ExecuteSqlTran call.
        /// </summary>
        public static void Update(List<DataModels.tblCarInspectAnswerDetails> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblCarInspectAnswerDetails model in List)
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
        /// Returns the insert text without running it, so a caller can combine it with other
        /// statements before executing.
        /// </summary>
        public static string AddSql(DataModels.tblCarInspectAnswerDetails model)
        {
            return AddSqlForValue(model);
        }
        #endregion

        #region 批量新增Sql
        /// <summary>
        /// Returns one insert string per model, in list order; an empty list gives an empty
        /// ArrayList and a null element throws while its statement is built.
        /// </summary>
        public static ArrayList AddSql(List<DataModels.tblCarInspectAnswerDetails> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblCarInspectAnswerDetails model in List)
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
        /// <summary>
        /// Returns the update text keyed by model.ID without running it.
        /// </summary>
        public static string UpdateSql(DataModels.tblCarInspectAnswerDetails model)
        {
            return UpdateSqlForValue(model);
        }
        #endregion

        #region 批量修改
        /// <summary>
        /// Returns one ID-keyed update string per model, in list order, without running any of
        /// them.
        /// </summary>
        public static ArrayList UpdateSql(List<DataModels.tblCarInspectAnswerDetails> List)
        {
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblCarInspectAnswerDetails model in List)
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
        /// Builds one IF EXISTS ... ELSE batch that updates the row whose
        /// CarInspectAnswerDetailsGuid matches the model's, or inserts the model when none does, so
        /// the Guid, not ID, decides between update and insert. A null model gives an empty string
        /// instead of throwing.
        /// </summary>
        public static string InsertUpdateSqlForValue(DataModels.tblCarInspectAnswerDetails model)
        {
            if (model == null)
            {
                return string.Empty;
            }

            StringBuilder strSql = new StringBuilder();
            // The same condition serves the existence test and the update, so both target the same
            // rows. Quotes in the Guid are doubled, and a null Guid is matched as ''.
            string strWhere = "CarInspectAnswerDetailsGuid='" + (model.CarInspectAnswerDetailsGuid ?? "").Replace("'", "''") + "'";
            strSql.Append("IF EXISTS(SELECT CarInspectAnswerDetailsGuid FROM "+DbHelper._DataBaseRenvora+".dbo.tblCarInspectAnswerDetails where " + strWhere + ")");
            strSql.Append(" BEGIN ");
            // Passing strWhere replaces UpdateSqlForValue's ID condition, so a model whose ID was
            // never loaded can still update its row by Guid.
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
        /// Unlike the single-model version, this one tests existence by ID and lets
        /// UpdateSqlForValue use its ID condition, so rows are matched by ID, not Guid. Each model
        /// adds one IF EXISTS block ending in a semicolon; two models give IF ... END; IF ... END;
        /// before the final trim. An empty list gives an empty string, and a null element throws
        /// when its ID is read.
        /// </summary>
        public static string InsertUpdateSqlForValue(List<DataModels.tblCarInspectAnswerDetails> List)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (DataModels.tblCarInspectAnswerDetails model in List)
            {
                strSql.Append("IF EXISTS(SELECT ID FROM "+DbHelper._DataBaseRenvora+".dbo.tblCarInspectAnswerDetails where ID='" + model.ID + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");

            }

            // Trim removes semicolons from both ends, but only the last block's trailing one can
            // be there, since every block begins with IF.
            return strSql.ToString().Trim(new char[] { ';' });           
        }
        #endregion

        #endregion


        #endregion
    }
}
