/*
 * Builds T-SQL text for the tblTestData table in the database named by DbHelper._DataBaseRenvora,
 * and maps query results back into DataModels.tblTestData objects. The two private builders,
 * AddSqlForValue and UpdateSqlForValue, write the same 37 columns in the same order. Every insert,
 * update and upsert method reuses them, and either runs the text through DbHelper at once or
 * returns it for a caller to run or combine. Reading goes the other way: GetModel(int) and
 * GetModelFilter query the table and pass a reader or DataTable to the GetModel overloads, which
 * copy each non-null column into a new model. No state is kept between calls; every member apart
 * from the empty constructor is static.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using JDBGeneral;
using System.Collections;
using eroStandComm;
namespace DbSql
{
    /// <summary>
    /// Data-access helper for tblTestData; it has no fields, so callers use the static members
    /// directly and can call them from anywhere without setup.
    /// </summary>
    public class TblTestData
    {
        #region  BasicMethod
        public TblTestData()
        { }
        #region SQL语句生成
     
        /// <summary>
        /// Builds one INSERT statement for the model. ID is not in the column list, so the new
        /// row's ID comes from however the table defines that column. Each value string is the text
        /// SetFieldValue.GetStringFieldValue returns for the property, pasted in as-is.
        /// </summary>
        private static string AddSqlForValue(DataModels.tblTestData model)
        {
            //写sql语句,因为100%的模型都是要作为执行sql的，所以直接在数据访问层就可以生成sql了
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The table name is qualified as database.dbo.tblTestData, so the statement targets
            // that database whatever the connection's current database is.
            strSql.Append("insert into " + DbHelper._DataBaseRenvora + ".dbo.tblTestData(");
            // Values are matched to these columns by position only. If you add, remove or reorder
            // a column here, make the same change in the values list below, in UpdateSqlForValue,
            // and in both GetModel overloads.
            strSql.Append("TestRecNumber,EmployeeSn,EmployeeICNo,TestDatetime,TestValue,TestUnitSn,TestStatusSn,TestTemperature,TestSystolicPressure,TestDiastolicPressure,TestHeartPulse,TestBodyTemperature,TestBreathing,TestBloodOxygen,TestMAC,TestStartupModel,TestMemo,InsertDateTime,TestFaceScore,TestUploaded,SignTypeSn,BodyStatus,BodyStatusDescription,PsychologyStatus,PsychologyStatusDescription,Inspector,InspectionMemo,Reported,DownloadUserName,DiagnosisDoctor,DiagnosisResult,DiagnosisDate,GameValue,GameTotal,Game,EmotionStatusSn,EmotionAnalyse");

            strSql.Append(")");
            strSql.Append(" values(");
            // The first value has no leading comma and each later value starts with one. For
            // example, the first three values come out as v1,v2,v3 inside values(...).
            strSql.Append(SetFieldValue.GetStringFieldValue(model.TestRecNumber));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmployeeICNo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestDatetime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestValue));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestUnitSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestStatusSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestTemperature));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestSystolicPressure));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestDiastolicPressure));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestHeartPulse));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestBodyTemperature));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestBreathing));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestBloodOxygen));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestMAC));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestStartupModel));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestMemo));
            // InsertDateTime is written from the model like every other field, so the inserted row
            // holds whatever the caller put in that property.
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InsertDateTime));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestFaceScore));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.TestUploaded));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.SignTypeSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.BodyStatus));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.BodyStatusDescription));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.PsychologyStatus));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.PsychologyStatusDescription));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Inspector));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.InspectionMemo));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Reported));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DownloadUserName));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DiagnosisDoctor));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DiagnosisResult));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.DiagnosisDate));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.GameValue));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.GameTotal));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.Game));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmotionStatusSn));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.EmotionAnalyse));

            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// Builds one UPDATE that sets all 37 columns from the model, so the model must be fully
        /// loaded. Any property the caller did not fill is still written over the stored value. ID
        /// itself is never set.
        /// </summary>
        private static string UpdateSqlForValue(DataModels.tblTestData model, string strWhere = null)
        {
            //写sql语句,因为100%的模型都是要作为执行sql的，所以直接在数据访问层就可以生成sql了
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The same three-part table name as the insert, so both statements always target the
            // same table.
            strSql.Append("update " + DbHelper._DataBaseRenvora + ".dbo.tblTestData set ");
            strSql.Append("TestRecNumber = " + SetFieldValue.GetStringFieldValue(model.TestRecNumber));
            strSql.Append(",EmployeeSn = " + SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append(",EmployeeICNo = " + SetFieldValue.GetStringFieldValue(model.EmployeeICNo));
            strSql.Append(",TestDatetime = " + SetFieldValue.GetStringFieldValue(model.TestDatetime));
            strSql.Append(",TestValue = " + SetFieldValue.GetStringFieldValue(model.TestValue));
            strSql.Append(",TestUnitSn = " + SetFieldValue.GetStringFieldValue(model.TestUnitSn));
            strSql.Append(",TestStatusSn = " + SetFieldValue.GetStringFieldValue(model.TestStatusSn));
            strSql.Append(",TestTemperature = " + SetFieldValue.GetStringFieldValue(model.TestTemperature));
            strSql.Append(",TestSystolicPressure = " + SetFieldValue.GetStringFieldValue(model.TestSystolicPressure));
            strSql.Append(",TestDiastolicPressure = " + SetFieldValue.GetStringFieldValue(model.TestDiastolicPressure));
            strSql.Append(",TestHeartPulse = " + SetFieldValue.GetStringFieldValue(model.TestHeartPulse));
            strSql.Append(",TestBodyTemperature = " + SetFieldValue.GetStringFieldValue(model.TestBodyTemperature));
            strSql.Append(",TestBreathing = " + SetFieldValue.GetStringFieldValue(model.TestBreathing));
            strSql.Append(",TestBloodOxygen = " + SetFieldValue.GetStringFieldValue(model.TestBloodOxygen));
            strSql.Append(",TestMAC = " + SetFieldValue.GetStringFieldValue(model.TestMAC));
            strSql.Append(",TestStartupModel = " + SetFieldValue.GetStringFieldValue(model.TestStartupModel));
            strSql.Append(",TestMemo = " + SetFieldValue.GetStringFieldValue(model.TestMemo));
            strSql.Append(",InsertDateTime = " + SetFieldValue.GetStringFieldValue(model.InsertDateTime));
            strSql.Append(",TestFaceScore = " + SetFieldValue.GetStringFieldValue(model.TestFaceScore));
            strSql.Append(",TestUploaded = " + SetFieldValue.GetStringFieldValue(model.TestUploaded));
            strSql.Append(",SignTypeSn = " + SetFieldValue.GetStringFieldValue(model.SignTypeSn));
            strSql.Append(",BodyStatus = " + SetFieldValue.GetStringFieldValue(model.BodyStatus));
            strSql.Append(",BodyStatusDescription = " + SetFieldValue.GetStringFieldValue(model.BodyStatusDescription));
            strSql.Append(",PsychologyStatus = " + SetFieldValue.GetStringFieldValue(model.PsychologyStatus));
            strSql.Append(",PsychologyStatusDescription = " + SetFieldValue.GetStringFieldValue(model.PsychologyStatusDescription));
            strSql.Append(",Inspector = " + SetFieldValue.GetStringFieldValue(model.Inspector));
            strSql.Append(",InspectionMemo = " + SetFieldValue.GetStringFieldValue(model.InspectionMemo));
            strSql.Append(",Reported = " + SetFieldValue.GetStringFieldValue(model.Reported));
            strSql.Append(",DownloadUserName = " + SetFieldValue.GetStringFieldValue(model.DownloadUserName));
            strSql.Append(",DiagnosisDoctor = " + SetFieldValue.GetStringFieldValue(model.DiagnosisDoctor));
            strSql.Append(",DiagnosisResult = " + SetFieldValue.GetStringFieldValue(model.DiagnosisResult));
            strSql.Append(",DiagnosisDate = " + SetFieldValue.GetStringFieldValue(model.DiagnosisDate));
            strSql.Append(",GameValue = " + SetFieldValue.GetStringFieldValue(model.GameValue));
            strSql.Append(",GameTotal = " + SetFieldValue.GetStringFieldValue(model.GameTotal));
            strSql.Append(",Game = " + SetFieldValue.GetStringFieldValue(model.Game));
            strSql.Append(",EmotionStatusSn = " + SetFieldValue.GetStringFieldValue(model.EmotionStatusSn));
            strSql.Append(",EmotionAnalyse = " + SetFieldValue.GetStringFieldValue(model.EmotionAnalyse));

            // With no strWhere, the row is chosen by the model's ID, as in "ID=" followed by the
            // text GetStringFieldValue gives for model.ID. A given strWhere is used verbatim, and
            // every row it matches gets the same values.
            strSql.Append(" where " + (strWhere ?? "ID=" + SetFieldValue.GetStringFieldValue(model.ID)+""));
            return strSql.ToString();
        }

        #endregion

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        private static DataModels.tblTestData GetModel(System.Data.Common.DbDataReader reader)
        {
            // Reads only the reader's current row, so the caller must already have called Read and
            // got true. A null or closed reader returns null instead of a model.
            if (reader != null && !reader.IsClosed)
            {
                // A fresh model per call, so a property whose column is DBNull keeps the value the
                // model type starts with.
                DataModels.tblTestData model = new DataModels.tblTestData();

                // Each column is looked up by name. A result set without one of these 38 columns
                // makes the indexer throw, so queries feeding this method select * rather than a
                // column subset.
                if (!(reader["ID"] is System.DBNull))
                {
                    // ID is read back here even though the insert never writes it, so models
                    // loaded through this method carry the key that Update uses.
                    model.ID = Convert.ToInt32(reader["ID"]);
                }


                if (!(reader["TestRecNumber"] is System.DBNull))
                {
                    model.TestRecNumber = Convert.ToInt32(reader["TestRecNumber"]);
                }


                if (!(reader["EmployeeSn"] is System.DBNull))
                {
                    model.EmployeeSn = Convert.ToString(reader["EmployeeSn"]);
                }


                if (!(reader["EmployeeICNo"] is System.DBNull))
                {
                    model.EmployeeICNo = Convert.ToString(reader["EmployeeICNo"]);
                }


                if (!(reader["TestDatetime"] is System.DBNull))
                {
                    // Date columns go through Convert.ToDateTime; the same conversion is used for
                    // InsertDateTime and DiagnosisDate below.
                    model.TestDatetime = Convert.ToDateTime(reader["TestDatetime"]);
                }


                if (!(reader["TestValue"] is System.DBNull))
                {
                    model.TestValue = Convert.ToDecimal(reader["TestValue"]);
                }


                if (!(reader["TestUnitSn"] is System.DBNull))
                {
                    model.TestUnitSn = Convert.ToString(reader["TestUnitSn"]);
                }


                if (!(reader["TestStatusSn"] is System.DBNull))
                {
                    model.TestStatusSn = Convert.ToString(reader["TestStatusSn"]);
                }


                if (!(reader["TestTemperature"] is System.DBNull))
                {
                    model.TestTemperature = Convert.ToDecimal(reader["TestTemperature"]);
                }


                if (!(reader["TestSystolicPressure"] is System.DBNull))
                {
                    model.TestSystolicPressure = Convert.ToInt32(reader["TestSystolicPressure"]);
                }


                if (!(reader["TestDiastolicPressure"] is System.DBNull))
                {
                    model.TestDiastolicPressure = Convert.ToInt32(reader["TestDiastolicPressure"]);
                }


                if (!(reader["TestHeartPulse"] is System.DBNull))
                {
                    model.TestHeartPulse = Convert.ToInt32(reader["TestHeartPulse"]);
                }


                if (!(reader["TestBodyTemperature"] is System.DBNull))
                {
                    model.TestBodyTemperature = Convert.ToDecimal(reader["TestBodyTemperature"]);
                }


                if (!(reader["TestBreathing"] is System.DBNull))
                {
                    model.TestBreathing = Convert.ToInt32(reader["TestBreathing"]);
                }


                if (!(reader["TestBloodOxygen"] is System.DBNull))
                {
                    model.TestBloodOxygen = Convert.ToInt32(reader["TestBloodOxygen"]);
                }


                if (!(reader["TestMAC"] is System.DBNull))
                {
                    model.TestMAC = Convert.ToString(reader["TestMAC"]);
                }


                if (!(reader["TestStartupModel"] is System.DBNull))
                {
                    model.TestStartupModel = Convert.ToInt32(reader["TestStartupModel"]);
                }


                if (!(reader["TestMemo"] is System.DBNull))
                {
                    model.TestMemo = Convert.ToString(reader["TestMemo"]);
                }


                if (!(reader["InsertDateTime"] is System.DBNull))
                {
                    model.InsertDateTime =Convert.ToDateTime(reader["InsertDateTime"]);
                }


                if (!(reader["TestFaceScore"] is System.DBNull))
                {
                    model.TestFaceScore = Convert.ToDecimal(reader["TestFaceScore"]);
                }


                if (!(reader["TestUploaded"] is System.DBNull))
                {
                    // Bit columns such as TestUploaded and Reported are turned into bool with
                    // Convert.ToBoolean.
                    model.TestUploaded = Convert.ToBoolean(reader["TestUploaded"]);
                }


                if (!(reader["SignTypeSn"] is System.DBNull))
                {
                    model.SignTypeSn = Convert.ToInt32(reader["SignTypeSn"]);
                }


                if (!(reader["BodyStatus"] is System.DBNull))
                {
                    model.BodyStatus = Convert.ToInt32(reader["BodyStatus"]);
                }


                if (!(reader["BodyStatusDescription"] is System.DBNull))
                {
                    model.BodyStatusDescription = Convert.ToString(reader["BodyStatusDescription"]);
                }


                if (!(reader["PsychologyStatus"] is System.DBNull))
                {
                    model.PsychologyStatus = Convert.ToInt32(reader["PsychologyStatus"]);
                }


                if (!(reader["PsychologyStatusDescription"] is System.DBNull))
                {
                    model.PsychologyStatusDescription = Convert.ToString(reader["PsychologyStatusDescription"]);
                }


                if (!(reader["Inspector"] is System.DBNull))
                {
                    model.Inspector = Convert.ToString(reader["Inspector"]);
                }


                if (!(reader["InspectionMemo"] is System.DBNull))
                {
                    model.InspectionMemo = Convert.ToString(reader["InspectionMemo"]);
                }


                if (!(reader["Reported"] is System.DBNull))
                {
                    model.Reported = Convert.ToBoolean(reader["Reported"]);
                }


                if (!(reader["DownloadUserName"] is System.DBNull))
                {
                    model.DownloadUserName = Convert.ToString(reader["DownloadUserName"]);
                }


                if (!(reader["DiagnosisDoctor"] is System.DBNull))
                {
                    model.DiagnosisDoctor = Convert.ToString(reader["DiagnosisDoctor"]);
                }


                if (!(reader["DiagnosisResult"] is System.DBNull))
                {
                    model.DiagnosisResult = Convert.ToString(reader["DiagnosisResult"]);
                }


                if (!(reader["DiagnosisDate"] is System.DBNull))
                {
                    model.DiagnosisDate = Convert.ToDateTime(reader["DiagnosisDate"]);
                }


                if (!(reader["GameValue"] is System.DBNull))
                {
                    model.GameValue = Convert.ToInt32(reader["GameValue"]);
                }


                if (!(reader["GameTotal"] is System.DBNull))
                {
                    model.GameTotal = Convert.ToInt32(reader["GameTotal"]);
                }


                if (!(reader["Game"] is System.DBNull))
                {
                    // Game is the only column read as double; GameValue and GameTotal are read as
                    // int.
                    model.Game =Convert.ToDouble(reader["Game"]);
                }


                if (!(reader["EmotionStatusSn"] is System.DBNull))
                {
                    model.EmotionStatusSn = Convert.ToString(reader["EmotionStatusSn"]);
                }

                if (!(reader["EmotionAnalyse"] is System.DBNull))
                {
                    model.EmotionAnalyse = Convert.ToString(reader["EmotionAnalyse"]);
                }
                // Reached only when the reader was open, so a non-null result always means a row
                // was mapped.
                return model;
            }
            else
            {
                return null;
            }
        }



        #region DataTable转换
        /// <summary>
        /// 由DataTable构造对象列表
        /// </summary>
        public static List<DataModels.tblTestData> GetModel(DataTable dt)
        {
            // Returns an empty list for a table with no rows. Otherwise it returns one model per
            // row, in dt.Rows order, using the same column-by-column null checks as the reader
            // overload.
            List<DataModels.tblTestData> list = new List<DataModels.tblTestData>();
            foreach (DataRow row in dt.Rows)
            {
                DataModels.tblTestData model = new DataModels.tblTestData();
                // DataRow lookups by name throw if the table lacks the column, so the DataTable
                // must carry every mapped column. Extra columns, such as the [key] alias from
                // GetModelFilter, are ignored.
                if (!(row["ID"] is System.DBNull))
                {
                    model.ID = Convert.ToInt32(row["ID"]);
                }

                if (!(row["TestRecNumber"] is System.DBNull))
                {
                    model.TestRecNumber = Convert.ToInt32(row["TestRecNumber"]);
                }

                if (!(row["EmployeeSn"] is System.DBNull))
                {
                    model.EmployeeSn = Convert.ToString(row["EmployeeSn"]);
                }

                if (!(row["EmployeeICNo"] is System.DBNull))
                {
                    model.EmployeeICNo = Convert.ToString(row["EmployeeICNo"]);
                }

                if (!(row["TestDatetime"] is System.DBNull))
                {
                    model.TestDatetime = Convert.ToDateTime(row["TestDatetime"]);
                }

                if (!(row["TestValue"] is System.DBNull))
                {
                    model.TestValue = Convert.ToDecimal(row["TestValue"]);
                }

                if (!(row["TestUnitSn"] is System.DBNull))
                {
                    model.TestUnitSn = Convert.ToString(row["TestUnitSn"]);
                }

                if (!(row["TestStatusSn"] is System.DBNull))
                {
                    model.TestStatusSn = Convert.ToString(row["TestStatusSn"]);
                }

                if (!(row["TestTemperature"] is System.DBNull))
                {
                    model.TestTemperature = Convert.ToDecimal(row["TestTemperature"]);
                }

                if (!(row["TestSystolicPressure"] is System.DBNull))
                {
                    model.TestSystolicPressure = Convert.ToInt32(row["TestSystolicPressure"]);
                }

                if (!(row["TestDiastolicPressure"] is System.DBNull))
                {
                    model.TestDiastolicPressure = Convert.ToInt32(row["TestDiastolicPressure"]);
                }

                if (!(row["TestHeartPulse"] is System.DBNull))
                {
                    model.TestHeartPulse = Convert.ToInt32(row["TestHeartPulse"]);
                }

                if (!(row["TestBodyTemperature"] is System.DBNull))
                {
                    model.TestBodyTemperature = Convert.ToDecimal(row["TestBodyTemperature"]);
                }

                if (!(row["TestBreathing"] is System.DBNull))
                {
                    model.TestBreathing = Convert.ToInt32(row["TestBreathing"]);
                }

                if (!(row["TestBloodOxygen"] is System.DBNull))
                {
                    model.TestBloodOxygen = Convert.ToInt32(row["TestBloodOxygen"]);
                }

                if (!(row["TestMAC"] is System.DBNull))
                {
                    model.TestMAC = Convert.ToString(row["TestMAC"]);
                }

                if (!(row["TestStartupModel"] is System.DBNull))
                {
                    model.TestStartupModel = Convert.ToInt32(row["TestStartupModel"]);
                }

                if (!(row["TestMemo"] is System.DBNull))
                {
                    model.TestMemo = Convert.ToString(row["TestMemo"]);
                }

                if (!(row["InsertDateTime"] is System.DBNull))
                {
                    model.InsertDateTime = Convert.ToDateTime(row["InsertDateTime"]);
                }

                if (!(row["TestFaceScore"] is System.DBNull))
                {
                    model.TestFaceScore = Convert.ToDecimal(row["TestFaceScore"]);
                }

                if (!(row["TestUploaded"] is System.DBNull))
                {
                    model.TestUploaded = Convert.ToBoolean(row["TestUploaded"]);
                }

                if (!(row["SignTypeSn"] is System.DBNull))
                {
                    model.SignTypeSn = Convert.ToInt32(row["SignTypeSn"]);
                }

                if (!(row["BodyStatus"] is System.DBNull))
                {
                    model.BodyStatus = Convert.ToInt32(row["BodyStatus"]);
                }

                if (!(row["BodyStatusDescription"] is System.DBNull))
                {
                    model.BodyStatusDescription = Convert.ToString(row["BodyStatusDescription"]);
                }

                if (!(row["PsychologyStatus"] is System.DBNull))
                {
                    model.PsychologyStatus = Convert.ToInt32(row["PsychologyStatus"]);
                }

                if (!(row["PsychologyStatusDescription"] is System.DBNull))
                {
                    model.PsychologyStatusDescription = Convert.ToString(row["PsychologyStatusDescription"]);
                }

                if (!(row["Inspector"] is System.DBNull))
                {
                    model.Inspector = Convert.ToString(row["Inspector"]);
                }

                if (!(row["InspectionMemo"] is System.DBNull))
                {
                    model.InspectionMemo = Convert.ToString(row["InspectionMemo"]);
                }

                if (!(row["Reported"] is System.DBNull))
                {
                    model.Reported = Convert.ToBoolean(row["Reported"]);
                }

                if (!(row["DownloadUserName"] is System.DBNull))
                {
                    model.DownloadUserName = Convert.ToString(row["DownloadUserName"]);
                }

                if (!(row["DiagnosisDoctor"] is System.DBNull))
                {
                    model.DiagnosisDoctor = Convert.ToString(row["DiagnosisDoctor"]);
                }

                if (!(row["DiagnosisResult"] is System.DBNull))
                {
                    model.DiagnosisResult = Convert.ToString(row["DiagnosisResult"]);
                }

                if (!(row["DiagnosisDate"] is System.DBNull))
                {
                    model.DiagnosisDate = Convert.ToDateTime(row["DiagnosisDate"]);
                }

                if (!(row["GameValue"] is System.DBNull))
                {
                    model.GameValue = Convert.ToInt32(row["GameValue"]);
                }

                if (!(row["GameTotal"] is System.DBNull))
                {
                    model.GameTotal = Convert.ToInt32(row["GameTotal"]);
                }

                if (!(row["Game"] is System.DBNull))
                {
                    // Game stays a double here too, so both overloads give the same model for the
                    // same data.
                    model.Game = Convert.ToDouble(row["Game"]);
                }

                if (!(row["EmotionStatusSn"] is System.DBNull))
                {
                    model.EmotionStatusSn = Convert.ToString(row["EmotionStatusSn"]);
                }
                if (!(row["EmotionAnalyse"] is System.DBNull))
                {
                    model.EmotionAnalyse = Convert.ToString(row["EmotionAnalyse"]);
                }

                // Models are added in row order, so the caller sees the query's ORDER BY, if
                // strWhere supplied one.
                list.Add(model);
            }
            return list;
        }
        #endregion

        #region  BasicMethod

        /// <summary>
        /// 根据测试数值编号得到一个对象实体
        /// </summary>
        public static DataModels.tblTestData GetModel(int ID)
        {
            // Stays null when no row matches, which is how callers tell "not found" from a loaded
            // record.
            DataModels.tblTestData model = null;
            // The int ID is wrapped in quotes, so ID 42 becomes where ID='42' and SQL Server
            // converts the literal for the comparison. Only the first row read is used.
            System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseRenvora + ".dbo.tblTestData where ID='" + ID + "'");
            if (reader.Read())
            {
                // Calls the reader overload, which relies on the Read call just made having
                // positioned the reader on a row.
                model = GetModel(reader);
            }
            reader.Close();
            reader.Dispose();
            return model;
        }

        /// <summary>
        /// 根据where条件返回记录集
        /// </summary>
        public static List<DataModels.tblTestData> GetModelFilter(string yhid, string strWhere)
        {
            // Starts empty, so the method returns an empty list, never null, when nothing matches.
            List<DataModels.tblTestData> list = new List<DataModels.tblTestData>();
            // The fixed part of the query keeps rows with zt = 0 and yhid equal to the given
            // value; a null yhid becomes '' and single quotes are doubled. strWhere is appended
            // verbatim after a space, so it must be empty or continue the condition. For example,
            // " and TestRecNumber=5" gives "... yhid='u1'  and TestRecNumber=5". ID is also
            // returned a second time under the alias [key].
            System.Data.DataTable dt=DbHelper.Query("select ID as [key],* from " + DbHelper._DataBaseRenvora + ".dbo.tblTestData where 1 = 1 and zt = 0 and yhid='" + (yhid ?? "").Replace("'", "''") +"' "+strWhere+"").Tables[0];
            dt.Dispose();
            // The DataTable overload would also return an empty list for zero rows; this check
            // just skips the call.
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
            // Whatever single value DbHelper.GetSingle returns is the only thing tested: null
            // gives false, and otherwise the result is true only when the value converts to an int
            // greater than zero.
            object obj = DbHelper.GetSingle("select * from " + DbHelper._DataBaseRenvora + ".dbo.tblTestData where  ID='" + ID + "'");
            if (obj == null)
            {
                return false;
            }
            else
            {
                // Convert.ToInt32 throws if the returned value is not numeric, so that exception
                // reaches the caller instead of a false result.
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
        /// 添加一条数据
        /// </summary>
        public static void Add(DataModels.tblTestData model)
        {
            // Runs a single INSERT built by AddSqlForValue at once through DbHelper.ExecuteSql.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量按对象添加
        /// </summary>
        public static void Add(List<DataModels.tblTestData> List)
        {
            // Every INSERT is built first, and only then are all of them handed together to
            // DbHelper.ExecuteSqlTran. An exception from any model therefore stops the batch
            // before anything is sent. An empty input list passes an empty ArrayList.
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblTestData model in List)
                {
                    sqlList.Add( AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(sqlList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(DataModels.tblTestData model)
        {
            // Updates the row whose ID equals model.ID, overwriting all 37 columns.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量按对象更新
        /// </summary>
        public static void Update(List<DataModels.tblTestData> List)
        {
            // Same pattern as the batch Add: one ID-keyed UPDATE per model, in list order, sent
            // together to ExecuteSqlTran.
            ArrayList sqlList = new ArrayList();
            try
            {
                foreach (DataModels.tblTestData model in List)
                {
                    sqlList.Add( UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(sqlList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 得到增加操作SQL，集合方式传参
        /// </summary>
        public static string AddSql(DataModels.tblTestData model)
        {
            // Returns the INSERT text without running it, so a caller can combine it with other
            // statements or send it in its own batch.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 得到增加操作SQL，集合方式传参
        /// </summary>
        public static ArrayList AddSql(List<DataModels.tblTestData> List)
        {
            // One statement per model, in the input list's order; nothing is executed here.
            ArrayList list = new ArrayList();
            try
            {
                foreach (DataModels.tblTestData model in List)
                {
                    list.Add( AddSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }


        /// <summary>
        /// 得到修改操作SQL，集合方式传参
        /// </summary>
        public static string UpdateSql(DataModels.tblTestData model)
        {
            // Returns the ID-keyed UPDATE text without running it.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        ///  得到修改操作SQL，List集合
        /// </summary>
        public static ArrayList UpdateSql(List<DataModels.tblTestData> List)
        {
            // One ID-keyed UPDATE per model, in input order, for the caller to run, for example
            // through ExecuteSqlTran.
            ArrayList list = new ArrayList();
            try
            {
                foreach (DataModels.tblTestData model in List)
                {
                    list.Add( UpdateSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }
        #endregion ExtensionMethod


        /// <summary>
        /// 得到一个插入或更新的数据表达式
        /// </summary>
        public static string InsertUpdateSqlForValue(DataModels.tblTestData model)
        {
            // A null model yields an empty string rather than throwing, so callers that join
            // statements get nothing for it.
            if (model == null) return string.Empty;

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The natural key here is TestMac plus TestRecNumber, with quotes in the MAC doubled
            // and a null MAC treated as ''. For example, MAC AB'C and record 7 give
            // TestMac='AB''C' and   TestRecNumber=7.
            string strWhere = "TestMac='" + (model.TestMAC ?? "").Replace("'", "''") + "' and   TestRecNumber=" + model.TestRecNumber.ToString();
            // The same strWhere text drives both the existence test and the UPDATE, so they always
            // look at the same rows. If several rows match, all of them get the model's values.
            strSql.Append("IF EXISTS(SELECT id FROM " + DbHelper._DataBaseRenvora + ".dbo.tblTestData where " + strWhere + ")");
            strSql.Append(" BEGIN ");
            strSql.Append(UpdateSqlForValue(model, strWhere));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            // The ELSE branch inserts a new row, so the whole string is a single IF/ELSE batch
            // that either updates or inserts, never both.
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }
        /// <summary>
        /// 得到一个插入或更新的数据表达式
        /// </summary>
        public static string InsertUpdateSqlForValue_cz(DataModels.tblTestData model)
        {
            // Same upsert shape as InsertUpdateSqlForValue, but keyed on employee, record number
            // and test time instead of the MAC.
            if (model == null) return string.Empty;

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // TestDatetime is formatted to milliseconds (yyyy-MM-dd HH:mm:ss.fff), so an existing
            // row matches only when its stored time equals the model's to that precision. Quotes
            // in EmployeeSn are doubled, and a null EmployeeSn becomes ''.
            string strWhere = "EmployeeSn='" + (model.EmployeeSn ?? "").Replace("'", "''") + "' and   TestRecNumber=" + model.TestRecNumber.ToString() + " and TestDatetime='" + model.TestDatetime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
            strSql.Append("IF EXISTS(SELECT id FROM " + DbHelper._DataBaseRenvora + ".dbo.tblTestData where " + strWhere + ")");


            strSql.Append(" BEGIN ");
            // Passing strWhere makes the UPDATE hit exactly the rows the IF EXISTS found, instead
            // of the row with model.ID.
            strSql.Append(UpdateSqlForValue(model, strWhere));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }

        /// <summary>
        /// Builds one IF EXISTS/UPDATE/ELSE/INSERT block per model, in list order, keyed by ID. An
        /// empty list returns an empty string.
        /// </summary>
        public static string InsertUpdateSqlForValue(List<DataModels.tblTestData> List)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            foreach (DataModels.tblTestData model in List)
            {
                // The existence test also requires zt=0, but the UPDATE below matches on ID alone.
                // So a row whose ID exists with a non-zero zt goes to the INSERT branch.
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseRenvora + ".dbo.tblTestData where 1=1 and zt=0 and ID='" + model.ID + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Each block ends with "END;" so consecutive blocks are separated. The trailing
                // semicolon of the last block is removed by the Trim below.
                strSql.Append(" END;");
            }
            // Trim(';') strips semicolons only at the ends; the separators between blocks stay.
            return strSql.ToString().Trim(';');
        }

        /// <summary>
        /// 更新酒精仪测试结果
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string UpdateAlcoTestData(int testId, DataModels.tblTestData model)
        {
            // Returns text only; the caller runs it. Just the six measurement columns listed are
            // written, and the other columns of row testId are left as they are.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(" update " + DbHelper._DataBaseRenvora + ".dbo.tblTestData set ");
            strSql.Append(" TestDatetime = " + SetFieldValue.GetStringFieldValue(model.TestDatetime));
            strSql.Append(",TestValue = " + SetFieldValue.GetStringFieldValue(model.TestValue));
            strSql.Append(",TestUnitSn = " + SetFieldValue.GetStringFieldValue(model.TestUnitSn));
            strSql.Append(",TestStatusSn = " + SetFieldValue.GetStringFieldValue(model.TestStatusSn));
            strSql.Append(",TestTemperature = " + SetFieldValue.GetStringFieldValue(model.TestTemperature));
            strSql.Append(",TestBodyTemperature = " + SetFieldValue.GetStringFieldValue(model.TestBodyTemperature));
            // isnull makes a NULL TestStatusSn compare as '', so such rows never match. The
            // statement changes at most the one row with this id, and only when its stored status
            // is exactly '3'.
            strSql.Append(" where id=" + testId + " and isnull(TestStatusSn,'')='3' "); //有测量结果才更新
            return strSql.ToString();
        }
        #endregion  BasicMethod
    }
}
