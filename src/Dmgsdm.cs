/*
 * Builds and runs T-SQL for the dm_gsdm table in the database named by DbHelper._DataBaseWhgj. The
 * insert and update texts are made by concatenating SetFieldValue literals, and
 * InsertUpdateSqlForValue wraps both in one IF EXISTS batch keyed on dwid, giving the caller a
 * single upsert string to run through DbHelper.ExecuteSql or as an entry of an ExecuteSqlTran
 * list. GetModel reads back one row whose zt is 0, through a parameterized reader.
 */
using eroStandComm;
using JDBGeneral;
using System;
using System.Data.Common;
using System.Text;

namespace DbSql
{
    /// <summary>
    /// 数据访问类:dm_gsdm(管理单位层级结构)
    /// </summary>
    public class Dmgsdm
    {
        public Dmgsdm()
        { }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        private static string AddSqlForValue(DataModels.dm_gsdm model)
        {
            // The column list and value list must stay in the same order; zt is written as 0, the
            // only value GetModel accepts, and last_modified takes the server's clock.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into  " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm(");
            strSql.Append("dwid,lid,lid_f,zlxh,xl,xl_xz,xl_szxqmc,xl_szmc,xl_mzxqmc,xl_mzmc,zt,last_modified");
            strSql.Append(")");
            strSql.Append(" values (");
            // Each value is rendered by the SetFieldValue overload matching the property's type,
            // so a null string becomes an unquoted null and single quotes are doubled.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.dwid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lid_f));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zlxh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xl));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xl_xz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xl_szxqmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xl_szmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xl_mzxqmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xl_mzmc));
            strSql.Append(",0,getdate())");
            return strSql.ToString();
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        private static string UpdateSqlForValue(DataModels.dm_gsdm model)
        {
            // Sets every column except dwid, which is only the key, and zt, which keeps its stored
            // value; a row whose zt is not 0 stays invisible to GetModel after this update.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm set ");
            strSql.Append("lid=" + SetFieldValue.GetStringFieldValue(model.lid));
            strSql.Append(",lid_f=" + SetFieldValue.GetStringFieldValue(model.lid_f));
            strSql.Append(",zlxh=" + SetFieldValue.GetStringFieldValue(model.zlxh));
            strSql.Append(",xl=" + SetFieldValue.GetStringFieldValue(model.xl));
            strSql.Append(",xl_xz=" + SetFieldValue.GetStringFieldValue(model.xl_xz));
            strSql.Append(",xl_szxqmc=" + SetFieldValue.GetStringFieldValue(model.xl_szxqmc));
            strSql.Append(",xl_szmc=" + SetFieldValue.GetStringFieldValue(model.xl_szmc));
            strSql.Append(",xl_mzxqmc=" + SetFieldValue.GetStringFieldValue(model.xl_mzxqmc));
            strSql.Append(",xl_mzmc=" + SetFieldValue.GetStringFieldValue(model.xl_mzmc));
            strSql.Append(",last_modified=getdate()");
            strSql.Append(" where dwid=" + SetFieldValue.GetStringFieldValue(model.dwid));
            return strSql.ToString();
        }

        /// <summary>
        /// 存在就更新，反之插入
        /// </summary>
        public static string InsertUpdateSqlForValue(DataModels.dm_gsdm model)
        {
            // A null model yields an empty string, which DbHelper's transaction runner skips, so
            // such an entry in a batch list runs nothing.
            if (model == null)
                return string.Empty;

            StringBuilder strSql = new StringBuilder();
            // For dwid A01 the result is IF EXISTS(SELECT dwid FROM db.dbo.dm_gsdm where
            // dwid='A01') BEGIN update ... END ELSE BEGIN insert ... END, with db the configured
            // name, decided on the server in one round trip.
            strSql.Append("IF EXISTS(SELECT dwid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm where  dwid=" + SetFieldValue.GetStringFieldValue(model.dwid) + ")");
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
        /// 得到一个对象实体(未删除的)
        /// </summary>
        public static DataModels.dm_gsdm GetModel(string dwid)
        {
            DataModels.dm_gsdm model = null;
            // Here dwid is bound as a parameter, unlike the text built above; the connection
            // closes when the reader is disposed.
            using (DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm where zt=0 and dwid=@dwid", DbHelper.MakeInParam("@dwid", dwid)))
            {
                // Only the first matching row is read; with no row the method returns null.
                if (reader.Read())
                {
                    model = new DataModels.dm_gsdm();
                    // dwid is read without a DBNull check; the other columns either guard against
                    // DBNull or use as string, which turns DBNull into null.
                    model.dwid = Convert.ToString(reader["dwid"]);
                    if (!(reader["lid"] is DBNull))
                    {
                        model.lid = Convert.ToString(reader["lid"]);
                    }
                    if (!(reader["lid_f"] is DBNull))
                    {
                        model.lid_f = Convert.ToString(reader["lid_f"]);
                    }
                    if (!(reader["zlxh"] is DBNull))
                    {
                        model.zlxh = Convert.ToByte(reader["zlxh"]);
                    }
                    if (!(reader["xl"] is DBNull))
                    {
                        model.xl = Convert.ToBoolean(reader["xl"]);
                    }
                    model.xl_xz = reader["xl_xz"] as string;
                    model.xl_szxqmc = reader["xl_szxqmc"] as string;
                    model.xl_szmc = reader["xl_szmc"] as string;
                    model.xl_mzxqmc = reader["xl_mzxqmc"] as string;
                    model.xl_mzmc = reader["xl_mzmc"] as string;
                }
            }
            return model;
        }
    }
}
