/*
 * Maps rows of the dm_vehicle table, in the database named by DbHelper._DataBaseWhgj, to
 * DataModels.dm_vehicle objects and back, building every statement as SQL text. Two private
 * builders produce the insert and update text; the public Add, Update and Delete methods run that
 * text through DbHelper, while the *Sql methods return it for the caller to run. Reads go through
 * GetModel, GetModelFilter and Exists, and the two GetModel converters copy columns into a model,
 * skipping DBNull values. A row counts as live only while its zt column is 0: every read and the
 * update's WHERE test for it, and Delete sets zt to 1 instead of removing the row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Data;
using JDBGeneral;

namespace DbSql
{
    /// <summary>
    /// Holds no state: all the work is in static methods that share only the DbHelper database name
    /// and the column list repeated in each builder and converter.
    /// </summary>
    public class Dmvehicle
    {
        /// <summary>
        /// Every member is static, so an instance carries nothing and is never needed to call them.
        /// </summary>
        public Dmvehicle()
        {

        }

        #region 定义SQL语句

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b. A null passes through as null, and when concatenated into "vehid='" +
            // ... + "'" C# turns it into nothing, giving vehid=''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 定义添加的SQL语句
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string AddSqlForValue(DataModels.dm_vehicle model)
        {
            // Builds one INSERT for a single model; AddSql, Add and both InsertUpdateSqlForValue
            // overloads all reuse this text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_vehicle(");
            // The 33 column names here must stay in the same order as the 33 value lines below,
            // because the VALUES list is matched by position. Adding a column means adding it
            // here, in the values, in UpdateSqlForValue and in both GetModel converters.
            strSql.Append("vehid,code,platnumb,mototype,motokind,brand,brandkind,buytime,companyguid,used,udate,unactive,uareason,uatime,uaperson,yhid,taxi,owner,owner_name,owner_sex,owner_birthday,owner_cardid,owner_tel,owner_time,owner_agent,owner_cost,owner_costunit,zt,cjrq,cjczyxm,scrq,scczyxm,last_modified");
            strSql.Append(")");
            strSql.Append(" values(");
            // Every value, including the date, boolean, decimal and byte columns that GetModel
            // reads back, goes through the same GetStringFieldValue helper; how each type is
            // written out is decided there, not in this class.
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.vehid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.code));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.platnumb));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.mototype));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.motokind));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.brand));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.brandkind));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.buytime));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.companyguid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.used));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.udate));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.unactive));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.uareason));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.uatime));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.uaperson));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.taxi));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_name));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_sex));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_birthday));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_cardid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_tel));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_time));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_agent));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_cost));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_costunit));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));

            // Closes the VALUES list; nothing follows it, so the statement can be wrapped in BEGIN
            // ... END by InsertUpdateSqlForValue.
            strSql.Append(")");
            return strSql.ToString();
        }

        /// <summary>
        /// 定义修改的SQL语句
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string UpdateSqlForValue(DataModels.dm_vehicle model)
        {
            // Builds one UPDATE that writes every column except vehid from the model, so the
            // caller must pass a fully filled model, such as one returned by GetModel(vehid); any
            // property left unset replaces the stored value with whatever the helper yields for
            // it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_vehicle set ");
            // The SET list starts without a comma and each later line starts with one, so
            // reordering these lines must keep code (or whichever comes first) without the leading
            // comma.
            strSql.Append("code = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.code));
            strSql.Append(",platnumb = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.platnumb));
            strSql.Append(",mototype = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.mototype));
            strSql.Append(",motokind = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.motokind));
            strSql.Append(",brand = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.brand));
            strSql.Append(",brandkind = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.brandkind));
            strSql.Append(",buytime = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.buytime));
            strSql.Append(",companyguid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.companyguid));
            strSql.Append(",used = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.used));
            strSql.Append(",udate = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.udate));
            strSql.Append(",unactive = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.unactive));
            strSql.Append(",uareason = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.uareason));
            strSql.Append(",uatime = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.uatime));
            strSql.Append(",uaperson = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.uaperson));
            strSql.Append(",yhid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append(",taxi = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.taxi));
            strSql.Append(",owner = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner));
            strSql.Append(",owner_name = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_name));
            strSql.Append(",owner_sex = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_sex));
            strSql.Append(",owner_birthday = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_birthday));
            strSql.Append(",owner_cardid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_cardid));
            strSql.Append(",owner_tel = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_tel));
            strSql.Append(",owner_time = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_time));
            strSql.Append(",owner_agent = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_agent));
            strSql.Append(",owner_cost = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_cost));
            strSql.Append(",owner_costunit = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.owner_costunit));
            strSql.Append(",zt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            // last_modified is written from the model like any other column; Delete is the only
            // method here that sets it before calling the builder.
            strSql.Append(",last_modified = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));

            // The WHERE tests the stored zt, while the SET above writes the model's zt. Delete
            // relies on this: a model with zt = 1 still matches its stored row while that row is 0
            // and so marks it deleted. A row already at a nonzero zt matches nothing, and the
            // update changes zero rows.
            strSql.Append(" where 1=1 and zt= 0 and vehid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.vehid) + "");

            return strSql.ToString();
        }
        #endregion

        #region 对象实体

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static DataModels.dm_vehicle GetModel(System.Data.Common.DbDataReader reader)
        {
            // Converts the reader's current row only, so the caller must already have called
            // Read() and got true; a null or closed reader gives null instead of a model.
            if (reader != null && !reader.IsClosed)
            {
                // Properties whose column is DBNull are never assigned, so they keep whatever
                // default dm_vehicle gives them.
                DataModels.dm_vehicle model = new DataModels.dm_vehicle();

                // Reading reader["vehid"] by name needs the column in the result set;
                // GetModel(vehid) selects *, which supplies all the names read below.
                if (!(reader["vehid"] is DBNull))
                {
                    model.vehid = Convert.ToString(reader["vehid"]);
                }

                if (!(reader["code"] is DBNull))
                {
                    model.code = Convert.ToString(reader["code"]);
                }

                if (!(reader["platnumb"] is DBNull))
                {
                    model.platnumb = Convert.ToString(reader["platnumb"]);
                }

                if (!(reader["mototype"] is DBNull))
                {
                    model.mototype = Convert.ToString(reader["mototype"]);
                }

                if (!(reader["motokind"] is DBNull))
                {
                    model.motokind = Convert.ToString(reader["motokind"]);
                }

                if (!(reader["brand"] is DBNull))
                {
                    model.brand = Convert.ToString(reader["brand"]);
                }

                if (!(reader["brandkind"] is DBNull))
                {
                    model.brandkind = Convert.ToString(reader["brandkind"]);
                }

                if (!(reader["buytime"] is DBNull))
                {
                    // Convert.ToDateTime, like the other Convert calls below, throws if the stored
                    // value cannot be turned into the target type.
                    model.buytime = Convert.ToDateTime(reader["buytime"]);
                }

                if (!(reader["companyguid"] is DBNull))
                {
                    model.companyguid = Convert.ToString(reader["companyguid"]);
                }

                if (!(reader["used"] is DBNull))
                {
                    // The columns read with Convert.ToBoolean (used, unactive, taxi) accept any
                    // value Convert can map to a boolean, e.g. a numeric 0 or 1 from the database.
                    model.used = Convert.ToBoolean(reader["used"]);
                }

                if (!(reader["udate"] is DBNull))
                {
                    model.udate = Convert.ToDateTime(reader["udate"]);
                }

                if (!(reader["unactive"] is DBNull))
                {
                    model.unactive = Convert.ToBoolean(reader["unactive"]);
                }

                if (!(reader["uareason"] is DBNull))
                {
                    model.uareason = Convert.ToString(reader["uareason"]);
                }

                if (!(reader["uatime"] is DBNull))
                {
                    model.uatime = Convert.ToDateTime(reader["uatime"]);
                }

                if (!(reader["uaperson"] is DBNull))
                {
                    model.uaperson = Convert.ToString(reader["uaperson"]);
                }

                if (!(reader["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(reader["yhid"]);
                }

                if (!(reader["taxi"] is DBNull))
                {
                    model.taxi = Convert.ToBoolean(reader["taxi"]);
                }

                if (!(reader["owner"] is DBNull))
                {
                    model.owner = Convert.ToString(reader["owner"]);
                }

                if (!(reader["owner_name"] is DBNull))
                {
                    model.owner_name = Convert.ToString(reader["owner_name"]);
                }

                if (!(reader["owner_sex"] is DBNull))
                {
                    model.owner_sex = Convert.ToString(reader["owner_sex"]);
                }

                if (!(reader["owner_birthday"] is DBNull))
                {
                    model.owner_birthday = Convert.ToDateTime(reader["owner_birthday"]);
                }

                if (!(reader["owner_cardid"] is DBNull))
                {
                    model.owner_cardid = Convert.ToString(reader["owner_cardid"]);
                }

                if (!(reader["owner_tel"] is DBNull))
                {
                    model.owner_tel = Convert.ToString(reader["owner_tel"]);
                }

                if (!(reader["owner_time"] is DBNull))
                {
                    model.owner_time = Convert.ToDateTime(reader["owner_time"]);
                }

                if (!(reader["owner_agent"] is DBNull))
                {
                    model.owner_agent = Convert.ToString(reader["owner_agent"]);
                }

                if (!(reader["owner_cost"] is DBNull))
                {
                    // owner_cost is the only column read as decimal.
                    model.owner_cost = Convert.ToDecimal(reader["owner_cost"]);
                }

                if (!(reader["owner_costunit"] is DBNull))
                {
                    model.owner_costunit = Convert.ToString(reader["owner_costunit"]);
                }

                if (!(reader["zt"] is DBNull))
                {
                    // zt is read as a byte: 0 marks a live row and Delete writes 1; a stored value
                    // outside 0–255 makes Convert.ToByte throw.
                    model.zt = Convert.ToByte(reader["zt"]);
                }

                if (!(reader["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(reader["cjrq"]);
                }

                if (!(reader["cjczyxm"] is DBNull))
                {
                    model.cjczyxm = Convert.ToString(reader["cjczyxm"]);
                }

                if (!(reader["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(reader["scrq"]);
                }

                if (!(reader["scczyxm"] is DBNull))
                {
                    model.scczyxm = Convert.ToString(reader["scczyxm"]);
                }

                if (!(reader["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(reader["last_modified"]);
                }

                // The model is returned even if every column was DBNull, so a non-null result only
                // means the reader was open.
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 用DataTable 转 List对象
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<DataModels.dm_vehicle> GetModel(DataTable dt)
        {
            // Starts with an empty list, so a table with no rows gives an empty list, not null; a
            // null dt throws when Rows is read.
            List<DataModels.dm_vehicle> list = new List<DataModels.dm_vehicle>();

            // Applies the same column-to-property mapping as the reader overload, one new model
            // per row, keeping the table's row order.
            foreach (DataRow row in dt.Rows)
            {
                DataModels.dm_vehicle model = new DataModels.dm_vehicle();

                // Extra columns in the table, such as the [key] alias added by GetModelFilter, are
                // ignored because only named columns are read.
                if (!(row["vehid"] is DBNull))
                {
                    model.vehid = Convert.ToString(row["vehid"]);
                }

                if (!(row["code"] is DBNull))
                {
                    model.code = Convert.ToString(row["code"]);
                }

                if (!(row["platnumb"] is DBNull))
                {
                    model.platnumb = Convert.ToString(row["platnumb"]);
                }

                if (!(row["mototype"] is DBNull))
                {
                    model.mototype = Convert.ToString(row["mototype"]);
                }

                if (!(row["motokind"] is DBNull))
                {
                    model.motokind = Convert.ToString(row["motokind"]);
                }

                if (!(row["brand"] is DBNull))
                {
                    model.brand = Convert.ToString(row["brand"]);
                }

                if (!(row["brandkind"] is DBNull))
                {
                    model.brandkind = Convert.ToString(row["brandkind"]);
                }

                if (!(row["buytime"] is DBNull))
                {
                    model.buytime = Convert.ToDateTime(row["buytime"]);
                }

                if (!(row["companyguid"] is DBNull))
                {
                    model.companyguid = Convert.ToString(row["companyguid"]);
                }

                if (!(row["used"] is DBNull))
                {
                    model.used = Convert.ToBoolean(row["used"]);
                }

                if (!(row["udate"] is DBNull))
                {
                    model.udate = Convert.ToDateTime(row["udate"]);
                }

                if (!(row["unactive"] is DBNull))
                {
                    model.unactive = Convert.ToBoolean(row["unactive"]);
                }

                if (!(row["uareason"] is DBNull))
                {
                    model.uareason = Convert.ToString(row["uareason"]);
                }

                if (!(row["uatime"] is DBNull))
                {
                    model.uatime = Convert.ToDateTime(row["uatime"]);
                }

                if (!(row["uaperson"] is DBNull))
                {
                    model.uaperson = Convert.ToString(row["uaperson"]);
                }

                if (!(row["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(row["yhid"]);
                }

                if (!(row["taxi"] is DBNull))
                {
                    model.taxi = Convert.ToBoolean(row["taxi"]);
                }

                if (!(row["owner"] is DBNull))
                {
                    model.owner = Convert.ToString(row["owner"]);
                }

                if (!(row["owner_name"] is DBNull))
                {
                    model.owner_name = Convert.ToString(row["owner_name"]);
                }

                if (!(row["owner_sex"] is DBNull))
                {
                    model.owner_sex = Convert.ToString(row["owner_sex"]);
                }

                if (!(row["owner_birthday"] is DBNull))
                {
                    model.owner_birthday = Convert.ToDateTime(row["owner_birthday"]);
                }

                if (!(row["owner_cardid"] is DBNull))
                {
                    model.owner_cardid = Convert.ToString(row["owner_cardid"]);
                }

                if (!(row["owner_tel"] is DBNull))
                {
                    model.owner_tel = Convert.ToString(row["owner_tel"]);
                }

                if (!(row["owner_time"] is DBNull))
                {
                    model.owner_time = Convert.ToDateTime(row["owner_time"]);
                }

                if (!(row["owner_agent"] is DBNull))
                {
                    model.owner_agent = Convert.ToString(row["owner_agent"]);
                }

                if (!(row["owner_cost"] is DBNull))
                {
                    model.owner_cost = Convert.ToDecimal(row["owner_cost"]);
                }

                if (!(row["owner_costunit"] is DBNull))
                {
                    model.owner_costunit = Convert.ToString(row["owner_costunit"]);
                }

                if (!(row["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(row["zt"]);
                }

                if (!(row["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(row["cjrq"]);
                }

                if (!(row["cjczyxm"] is DBNull))
                {
                    model.cjczyxm = Convert.ToString(row["cjczyxm"]);
                }

                if (!(row["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(row["scrq"]);
                }

                if (!(row["scczyxm"] is DBNull))
                {
                    model.scczyxm = Convert.ToString(row["scczyxm"]);
                }

                if (!(row["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(row["last_modified"]);
                }

                // Each row's model is added even if all its columns were DBNull.
                list.Add(model);
            }
            return list;
        }
        #endregion

        #region 查询方法

        /// <summary>
        /// 获取一个对象实体
        /// </summary>
        /// <param name="vehid"></param>
        /// <returns></returns>
        public static DataModels.dm_vehicle GetModel(string vehid)
        {
            // Looks up one live vehicle by vehid; a soft-deleted row (zt not 0) is not found and
            // gives null, just like a missing one.
            DataModels.dm_vehicle model;
            // vehid is quoted and passed through EscapeSql before being placed in the query text.
            System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehicle where 1 = 1 and zt = 0 and vehid='" + EscapeSql(vehid) + "'");
            // Only the first row read is converted; any later rows with the same vehid and zt = 0
            // are ignored.
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // The reader is closed and disposed after the model has been filled, because
            // GetModel(reader) reads from the open reader.
            reader.Close();
            reader.Dispose();
            return model;
        }

        /// <summary>
        /// 按条件获取数据
        /// </summary>
        /// <param name="yhid"></param>
        /// <param name="strWhere"></param>
        public static List<DataModels.dm_vehicle> GetModelFilter(string yhid, string strWhere)
        {
            // Returns live vehicles for one yhid, narrowed by strWhere, which is appended verbatim
            // after the yhid test; it must therefore be a valid SQL continuation, e.g. " and
            // taxi=1" or " order by code", or empty.
            List<DataModels.dm_vehicle> list = new List<DataModels.dm_vehicle>();
            // vehid is also selected as [key], which GetModel(DataTable) does not read; it is
            // there only for callers that use the DataSet columns.
            DataSet ds = DbHelper.Query("select vehid as [key],* from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehicle where 1 = 1 and zt = 0 and yhid='" + EscapeSql(yhid) + "' " + strWhere + "");
            // Only the first result table is used, so a strWhere that adds further statements has
            // its extra results dropped.
            DataTable dt = ds.Tables[0];
            ds.Dispose();
            // With no rows the empty list created above is returned.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <param name="vehid"></param>
        /// <returns></returns>
        public static bool Exists(string vehid)
        {
            // Counts live rows with this vehid; a soft-deleted row does not count, so Exists can
            // be false while a row with that vehid is still stored.
            object obj = DbHelper.GetSingle("select count(1) from " + DbHelper._DataBaseWhgj + ".dbo.dm_vehicle where 1 = 1 and zt = 0 and vehid='" + EscapeSql(vehid) + "'");
            // A null result is treated as no match; otherwise any count above zero, e.g. 1 or 2,
            // gives true.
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

        #region 新增方法

        /// <summary>
        /// 新增添加
        /// </summary>
        /// <param name="model"></param>
        public static void Add(DataModels.dm_vehicle model)
        {
            // Runs the INSERT at once through DbHelper.ExecuteSql; the StringBuilder only copies
            // the text from AddSqlForValue.
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(cmdText.ToString());
        }
        /// <summary>
        /// 新增添加
        /// </summary>
        /// <param name="List"></param>
        public static void Add(List<DataModels.dm_vehicle> List)
        {
            // Builds one INSERT per model, in list order, then hands them all together to
            // DbHelper.ExecuteSqlTran; nothing is run until every statement is built.
            ArrayList cmdTextList = new ArrayList();
            try
            {
                foreach (var m in List)
                {
                    // A null element in the list throws inside AddSqlForValue before anything is
                    // sent to the database.
                    cmdTextList.Add(AddSqlForValue(m));
                }
                // An empty list passes an empty ArrayList here; what that does is up to
                // ExecuteSqlTran.
                DbHelper.ExecuteSqlTran(cmdTextList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region 修改方法

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        public static void Update(DataModels.dm_vehicle model)
        {
            // Runs the UPDATE at once; if the row is missing or its zt is not 0, the statement
            // changes nothing and no error is raised here.
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(cmdText.ToString());
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="List"></param>
        public static void Update(List<DataModels.dm_vehicle> List)
        {
            // Same pattern as the list Add: one UPDATE per model, in order, all passed together to
            // DbHelper.ExecuteSqlTran.
            ArrayList cmdTextList = new ArrayList();
            try
            {
                foreach (var m in List)
                {
                    cmdTextList.Add(UpdateSqlForValue(m));
                }
                DbHelper.ExecuteSqlTran(cmdTextList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region 返回SQL语句

        /// <summary>
        /// 添加SQL语句
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string AddSql(DataModels.dm_vehicle model)
        {
            // Returns the INSERT text without running it, so a caller can run it together with
            // other statements.
            return AddSqlForValue(model);
        }
        /// <summary>
        /// 添加SQL语句
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        public static ArrayList AddSql(List<DataModels.dm_vehicle> List)
        {
            // Returns one INSERT string per model in list order; nothing is executed, and an empty
            // list gives an empty ArrayList.
            ArrayList cmdTextList = new ArrayList();
            try
            {
                foreach (var m in List)
                {
                    cmdTextList.Add(AddSqlForValue(m));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return cmdTextList;
        }

        /// <summary>
        /// 修改SQL语句
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string UpdateSql(DataModels.dm_vehicle model)
        {
            // Returns the UPDATE text without running it; the zt = 0 condition in its WHERE still
            // applies when the caller runs it.
            return UpdateSqlForValue(model);
        }
        /// <summary>
        /// 修改SQL语句
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        public static ArrayList UpdateSql(List<DataModels.dm_vehicle> List)
        {
            // Returns one UPDATE string per model in list order without running any; Delete(List)
            // builds its batch through UpdateSql and so through here.
            ArrayList cmdTextList = new ArrayList();
            try
            {
                foreach (var m in List)
                {
                    cmdTextList.Add(UpdateSqlForValue(m));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return cmdTextList;
        }

        /// <summary>
        /// 存在就更新，反之插入
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string InsertUpdateSqlForValue(DataModels.dm_vehicle model)
        {
            // A null model gives an empty string instead of SQL.
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            // Picks update or insert in the database: if a live row with this vehid exists the
            // UPDATE runs, otherwise the INSERT does. A row with this vehid whose zt is not 0 does
            // not count as existing here, so the ELSE branch inserts.
            strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_vehicle where 1=1 and zt=0 and vehid='" + EscapeSql(model.vehid) + "')");
            strSql.Append(" BEGIN ");
            // The UPDATE and INSERT text end without a semicolon, so each fits directly between
            // BEGIN and END.
            strSql.Append(UpdateSqlForValue(model));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }
        /// <summary>
        /// 存在就更新，反之插入
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        public static string InsertUpdateSqlForValue(List<DataModels.dm_vehicle> List)
        {
            // Joins one IF EXISTS ... ELSE ... block per model into a single string; an empty list
            // gives an empty string, and a null element throws at model.vehid.
            StringBuilder strSql = new StringBuilder();
            foreach (var model in List)
            {
                // Each block is tested on its own when the batch runs, so two models with the same
                // vehid are handled one after the other in list order.
                strSql.Append("IF EXISTS(SELECT yhid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_vehicle where 1=1 and zt=0 and vehid='" + EscapeSql(model.vehid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Each block ends with a semicolon to separate it from the next one.
                strSql.Append(" END;");
            }
            // Trim(';') strips the semicolon after the last block, so two models give "IF ...
            // END;IF ... END".
            return strSql.ToString().Trim(';');
        }

        /// <summary>
        /// 假删除
        /// </summary>
        /// <param name="vehid"></param>
        public static void Delete(string vehid)
        {
            // Soft delete: loads the live row first so Update writes back all of its stored
            // columns unchanged except zt and last_modified.
            DataModels.dm_vehicle model = GetModel(vehid);
            // A missing or already deleted vehid returns quietly, with no statement run.
            if (model == null)
            {
                return;
            }
            // Setting zt to 1 hides the row from every read here, since they all require zt = 0.
            model.zt = 1;
            // DateTime.Now is local time; last_modified is then written through UpdateSqlForValue
            // like any other column.
            model.last_modified = DateTime.Now;
            // Works even though the model now has zt = 1, because the WHERE tests the stored zt,
            // which is still 0.
            Update(model);
        }
        /// <summary>
        /// 假删除
        /// </summary>
        /// <param name="List"></param>
        public static void Delete(List<DataModels.dm_vehicle> List)
        {
            // Soft-deletes the given models by updating them in one ExecuteSqlTran batch; unlike
            // Delete(vehid) it does not reload them, so every other column is written from the
            // caller's objects as they are.
            ArrayList cmdTextList = new ArrayList();
            try
            {
                foreach (var m in List)
                {
                    // The caller's model objects are changed in place: after the call they carry
                    // zt = 1 and the new last_modified, even if the database call then fails.
                    m.zt = 1;
                    // DateTime.Now is read once per model, so models in one batch can carry
                    // slightly different times.
                    m.last_modified = DateTime.Now;
                    // A model whose stored row already has a nonzero zt yields an UPDATE that
                    // matches no row.
                    cmdTextList.Add(UpdateSql(m));
                }
                // All statements are built before any runs, so a null element throws before the
                // batch reaches DbHelper.
                DbHelper.ExecuteSqlTran(cmdTextList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
