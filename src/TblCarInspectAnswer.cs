/*
 * Converts rows of the tblCarInspectAnswer table, in the database named by
 * JDBGeneral.DbHelper._DataBaseOwuhai, to tblCarInspectAnswer models and back, by building SQL
 * text and passing it to JDBGeneral.DbHelper. Two private builders write an INSERT and an UPDATE
 * over the same 29 columns in the same order. The public Add, Update, AddSql, UpdateSql and
 * InsertUpdateSqlForValue members either run those strings or return them, alone or combined into
 * IF EXISTS upsert blocks. Reading goes the other way: the ID lookup passes the current reader row
 * to the reader-based GetModel, and the filtered query fills a DataTable and converts each row
 * with the DataTable-based GetModel. Every member is static and the class keeps no state between
 * calls.
 */
using DataModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;

namespace DbSql
{
    /// <summary>
    /// 数据访问类:TblCarInspectAnswer
    /// </summary>
    public class TblCarInspectAnswer
    {
        /// <summary>
        /// Nothing is stored on an instance, and every other member is static, so callers never
        /// need to construct this class.
        /// </summary>
        public TblCarInspectAnswer() { }
        #region 增删改查

        /// <summary>
        /// 获取插入语句
        /// </summary>
        private static string AddSqlForValue(tblCarInspectAnswer model)
        {
            // Builds one "insert into ... (columns) values(...)" statement. The column list below
            // and the 29 value appends that follow must stay in the same order and count. Adding a
            // column means editing this method, UpdateSqlForValue and both GetModel methods
            // together.
            StringBuilder strSql = new StringBuilder();
            // The table is named as database.dbo.table, so the statement names its target database
            // itself instead of relying on the connection's default one.
            strSql.Append("insert into " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer(");

            // ID is not in this list, so the insert never writes the ID column; the model's ID
            // value is ignored here.
            strSql.Append("CarInspectAnswerGuid,EmployeeSn,head_no,head_type_index,is_has_rear,head_rear,car_no,car_type_index,datetime_start,total_mile_start,today_mile_start,longitude_start,latitude_start,address_start,datetime_stop,total_mile_stop,today_mile_stop,longitude_stop,latitude_stop,address_stop,process_status_index,normal_back,RightQty,TotalQty,MAC,AnswerDatetime,InsertDatetime,DownloadUserName,CompleteCheckQty");
            strSql.Append(")");
            strSql.Append(" values(");

            // Each value's SQL text comes from GetStringFieldValue and is placed between the
            // commas as returned; this method adds no quotes of its own. Only the first value
            // lacks a leading comma.
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.CarInspectAnswerGuid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.head_no));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.head_type_index));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.is_has_rear));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.head_rear));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.car_no));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.car_type_index));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.datetime_start));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.total_mile_start));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.today_mile_start));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.longitude_start));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.latitude_start));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.address_start));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.datetime_stop));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.total_mile_stop));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.today_mile_stop));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.longitude_stop));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.latitude_stop));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.address_stop));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.process_status_index));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.normal_back));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.RightQty));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.TotalQty));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.MAC));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.AnswerDatetime));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.DownloadUserName));
            // This must be the last of the 29 values, matching CompleteCheckQty at the end of the
            // column list.
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.CompleteCheckQty));
            strSql.Append(")");

            return strSql.ToString();
        }

        /// <summary>
        /// 获取更新语句
        /// </summary>
        private static string UpdateSqlForValue(tblCarInspectAnswer model, string strWhere = null)
        {
            // Writes all 29 columns, CarInspectAnswerGuid included, so the matched row is
            // overwritten with every field of the model, not only the changed ones.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer set ");

            strSql.Append("CarInspectAnswerGuid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.CarInspectAnswerGuid));
            strSql.Append(",EmployeeSn = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.EmployeeSn));
            strSql.Append(",head_no = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.head_no));
            strSql.Append(",head_type_index = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.head_type_index));
            strSql.Append(",is_has_rear = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.is_has_rear));
            strSql.Append(",head_rear = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.head_rear));
            strSql.Append(",car_no = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.car_no));
            strSql.Append(",car_type_index = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.car_type_index));
            strSql.Append(",datetime_start = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.datetime_start));
            strSql.Append(",total_mile_start = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.total_mile_start));
            strSql.Append(",today_mile_start = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.today_mile_start));
            strSql.Append(",longitude_start = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.longitude_start));
            strSql.Append(",latitude_start = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.latitude_start));
            strSql.Append(",address_start = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.address_start));
            strSql.Append(",datetime_stop = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.datetime_stop));
            strSql.Append(",total_mile_stop = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.total_mile_stop));
            strSql.Append(",today_mile_stop = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.today_mile_stop));
            strSql.Append(",longitude_stop = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.longitude_stop));
            strSql.Append(",latitude_stop = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.latitude_stop));
            strSql.Append(",address_stop = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.address_stop));
            strSql.Append(",process_status_index = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.process_status_index));
            strSql.Append(",normal_back = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.normal_back));
            strSql.Append(",RightQty = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.RightQty));
            strSql.Append(",TotalQty = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.TotalQty));
            strSql.Append(",MAC = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.MAC));
            strSql.Append(",AnswerDatetime = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.AnswerDatetime));
            strSql.Append(",InsertDatetime = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.InsertDatetime));
            strSql.Append(",DownloadUserName = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.DownloadUserName));
            strSql.Append(",CompleteCheckQty = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.CompleteCheckQty));
            // When strWhere is null the row is matched by the model's ID, e.g. ID 42 gives " where
            // ID=" followed by the text GetStringFieldValue returns for 42.
            // InsertUpdateSqlForValue passes a CarInspectAnswerGuid condition instead. strWhere is
            // appended after " where ", so it must not repeat that keyword; an empty string is not
            // null and is used as given.
            strSql.Append(" where " + (strWhere ?? "ID=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.ID)+""));
            return strSql.ToString();
        }

        #endregion

        /// <summary>
        /// 根据数据返回实体类
        /// </summary>
        private static tblCarInspectAnswer GetModel(DbDataReader reader)
        {
            // Maps only the row the reader is currently on, so the caller must already have called
            // Read and got true. A null or closed reader gives null instead of a model.
            if (reader != null && !reader.IsClosed)
            {
                // A column that holds DBNull is skipped, so the matching property keeps whatever
                // value a new tblCarInspectAnswer starts with.
                tblCarInspectAnswer model = new tblCarInspectAnswer();
                // Columns are looked up by name, so the result set must contain ID plus all 29
                // mapped columns; extra columns are ignored.
                if (!(reader["ID"] is DBNull))
                {
                    model.ID = Convert.ToInt32(reader["ID"]);
                }
                if (!(reader["CarInspectAnswerGuid"] is DBNull))
                {
                    model.CarInspectAnswerGuid = Convert.ToString(reader["CarInspectAnswerGuid"]);
                }
                if (!(reader["EmployeeSn"] is DBNull))
                {
                    model.EmployeeSn = Convert.ToString(reader["EmployeeSn"]);
                }
                if (!(reader["head_no"] is DBNull))
                {
                    model.head_no = Convert.ToString(reader["head_no"]);
                }
                if (!(reader["head_type_index"] is DBNull))
                {
                    model.head_type_index = Convert.ToInt32(reader["head_type_index"]);
                }
                if (!(reader["is_has_rear"] is DBNull))
                {
                    // is_has_rear and normal_back are read with Convert.ToBoolean, so the stored
                    // value must convert to a bool, such as a bit value or a 0/1 number.
                    model.is_has_rear = Convert.ToBoolean(reader["is_has_rear"]);
                }
                if (!(reader["head_rear"] is DBNull))
                {
                    model.head_rear = Convert.ToInt32(reader["head_rear"]);
                }
                if (!(reader["car_no"] is DBNull))
                {
                    model.car_no = Convert.ToString(reader["car_no"]);
                }
                if (!(reader["car_type_index"] is DBNull))
                {
                    model.car_type_index = Convert.ToInt32(reader["car_type_index"]);
                }
                if (!(reader["datetime_start"] is DBNull))
                {
                    // Both datetime pairs and AnswerDatetime and InsertDatetime go through
                    // Convert.ToDateTime, so a non-date value here throws instead of being
                    // skipped.
                    model.datetime_start = Convert.ToDateTime(reader["datetime_start"]);
                }
                if (!(reader["total_mile_start"] is DBNull))
                {
                    // Mileage and both coordinate pairs are read as double, whatever the exact
                    // numeric type of the column.
                    model.total_mile_start = Convert.ToDouble(reader["total_mile_start"]);
                }
                if (!(reader["today_mile_start"] is DBNull))
                {
                    model.today_mile_start = Convert.ToDouble(reader["today_mile_start"]);
                }
                if (!(reader["longitude_start"] is DBNull))
                {
                    model.longitude_start = Convert.ToDouble(reader["longitude_start"]);
                }
                if (!(reader["latitude_start"] is DBNull))
                {
                    model.latitude_start = Convert.ToDouble(reader["latitude_start"]);
                }
                if (!(reader["address_start"] is DBNull))
                {
                    model.address_start = Convert.ToString(reader["address_start"]);
                }
                if (!(reader["datetime_stop"] is DBNull))
                {
                    model.datetime_stop = Convert.ToDateTime(reader["datetime_stop"]);
                }
                if (!(reader["total_mile_stop"] is DBNull))
                {
                    model.total_mile_stop = Convert.ToDouble(reader["total_mile_stop"]);
                }
                if (!(reader["today_mile_stop"] is DBNull))
                {
                    model.today_mile_stop = Convert.ToDouble(reader["today_mile_stop"]);
                }
                if (!(reader["longitude_stop"] is DBNull))
                {
                    model.longitude_stop = Convert.ToDouble(reader["longitude_stop"]);
                }
                if (!(reader["latitude_stop"] is DBNull))
                {
                    model.latitude_stop = Convert.ToDouble(reader["latitude_stop"]);
                }
                if (!(reader["address_stop"] is DBNull))
                {
                    model.address_stop = Convert.ToString(reader["address_stop"]);
                }
                if (!(reader["process_status_index"] is DBNull))
                {
                    model.process_status_index = Convert.ToInt32(reader["process_status_index"]);
                }
                if (!(reader["normal_back"] is DBNull))
                {
                    model.normal_back = Convert.ToBoolean(reader["normal_back"]);
                }
                if (!(reader["RightQty"] is DBNull))
                {
                    model.RightQty = Convert.ToInt32(reader["RightQty"]);
                }
                if (!(reader["TotalQty"] is DBNull))
                {
                    model.TotalQty = Convert.ToInt32(reader["TotalQty"]);
                }
                if (!(reader["MAC"] is DBNull))
                {
                    model.MAC = Convert.ToString(reader["MAC"]);
                }
                if (!(reader["AnswerDatetime"] is DBNull))
                {
                    model.AnswerDatetime = Convert.ToDateTime(reader["AnswerDatetime"]);
                }
                if (!(reader["InsertDatetime"] is DBNull))
                {
                    model.InsertDatetime = Convert.ToDateTime(reader["InsertDatetime"]);
                }
                if (!(reader["DownloadUserName"] is DBNull))
                {
                    model.DownloadUserName = Convert.ToString(reader["DownloadUserName"]);
                }
                if (!(reader["CompleteCheckQty"] is DBNull))
                {
                    model.CompleteCheckQty = Convert.ToInt32(reader["CompleteCheckQty"]);
                }

                // Reaching here means every present column converted; a value that fails its
                // Convert call throws instead of returning a partial model.
                return model;
            }
            return null;
        }

        /// <summary>
        /// 从DataTable中获取实体类集合
        /// </summary>
        public static List<tblCarInspectAnswer> GetModel(DataTable dt)
        {
            // Produces one model per DataRow, in row order, using the same name-by-name mapping
            // and DBNull skipping as the reader overload. An empty table returns an empty list,
            // never null; a null table throws when Rows is read.
            List<tblCarInspectAnswer> modelList = new List<tblCarInspectAnswer>();

            foreach (DataRow dr in dt.Rows)
            {
                // A fresh model per row, so a DBNull column leaves that row's property at its
                // starting value instead of carrying over the previous row's value.
                tblCarInspectAnswer model = new tblCarInspectAnswer();
                if (!(dr["ID"] is DBNull))
                {
                    model.ID = Convert.ToInt32(dr["ID"]);
                }
                if (!(dr["CarInspectAnswerGuid"] is DBNull))
                {
                    model.CarInspectAnswerGuid = Convert.ToString(dr["CarInspectAnswerGuid"]);
                }
                if (!(dr["EmployeeSn"] is DBNull))
                {
                    model.EmployeeSn = Convert.ToString(dr["EmployeeSn"]);
                }
                if (!(dr["head_no"] is DBNull))
                {
                    model.head_no = Convert.ToString(dr["head_no"]);
                }
                if (!(dr["head_type_index"] is DBNull))
                {
                    model.head_type_index = Convert.ToInt32(dr["head_type_index"]);
                }
                if (!(dr["is_has_rear"] is DBNull))
                {
                    model.is_has_rear = Convert.ToBoolean(dr["is_has_rear"]);
                }
                if (!(dr["head_rear"] is DBNull))
                {
                    model.head_rear = Convert.ToInt32(dr["head_rear"]);
                }
                if (!(dr["car_no"] is DBNull))
                {
                    model.car_no = Convert.ToString(dr["car_no"]);
                }
                if (!(dr["car_type_index"] is DBNull))
                {
                    model.car_type_index = Convert.ToInt32(dr["car_type_index"]);
                }
                if (!(dr["datetime_start"] is DBNull))
                {
                    model.datetime_start = Convert.ToDateTime(dr["datetime_start"]);
                }
                if (!(dr["total_mile_start"] is DBNull))
                {
                    model.total_mile_start = Convert.ToDouble(dr["total_mile_start"]);
                }
                if (!(dr["today_mile_start"] is DBNull))
                {
                    model.today_mile_start = Convert.ToDouble(dr["today_mile_start"]);
                }
                if (!(dr["longitude_start"] is DBNull))
                {
                    model.longitude_start = Convert.ToDouble(dr["longitude_start"]);
                }
                if (!(dr["latitude_start"] is DBNull))
                {
                    model.latitude_start = Convert.ToDouble(dr["latitude_start"]);
                }
                if (!(dr["address_start"] is DBNull))
                {
                    model.address_start = Convert.ToString(dr["address_start"]);
                }
                if (!(dr["datetime_stop"] is DBNull))
                {
                    model.datetime_stop = Convert.ToDateTime(dr["datetime_stop"]);
                }
                if (!(dr["total_mile_stop"] is DBNull))
                {
                    model.total_mile_stop = Convert.ToDouble(dr["total_mile_stop"]);
                }
                if (!(dr["today_mile_stop"] is DBNull))
                {
                    model.today_mile_stop = Convert.ToDouble(dr["today_mile_stop"]);
                }
                if (!(dr["longitude_stop"] is DBNull))
                {
                    model.longitude_stop = Convert.ToDouble(dr["longitude_stop"]);
                }
                if (!(dr["latitude_stop"] is DBNull))
                {
                    model.latitude_stop = Convert.ToDouble(dr["latitude_stop"]);
                }
                if (!(dr["address_stop"] is DBNull))
                {
                    model.address_stop = Convert.ToString(dr["address_stop"]);
                }
                if (!(dr["process_status_index"] is DBNull))
                {
                    model.process_status_index = Convert.ToInt32(dr["process_status_index"]);
                }
                if (!(dr["normal_back"] is DBNull))
                {
                    model.normal_back = Convert.ToBoolean(dr["normal_back"]);
                }
                if (!(dr["RightQty"] is DBNull))
                {
                    model.RightQty = Convert.ToInt32(dr["RightQty"]);
                }
                if (!(dr["TotalQty"] is DBNull))
                {
                    model.TotalQty = Convert.ToInt32(dr["TotalQty"]);
                }
                if (!(dr["MAC"] is DBNull))
                {
                    model.MAC = Convert.ToString(dr["MAC"]);
                }
                if (!(dr["AnswerDatetime"] is DBNull))
                {
                    model.AnswerDatetime = Convert.ToDateTime(dr["AnswerDatetime"]);
                }
                if (!(dr["InsertDatetime"] is DBNull))
                {
                    model.InsertDatetime = Convert.ToDateTime(dr["InsertDatetime"]);
                }
                if (!(dr["DownloadUserName"] is DBNull))
                {
                    model.DownloadUserName = Convert.ToString(dr["DownloadUserName"]);
                }
                if (!(dr["CompleteCheckQty"] is DBNull))
                {
                    model.CompleteCheckQty = Convert.ToInt32(dr["CompleteCheckQty"]);
                }

                // Rows are added in the order the DataTable holds them, so the list keeps the
                // query's ordering.
                modelList.Add(model);
            }
            return modelList;
        }




        #region v2.0 获取记录

        /// <summary>
        /// 根据主键 获取记录
        /// </summary>
        public static tblCarInspectAnswer GetModel(int ID)
        {
            tblCarInspectAnswer model;
            // ID is an int, so its text holds only digits and possibly a minus sign before it is
            // placed inside the quotes.
            using (DbDataReader reader = JDBGeneral.DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer where  ID='" + ID + "'"))
            {
                // Only the first row is read; when the query returns no rows the method returns
                // null.
                if (reader.Read())
                {
                    model = GetModel(reader);
                }
                else
                {
                    model = null;
                }
                // The reader is closed explicitly before the using block disposes it, and model is
                // already set in both branches.
                reader.Close();
            }
            return model;
        }


        /// <summary>
        /// 获取一个已过滤的集合。推荐用p_pageSplit
        /// </summary>
        public static List<tblCarInspectAnswer> GetModelFilter(string yhid, string strWhere)
        {
            List<tblCarInspectAnswer> list = new List<tblCarInspectAnswer>();
            // Returns ID twice, once under the alias [key], and limits rows to zt = 0 and the
            // given yhid, with single quotes doubled and null treated as "". strWhere is appended
            // as is after a space, so it must begin with its own keyword, e.g. yhid "a'b" and
            // strWhere "and EmployeeSn='7'" give "... yhid='a''b' and EmployeeSn='7'". zt and yhid
            // are not among the mapped columns and are ignored by GetModel.
            DataTable dt = JDBGeneral.DbHelper.Query("select ID as [key],* from " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer where 1 = 1 and zt = 0 and yhid='" + (yhid ?? "").Replace("'", "''") + "' " + strWhere).Tables[0];
            dt.Dispose();
            // With no rows the empty list created above is returned, the same result GetModel
            // would give for an empty table.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }

        #endregion



        #region v3.0

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(int ID)
        {
            // GetSingle's result decides the answer: null gives false, otherwise it is converted
            // to int, and only a value above zero gives true, e.g. 5 gives true and 0 gives false.
            object obj = JDBGeneral.DbHelper.GetSingle("select * from " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer where  ID='" + ID + "'");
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

        #region v4.0 根据 独立的属性（唯一标识）

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(tblCarInspectAnswer model)
        {

            // Runs the single INSERT from AddSqlForValue through ExecuteSql; ID is not written by
            // it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }


        /// <summary>
        /// 增加多条记录
        /// </summary>
        public static void Add(List<tblCarInspectAnswer> List)
        {
            // All INSERT strings are built first and then handed to ExecuteSqlTran in one call, in
            // list order. If building fails part way, such as a null element throwing when its
            // fields are read, ExecuteSqlTran is never reached and nothing is run. A null list
            // throws at the foreach.
            ArrayList list = new ArrayList();
            try
            {
                foreach (tblCarInspectAnswer model in List)
                {
                    list.Add(AddSqlForValue(model));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(list);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(tblCarInspectAnswer model)
        {
            // The row is chosen by model.ID, because no strWhere is passed to UpdateSqlForValue; a
            // model whose ID matches no row updates nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }


        /// <summary>
        /// 更新记录
        /// </summary>
        public static void Update(List<tblCarInspectAnswer> List)
        {
            // Like the list Add: every UPDATE, each matched by that model's ID, is built before
            // the single ExecuteSqlTran call, so a failure while building runs none of them.
            ArrayList list = new ArrayList();
            try
            {
                foreach (tblCarInspectAnswer model in List)
                {
                    list.Add(UpdateSqlForValue(model));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(list);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 返回插入SQL
        /// </summary>
        public static string AddSql(tblCarInspectAnswer model)
        {
            // Returns the INSERT text without running it, so a caller can run it later or combine
            // it with other statements.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 返回插入SQL
        /// </summary>
        public static ArrayList AddSql(List<tblCarInspectAnswer> List)
        {
            // Builds the INSERT texts in list order without running them; a null element throws
            // while its fields are read, and the rethrow passes that error to the caller.
            ArrayList list = new ArrayList();
            try
            {
                foreach (tblCarInspectAnswer model in List)
                {
                    list.Add(AddSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }


        /// <summary>
        /// 返回更新SQL
        /// </summary>
        public static string UpdateSql(tblCarInspectAnswer model)
        {
            // Returns the ID-matched UPDATE text without running it.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 返回更新SQL
        /// </summary>
        public static ArrayList UpdateSql(List<tblCarInspectAnswer> List)
        {
            // Same as the list AddSql, but each entry is an UPDATE matched by that model's ID.
            ArrayList list = new ArrayList();
            try
            {
                foreach (tblCarInspectAnswer model in List)
                {
                    list.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }


        /// <summary>
        /// 获取更新语句
        /// </summary>
        public static string InsertUpdateSqlForValue(tblCarInspectAnswer model)
        {
            // A null model gives an empty string here, while the other single-model builders throw
            // on null because they read its fields.
            if (model == null)
                return string.Empty;

            StringBuilder strSql = new StringBuilder();
            // Upserts are matched on CarInspectAnswerGuid, not ID, with single quotes doubled; a
            // null guid becomes CarInspectAnswerGuid=''.
            string strWhere = "CarInspectAnswerGuid='" + (model.CarInspectAnswerGuid ?? "").Replace("'", "''") + "'";
            // Produces one T-SQL batch: "IF EXISTS(SELECT ...) BEGIN update ... where guid END
            // ELSE BEGIN insert ... END". If a row with that guid exists it is overwritten;
            // otherwise a new row is inserted.
            strSql.Append("IF EXISTS(SELECT CarInspectAnswerGuid FROM " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer where " + strWhere + ")");
            strSql.Append(" BEGIN ");
            // The same guid condition is passed as strWhere, so the UPDATE targets the guid found
            // by IF EXISTS, not the model's ID.
            strSql.Append(UpdateSqlForValue(model, strWhere));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }

        /// <summary>
        /// 获取更新语句
        /// </summary>
        public static string InsertUpdateSqlForValue(List<tblCarInspectAnswer> List)
        {
            // Writes one IF EXISTS/ELSE block per model, each ending "END;", joined with no
            // separator into a single batch string. An empty list gives "". Unlike the
            // single-model version there is no null check, so a null element throws when its guid
            // is read.
            StringBuilder strSql = new StringBuilder();
            foreach (tblCarInspectAnswer model in List)
            {
                // Each model gets its own guid condition, used by both its IF EXISTS test and its
                // UPDATE.
                string strWhere = "CarInspectAnswerGuid='" + (model.CarInspectAnswerGuid ?? "").Replace("'", "''") + "'";
                strSql.Append("IF EXISTS(SELECT CarInspectAnswerGuid FROM " + JDBGeneral.DbHelper._DataBaseOwuhai + ".dbo.tblCarInspectAnswer where " + strWhere + ")");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model, strWhere));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }
            // Trim(';') drops the semicolon after the last block, so two models give "IF ...
            // END;IF ... END". Each block starts with "IF", so only trailing semicolons are ever
            // removed.
            return strSql.ToString().Trim(';');
        }

        #endregion

    }
}
