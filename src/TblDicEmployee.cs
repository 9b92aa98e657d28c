/*
 * Reads employee rows of tblDicEmployee into tblDicEmployee models and builds T-SQL text for that
 * table by joining strings, with the database name taken from DbHelper._DataBaseRenvora. Two
 * private builders produce the insert and update statements. The public Add/Update methods execute
 * them, the AddSql/UpdateSql methods return them, and the InsertUpdateSqlForValue overloads wrap
 * them in IF EXISTS upserts. The submit methods check required fields and that phone and staff
 * number are unique within one yhid. They then collect the employee upsert and link-table
 * statements into one ArrayList, which goes to DbHelper.ExecuteSqlTranVal and, only when that
 * returns true, to DbHelper.ExecuteSqlTran.
 */
using DataModels;
using eroStandComm;
using JDBGeneral;
using JGeneral;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace DbSql
{
    /// <summary>
    /// TblDicEmployee
    /// </summary>
    public class TblDicEmployee
    {
        public TblDicEmployee()
        { }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
            // becomes O''Neil. Null stays null, and concatenated between two quotes it gives the
            // empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds one INSERT for a single model. ID is not in the column list, so this code never
        /// writes it; GetModel reads it back from stored rows.
        /// </summary>
        private static string AddSqlForValue(tblDicEmployee model)
        {
            StringBuilder strSql = new StringBuilder();
            // The order of this column list must match the order of the values appended below.
            // Adding a column means adding it in both places at the same position.
            strSql.Append("insert into " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee(");
            strSql.Append("EmployeeGuid,EmployeeSn,EmployeeName,CompanyGuid,DepartmentGuid,EmployeeICNo,EmployeeFingerData0,EmployeeFingerData1,EmployeeFingerData2,EmployeeIDCard,EmployeeSex,EmployeeMobilePhone,EmployeeMemo,InsertDatetime,EmployeeTesterMAC,DownloadTesterMAC,EmployeeValid,face_photo_has,face_data_has");
            strSql.Append(")");
            strSql.Append(" values(");
            // No quotes are added here, so each literal is exactly the text returned by
            // SetFieldValue.GetStringFieldValue for that property.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.EmployeeGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeName));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.CompanyGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DepartmentGuid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeICNo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeFingerData0));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeFingerData1));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeFingerData2));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeIDCard));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeSex));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeMobilePhone));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeMemo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeTesterMAC));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DownloadTesterMAC));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeValid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.face_photo_has));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.face_data_has));
            strSql.Append(")");

            return strSql.ToString();
        }

        /// <summary>
        /// Builds one UPDATE that sets every column except ID and EmployeeGuid. strWhere, when
        /// given, replaces the whole condition after WHERE.
        /// </summary>
        private static string UpdateSqlForValue(tblDicEmployee model, string strWhere = null)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee set ");
            strSql.Append(" EmployeeSn = " + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append(",EmployeeName = " + SetFieldValue.GetStringFieldValue(model.EmployeeName));
            strSql.Append(",CompanyGuid = " + SetFieldValue.GetStringFieldValue(model.CompanyGuid));
            strSql.Append(",DepartmentGuid = " + SetFieldValue.GetStringFieldValue(model.DepartmentGuid));
            strSql.Append(",EmployeeICNo = " + SetFieldValue.GetStringFieldValue(model.EmployeeICNo));
            strSql.Append(",EmployeeFingerData0 = " + SetFieldValue.GetStringFieldValue(model.EmployeeFingerData0));
            strSql.Append(",EmployeeFingerData1 = " + SetFieldValue.GetStringFieldValue(model.EmployeeFingerData1));
            strSql.Append(",EmployeeFingerData2 = " + SetFieldValue.GetStringFieldValue(model.EmployeeFingerData2));
            strSql.Append(",EmployeeIDCard = " + SetFieldValue.GetStringFieldValue(model.EmployeeIDCard));
            strSql.Append(",EmployeeSex = " + SetFieldValue.GetStringFieldValue(model.EmployeeSex));
            strSql.Append(",EmployeeMobilePhone = " + SetFieldValue.GetStringFieldValue(model.EmployeeMobilePhone));
            strSql.Append(",EmployeeMemo = " + SetFieldValue.GetStringFieldValue(model.EmployeeMemo));
            strSql.Append(",InsertDatetime = " + SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append(",EmployeeTesterMAC = " + SetFieldValue.GetStringFieldValue(model.EmployeeTesterMAC));
            strSql.Append(",DownloadTesterMAC = " + SetFieldValue.GetStringFieldValue(model.DownloadTesterMAC));
            strSql.Append(",EmployeeValid = " + SetFieldValue.GetStringFieldValue(model.EmployeeValid));
            strSql.Append(",face_photo_has = " + SetFieldValue.GetStringFieldValue(model.face_photo_has));
            strSql.Append(",face_data_has = " + SetFieldValue.GetStringFieldValue(model.face_data_has));
            // With strWhere null the condition is "1=1 and  EmployeeGuid=" plus the formatted
            // guid, so the row is found by the model's own guid. InsertUpdateSqlForValue(List)
            // passes its own EmployeeSn condition instead, and then EmployeeGuid plays no part in
            // choosing the row.
            strSql.Append(" where " + (strWhere ?? "1=1 and  EmployeeGuid=" + SetFieldValue.GetStringFieldValue(model.EmployeeGuid)) + "");

            return strSql.ToString();
        }

        /// <summary>
        /// 由实例取得实例
        /// </summary>
        /// <param name="reader">指定实例</param>
        /// <returns>包含信息的实例</returns>
        private static tblDicEmployee GetModel(DbDataReader reader)
        {
            // The reader must already be positioned on a row by a successful Read(); a null or
            // closed reader gives null instead of a model. Every column named below must be in the
            // result set, which GetModel(string) meets by selecting *.
            if (reader != null && !reader.IsClosed)
            {
                tblDicEmployee model = new tblDicEmployee();
                // A DBNull column is skipped, so the model property keeps its default value rather
                // than being set.
                if (!(reader["ID"] is DBNull))
                {
                    model.ID = Convert.ToInt32(reader["ID"]);
                }
                if (!(reader["EmployeeGuid"] is DBNull))
                {
                    model.EmployeeGuid = Convert.ToString(reader["EmployeeGuid"]);
                }
                if (!(reader["EmployeeSn"] is DBNull))
                {
                    model.EmployeeSn = Convert.ToString(reader["EmployeeSn"]);
                }
                if (!(reader["EmployeeName"] is DBNull))
                {
                    model.EmployeeName = Convert.ToString(reader["EmployeeName"]);
                }
                if (!(reader["CompanyGuid"] is DBNull))
                {
                    model.CompanyGuid = Convert.ToString(reader["CompanyGuid"]);
                }
                if (!(reader["DepartmentGuid"] is DBNull))
                {
                    model.DepartmentGuid = Convert.ToString(reader["DepartmentGuid"]);
                }
                if (!(reader["EmployeeICNo"] is DBNull))
                {
                    model.EmployeeICNo = Convert.ToString(reader["EmployeeICNo"]);
                }
                if (!(reader["EmployeeFingerData0"] is DBNull))
                {
                    model.EmployeeFingerData0 = Convert.ToString(reader["EmployeeFingerData0"]);
                }
                if (!(reader["EmployeeFingerData1"] is DBNull))
                {
                    model.EmployeeFingerData1 = Convert.ToString(reader["EmployeeFingerData1"]);
                }
                if (!(reader["EmployeeFingerData2"] is DBNull))
                {
                    model.EmployeeFingerData2 = Convert.ToString(reader["EmployeeFingerData2"]);
                }
                if (!(reader["EmployeeIDCard"] is DBNull))
                {
                    model.EmployeeIDCard = Convert.ToString(reader["EmployeeIDCard"]);
                }
                if (!(reader["EmployeeSex"] is DBNull))
                {
                    model.EmployeeSex = Convert.ToString(reader["EmployeeSex"]);
                }
                if (!(reader["EmployeeMobilePhone"] is DBNull))
                {
                    model.EmployeeMobilePhone = Convert.ToString(reader["EmployeeMobilePhone"]);
                }
                if (!(reader["EmployeeMemo"] is DBNull))
                {
                    model.EmployeeMemo = Convert.ToString(reader["EmployeeMemo"]);
                }
                if (!(reader["InsertDatetime"] is DBNull))
                {
                    // InsertDatetime is read with Convert.ToDateTime, and the three flag columns
                    // further down with Convert.ToBoolean. All other columns are read as strings.
                    model.InsertDatetime = Convert.ToDateTime(reader["InsertDatetime"]);
                }
                if (!(reader["EmployeeTesterMAC"] is DBNull))
                {
                    model.EmployeeTesterMAC = Convert.ToString(reader["EmployeeTesterMAC"]);
                }
                if (!(reader["DownloadTesterMAC"] is DBNull))
                {
                    model.DownloadTesterMAC = Convert.ToString(reader["DownloadTesterMAC"]);
                }
                if (!(reader["EmployeeValid"] is DBNull))
                {
                    model.EmployeeValid = Convert.ToBoolean(reader["EmployeeValid"]);
                }
                if (!(reader["face_photo_has"] is DBNull))
                {
                    model.face_photo_has = Convert.ToBoolean(reader["face_photo_has"]);
                }
                if (!(reader["face_data_has"] is DBNull))
                {
                    model.face_data_has = Convert.ToBoolean(reader["face_data_has"]);
                }

                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 由 结果集合取得实例集合
        /// </summary>
        /// <param name="dt">指定结果集合</param>
        /// <returns>包含信息的实例集合</returns>
        public static List<tblDicEmployee> GetModel(DataTable dt)
        {
            // Gives an empty list when the table has no rows. dt itself must not be null, since
            // dt.Rows is read directly.
            List<tblDicEmployee> Models = new List<tblDicEmployee>();

            // Only the listed columns are read, so extra columns such as the [key] alias added by
            // GetModelFilter are ignored. Each listed column must exist in the table.
            foreach (DataRow row in dt.Rows)
            {
                tblDicEmployee model = new tblDicEmployee();
                if (!(row["ID"] is DBNull))
                {
                    model.ID = Convert.ToInt32(row["ID"]);
                }
                if (!(row["EmployeeGuid"] is DBNull))
                {
                    model.EmployeeGuid = Convert.ToString(row["EmployeeGuid"]);
                }
                if (!(row["EmployeeSn"] is DBNull))
                {
                    model.EmployeeSn = Convert.ToString(row["EmployeeSn"]);
                }
                if (!(row["EmployeeName"] is DBNull))
                {
                    model.EmployeeName = Convert.ToString(row["EmployeeName"]);
                }
                if (!(row["CompanyGuid"] is DBNull))
                {
                    model.CompanyGuid = Convert.ToString(row["CompanyGuid"]);
                }
                if (!(row["DepartmentGuid"] is DBNull))
                {
                    model.DepartmentGuid = Convert.ToString(row["DepartmentGuid"]);
                }
                if (!(row["EmployeeICNo"] is DBNull))
                {
                    model.EmployeeICNo = Convert.ToString(row["EmployeeICNo"]);
                }
                if (!(row["EmployeeFingerData0"] is DBNull))
                {
                    model.EmployeeFingerData0 = Convert.ToString(row["EmployeeFingerData0"]);
                }
                if (!(row["EmployeeFingerData1"] is DBNull))
                {
                    model.EmployeeFingerData1 = Convert.ToString(row["EmployeeFingerData1"]);
                }
                if (!(row["EmployeeFingerData2"] is DBNull))
                {
                    model.EmployeeFingerData2 = Convert.ToString(row["EmployeeFingerData2"]);
                }
                if (!(row["EmployeeIDCard"] is DBNull))
                {
                    model.EmployeeIDCard = Convert.ToString(row["EmployeeIDCard"]);
                }
                if (!(row["EmployeeSex"] is DBNull))
                {
                    model.EmployeeSex = Convert.ToString(row["EmployeeSex"]);
                }
                if (!(row["EmployeeMobilePhone"] is DBNull))
                {
                    model.EmployeeMobilePhone = Convert.ToString(row["EmployeeMobilePhone"]);
                }
                if (!(row["EmployeeMemo"] is DBNull))
                {
                    model.EmployeeMemo = Convert.ToString(row["EmployeeMemo"]);
                }
                if (!(row["InsertDatetime"] is DBNull))
                {
                    model.InsertDatetime = Convert.ToDateTime(row["InsertDatetime"]);
                }
                if (!(row["EmployeeTesterMAC"] is DBNull))
                {
                    model.EmployeeTesterMAC = Convert.ToString(row["EmployeeTesterMAC"]);
                }
                if (!(row["DownloadTesterMAC"] is DBNull))
                {
                    model.DownloadTesterMAC = Convert.ToString(row["DownloadTesterMAC"]);
                }
                if (!(row["EmployeeValid"] is DBNull))
                {
                    model.EmployeeValid = Convert.ToBoolean(row["EmployeeValid"]);
                }
                if (!(row["face_photo_has"] is DBNull))
                {
                    model.face_photo_has = Convert.ToBoolean(row["face_photo_has"]);
                }
                if (!(row["face_data_has"] is DBNull))
                {
                    model.face_data_has = Convert.ToBoolean(row["face_data_has"]);
                }

                Models.Add(model);
            }

            return Models;
        }

        /// <summary>
        /// Looks up one employee by EmployeeGuid and returns null when no row matches. If several
        /// rows match, only the first one read is used.
        /// </summary>
        public static tblDicEmployee GetModel(string yguid)
        {
            tblDicEmployee ret;

            // yguid is escaped with SqlText and placed inside quotes, so a null guid becomes the
            // literal '' and matches only empty-string guids.
            string sql = "select * from " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee where  EmployeeGuid='" + SqlText(yguid) + "'";

            DbDataReader reader = DbHelper.ExecuteReader(sql);

            if (reader.Read())
            {
                ret = TblDicEmployee.GetModel(reader);
            }
            else
            {
                ret = null;
            }

            // The reader is closed and disposed on both the found and not-found paths before the
            // result is returned.
            reader.Close();
            reader.Dispose();
            return ret;
        }

        /// <summary>
        /// Returns employees filtered by yhid plus extra conditions. strWhere is appended as-is
        /// after the yhid test, so it must be empty or start with a connector such as " and ...".
        /// </summary>
        public static List<tblDicEmployee> GetModelFilter(string yhid, string strWhere)
        {
            List<tblDicEmployee> ret = new List<tblDicEmployee>();

            // EmployeeSn is also selected as a column named key ahead of *. GetModel(DataTable)
            // does not read that column.
            string sql = "select EmployeeSn as [key],* from " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee where 1 = 1 " + " and yhid='" + SqlText(yhid) + "' " + strWhere;

            DataTable dt = DbHelper.Query(sql).Tables[0];

            dt.Dispose();
            // With no rows the initial empty list is returned, so callers never get null.
            if (dt.Rows.Count > 0)
            {
                ret = TblDicEmployee.GetModel(dt);
            }

            return ret;
        }


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string CompanyGuid)
        {
            // Selects whole rows for the company and hands the query to DbHelper.GetSingle, whose
            // result decides the answer below.
            string sql = "select * from " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee where 1 = 1 " + "and CompanyGuid='" + SqlText(CompanyGuid) + "'";

            object obj = DbHelper.GetSingle(sql);
            if (obj == null)
            {
                return false;
            }
            else
            {
                // A null result means false. Otherwise the value is converted with
                // Convert.ToInt32, and only a result above zero gives true.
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
        #region --增--
        /// <summary>
        /// Executes the insert built by AddSqlForValue as a single statement through
        /// DbHelper.ExecuteSql.
        /// </summary>
        public static void Add(tblDicEmployee model)
        {
            StringBuilder strSql = new StringBuilder();
            //复制表信息
            strSql.Append(AddSqlForValue(model));

            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        public static void Add(List<tblDicEmployee> List)
        {
            ArrayList alStrSql = new ArrayList();

            try
            {
                //注入SQL语句
                foreach (tblDicEmployee model in List)
                {
                    //复制表信息
                    alStrSql.Add(AddSqlForValue(model));

                }
                // Builds one insert per model first, then passes the whole list to one
                // ExecuteSqlTran call. An exception while building or executing reaches the
                // caller.
                DbHelper.ExecuteSqlTran(alStrSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region --改--
        /// <summary>
        /// 根据条件修改数据
        /// </summary>
        public static void Update(tblDicEmployee model)
        {
            // Executes the UpdateSqlForValue statement, so the row is matched by the model's
            // EmployeeGuid.
            StringBuilder strSql = new StringBuilder();
            //更新表信息
            strSql.Append(UpdateSqlForValue(model));

            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量修改数据
        /// </summary>
        public static void Update(List<tblDicEmployee> List)
        {
            ArrayList alStrSql = new ArrayList();

            try
            {
                //注入SQL语句
                foreach (tblDicEmployee model in List)
                {
                    //更新表信息
                    alStrSql.Add(UpdateSqlForValue(model));

                }
                // One update per model, each keyed by its own EmployeeGuid, all sent in a single
                // ExecuteSqlTran call.
                DbHelper.ExecuteSqlTran(alStrSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion



        //|---------------|---------------|仅返回添加，修改SQL方法---------------|---------------|

        public static string AddSql(tblDicEmployee model)
        {
            // Returns the insert text without running it, so a caller can put it into its own
            // statement list.
            StringBuilder strSql = new StringBuilder();
            //复制表信息
            strSql.Append(AddSqlForValue(model));

            return strSql.ToString();
        }

        /// <summary>
        /// 返回批量增加数据的SQL语句
        /// </summary>
        public static ArrayList AddSql(List<tblDicEmployee> List)
        {
            // Returns one insert string per model in list order; an empty list gives an empty
            // ArrayList.
            ArrayList alStrSql = new ArrayList();

            try
            {
                //注入SQL语句
                foreach (tblDicEmployee model in List)
                {
                    //复制表信息
                    alStrSql.Add(AddSqlForValue(model));

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return alStrSql;
        }

        /// <summary>
        /// 返回修改数据的SQL语句
        /// </summary>
        public static string UpdateSql(tblDicEmployee model)
        {
            // Returns the update text keyed by EmployeeGuid without running it.
            StringBuilder strSql = new StringBuilder();
            //更新表信息
            strSql.Append(UpdateSqlForValue(model));
            return strSql.ToString();
        }

        /// <summary>
        /// 返回批量修改数据的SQL语句
        /// </summary>
        public static ArrayList UpdateSql(List<tblDicEmployee> List)
        {
            // Returns one update string per model in list order, each keyed by that model's
            // EmployeeGuid.
            ArrayList alStrSql = new ArrayList();

            try
            {
                //注入SQL语句
                foreach (tblDicEmployee model in List)
                {
                    //更新表信息
                    alStrSql.Add(UpdateSqlForValue(model));

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return alStrSql;
        }

        public static string InsertUpdateSqlForValue(tblDicEmployee model)
        {
            // A null model gives an empty string instead of SQL. Callers that add the result to a
            // statement list then add an empty entry.
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            // Upsert keyed on EmployeeGuid. An existing row runs the update, which uses the same
            // guid condition; otherwise the full insert runs.
            strSql.Append("IF EXISTS(SELECT ID FROM " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee where 1=1 and EmployeeGuid='" + SqlText(model.EmployeeGuid) + "')");
            strSql.Append(" BEGIN ");
            strSql.Append(UpdateSqlForValue(model));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }

        public static string InsertUpdateSqlForValue(List<tblDicEmployee> List)
        {
            // Upserts keyed on EmployeeSn, not on guid. An existing row with that staff number
            // gets all columns except ID and EmployeeGuid overwritten, so its guid is kept.
            StringBuilder strSql = new StringBuilder();
            foreach (tblDicEmployee model in List)
            {
                string strWhere = "1=1  and EmployeeSn='" + SqlText(model.EmployeeSn) + "'";
                strSql.Append("IF EXISTS(SELECT ID FROM " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee where " + strWhere + ")");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model, strWhere));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }


            // Every block ends in " END;". Trimming ';' removes only the last one, so two models
            // give "IF ... END;IF ... END", and an empty list gives "".
            return strSql.ToString().Trim(';');
        }

        /// <summary>
        /// 批量执行员工及员工相关操作的APP提交接口
        /// </summary>
        /// <param name="strYtjs">员工可使用的酒测仪列表</param>
        /// <param name="model">员工信息</param>
        /// <param name="mdYg">员工运管信息</param>
        /// <param name="strMsg">错误信息</param>
        /// <returns>是否操作成功</returns>
        public static bool SubmitOneEmployee(string strYtjs, string czyxm, tblDicEmployee model, YgRecord mdYg, out string strMsg)
        {
            // Every missing field adds its own message line, so all problems are reported
            // together. Later steps run only while strMsg is still empty.
            strMsg = string.Empty;
            if (string.IsNullOrEmpty(model.EmployeeName))
            {
                strMsg += "姓名不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(model.EmployeeSex))
            {
                strMsg += "性别不能为空!!<br/>";
            }
            if (string.IsNullOrEmpty(model.EmployeeMobilePhone))
            {
                strMsg += "联系电话不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(model.CompanyGuid))
            {
                strMsg += "所属公司不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(model.EmployeeSn))
            {
                strMsg += "工号不能为空！<br/>";
            }
            // The birth date counts as missing when it equals
            // DefaultValue.DefaultValueForNullDate, the value used here for an unset date.
            if (mdYg.csrq == DefaultValue.DefaultValueForNullDate)
            {
                strMsg += "出生日期不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(strMsg))
            {
                // Looks for another employee, not the one with this EmployeeGuid, that has the
                // same phone or the same staff number. Only employees whose dm_yg row has the same
                // yhid count, and a null yhid compares as the fixed literal in the isnull.
                string strSql = "select EmployeeGuid,CompanyGuid,EmployeeName,EmployeeICNo,EmployeeIDCard,EmployeeMobilePhone,EmployeeSn from " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee empl";
                strSql += " inner join "+DbHelper._DataBaseGalvovia+".dbo.dm_yg ygdm on empl.EmployeeGuid=ygdm.guid and isnull(ygdm.yhid,'42010001')='" + SqlText(mdYg.yhid) + "' ";
                strSql += " where empl.EmployeeGuid<>'" + SqlText(model.EmployeeGuid) + "' and (EmployeeMobilePhone='" + SqlText(model.EmployeeMobilePhone) + "' or EmployeeSn='" + SqlText(model.EmployeeSn) + "')";
                DataSet dsData = DbHelper.Query(strSql);
                dsData.Dispose();
                if (dsData.Tables[0].Rows.Count > 0)
                {
                    // Only the first duplicate's name is reported. Nothing is written when any
                    // duplicate exists.
                    strMsg += "以下信息与 " + dsData.Tables[0].Rows[0]["EmployeeName"].ToString() + " 重复：工号、联系电话，要保持唯一性";
                }
                else
                {
                    // Statement order: employee upsert, then the dm_yg upsert from YgRepository,
                    // then the tester-link statements. All of them are sent together later.
                    ArrayList arrSql = new ArrayList();
                    arrSql.Add(TblDicEmployee.InsertUpdateSqlForValue(model));
                    arrSql.Add(YgRepository.InsertUpdateSqlForValue(mdYg));
                    if (string.IsNullOrEmpty(strYtjs))
                    {
                        // With no testers given, every active link (zt=0) of this employee in
                        // dm_ytjyg is marked removed: zt=1, removal time, and the operator name.
                        arrSql.Add(" update " + DbHelper._DataBaseGalvovia + ".dbo.dm_ytjyg set zt=1 ,scrq=getdate(),scczyxm='" + SqlText(czyxm) + "' where ygid='" + SqlText(mdYg.ygid) + "' and zt=0 ");
                    }
                    else
                    {
                        string[] arrYtj = JGeneral.JString.SplitString(strYtjs, ";");
                        if (arrYtj.Length > 0)
                        {
                            string[] arrGuid = new string[arrYtj.Length];
                            for (int i = 0; i < arrYtj.Length; i++)
                            {
                                // Each piece is expected to look like "G1(Front desk)".
                                // IndexOf('(') is 2 here, so "G1" is kept as the tester guid. A
                                // piece without '(' leaves its slot null.
                                int k = arrYtj[i].IndexOf('(');
                                if (k > -1)
                                {
                                    arrGuid[i] = arrYtj[i].Substring(0, k);
                                }
                            }
                            if (arrGuid.Length > 0)
                            {
                                strSql = string.Empty;
                                StringBuilder sbsql = new StringBuilder();
                                // One base id for this call. bunchid combines it with the loop
                                // index i to give each new link row its own sjid.
                                string strSjid = JDBGeneral.JImportData.GetTableid();
                                for (int i = 0; i < arrGuid.Length; i++)
                                {
                                    // Testers that TblDicAlcoholTester.GetModel cannot find are
                                    // skipped. They get no link and are left out of the keep-list
                                    // below.
                                    DataModels.tblDicAlcoholTester mdYt = TblDicAlcoholTester.GetModel(arrGuid[i],true);
                                    if (mdYt != null)
                                    {
                                        // strSql is reused to collect an OR list of the found
                                        // tester guids, e.g. " ytguid='A' or ytguid='B'", used in
                                        // the deactivation below.
                                        if (string.IsNullOrEmpty(strSql))
                                        {
                                            strSql += " ytguid='" + SqlText(mdYt.AlcoholTesterGuid) + "'";
                                        }
                                        else
                                        {
                                            strSql += " or ytguid='" + SqlText(mdYt.AlcoholTesterGuid) + "'";
                                        }
                                        string strYtjsjid = JDBGeneral.JImportData.bunchid(strSjid, i);
                                        // The insert runs only when no active link for this
                                        // employee and tester exists, so resubmitting the same
                                        // tester does not duplicate it. sbsql is cleared after
                                        // each tester so each link becomes its own list item.
                                        sbsql.Append("if not exists(select sjid from " + DbHelper._DataBaseGalvovia + ".dbo.dm_ytjyg where zt=0 and ygid='" + SqlText(mdYg.ygid) + "' and ytguid='" + SqlText(mdYt.AlcoholTesterGuid) + "')");
                                        sbsql.Append("  insert " + DbHelper._DataBaseGalvovia + ".dbo.dm_ytjyg (sjid,ygid,ytguid,zt,cjrq,cjczyxm,last_modified) values ('" + strYtjsjid + "','" + SqlText(mdYg.ygid) + "','" + SqlText(mdYt.AlcoholTesterGuid) + "',0,getdate(),'" + SqlText(czyxm) + "',getdate()) ;");
                                        arrSql.Add(sbsql.ToString());
                                        sbsql.Clear();
                                    }
                                }
                                // Active links to testers not in the submitted list are
                                // deactivated. If no submitted tester was found, strSql is empty,
                                // this update is not added, and existing links stay as they are.
                                if (!string.IsNullOrEmpty(strSql))
                                {
                                    arrSql.Add(" update " + DbHelper._DataBaseGalvovia + ".dbo.dm_ytjyg set zt=1 ,scrq=getdate(),scczyxm='" + SqlText(czyxm) + "' where ygid='" + SqlText(mdYg.ygid) + "' and zt=0  and not (" + strSql + ")");
                                }
                            }
                        }
                    }
                    string strMsgVal = string.Empty;
                    // Only when ExecuteSqlTranVal returns true is the same list passed to
                    // ExecuteSqlTran. Otherwise its message is added to strMsg, which makes the
                    // method return false.
                    if (DbHelper.ExecuteSqlTranVal(arrSql, ref strMsgVal))
                    {
                        DbHelper.ExecuteSqlTran(arrSql);
                    }
                    else
                    {
                        strMsg += strMsgVal;
                    }
                }
            }
            // Success is judged only by strMsg being empty, whether the failure came from
            // validation, a duplicate or the transaction check.
            if (string.IsNullOrEmpty(strMsg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same validation, duplicate check and employee/dm_yg upserts as SubmitOneEmployee. Here
        /// strYtjs lists vehicle ids for dm_vehyg, and the method can also upsert a photo record
        /// and replace the dm_tz rows.
        /// </summary>
        public static bool SubmitOneygAllinfo(string czyid, string strYtjs, string czyxm, tblDicEmployee model, YgRecord mdYg, PhotoRecord mdZp, List<TzRecord> aRltz, out string strMsg)
        {
            strMsg = string.Empty;
            if (string.IsNullOrEmpty(model.EmployeeName))
            {
                strMsg += "姓名不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(model.EmployeeSex))
            {
                strMsg += "性别不能为空!!<br/>";
            }
            if (string.IsNullOrEmpty(model.EmployeeMobilePhone))
            {
                strMsg += "联系电话不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(model.CompanyGuid))
            {
                strMsg += "所属公司不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(model.EmployeeSn))
            {
                strMsg += "工号不能为空！<br/>";
            }
            if (mdYg.csrq == DefaultValue.DefaultValueForNullDate)
            {
                strMsg += "出生日期不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(strMsg))
            {
                string strSql = "select EmployeeGuid,CompanyGuid,EmployeeName,EmployeeICNo,EmployeeIDCard,EmployeeMobilePhone,EmployeeSn from " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee empl";
                strSql += " inner join " + DbHelper._DataBaseGalvovia + ".dbo.dm_yg ygdm on empl.EmployeeGuid=ygdm.guid and isnull(ygdm.yhid,'42010001')='" + SqlText(mdYg.yhid) + "' ";
                strSql += " where empl.EmployeeGuid<>'" + SqlText(model.EmployeeGuid) + "' and (EmployeeMobilePhone='" + SqlText(model.EmployeeMobilePhone) + "' or EmployeeSn='" + SqlText(model.EmployeeSn) + "')";
                DataSet dsData = DbHelper.Query(strSql);
                dsData.Dispose();
                if (dsData.Tables[0].Rows.Count > 0)
                {
                    strMsg += "以下信息与 " + dsData.Tables[0].Rows[0]["EmployeeName"].ToString() + " 重复：工号、联系电话，要保持唯一性";
                }
                else
                {
                    ArrayList arrSql = new ArrayList();
                    arrSql.Add(TblDicEmployee.InsertUpdateSqlForValue(model));
                    arrSql.Add(YgRepository.InsertUpdateSqlForValue(mdYg));
                    if (string.IsNullOrEmpty(strYtjs))
                    {
                        // With no vehicles given, all of this employee's active dm_vehyg links are
                        // marked removed.
                        arrSql.Add(" update " + DbHelper._DataBaseGalvovia + ".dbo.dm_vehyg set zt=1 ,scrq=getdate(),scczyxm='" + SqlText(czyxm) + "' where ygid='" + SqlText(mdYg.ygid) + "' and zt=0 ");
                    }
                    else
                    {
                        // The pieces are used whole as vehids, with no "(" parsing. The base sjid
                        // is taken for czyid.
                        string[] arrYtj = JGeneral.JString.SplitString(strYtjs, ";");
                        string strSjid = JDBGeneral.JImportData.GetTableid(czyid);
                        // Current vehids from VehygDataAccess.GetVehids are compared with the
                        // submitted ones. Example: current {A,B} and submitted {B,C} insert C,
                        // deactivate A and leave B untouched.
                        List<string> vehidlist= VehygDataAccess.GetVehids(mdYg.ygid);
                        // x starts at 1 and goes up only when an insert is added, so new rows get
                        // sjids bunchid(strSjid,1), bunchid(strSjid,2) and so on, with no gaps
                        // from skipped vehicles.
                        int x = 1;
                        if (arrYtj.Length > 0)
                        {
                            List<string> vehidnewlist = new List<string>();
                            for (int i = 0; i < arrYtj.Length; i++)
                            {
                                vehidnewlist.Add(arrYtj[i]);
                            }
                            foreach(string vehid in vehidnewlist)
                            {
                                if (!vehidlist.Contains(vehid))
                                {
                                    string strYtjsjid = JDBGeneral.JImportData.bunchid(strSjid, x);
                                    x++;
                                    arrSql.Add(" insert " + DbHelper._DataBaseGalvovia + ".dbo.dm_vehyg (sjid,vehid,ygid,adate,aperson,zt,cjrq,cjczyxm,last_modified,unactive) values ('" + strYtjsjid + "','" + SqlText(vehid) + "','" + SqlText(mdYg.ygid) + "',getdate(),'" + SqlText(czyxm) + "',0,getdate(),'" + SqlText(czyxm) + "',getdate(),0) ; ");
                                }
                            }
                            // Each current vehid missing from the submitted list gets its own
                            // update. That update deactivates only the active link for that vehid.
                            if(vehidlist.Count>0)
                            {
                                foreach(string vehid in vehidlist)
                                {
                                    if(!vehidnewlist.Contains(vehid))
                                    {
                                        arrSql.Add(" update " + DbHelper._DataBaseGalvovia + ".dbo.dm_vehyg set zt=1 ,scrq=getdate(),scczyxm='" + SqlText(czyxm) + "' where ygid='" + SqlText(mdYg.ygid) + "' and zt=0 and vehid='" + SqlText(vehid) + "' ;");
                                    }
                                }
                            }
                        }
                    }
                    // The photo upsert is added only when a photo record is passed.
                    if(mdZp!=null)
                    {
                        arrSql.Add(PhotoRecordStore.InsertUpdateSqlForValue(mdZp));
                    }
                    if(aRltz!=null&&aRltz.Count>0)
                    {
                        // This update comes before the TzDataAccess inserts in the list, so it
                        // deactivates the employee's earlier active dm_tz rows and cannot touch
                        // rows the later inserts add.
                        arrSql.Add("update " + DbHelper._DataBaseGalvovia + ".dbo.dm_tz set zt=1,scrq=getdate(),scczyxm='头像保存' where ryid='" + SqlText(mdYg.ygid) + "' and zt=0 ");
                        foreach (DataModels.TzRecord item in aRltz)
                        {
                            arrSql.Add(TzDataAccess.AddSql(item));
                        }
                    }
                    string strMsgVal = string.Empty;
                    // Same check-then-execute step as in SubmitOneEmployee. A failed
                    // ExecuteSqlTranVal adds its message to strMsg and nothing more is sent.
                    if (DbHelper.ExecuteSqlTranVal(arrSql, ref strMsgVal))
                    {
                        DbHelper.ExecuteSqlTran(arrSql);
                    }
                    else
                    {
                        strMsg += strMsgVal;
                    }
                }
            }
            if (string.IsNullOrEmpty(strMsg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the listed employees to company strGsguid and, when the tester is found, adds an
        /// active link from each employee to that one tester. The result and errmsg come from
        /// ExecuteSqlTranVal.
        /// </summary>
        public static bool BatchModiEmployee(string strYtj, string strGsguid, string strYgs, string strCzyxm, out string errmsg)
        {
            // strYtj holds a single "guid(label)" entry, e.g. "G1(Front desk)" gives "G1". Without
            // '(' the guid stays empty.
            int k = strYtj.IndexOf('(');
            string strytguid = string.Empty;
            if (k > -1)
            {
                strytguid = strYtj.Substring(0, k);
            }
            // The employee guids are split on the full-width semicolon "；", not on the ASCII ';'
            // used for tester lists in the submit methods.
            string[] arrguid = JGeneral.JString.SplitString(strYgs, "；");
            string strSjid = JDBGeneral.JImportData.GetTableid();
            DataModels.tblDicAlcoholTester mdYt = TblDicAlcoholTester.GetModel(strytguid, true);
            ArrayList arrSql = new ArrayList();
            for (int i = 0; i < arrguid.Length; i++)
            {
                // The company update is added for every guid, whether or not a tester or dm_yg
                // record is found.
                arrSql.Add(" update " + DbHelper._DataBaseRenvora + ".dbo.tblDicEmployee set CompanyGuid='" + SqlText(strGsguid) + "' where EmployeeGuid='" + SqlText(arrguid[i]) + "' ");
                // Each employee's link sjid is bunchid of the shared base id and the employee's
                // index i.
                string strYtjsjid = JDBGeneral.JImportData.bunchid(strSjid, i);
                if (mdYt != null)
                {
                    // The dm_yg record is looked up per employee guid. Employees without one get
                    // the company change but no tester link.
                    DataModels.YgRecord mdYg = YgRepository.GetModel(arrguid[i], true);
                    if (mdYg != null)
                    {
                        // Inserts the link only when no active (zt=0) link for this employee and
                        // tester already exists, so repeating the batch adds no duplicates.
                        string strYtjsql = "if not exists (select sjid from " + DbHelper._DataBaseGalvovia + ".dbo.dm_ytjyg where ygid='" + SqlText(mdYg.ygid) + "' and ytguid='" + SqlText(mdYt.AlcoholTesterGuid) + "' and zt=0 )";
                        strYtjsql += "  insert " + DbHelper._DataBaseGalvovia + ".dbo.dm_ytjyg (sjid,ygid,ytguid,zt,cjrq,cjczyxm,last_modified) ";
                        strYtjsql += " values ('" + strYtjsjid + "','" + SqlText(mdYg.ygid) + "','" + SqlText(mdYt.AlcoholTesterGuid) + "',0,getdate(),'" + SqlText(strCzyxm) + "',getdate())";
                        arrSql.Add(strYtjsql);
                    }
                }
            }

            errmsg = string.Empty;
            // errmsg is filled by ExecuteSqlTranVal. Only a true result leads to the list being
            // executed and true being returned.
            if (DbHelper.ExecuteSqlTranVal(arrSql, ref errmsg))
            {
                DbHelper.ExecuteSqlTran(arrSql);
                return true;
            }
            else
            {
                return false;
            }

        }

    }
}
