/*
 * Builds SQL text for the tblQuestionAnswerDetails table and maps result rows back into
 * tblQuestionAnswerDetails models, running statements through JDBGeneral.DbHelper. Two private
 * builders, AddSqlForValue and UpdateSqlForValue, produce every insert and update statement. The
 * public Add, Update, AddSql, UpdateSql and InsertUpdateSqlForValue methods either execute that
 * text at once or return it, so callers can run it together with other statements. Reads go
 * through a data reader for one row by ID, or through a DataTable for filtered lists. Both mapping
 * paths skip DBNull columns, so those model properties keep their default values. No state is kept
 * between calls, and every member apart from the constructor is static.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using JGeneral;
using DataModels;
using eroStandComm;

namespace DbSql
{
    public class TblQuestionAnswerDetails
    {
        public TblQuestionAnswerDetails()
        { }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        static string AddSqlForValue(tblQuestionAnswerDetails model)
        {
            // The column list and the values list must stay in the same order, nine entries each.
            // ID is not among the columns written, so an insert never takes its ID from the model.
            StringBuilder strSql = new StringBuilder(); 
            strSql.Append("insert into " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails(");

            strSql.Append("QuestionAnswerGuid,QuestionSn,EmployeeSn,UserAnswer,RightAnswer,Score,AnswerDatetime,InsertDatetime,MAC");
            strSql.Append(")");
            strSql.Append(" values(");
            // Each value is the result of SetFieldValue.GetStringFieldValue, placed into the
            // statement with no quotes added here. That helper's output therefore has to be a
            // complete SQL literal for its column.
            strSql.Append("" + SetFieldValue.GetStringFieldValue(model.QuestionAnswerGuid) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.QuestionSn) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeSn) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.UserAnswer) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.RightAnswer) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Score) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.AnswerDatetime) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDatetime) + "");
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.MAC) + "");
            strSql.Append(")");
            return (strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        static string UpdateSqlForValue(tblQuestionAnswerDetails model, string strWhere = null)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails set ");

            // All nine non-ID columns are set, including QuestionAnswerGuid. A model property left
            // unset is still written, as whatever the helper returns for it.
            strSql.Append("QuestionAnswerGuid = " + SetFieldValue.GetStringFieldValue(model.QuestionAnswerGuid) + "");
            strSql.Append(",QuestionSn = " + SetFieldValue.GetStringFieldValue(model.QuestionSn) + "");
            strSql.Append(",EmployeeSn = " + SetFieldValue.GetStringFieldValue(model.EmployeeSn) + "");
            strSql.Append(",UserAnswer = " + SetFieldValue.GetStringFieldValue(model.UserAnswer) + "");
            strSql.Append(",RightAnswer = " + SetFieldValue.GetStringFieldValue(model.RightAnswer) + "");
            strSql.Append(",Score = " + SetFieldValue.GetStringFieldValue(model.Score) + "");
            strSql.Append(",AnswerDatetime = " + SetFieldValue.GetStringFieldValue(model.AnswerDatetime) + "");
            strSql.Append(",InsertDatetime = " + SetFieldValue.GetStringFieldValue(model.InsertDatetime) + "");
            strSql.Append(",MAC = " + SetFieldValue.GetStringFieldValue(model.MAC) + "");
    
            // With strWhere null, the row is matched by model.ID; for example, ID 7 gives "where
            // ID=" followed by the helper's text for 7. InsertUpdateSqlForValue(model) passes its
            // own guid-and-question condition instead. In that case model.ID is ignored and every
            // row matching that pair is updated.
            strSql.Append(" where  " + (strWhere ?? "ID=" + SetFieldValue.GetStringFieldValue(model.ID)));
            return (strSql.ToString());
        }
        static tblQuestionAnswerDetails GetModel(System.Data.Common.DbDataReader reader)
        {
            // The reader must already be positioned on a row by Read, as GetModel(int) does before
            // calling this. A null or closed reader gives null. Every column named below must be
            // present in the result set, or the indexer throws.
            if (reader != null && !reader.IsClosed)
            {
                tblQuestionAnswerDetails model = new tblQuestionAnswerDetails();
         
                // A DBNull column is skipped, leaving the property at its type's default value.
                if (!(reader["ID"] is DBNull))
                {
                    model.ID = Convert.ToInt32(reader["ID"]);
                }
                if (!(reader["QuestionAnswerGuid"] is DBNull))
                {
                    model.QuestionAnswerGuid = Convert.ToString(reader["QuestionAnswerGuid"]);
                }
                if (!(reader["QuestionSn"] is DBNull))
                {
                    model.QuestionSn = Convert.ToString(reader["QuestionSn"]);
                }
                if (!(reader["EmployeeSn"] is DBNull))
                {
                    model.EmployeeSn = Convert.ToString(reader["EmployeeSn"]);
                }
                if (!(reader["UserAnswer"] is DBNull))
                {
                    model.UserAnswer = Convert.ToString(reader["UserAnswer"]);
                }
                if (!(reader["RightAnswer"] is DBNull))
                {
                    model.RightAnswer = Convert.ToString(reader["RightAnswer"]);
                }
                if (!(reader["Score"] is DBNull))
                {
                    // If Score comes back as a wider number outside the Int32 range,
                    // Convert.ToInt32 throws an OverflowException.
                    model.Score = Convert.ToInt32(reader["Score"]);
                }
                if (!(reader["AnswerDatetime"] is DBNull))
                {
                    model.AnswerDatetime = Convert.ToDateTime(reader["AnswerDatetime"]);
                }
                if (!(reader["InsertDatetime"] is DBNull))
                {
                    model.InsertDatetime = Convert.ToDateTime(reader["InsertDatetime"]);
                }
                if (!(reader["MAC"] is DBNull))
                {
                    model.MAC = Convert.ToString(reader["MAC"]);
                }

                return model;
            }
            return null;
        }
        public static List<tblQuestionAnswerDetails> GetModel(DataTable dt)
        {
            // Maps one model per row with the same column rules as the reader version. An empty
            // table gives an empty list, not null, and extra columns such as the key alias are
            // ignored.
            List<tblQuestionAnswerDetails> list = new List<tblQuestionAnswerDetails>();
            foreach (DataRow row in dt.Rows)
            {
                tblQuestionAnswerDetails model = new tblQuestionAnswerDetails();
                if (!(row["ID"] is DBNull))
                {
                    model.ID = Convert.ToInt32(row["ID"]);
                }
                if (!(row["QuestionAnswerGuid"] is DBNull))
                {
                    model.QuestionAnswerGuid = Convert.ToString(row["QuestionAnswerGuid"]);
                }
                if (!(row["QuestionSn"] is DBNull))
                {
                    model.QuestionSn = Convert.ToString(row["QuestionSn"]);
                }
                if (!(row["EmployeeSn"] is DBNull))
                {
                    model.EmployeeSn = Convert.ToString(row["EmployeeSn"]);
                }
                if (!(row["UserAnswer"] is DBNull))
                {
                    model.UserAnswer = Convert.ToString(row["UserAnswer"]);
                }
                if (!(row["RightAnswer"] is DBNull))
                {
                    model.RightAnswer = Convert.ToString(row["RightAnswer"]);
                }
                if (!(row["Score"] is DBNull))
                {
                    model.Score = Convert.ToInt32(row["Score"]);
                }
                if (!(row["AnswerDatetime"] is DBNull))
                {
                    model.AnswerDatetime = Convert.ToDateTime(row["AnswerDatetime"]);
                }
                if (!(row["InsertDatetime"] is DBNull))
                {
                    model.InsertDatetime = Convert.ToDateTime(row["InsertDatetime"]);
                }
                if (!(row["MAC"] is DBNull))
                {
                    model.MAC = Convert.ToString(row["MAC"]);
                }
                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static tblQuestionAnswerDetails GetModel(int ID)
        {
            tblQuestionAnswerDetails model;
            // The integer is written inside quotes, so ID 42 produces where  ID='42'.
            System.Data.Common.DbDataReader dr = JDBGeneral.DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails where  ID='" + ID + "'");
            // Only the first row is used, and null is returned when there is none. The reader is
            // closed and disposed after mapping, so the returned model does not depend on it.
            if (dr.Read())
            {
                model = GetModel(dr);
            }
            else
            {
                model = null;
            }
            dr.Close();
            dr.Dispose();
            return model;
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static List<tblQuestionAnswerDetails> GetModelFilter(string yhid, string strWhere)
        {
            List<tblQuestionAnswerDetails> list = new List<tblQuestionAnswerDetails>();
            // ID is also returned under the alias key. strWhere is appended as is after the yhid
            // test, so it has to begin with a connective such as "and" or be empty. In yhid,
            // single quotes are doubled, and null is treated as an empty string.
            DataTable dt = JDBGeneral.DbHelper.Query("select ID as [key],* from " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails where 1 = 1 and zt = 0 and yhid='" + (yhid ?? "").Replace("'", "''") + "' " + strWhere).Tables[0];
            dt.Dispose();
            // When no rows match, the freshly created empty list is returned.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int ID)
        {
            // A null scalar gives false; otherwise the result is true only when the count is above
            // zero.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(1) from " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails where  ID='" + ID + "'");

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

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(tblQuestionAnswerDetails model)
        {
            StringBuilder strSql = new StringBuilder();

            // One insert statement is built and executed on its own.
            strSql.Append(AddSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(List<tblQuestionAnswerDetails> List)
        {
            ArrayList strSql = new ArrayList();
            
            try
            {
                // Every statement is built first and then handed to ExecuteSqlTran in a single
                // call, in list order. An empty list passes an empty ArrayList.
                foreach (tblQuestionAnswerDetails model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(tblQuestionAnswerDetails model)
        {
            StringBuilder strSql = new StringBuilder();
            // Matches the row by model.ID, since no condition is passed to the builder.
            strSql.Append(UpdateSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(List<tblQuestionAnswerDetails> List)
        {
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (tblQuestionAnswerDetails model in List)
                {
                    // Each model is matched by its own ID, and the statements are passed together
                    // to ExecuteSqlTran in list order.
                    strSql.Add(UpdateSqlForValue(model));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static string AddSql(tblQuestionAnswerDetails model)
        {
            // Returns the insert text without executing it, so the caller can run it together with
            // other statements.
            return AddSqlForValue(model);
        }
        public static ArrayList AddSql(List<tblQuestionAnswerDetails> List)
        {
            // Returns one statement per model in list order; nothing is executed here.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (tblQuestionAnswerDetails model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strSql;
        }
        public static string UpdateSql(tblQuestionAnswerDetails model)
        {
            // Returns update text keyed on model.ID without executing it.
            return UpdateSqlForValue(model);
        }
        public static ArrayList UpdateSql(List<tblQuestionAnswerDetails> List)
        {
            // Returns one ID-keyed update per model in list order; nothing is executed here.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (tblQuestionAnswerDetails model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strSql;
        }
        public static string InsertUpdateSqlForValue(tblQuestionAnswerDetails model)
        {
            // A null model gives an empty string instead of a statement.
            if (model == null) return string.Empty;
            StringBuilder strSql = new StringBuilder();
            // The row is identified by the guid and question pair rather than by ID. Quotes are
            // doubled, and null counts as empty; for example, guid a'b with QuestionSn Q1 gives
            // QuestionAnswerGuid='a''b' and QuestionSn='Q1'.
            string strWhere = "QuestionAnswerGuid='" + (model.QuestionAnswerGuid ?? "").Replace("'", "''") + "' and QuestionSn='" + (model.QuestionSn ?? "").Replace("'", "''") + "'";
            // Produces one IF EXISTS ... BEGIN update END ELSE BEGIN insert END batch. The server
            // chooses between update and insert when the text runs, not this method.
            strSql.Append("IF EXISTS(SELECT QuestionAnswerGuid FROM " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails where " + strWhere + ")");
            strSql.Append(" BEGIN ");
            strSql.Append(UpdateSqlForValue(model, strWhere));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }
        public static string InsertUpdateSqlForValue(List<tblQuestionAnswerDetails> List)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (tblQuestionAnswerDetails model in List)
            {
                // This version tests by model.ID together with zt=0, so a row with that ID but a
                // different zt value takes the insert branch. The update inside it is also keyed
                // on ID.
                strSql.Append("IF EXISTS(SELECT QuestionAnswerGuid FROM " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblQuestionAnswerDetails where 1=1 and zt=0 and ID='" + model.ID + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Each block ends with a semicolon so the blocks stay separate when concatenated.
                strSql.Append(" END;");
            }
            // Trim removes the final semicolon, and an empty list gives an empty string.
            return strSql.ToString().Trim(';');
        }
    }
}
