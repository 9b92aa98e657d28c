/*
 * Reads and writes unit records in the dm_dwdm table by building SQL text and passing it to
 * DbHelper, and builds an ASP.NET tree of the units a given unit manages. The private insert and
 * update builders feed Add, Update and the IF EXISTS upsert, so SubmitDwxx can queue upserts for
 * tblDicCompany, dm_gsdm and dm_dwdm in one list and submit them through DbHelper's transaction
 * helpers. Rows are deleted logically by setting zt=1, and the list query and the lookup by code
 * keep only zt=0 rows. Ids and codes quoted directly into this class's SQL pass through SafeSql
 * first.
 */
using eroStandComm;
using JDBGeneral;
using JGeneral;
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace DbSql
{
    /// <summary>
    /// 数据访问类:dm_dwdm
    /// </summary>
    public class Dmdwdm
    {
        private readonly string strSelectOne = "select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm where dwid=@dwid";
        /// <summary>
        /// Base list query that joins each unit to its dm_xzdq region on dqid and keeps only rows
        /// whose zt is 0 on both sides. It already ends inside a WHERE clause, so anything
        /// GetDataSetList appends must begin with " and ...".
        /// </summary>
        private static readonly string strSelectDataSetList = "select dwdm.dwid,gl,gl_jb,dm,mc,dwdm.pybm,dwlb,dwdm.xzjb,yyjb,syz,yzbm,lxdh,lxr,frdb,frdb_lxdh,dzyx,dz,wz,lxqq,xzdq.dqfhmc,dwdm.sd from  " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm dwdm,dm_xzdq xzdq where (xzdq.dqid=dwdm.dqid) and xzdq.zt=0 and dwdm.zt=0";

        public Dmdwdm()
        { }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeSql(string value)
        {
            // Doubles every single quote so a value can sit between quotes in SQL text. For
            // example, a'b becomes a''b, which SQL Server reads back as a'b. A null input returns
            // null and is not turned into an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string AddSqlForValue(DataModels.dm_dwdm model)
        {
            // Builds one INSERT statement with literal values instead of parameters. The column
            // list and the appended values match one to one by position, so adding, removing or
            // reordering a column means changing both lists in the same way. Each value is
            // whatever text SetFieldValue.GetStringFieldValue returns for that model property.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into  " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm(");
            strSql.Append("dwid,dqid,gl,gl_jb,gl_jbmc,dqid_xq,dm,mc,pybm,dwlb,xzjb,xzjbmc,yylb,yyjb,syz,sd,ty,zt,jcd,yh,dwyh,khd,zlkhd,yzbm,lxdh,lxr,frdb,frdb_lxdh,dz,dzyx,wz,lxqq,bz,cjczyid,cjrq,gxczyid,gxrq,scrq,scczyid,bbh,qypt_id,qypt_lx,last_modified,xzdqid,xzdqid_xq,yhid");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.dwid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dqid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gl));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gl_jb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gl_jbmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dqid_xq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.mc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.pybm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dwlb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xzjb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xzjbmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yylb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yyjb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.syz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sd));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.jcd));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dwyh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.khd));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zlkhd));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yzbm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lxdh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lxr));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.frdb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.frdb_lxdh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dzyx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.wz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lxqq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjczyid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gxczyid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qypt_id));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qypt_lx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xzdqid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xzdqid_xq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append(")");
            return strSql.ToString();
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string UpdateSqlForValue(DataModels.dm_dwdm model)
        {
            // Builds an UPDATE that overwrites every column except dwid, which is the key in the
            // WHERE clause. Columns the caller did not mean to change are also written from the
            // model, including the create and delete audit fields. A model loaded with GetModel
            // should therefore be edited and passed back whole.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm set ");
            strSql.Append("dqid=" + SetFieldValue.GetStringFieldValue(model.dqid));
            strSql.Append(",gl=" + SetFieldValue.GetStringFieldValue(model.gl));
            strSql.Append(",gl_jb=" + SetFieldValue.GetStringFieldValue(model.gl_jb));
            strSql.Append(",gl_jbmc=" + SetFieldValue.GetStringFieldValue(model.gl_jbmc));
            strSql.Append(",dqid_xq=" + SetFieldValue.GetStringFieldValue(model.dqid_xq));
            strSql.Append(",dm=" + SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append(",mc=" + SetFieldValue.GetStringFieldValue(model.mc));
            strSql.Append(",pybm=" + SetFieldValue.GetStringFieldValue(model.pybm));
            strSql.Append(",dwlb=" + SetFieldValue.GetStringFieldValue(model.dwlb));
            strSql.Append(",xzjb=" + SetFieldValue.GetStringFieldValue(model.xzjb));
            strSql.Append(",xzjbmc=" + SetFieldValue.GetStringFieldValue(model.xzjbmc));
            strSql.Append(",yylb=" + SetFieldValue.GetStringFieldValue(model.yylb));
            strSql.Append(",yyjb=" + SetFieldValue.GetStringFieldValue(model.yyjb));
            strSql.Append(",syz=" + SetFieldValue.GetStringFieldValue(model.syz));
            strSql.Append(",sd=" + SetFieldValue.GetStringFieldValue(model.sd));
            strSql.Append(",ty=" + SetFieldValue.GetStringFieldValue(model.ty));
            strSql.Append(",zt=" + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",jcd=" + SetFieldValue.GetStringFieldValue(model.jcd));
            strSql.Append(",yh=" + SetFieldValue.GetStringFieldValue(model.yh));
            strSql.Append(",dwyh=" + SetFieldValue.GetStringFieldValue(model.dwyh));
            strSql.Append(",khd=" + SetFieldValue.GetStringFieldValue(model.khd));
            strSql.Append(",zlkhd=" + SetFieldValue.GetStringFieldValue(model.zlkhd));
            strSql.Append(",yzbm=" + SetFieldValue.GetStringFieldValue(model.yzbm));
            strSql.Append(",lxdh=" + SetFieldValue.GetStringFieldValue(model.lxdh));
            strSql.Append(",lxr=" + SetFieldValue.GetStringFieldValue(model.lxr));
            strSql.Append(",frdb=" + SetFieldValue.GetStringFieldValue(model.frdb));
            strSql.Append(",frdb_lxdh=" + SetFieldValue.GetStringFieldValue(model.frdb_lxdh));
            strSql.Append(",dz=" + SetFieldValue.GetStringFieldValue(model.dz));
            strSql.Append(",dzyx=" + SetFieldValue.GetStringFieldValue(model.dzyx));
            strSql.Append(",wz=" + SetFieldValue.GetStringFieldValue(model.wz));
            strSql.Append(",lxqq=" + SetFieldValue.GetStringFieldValue(model.lxqq));
            strSql.Append(",bz=" + SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append(",cjczyid=" + SetFieldValue.GetStringFieldValue(model.cjczyid));
            strSql.Append(",cjrq=" + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",gxczyid=" + SetFieldValue.GetStringFieldValue(model.gxczyid));
            strSql.Append(",gxrq=" + SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql.Append(",scrq=" + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyid=" + SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append(",qypt_id=" + SetFieldValue.GetStringFieldValue(model.qypt_id));
            strSql.Append(",qypt_lx=" + SetFieldValue.GetStringFieldValue(model.qypt_lx));
            strSql.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(",xzdqid=" + SetFieldValue.GetStringFieldValue(model.xzdqid));
            strSql.Append(",xzdqid_xq=" + SetFieldValue.GetStringFieldValue(model.xzdqid_xq));
            strSql.Append(",yhid=" + SetFieldValue.GetStringFieldValue(model.yhid));
            // dwid identifies the row. If no row has this dwid, the statement succeeds but changes
            // nothing.
            strSql.Append(" where dwid=" + SetFieldValue.GetStringFieldValue(model.dwid));
            return strSql.ToString();
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Add(DataModels.dm_dwdm model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            // Returns whatever DbHelper.ExecuteSql reports for the single INSERT. A duplicate dwid
            // is not checked here; InsertUpdateSqlForValue is the variant that tests for an
            // existing row first.
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Update(DataModels.dm_dwdm model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            // Returns whatever DbHelper.ExecuteSql reports for the UPDATE built from the whole
            // model.
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 逻辑删除一条数据
        /// </summary>
        public int Delete(string dwid)
        {

            StringBuilder strSql = new StringBuilder();
            // This is a logical delete. The row stays, zt becomes 1 so the zt=0 queries in this
            // class skip it, and last_modified takes the server's getdate(). DelOne instead writes
            // the client's DateTime.Now and also fills the delete audit columns, which this method
            // leaves untouched.
            strSql.Append("update  " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm set zt=1,last_modified=getdate() where (dwid='" + SafeSql(dwid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public static bool Exists(string dwid)
        {
            // The count does not filter on zt, so a logically deleted unit still counts as
            // existing. The table name has no database prefix, unlike the other statements here,
            // so it resolves against the connection's current database.
            object obj = DbHelper.GetSingle("select count(*) as zs from dm_dwdm where dwid='" + SafeSql(dwid) + "'");
            if (obj == null)
            {
                // A null scalar is treated as "not found".
                return false;
            }
            else
            {
                // Any count of 1 or more means the dwid is present.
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
        /// 得到一个对象实体
        /// </summary>
        public static DataModels.dm_dwdm GetModel(string dwid)
        {
            DataModels.dm_dwdm model;
            // Reads the row by dwid without a zt filter, so a logically deleted unit is still
            // returned. Only the first row is mapped.
            using (System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm where dwid='" + SafeSql(dwid) + "'"))
            {

                if (reader.Read())
                {
                    model = GetModel(reader);
                }
                else
                {
                    // No matching row yields null, not an empty model.
                    model = null;
                }
            }
            return model;
        }
        /// <summary>
        /// 通过单位代码得到一个单位内容
        /// </summary>
        /// <param name="dwdm"></param>
        /// <returns></returns>
        public static DataModels.dm_dwdm GetModelForDm(string dwdm, out string strMsg)
        {
            strMsg = string.Empty;
            // Counts active rows (zt=0) with this code before reading, so an ambiguous code is
            // reported instead of silently picking one row. Convert.ToInt16 maps a null scalar to
            // 0, which falls into the "does not exist" branch.
            object obj = DbHelper.GetSingle("select count(*) from " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm where dm='" + SafeSql(dwdm) + "' and zt=0");
            if (Convert.ToInt16(obj) > 1)
            {
                // More than one active unit shares the code. The caller gets null and a not-unique
                // message in strMsg.
                strMsg = "提供的单位代码不唯一！";
                return null;
            }
            if (Convert.ToInt16(obj) == 0)
            {
                // No active unit has the code. The caller gets null and a not-found message in
                // strMsg.
                strMsg = "提供的单位代码不存在！";
                return null;
            }
            DataModels.dm_dwdm model;
            // Repeats the same filter as the count, so at most one row is expected. If a row
            // disappears between the two queries, model ends up null while strMsg stays empty.
            using (System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm where dm='" + SafeSql(dwdm) + "' and zt=0"))
            {
                if (reader.Read())
                {
                    model = GetModel(reader);
                }
                else
                {
                    model = null;
                }
                // The reader is closed and disposed before returning. The using block still wraps
                // it, so it is released even if GetModel throws.
                reader.Close();
                reader.Dispose();
                return model;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static DataSet GetDataSetList(string strWhere, string strZt, string strOrder)
        {
            // Assembles the query as strSelectDataSetList, then the caller's strWhere appended
            // verbatim, then an ORDER BY. Because the base text already ends in a WHERE clause,
            // strWhere must start with a connector, for example " and dwdm.dwlb='x'".
            StringBuilder strSql = new StringBuilder();
            strSql.Append(strSelectDataSetList);
            if (!string.IsNullOrEmpty(strWhere))
            {
                // strWhere is appended as raw SQL text, not through SafeSql. Any values inside it
                // must already be escaped by the caller.
                strSql.Append(strWhere);
            }
            if (!string.IsNullOrEmpty(strOrder))
            {
                // strOrder is placed after "order by" as given. It may name any column in the
                // select list, qualified with dwdm or xzdq where a name exists in both tables.
                strSql.Append(" order by " + strOrder);
            }
            else
            {
                // Default ordering by unit code when the caller gives none.
                strSql.Append(" order by dwdm.dm");
            }

            return DbHelper.Query(strSql.ToString());
        }
        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static DataModels.dm_dwdm GetModel(DbDataReader reader)
        {
            // Maps the reader's current row; the caller must already have called Read. A null or
            // closed reader yields null. The reader must expose every column named below, so it
            // fits "select *" on dm_dwdm but not strSelectDataSetList.
            if ((reader != null) && (!reader.IsClosed))
            {
                DataModels.dm_dwdm model = new DataModels.dm_dwdm();
                // Each column is copied only when it is not DBNull. A database NULL therefore
                // leaves the model property at its default value instead of throwing during
                // conversion.
                if (!(reader["dwid"] is DBNull))
                {
                    model.dwid = Convert.ToString(reader["dwid"]);
                }
                if (!(reader["dqid"] is DBNull))
                {
                    model.dqid = Convert.ToString(reader["dqid"]);
                }
                if (!(reader["gl"] is DBNull))
                {
                    // gl, sd, ty, dwyh, khd and zlkhd are read with Convert.ToBoolean, and gl_jb,
                    // xzjb and zt with Convert.ToByte. The model property types must stay
                    // compatible with those conversions.
                    model.gl = Convert.ToBoolean(reader["gl"]);
                }
                if (!(reader["gl_jb"] is DBNull))
                {
                    model.gl_jb = Convert.ToByte(reader["gl_jb"]);
                }
                if (!(reader["gl_jbmc"] is DBNull))
                {
                    model.gl_jbmc = Convert.ToString(reader["gl_jbmc"]);
                }
                if (!(reader["dqid_xq"] is DBNull))
                {
                    model.dqid_xq = Convert.ToString(reader["dqid_xq"]);
                }
                if (!(reader["dm"] is DBNull))
                {
                    model.dm = Convert.ToString(reader["dm"]);
                }
                if (!(reader["mc"] is DBNull))
                {
                    model.mc = Convert.ToString(reader["mc"]);
                }
                if (!(reader["pybm"] is DBNull))
                {
                    model.pybm = Convert.ToString(reader["pybm"]);
                }
                if (!(reader["dwlb"] is DBNull))
                {
                    model.dwlb = Convert.ToString(reader["dwlb"]);
                }
                if (!(reader["xzjb"] is DBNull))
                {
                    model.xzjb = Convert.ToByte(reader["xzjb"]);
                }
                if (!(reader["xzjbmc"] is DBNull))
                {
                    model.xzjbmc = Convert.ToString(reader["xzjbmc"]);
                }
                if (!(reader["yylb"] is DBNull))
                {
                    model.yylb = Convert.ToString(reader["yylb"]);
                }
                if (!(reader["yyjb"] is DBNull))
                {
                    model.yyjb = Convert.ToString(reader["yyjb"]);
                }
                if (!(reader["syz"] is DBNull))
                {
                    model.syz = Convert.ToString(reader["syz"]);
                }
                if (!(reader["sd"] is DBNull))
                {
                    model.sd = Convert.ToBoolean(reader["sd"]);
                }
                if (!(reader["ty"] is DBNull))
                {
                    model.ty = Convert.ToBoolean(reader["ty"]);
                }
                if (!(reader["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(reader["zt"]);
                }
                if (!(reader["jcd"] is DBNull))
                {
                    model.jcd = Convert.ToString(reader["jcd"]);
                }
                if (!(reader["yh"] is DBNull))
                {
                    model.yh = Convert.ToString(reader["yh"]);
                }
                if (!(reader["dwyh"] is DBNull))
                {
                    model.dwyh = Convert.ToBoolean(reader["dwyh"]);
                }
                if (!(reader["khd"] is DBNull))
                {
                    model.khd = Convert.ToBoolean(reader["khd"]);
                }
                if (!(reader["zlkhd"] is DBNull))
                {
                    model.zlkhd = Convert.ToBoolean(reader["zlkhd"]);
                }
                if (!(reader["yzbm"] is DBNull))
                {
                    model.yzbm = Convert.ToString(reader["yzbm"]);
                }
                if (!(reader["lxdh"] is DBNull))
                {
                    model.lxdh = Convert.ToString(reader["lxdh"]);
                }
                if (!(reader["lxr"] is DBNull))
                {
                    model.lxr = Convert.ToString(reader["lxr"]);
                }
                if (!(reader["frdb"] is DBNull))
                {
                    model.frdb = Convert.ToString(reader["frdb"]);
                }
                if (!(reader["frdb_lxdh"] is DBNull))
                {
                    model.frdb_lxdh = Convert.ToString(reader["frdb_lxdh"]);
                }
                if (!(reader["dz"] is DBNull))
                {
                    model.dz = Convert.ToString(reader["dz"]);
                }
                if (!(reader["dzyx"] is DBNull))
                {
                    model.dzyx = Convert.ToString(reader["dzyx"]);
                }
                if (!(reader["wz"] is DBNull))
                {
                    model.wz = Convert.ToString(reader["wz"]);
                }
                if (!(reader["lxqq"] is DBNull))
                {
                    model.lxqq = Convert.ToString(reader["lxqq"]);
                }
                if (!(reader["bz"] is DBNull))
                {
                    model.bz = Convert.ToString(reader["bz"]);
                }
                if (!(reader["cjczyid"] is DBNull))
                {
                    model.cjczyid = Convert.ToString(reader["cjczyid"]);
                }
                if (!(reader["cjrq"] is DBNull))
                {
                    // cjrq, gxrq, scrq, bbh and last_modified are read as DateTime.
                    model.cjrq = Convert.ToDateTime(reader["cjrq"]);
                }
                if (!(reader["gxczyid"] is DBNull))
                {
                    model.gxczyid = Convert.ToString(reader["gxczyid"]);
                }
                if (!(reader["gxrq"] is DBNull))
                {
                    model.gxrq = Convert.ToDateTime(reader["gxrq"]);
                }
                if (!(reader["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(reader["scrq"]);
                }
                if (!(reader["scczyid"] is DBNull))
                {
                    model.scczyid = Convert.ToString(reader["scczyid"]);
                }
                if (!(reader["bbh"] is DBNull))
                {
                    model.bbh = Convert.ToDateTime(reader["bbh"]);
                }
                if (!(reader["qypt_id"] is DBNull))
                {
                    model.qypt_id = Convert.ToString(reader["qypt_id"]);
                }
                if (!(reader["qypt_lx"] is DBNull))
                {
                    model.qypt_lx = Convert.ToString(reader["qypt_lx"]);
                }
                if (!(reader["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(reader["last_modified"]);
                }
                if (!(reader["xzdqid"] is DBNull))
                {
                    model.xzdqid = Convert.ToString(reader["xzdqid"]);
                }
                if (!(reader["xzdqid_xq"] is DBNull))
                {
                    model.xzdqid_xq = Convert.ToString(reader["xzdqid_xq"]);
                }
                if (!(reader["yhid"] is DBNull))
                {
                    model.yhid = Convert.ToString(reader["yhid"]);
                }
                return model;
            }
            return null;

        }

        /// <summary>
        /// Wraps the UPDATE and INSERT builders in one T-SQL IF EXISTS block keyed on dwid. The
        /// server updates the row if it is present and inserts it otherwise, so callers can queue
        /// the statement without knowing whether the unit is new.
        /// </summary>
        public static string InsertUpdateSqlForValue(DataModels.dm_dwdm model)
        {
            // A null model yields an empty string rather than a statement. SubmitDwxx would still
            // add that empty string to its list.
            if (model == null)
                return string.Empty;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("IF EXISTS(SELECT dwid FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm where  dwid='" + SafeSql(model.dwid) + "')");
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
        /// 根据单位ID得到某单位的管理单位树
        /// </summary>
        public static void getTreeforCompany(System.Web.UI.WebControls.TreeNodeCollection nodes, string dwid)
        {
            nodes.Clear();
            // The stored procedure st_dwdmtree returns the unit and the units under it. Each row
            // carries dwdm, dwmc, dwid, lid, lid_f, dwid_f, zlxh and zbm, and row 0 is used as the
            // root.
            DataTable tbF = DbHelper.Query("exec " + DbHelper._DataBaseWhgj + ".dbo.st_dwdmtree '" + SafeSql(dwid) + "'").Tables[0];
            try
            {
                // An empty result makes Rows[0] throw. The catch rethrows the exception unchanged,
                // so tbF.Dispose below runs only on success.
                DataRow drTop = tbF.Rows[0];
                System.Web.UI.WebControls.TreeNode fNode = new System.Web.UI.WebControls.TreeNode();

                fNode.Text = "(" + drTop["dwdm"].ToString() + ")" + drTop["dwmc"].ToString();
                // The node value packs dwid and lid joined by a full-width semicolon. AddChildNode
                // splits on that same character and takes the second part as the lid, so both
                // places must use the same separator.
                fNode.Value = drTop["dwid"].ToString() + "；" + drTop["lid"].ToString();
                fNode.ShowCheckBox = true;
                fNode.Checked = false;
                fNode.NavigateUrl = "";
                nodes.Add(fNode);
                AddChildNode(fNode, tbF);
                // Collapsing the whole tree and then expanding only the root shows the root's
                // direct children on first display.
                fNode.CollapseAll();
                nodes[0].Expand();
            }
            catch (Exception)
            {
                throw;
            }
            tbF.Dispose();
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="fnode"></param>
        /// <param name="tbF"></param>
        public static void AddChildNode(System.Web.UI.WebControls.TreeNode fnode, DataTable tbF)
        {
            // Recovers this node's lid from "dwid；lid". The value must contain the separator, or
            // index 1 does not exist.
            string[] strLids = JGeneral.JString.SplitString(fnode.Value, "；");
            // Children are rows whose parent lid (lid_f) equals this node's lid. Rows whose dwid_f
            // equals their own dwid are excluded, and siblings are ordered by zlxh and then zbm.
            // Each child then recurses with its own lid, so the tree depth follows the lid/lid_f
            // chain in the table.
            DataRow[] drfs = tbF.Select("lid_f='" + strLids[1] + "' and dwid_f <> dwid", "zlxh, zbm asc");
            if (drfs.Length > 0)
            {
                foreach (DataRow drf in drfs)
                {
                    System.Web.UI.WebControls.TreeNode node = new System.Web.UI.WebControls.TreeNode();
                    node.Text = "(" + drf["dwdm"].ToString() + ")" + drf["dwmc"].ToString();
                    node.Value = drf["dwid"].ToString() + "；" + drf["lid"].ToString();
                    node.ShowCheckBox = true;
                    node.Checked = false;
                    node.NavigateUrl = "";
                    // Child nodes are built the same way as the root: "(code)name" as text,
                    // "dwid；lid" as value, with an unchecked checkbox and no link.
                    fnode.ChildNodes.Add(node);
                    AddChildNode(node, tbF);
                }
            }
        }

        /// <summary>
        /// 用于单位权属管理，提交编辑的单位信息
        /// </summary>
        /// <param name="stateMode">提交方式</param>
        /// <param name="objCompany">单位信息</param>
        /// <param name="objDwdm">单位管理信息</param>
        /// <param name="objGsdm">管理单位结构信息</param>
        /// <param name="errmsg">提交的结果信息</param>
        /// <returns></returns>
        public static bool SubmitDwxx(string stateMode, DataModels.tblDicCompany objCompany, DataModels.dm_dwdm objDwdm, DataModels.dm_gsdm objGsdm, out string errmsg)
        {
            // Runs every check first and appends each message with a <br/> separator, so the
            // caller can show them all at once. Nothing is written unless errmsg is still empty
            // after the checks.
            errmsg = string.Empty;
            //判断单位代码是否唯一
            int iCounts = int.Parse(DbHelper.GetSingle("select count(*) as zs from " + DbHelper._DataBaseOwuhai + ".dbo.tblDicCompany where CompanyGuid<>'" + SafeSql(objCompany.CompanyGuid) + "' and CompanySn='" + SafeSql(objCompany.CompanySn) + "'").ToString());
            if (iCounts > 0)
            {
                errmsg += "单位代码已经存在（必须保证唯一）；<br/>";
            }
            if (string.IsNullOrEmpty(objGsdm.lid) || string.IsNullOrEmpty(objGsdm.lid_f))
            {
                errmsg += "本级ID和上级ID不能为空！<br/>";
            }
            if (string.IsNullOrEmpty(objCompany.CompanyName))
            {
                errmsg += "单位名称不能为空<br/>";
            }
            // DefaultValue.DefaultValueForByte marks zlxh as not set.
            if (objGsdm.zlxh == DefaultValue.DefaultValueForByte)
            {
                errmsg += "组内序号不能为空<br/>";
            }
            //判断组内序号是否重复
            if (!string.IsNullOrEmpty(objGsdm.lid_f) && string.IsNullOrEmpty(errmsg))
            {
                // The in-group sequence (zlxh) must be unique among active dm_gsdm siblings under
                // the same lid_f, excluding this unit's own row. This query runs only when no
                // earlier check failed. zlxh is inserted as a number without quotes.
                iCounts = int.Parse(DbHelper.GetSingle("select count(*) sl from " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm where zt=0 and dwid<>'" + SafeSql(objGsdm.dwid) + "' and lid_f='" + SafeSql(objGsdm.lid_f) + "' and zlxh=" + objGsdm.zlxh).ToString());
                if (iCounts > 0)
                {
                    errmsg += "组内序号已经存在（必须保证唯一）！<br/>";
                }
            }
            //判断单位Id是否存在
            if (!string.IsNullOrEmpty(objGsdm.lid))
            {
                // lid must be unique among active dm_gsdm rows of other units. Unlike the sequence
                // check, this one runs even when earlier checks already failed, so its message can
                // be added alongside theirs.
                iCounts = int.Parse(DbHelper.GetSingle("select count(*) as sl from " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm where zt=0 and dwid<>'" + SafeSql(objGsdm.dwid) + "' and lid='" + SafeSql(objGsdm.lid) + "'").ToString());
                if (iCounts > 0)
                {
                    errmsg += "单位ID已经存在（必须保证唯一）!<br/>";
                }
            }

            // When xl is set, the five fields below are required. Each missing one adds its own
            // message.
            if (objGsdm.xl)//是线路时，必须要输入线长、首站及末站位置信息
            {
                if (string.IsNullOrEmpty(objGsdm.xl_xz))
                    errmsg += "设置线路时，线长不能空！<br/>";
                if (string.IsNullOrEmpty(objGsdm.xl_szxqmc))
                    errmsg += "设置线路时，首站区域不能为空！<br/>";
                if (string.IsNullOrEmpty(objGsdm.xl_szmc))
                    errmsg += "设置线路时，首站名称不能为空！<br/>";
                if (string.IsNullOrEmpty(objGsdm.xl_mzxqmc))
                    errmsg += "设置线路时，末站区域不能为空！<br/>";
                if (string.IsNullOrEmpty(objGsdm.xl_mzmc))
                    errmsg += "设置线路时，末站名称不能为空！<br/>";
            }

            if (string.IsNullOrEmpty(errmsg))
            {
                // The statements are queued in this order: company upsert, then dm_gsdm upsert,
                // then dm_dwdm upsert, then an optional lid cascade. All of them are handed to
                // DbHelper together.
                ArrayList sqlList = new ArrayList();

                //添加单位表相关sql语句； 写入的表：tblDicCompany
                sqlList.Add(TblDicCompany.InsertUpdateSqlForValue(objCompany));

                //添加管理单位结构表相关sql语句； 写入的表：dm_gsdm
                sqlList.Add(Dmgsdm.InsertUpdateSqlForValue(objGsdm));

                //添加单位信息表相关sql语句；写入的表：dm_dwdm
                sqlList.Add(InsertUpdateSqlForValue(objDwdm));

                // Any stateMode other than exactly "append" is treated as an edit and checks
                // whether the unit's lid changed.
                if (stateMode != "append")
                {
                    //添加单位前判断此单位是否存在管理层级下级，若存在，更新所有下级的lid,lid_f级连字段；写入的表：dm_gsdm
                    DataModels.dm_gsdm objOld = Dmgsdm.GetModel(objGsdm.dwid);
                    if ((objOld != null) && (objGsdm.lid != objOld.lid))
                    {
                        string lidOld = SafeSql(objOld.lid);
                        string lidNew = SafeSql(objGsdm.lid);
                        // Rewrites the old lid prefix to the new one on active rows whose lid_f
                        // starts with the old lid. For example, with old "0102" and new "0305", a
                        // row with lid "010203" and lid_f "0102" becomes lid "030503" (new prefix
                        // plus the last 6-4=2 characters) and lid_f "0305". A row whose lid_f is
                        // the old lid itself also matches, through the trailing % in the LIKE
                        // pattern.
                        string stL = " update " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm set lid='" + lidNew + "'+right(lid,len(lid)-len('" + lidOld + "')),lid_f='" + lidNew + "'+right(lid_f,len(lid_f)-len('" + lidOld + "')) where zt=0 and  lid_f like '" + lidOld + "%' ";
                        sqlList.Add(stL);
                    }
                }

                string outErrMsg = string.Empty;

                //开始提交
                if (DbHelper.ExecuteSqlTranVal(sqlList, ref outErrMsg))
                {
                    // The list is passed first to ExecuteSqlTranVal. Only when that returns true
                    // is it passed to ExecuteSqlTran, and the method then returns true.
                    DbHelper.ExecuteSqlTran(sqlList);
                    return true;
                }
                else
                {
                    // On failure, the helper's message is appended to errmsg, which is empty at
                    // this point because execution only proceeds when validation passed.
                    errmsg = errmsg + outErrMsg;
                    return false;
                }
            }
            // Reached only when validation added a message. errmsg then holds the collected
            // messages.
            return false;
        }

        /// <summary>
        /// 用于单位权属管理，实现逻辑删除某一个单位及单位的相关信息
        /// </summary>
        /// <param name="dwid">被删除的单位ID</param>
        /// <param name="czyid">操作员ID</param>
        /// <param name="czyxm">操作员姓名</param>
        /// <param name="errmsg">处理的结果信息</param>
        public static bool DelOne(string dwid, string czyid, string czyxm, out string errmsg)
        {
            ArrayList sqlList = new ArrayList();

            // One timestamp is taken once and formatted to milliseconds, so the delete time and
            // last_modified match in both tables.
            DateTime dtNow = DateTime.Now;

            //从单位信息表中删除指定dwid的单位信息
            sqlList.Add(" update " + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm set zt=1 ,scrq='" + dtNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + "',scczyid='" + SafeSql(czyid) + "',last_modified='" + dtNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + "' where dwid='" + SafeSql(dwid) + "'");

            //从管理层级结构表中删除指定dwid的层级信息
            sqlList.Add(" update " + DbHelper._DataBaseWhgj + ".dbo.dm_gsdm set zt=1 ,scrq='" + dtNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + "',scczyxm='" + SafeSql(czyxm) + "',last_modified='" + dtNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + "' where dwid='" + SafeSql(dwid) + "'");

            //开始提交
            string errLst = string.Empty;

            errmsg = string.Empty;

            // Submits the two updates together, following the same
            // ExecuteSqlTranVal-then-ExecuteSqlTran sequence as SubmitDwxx. On failure, the
            // helper's message becomes errmsg.
            if (DbHelper.ExecuteSqlTranVal(sqlList, ref errLst))
            {
                DbHelper.ExecuteSqlTran(sqlList);
                return true;
            }
            else
            {
                errmsg=errLst;
                return false;
            }
        }
    }
}
