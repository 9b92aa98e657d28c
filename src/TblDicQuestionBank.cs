/*
 * Maps the tblDicQuestionBank table, in the database named by DbHelper._DataBaseRenvora, to
 * DataModels.tblDicQuestionBank objects and back by building SQL text with string concatenation
 * and passing it to DbHelper. Two private builders, AddSqlForValue and UpdateSqlForValue, produce
 * the insert and update statements. The Add, Update, Delete and upsert methods all reuse them,
 * either running the statements at once or returning them for a caller's own batch. Reads go the
 * other way through the GetModel overloads, which copy non-null columns onto a new model. Reads
 * and updates only match rows whose stored zt is 0. Delete sets zt to 1 instead of removing the
 * row, so such rows drop out of every lookup here except the duplicate-number check in
 * ValidChechk.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Newtonsoft.Json;
using eroStandComm;
using JDBGeneral;

namespace DbSql
{
    /// <summary>
    /// tblDicQuestionBank
    /// </summary>
    public class TblDicQuestionBank
    {
        public TblDicQuestionBank()
        { }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null input is returned as null, not as an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region AddSqlForValue

        /// <summary>
        /// 得到插入Sql语句
        /// </summary>
        private static string AddSqlForValue(DataModels.tblDicQuestionBank model)
        {
            // Builds one insert covering all 22 data columns. ID is not in the list, so the
            // database supplies it. Each value comes from SetFieldValue.GetStringFieldValue, so
            // that helper decides how nulls and quoting appear in the text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank(");
            strSql.Append("QuestionBankGuid,QuestionSn,QuestionValidFlag,QuestionGroupGuid,QuestionTypeGuid,Question,RightAnswer,OptionQty,Option0,Option1,Option2,Option3,Option4,Option5,Option6,InsertDatetime,yhid,zt,last_modified,cjczyxm,scrq,scczyxm");

            strSql.Append(")");
            strSql.Append(" values(");
            // The values must stay in exactly the same order as the column list above; adding or
            // moving a column means editing both lists together.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.QuestionBankGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.QuestionSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.QuestionValidFlag));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.QuestionGroupGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.QuestionTypeGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Question));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.RightAnswer));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.OptionQty));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Option0));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Option1));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Option2));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Option3));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Option4));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Option5));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Option6));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyxm));

            strSql.Append(")");
            return strSql.ToString();
        }
        #endregion

        #region UpdateSqlForValue

        /// <summary>
        /// 得到更新Sql语句
        /// </summary>
        private static string UpdateSqlForValue(DataModels.tblDicQuestionBank model)
        {
            // Every column except ID and QuestionBankGuid is overwritten from the model, so a
            // model with unset properties writes their defaults back over the stored values.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank set ");
            strSql.Append(" QuestionSn = " + SetFieldValue.GetStringFieldValue(model.QuestionSn));
            strSql.Append(",QuestionValidFlag = " + SetFieldValue.GetStringFieldValue(model.QuestionValidFlag));
            strSql.Append(",QuestionGroupGuid = " + SetFieldValue.GetStringFieldValue(model.QuestionGroupGuid));
            strSql.Append(",QuestionTypeGuid = " + SetFieldValue.GetStringFieldValue(model.QuestionTypeGuid));
            strSql.Append(",Question = " + SetFieldValue.GetStringFieldValue(model.Question));
            strSql.Append(",RightAnswer = " + SetFieldValue.GetStringFieldValue(model.RightAnswer));
            strSql.Append(",OptionQty = " + SetFieldValue.GetStringFieldValue(model.OptionQty));
            strSql.Append(",Option0 = " + SetFieldValue.GetStringFieldValue(model.Option0));
            strSql.Append(",Option1 = " + SetFieldValue.GetStringFieldValue(model.Option1));
            strSql.Append(",Option2 = " + SetFieldValue.GetStringFieldValue(model.Option2));
            strSql.Append(",Option3 = " + SetFieldValue.GetStringFieldValue(model.Option3));
            strSql.Append(",Option4 = " + SetFieldValue.GetStringFieldValue(model.Option4));
            strSql.Append(",Option5 = " + SetFieldValue.GetStringFieldValue(model.Option5));
            strSql.Append(",Option6 = " + SetFieldValue.GetStringFieldValue(model.Option6));
            strSql.Append(",InsertDatetime = " + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append(",yhid = " + SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(",cjczyxm = " + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + SetFieldValue.GetStringFieldValue(model.scczyxm));

            // The where clause tests the stored zt, not the model's. A row already marked with
            // zt=1 is left untouched, but Delete can still flip a live row because its stored zt
            // is 0 when this statement runs.
            strSql.Append(" where 1=1 and zt= 0 and QuestionBankGuid=" + SetFieldValue.GetStringFieldValue(model.QuestionBankGuid) + "");
            return strSql.ToString();
        }

		#endregion

		#region GetModel
		/// <summary>
		/// 得到一个Model.
		/// </summary>
        private static DataModels.tblDicQuestionBank GetModel(DbDataReader reader)
        {
            // Reads only the reader's current row and does not advance it, so the caller must
            // already have called Read. A null or closed reader yields null instead of a model.
            if (reader != null)
            {
                if (!reader.IsClosed)
                {
                    DataModels.tblDicQuestionBank model = new DataModels.tblDicQuestionBank();
                    // A DBNull column is skipped, so the property keeps whatever default the
                    // model's constructor gives it rather than being set to null.
                    if (reader["ID"] is DBNull) { }
                    else { model.ID = Convert.ToInt32(reader["ID"]); }
                    if (reader["QuestionBankGuid"] is DBNull) { }
                    else { model.QuestionBankGuid = Convert.ToString(reader["QuestionBankGuid"]); }
                    if (reader["QuestionSn"] is DBNull) { }
                    else { model.QuestionSn = Convert.ToString(reader["QuestionSn"]); }
                    if (reader["QuestionValidFlag"] is DBNull) { }
                    else { model.QuestionValidFlag = Convert.ToInt32(reader["QuestionValidFlag"]); }
                    if (reader["QuestionGroupGuid"] is DBNull) { }
                    else { model.QuestionGroupGuid = Convert.ToString(reader["QuestionGroupGuid"]); }
                    if (reader["QuestionTypeGuid"] is DBNull) { }
                    else { model.QuestionTypeGuid = Convert.ToString(reader["QuestionTypeGuid"]); }
                    if (reader["Question"] is DBNull) { }
                    else { model.Question = Convert.ToString(reader["Question"]); }
                    if (reader["RightAnswer"] is DBNull) { }
                    else { model.RightAnswer = Convert.ToString(reader["RightAnswer"]); }
                    if (reader["OptionQty"] is DBNull) { }
                    else { model.OptionQty = Convert.ToInt32(reader["OptionQty"]); }
                    if (reader["Option0"] is DBNull) { }
                    else { model.Option0 = Convert.ToString(reader["Option0"]); }
                    if (reader["Option1"] is DBNull) { }
                    else { model.Option1 = Convert.ToString(reader["Option1"]); }
                    if (reader["Option2"] is DBNull) { }
                    else { model.Option2 = Convert.ToString(reader["Option2"]); }
                    if (reader["Option3"] is DBNull) { }
                    else { model.Option3 = Convert.ToString(reader["Option3"]); }
                    if (reader["Option4"] is DBNull) { }
                    else { model.Option4 = Convert.ToString(reader["Option4"]); }
                    if (reader["Option5"] is DBNull) { }
                    else { model.Option5 = Convert.ToString(reader["Option5"]); }
                    if (reader["Option6"] is DBNull) { }
                    else { model.Option6 = Convert.ToString(reader["Option6"]); }
                    if (reader["InsertDatetime"] is DBNull) { }
                    else { model.InsertDatetime = (DateTime?)Convert.ToDateTime(reader["InsertDatetime"]); }
                    if (reader["yhid"] is DBNull) { }
                    else { model.yhid = Convert.ToString(reader["yhid"]); }
                    if (reader["zt"] is DBNull) { }
                    else { model.zt = Convert.ToByte(reader["zt"]); }
                    if (reader["last_modified"] is DBNull) { }
                    else { model.last_modified = Convert.ToDateTime(reader["last_modified"]); }
                    if (reader["cjczyxm"] is DBNull) { }
                    else { model.cjczyxm = Convert.ToString(reader["cjczyxm"]); }
                    if (reader["scrq"] is DBNull) { }
                    else { model.scrq = (DateTime?)Convert.ToDateTime(reader["scrq"]); }
                    if (reader["scczyxm"] is DBNull) { }
                    else { model.scczyxm = (DateTime?)Convert.ToDateTime(reader["scczyxm"]); }
                    return model;
                }
            }
            return null;
        }

        /// <summary>
        /// Does the same column-by-column copy as the reader overload, but for every row of an
        /// in-memory table. An empty table gives an empty list, not null. The table must contain
        /// every column named below, or the indexer throws.
        /// </summary>
        public static List<DataModels.tblDicQuestionBank> GetModel(DataTable dt)
        {
            List<DataModels.tblDicQuestionBank> list = new List<DataModels.tblDicQuestionBank>();
            foreach (DataRow row in dt.Rows)
            {
                DataModels.tblDicQuestionBank model = new DataModels.tblDicQuestionBank();
                if (row["ID"] is DBNull) { }
                else { model.ID = Convert.ToInt32(row["ID"]); }
                if (row["QuestionBankGuid"] is DBNull) { }
                else { model.QuestionBankGuid = Convert.ToString(row["QuestionBankGuid"]); }
                if (row["QuestionSn"] is DBNull) { }
                else { model.QuestionSn = Convert.ToString(row["QuestionSn"]); }
                if (row["QuestionValidFlag"] is DBNull) { }
                else { model.QuestionValidFlag = Convert.ToInt32(row["QuestionValidFlag"]); }
                if (row["QuestionGroupGuid"] is DBNull) { }
                else { model.QuestionGroupGuid = Convert.ToString(row["QuestionGroupGuid"]); }
                if (row["QuestionTypeGuid"] is DBNull) { }
                else { model.QuestionTypeGuid = Convert.ToString(row["QuestionTypeGuid"]); }
                if (row["Question"] is DBNull) { }
                else { model.Question = Convert.ToString(row["Question"]); }
                if (row["RightAnswer"] is DBNull) { }
                else { model.RightAnswer = Convert.ToString(row["RightAnswer"]); }
                if (row["OptionQty"] is DBNull) { }
                else { model.OptionQty = Convert.ToInt32(row["OptionQty"]); }
                if (row["Option0"] is DBNull) { }
                else { model.Option0 = Convert.ToString(row["Option0"]); }
                if (row["Option1"] is DBNull) { }
                else { model.Option1 = Convert.ToString(row["Option1"]); }
                if (row["Option2"] is DBNull) { }
                else { model.Option2 = Convert.ToString(row["Option2"]); }
                if (row["Option3"] is DBNull) { }
                else { model.Option3 = Convert.ToString(row["Option3"]); }
                if (row["Option4"] is DBNull) { }
                else { model.Option4 = Convert.ToString(row["Option4"]); }
                if (row["Option5"] is DBNull) { }
                else { model.Option5 = Convert.ToString(row["Option5"]); }
                if (row["Option6"] is DBNull) { }
                else { model.Option6 = Convert.ToString(row["Option6"]); }
                if (row["InsertDatetime"] is DBNull) { }
                else { model.InsertDatetime = (DateTime?)Convert.ToDateTime(row["InsertDatetime"]); }
                if (row["yhid"] is DBNull) { }
                else { model.yhid = Convert.ToString(row["yhid"]); }
                if (row["zt"] is DBNull) { }
                else { model.zt = Convert.ToByte(row["zt"]); }
                if (row["last_modified"] is DBNull) { }
                else { model.last_modified = Convert.ToDateTime(row["last_modified"]); }
                if (row["cjczyxm"] is DBNull) { }
                else { model.cjczyxm = Convert.ToString(row["cjczyxm"]); }
                if (row["scrq"] is DBNull) { }
                else { model.scrq = (DateTime?)Convert.ToDateTime(row["scrq"]); }
                if (row["scczyxm"] is DBNull) { }
                else { model.scczyxm = (DateTime?)Convert.ToDateTime(row["scczyxm"]); }
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// Looks up one live row (zt=0) by QuestionBankGuid. It returns null when nothing matches
        /// or the row carries zt=1.
        /// </summary>
        public static DataModels.tblDicQuestionBank GetModel(string QuestionBankGuid)
        {
			DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank where 1 = 1 and zt = 0 and QuestionBankGuid='" + EscapeSql(QuestionBankGuid) + "'");
            DataModels.tblDicQuestionBank model;
            try
            {
                // Only the first matching row is used; any further rows with the same guid are
                // ignored.
                if (reader.Read())
                {
                    model = GetModel(reader);
                }
                else
                {
                    model = null;
                }
            }
            finally
            {
                // The finally block closes and disposes the reader even if GetModel throws partway
                // through a column conversion.
                reader.Close();
                reader.Dispose();
            }
            return model;
        }
        /// <summary>
        /// Returns the live rows for one yhid. strWhere is appended verbatim after a space, so it
        /// must be a complete SQL continuation such as "and QuestionSn='12'", or an empty string.
        /// </summary>
        public static List<DataModels.tblDicQuestionBank> GetModelFilter(string yhid, string strWhere)
        {
            List<DataModels.tblDicQuestionBank> list = new List<DataModels.tblDicQuestionBank>();
            // The extra column aliased as [key] is added to the result, but GetModel(DataTable)
            // never reads it, so it does not reach the returned models.
            DataTable dt = DbHelper.Query("select QuestionBankGuid as [key],* from " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            // When no rows match, the empty list created above is returned instead of null.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string QuestionBankGuid)
		{
            // Returns true only when GetSingle gives back a non-null value that converts to an
            // integer greater than zero. A null result, meaning no live row, gives false.
            object obj = DbHelper.GetSingle("select * from " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank where 1 = 1 and zt = 0 and QuestionBankGuid='" + EscapeSql(QuestionBankGuid) + "'");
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
		#endregion

		#region Add
        /// <summary>
        /// Builds the insert text and runs it at once as a single statement.
        /// </summary>
        public static void Add(DataModels.tblDicQuestionBank model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// Collects one insert per model and passes the whole batch to DbHelper.ExecuteSqlTran in a
        /// single call. An empty list still results in that call, with no statements in the batch.
        /// </summary>
        public static void Add(List<DataModels.tblDicQuestionBank> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblDicQuestionBank model in List)
                {
                    strSqlList.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(strSqlList);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
		#endregion

		#region Update
        /// <summary>
        /// Runs a single update keyed on QuestionBankGuid. It has no effect if the stored row is
        /// missing or already has zt=1.
        /// </summary>
        public static void Update(DataModels.tblDicQuestionBank model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// Collects one update per model, in list order, and hands the batch to
        /// DbHelper.ExecuteSqlTran in one call.
        /// </summary>
        public static void Update(List<DataModels.tblDicQuestionBank> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblDicQuestionBank model in List)
                {
                    strSqlList.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(strSqlList);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region AddOrUpdate

        /// <summary>
        /// Returns the insert text without running it, so a caller can mix it with statements for
        /// other tables in its own batch.
        /// </summary>
        public static string AddSql(DataModels.tblDicQuestionBank model)
        {
            return AddSqlForValue(model);
        }
        public static ArrayList AddSql(List<DataModels.tblDicQuestionBank> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblDicQuestionBank model in List)
                {
                    strSqlList.Add(AddSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return strSqlList;
        }
        /// <summary>
        /// Returns the update text without running it, for the same kind of caller-built batch as
        /// AddSql.
        /// </summary>
        public static string UpdateSql(DataModels.tblDicQuestionBank model)
        {
            return UpdateSqlForValue(model);
        }
        public static ArrayList UpdateSql(List<DataModels.tblDicQuestionBank> List)
        {
            ArrayList strSqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblDicQuestionBank model in List)
                {
                    strSqlList.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return strSqlList;
        }

        /// <summary>
        /// Produces an upsert: the update runs when a live row with this guid exists, and the
        /// insert runs otherwise. A row with the same guid but zt=1 does not count as existing, so
        /// it falls to the insert branch. A null model yields an empty string.
        /// </summary>
        public static string InsertUpdateSqlForValue(DataModels.tblDicQuestionBank model)
        {
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank where 1=1 and zt=0 and QuestionBankGuid='" + EscapeSql(model.QuestionBankGuid) + "')");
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
        /// Joins one IF/ELSE upsert block per model. Unlike the single-model overload, it does not
        /// check list items for null.
        /// </summary>
        public static string InsertUpdateSqlForValue(List<DataModels.tblDicQuestionBank> List)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (DataModels.tblDicQuestionBank model in List)
            {
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank where 1=1 and zt=0 and QuestionBankGuid='" + EscapeSql(model.QuestionBankGuid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }
            // Each block ends with "END;", and Trim strips only the last trailing semicolon. For
            // two models the result is "IF ... END;IF ... END", and an empty list gives an empty
            // string.
            return strSql.ToString().Trim(';');
        }
        #endregion

		#region Delete

        /// <summary>
        /// Performs a soft delete: it loads the live row, sets zt to 1, stamps last_modified, and
        /// writes the whole row back through Update. An unknown or already-deleted guid does
        /// nothing.
        /// </summary>
        public static void Delete(string QuestionBankGuid)
		{
            DataModels.tblDicQuestionBank model = GetModel(QuestionBankGuid);
            if (model != null)
            {
                model.zt = 1;
                model.last_modified = DateTime.Now;
                Update(model);
            }
		}
        /// <summary>
        /// Marks each model passed in as deleted and runs all the updates in one ExecuteSqlTran
        /// batch. The caller's model objects are changed in place, and every column is written from
        /// the models, not reloaded from the database.
        /// </summary>
        public static void Delete(List<DataModels.tblDicQuestionBank> List)
		{
			ArrayList strSqlList = new ArrayList();
			try
			{
				foreach(DataModels.tblDicQuestionBank model in List)
				{
                    model.zt = 1;
                    model.last_modified = DateTime.Now;
                    strSqlList.Add(UpdateSql(model));
				}
				DbHelper.ExecuteSqlTran(strSqlList);
			}
			catch(Exception e)
			{
				throw e;
			}
		}


		#endregion


        /// <summary>
        /// Checks a model before it is saved by building one combined error text. The method
        /// returns true only when no check adds anything to errmsg. needanser controls whether an
        /// empty RightAnswer counts as an error.
        /// </summary>
        public static bool ValidChechk(DataModels.tblDicQuestionBank model, bool needanser,out string errmsg)
        {
            bool valid = false;
            errmsg = string.Empty;
            // The checks do not stop at the first failure, so errmsg can hold several messages one
            // after another.
            if (string.IsNullOrEmpty(model.QuestionGroupGuid))
            {
                errmsg += "分类不能为空，请从下拉选择中进行选择！</br>"; 
            }
            if (string.IsNullOrEmpty(model.QuestionTypeGuid))
            {
                errmsg += "题型不能为空，请从下拉选择中进行选择！</br>";
            }
            if (string.IsNullOrEmpty(model.QuestionSn))
            {
                errmsg += "题号不能为空！</br>";
            }
            else {
                // A question number must be unique within a yhid among rows with a different
                // QuestionBankGuid, so saving the record with its own number again passes. A
                // stored null yhid is compared as the literal given to isnull. There is no zt
                // filter, so numbers held by rows marked with zt=1 still count as taken.
                if (DbHelper.GetSingle("select QuestionBankGuid from " + DbHelper._DataBaseRenvora + @".dbo.tblDicQuestionBank where isnull(yhid,'42010001')='" + EscapeSql(model.yhid) + "' and QuestionSn='" + EscapeSql(model.QuestionSn) + "' and QuestionBankGuid<>'" + EscapeSql(model.QuestionBankGuid) + "'") != null)
                {
                    errmsg += "题号已经存在，题号不能重复！";
                }
            }
            if (string.IsNullOrEmpty(model.Question))
            {
                errmsg += "题目不能为空！</br>";
            }
            if (needanser && string.IsNullOrEmpty(model.RightAnswer))
            {
                errmsg += "参考答案不能为空！";
            }
            // OptionQty equal to DefaultValue.DefaultValueForInt16 is treated as not entered, and
            // the option-slot checks below are then skipped.
            if (model.OptionQty == DefaultValue.DefaultValueForInt16)
            {
                errmsg += "选项数不能为空！</br>";
            }
            else {
                int optionqty = model.OptionQty;
                // The model has exactly seven option properties, Option0 to Option6, so seven is
                // the largest count accepted.
                if (optionqty > 7)
                {
                    errmsg += "选项数不能大于实际录入选项数！";
                }
                else
                {
                    // Slots at or above OptionQty must be empty. For example, with OptionQty 3 the
                    // properties Option3 to Option6 are checked, and a filled Option4 gives "第 5
                    // 选项" because the message counts from 1.
                    for (int i = optionqty; i < 7; i++)
                    {
                        string column="Option"+i.ToString();
                        if(!pub_function.ObjectPropertyIsNullOrEmpty(model,column)){
                            errmsg += "第 "+(i+1).ToString()+" 选项不应设置!</br>";
                        }
                    }
                    // Slots below OptionQty must all be filled. With OptionQty 3, an empty Option1
                    // is reported as option 2. The property is looked up by name through
                    // pub_function.ObjectPropertyIsNullOrEmpty, so renaming an Option property
                    // would break this check.
                    for (int i = 0; i < optionqty; i++)
                    {
                        string column="Option"+i.ToString();
                        if (pub_function.ObjectPropertyIsNullOrEmpty(model, column)){
                            errmsg += "第 " + (i+1).ToString() + " 选项还没有设置!</br>";
                        }
                    }
                }
            }
            // Validity comes only from whether any message was added, so every new check must
            // append to errmsg to have any effect.
            if (string.IsNullOrEmpty(errmsg))
            {
                valid = true;
            }
            else
            {
                valid = false;
            }
            return valid;
        }

    }
}
