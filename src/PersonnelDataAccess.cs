/*
 * Reads and writes personnel rows in the dm_dw_rydm table, which lives in the database named by
 * DbHelper._DataBaseWhgj, by building SQL text and passing it to DbHelper. Insert and update
 * statements come from two builders that turn every property of a PersonnelRecord into a column
 * value. Deletion only sets the status column zt to '1', and single-record lookups return rows
 * whose zt is '0', so a deleted row stays in the table but can no longer be loaded.
 * GetModel(string) runs the query and hands the open reader to GetModel(DbDataReader), which maps
 * one row to a model. ValidateCheck is meant to run before Add or Update and checks required
 * fields and duplicate codes.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using JDBGeneral;
using DataModels;
using Newtonsoft.Json;
using System.Data.Common;
using eroStandComm;

namespace DbSql
{
    /// <summary>
    /// Every method except Exists is static, so callers mostly use the class without an instance
    /// and no state is kept between calls.
    /// </summary>
    public class PersonnelDataAccess
    {
        private readonly string strSelectOne = "select * from " +
                                               DbHelper._DataBaseWhgj +
                                               ".dbo.dm_dw_rydm where (zt='0') and (ryid=@ryid)";
        public PersonnelDataAccess()
        {

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example a'b becomes a''b. A null input comes back as null, and string concatenation
            // turns that into empty text, so a null ryid gives the condition ryid=''.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 增加、修改、删除
        /// <summary>
        /// Builds one INSERT statement with 43 columns. The column list and the value appends below
        /// are matched by position, so a new column must be added to both at the same place or
        /// values will land in the wrong columns.
        /// </summary>
        private static string AddSqlForValue(DataModels.PersonnelRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_dw_rydm (");
            strSql.Append(
                "ryid,bbh,dwid,zt,dm,xm,pybm,xb,csrq,gj,mz,whcd,lb,zc,zw,lxdh,qq,dzyx,jtzz,jcd,bz,cjrq,cjczyid,cjczyxm,gxrq,gxczyid,gxczyxm,scrq,scczyid,scczyxm,sctx,sy_xz,cjjqid,jqid,ks,zjlx,zjhm,qypt_id,qypt_lx,last_modified,tb_ysc,sfz_hm,yhid");
            strSql.Append(")");
            strSql.Append(" values (");

            // GetStringFieldValue's result is spliced in with no quotes added around it here, so
            // the text it returns has to be a complete SQL literal for every property type used,
            // including the DateTime, byte and bool fields.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.ryid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dwid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.pybm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.xb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.csrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gj));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.mz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.whcd));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lb));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zw));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.lxdh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dzyx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.jtzz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.jcd));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjczyid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gxczyid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.gxczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sctx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sy_xz));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjjqid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.jqid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ks));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zjlx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zjhm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qypt_id));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.qypt_lx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.tb_ysc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sfz_hm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// Builds an UPDATE that rewrites every column except ryid from the model, including the
        /// creation fields (cjrq, cjczyid, cjczyxm). A model with only some properties set
        /// therefore overwrites the other columns with whatever its unset values render as, so
        /// callers should start from a fully loaded record.
        /// </summary>
        private static string UpdateSqlForValue(DataModels.PersonnelRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_dw_rydm set ");
            strSql.Append("bbh=" + SetFieldValue.GetStringFieldValue(model.bbh) + "");
            strSql.Append(",dwid=" + SetFieldValue.GetStringFieldValue(model.dwid));
            strSql.Append(",zt=" + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",dm=" + SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append(",xm=" + SetFieldValue.GetStringFieldValue(model.xm));
            strSql.Append(",pybm=" + SetFieldValue.GetStringFieldValue(model.pybm));
            strSql.Append(",xb=" + SetFieldValue.GetStringFieldValue(model.xb));
            strSql.Append(",csrq=" + SetFieldValue.GetStringFieldValue(model.csrq));
            strSql.Append(",gj=" + SetFieldValue.GetStringFieldValue(model.gj));
            strSql.Append(",mz=" + SetFieldValue.GetStringFieldValue(model.mz));
            strSql.Append(",whcd=" + SetFieldValue.GetStringFieldValue(model.whcd));
            strSql.Append(",lb=" + SetFieldValue.GetStringFieldValue(model.lb));
            strSql.Append(",zc=" + SetFieldValue.GetStringFieldValue(model.zc));
            strSql.Append(",zw=" + SetFieldValue.GetStringFieldValue(model.zw));
            strSql.Append(",lxdh=" + SetFieldValue.GetStringFieldValue(model.lxdh));
            strSql.Append(",qq=" + SetFieldValue.GetStringFieldValue(model.qq));
            strSql.Append(",dzyx=" + SetFieldValue.GetStringFieldValue(model.dzyx));
            strSql.Append(",jtzz=" + SetFieldValue.GetStringFieldValue(model.jtzz));
            strSql.Append(",jcd=" + SetFieldValue.GetStringFieldValue(model.jcd));
            strSql.Append(",bz=" + SetFieldValue.GetStringFieldValue(model.bz));
            strSql.Append(",cjrq=" + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyid=" + SetFieldValue.GetStringFieldValue(model.cjczyid));
            strSql.Append(",cjczyxm=" + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",gxrq=" + SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql.Append(",gxczyid=" + SetFieldValue.GetStringFieldValue(model.gxczyid));
            strSql.Append(",gxczyxm=" + SetFieldValue.GetStringFieldValue(model.gxczyxm));
            strSql.Append(",scrq=" + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyid=" + SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append(",scczyxm=" + SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(",sctx=" + SetFieldValue.GetStringFieldValue(model.sctx));
            strSql.Append(",sy_xz=" + SetFieldValue.GetStringFieldValue(model.sy_xz));
            strSql.Append(",cjjqid=" + SetFieldValue.GetStringFieldValue(model.cjjqid));
            strSql.Append(",jqid=" + SetFieldValue.GetStringFieldValue(model.jqid));
            strSql.Append(",ks=" + SetFieldValue.GetStringFieldValue(model.ks));
            strSql.Append(",zjlx=" + SetFieldValue.GetStringFieldValue(model.zjlx));
            strSql.Append(",zjhm=" + SetFieldValue.GetStringFieldValue(model.zjhm));
            strSql.Append(",qypt_id=" + SetFieldValue.GetStringFieldValue(model.qypt_id));
            strSql.Append(",qypt_lx=" + SetFieldValue.GetStringFieldValue(model.qypt_lx));
            strSql.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(",tb_ysc=" + SetFieldValue.GetStringFieldValue(model.tb_ysc));
            strSql.Append(",sfz_hm=" + SetFieldValue.GetStringFieldValue(model.sfz_hm));
            strSql.Append(",yhid=" + SetFieldValue.GetStringFieldValue(model.yhid));
            // ryid is used only as the key and is never changed by an update. If no row has this
            // ryid the statement changes nothing and no error is raised here.
            strSql.Append(" where ryid=" + SetFieldValue.GetStringFieldValue(model.ryid));
            return strSql.ToString();
        }
        /// <summary>
        /// Returns whatever DbHelper.ExecuteSql returns for the generated INSERT. No validation is
        /// done here; ValidateCheck has to be called first to reject empty names, empty codes or
        /// duplicate codes.
        /// </summary>
        public static int Add(DataModels.PersonnelRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// Returns the result of DbHelper.ExecuteSql for the generated UPDATE; like Add, it does
        /// not call ValidateCheck itself.
        /// </summary>
        public static int Update(DataModels.PersonnelRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// Soft delete: only zt is set to '1' and the update fields (gxrq, gxczyid) are left as
        /// they were. GetModel then returns null for this ryid, but Exists still reports the row.
        /// Running it on a row that is already deleted just sets the same value again.
        /// </summary>
        public static int Delete(string ryid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBaseWhgj + ".dbo.dm_dw_rydm set zt='1' where (ryid='" + EscapeSql(ryid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// Counts rows with this ryid regardless of zt, so it returns true for soft-deleted records
        /// too. For those records GetModel(string) returns null. This is the only instance method,
        /// so it needs a PersonnelDataAccess object.
        /// </summary>
        public bool Exists(string ryid)
        {
            object obj = DbHelper.GetSingle("select count(*) as zs from " + DbHelper._DataBaseWhgj +
                                            ".dbo.dm_dw_rydm where ryid='" + EscapeSql(ryid) + "'");
            // A null scalar from GetSingle is treated as "not found". Otherwise the count is
            // converted, and any value of 1 or more means the ryid exists.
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
                return false;
            }
        }
        /// <summary>
        /// Loads one active record (zt='0') by ryid, or returns null when none matches or the row
        /// is soft-deleted. If several rows matched, only the first one the reader returns would be
        /// mapped.
        /// </summary>
        public static DataModels.PersonnelRecord GetModel(string ryid)
        {
            DataModels.PersonnelRecord model;
            DbDataReader dr =
                DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj +
                                       ".dbo.dm_dw_rydm where (zt='0') and (ryid='" + EscapeSql(ryid) + "')");
            // Read() moves onto the first row. The row must be mapped here, before the reader is
            // closed, because GetModel(DbDataReader) returns null for a closed reader.
            if (dr.Read())
            {
                model = GetModel(dr);
            }
            else
            {
                model = null;
            }
            // The reader is closed and disposed only after mapping, so the model returned holds
            // plain values and does not depend on the reader.
            dr.Close();
            dr.Dispose();
            return model;
        }
        #endregion

        #region 列表
        /// <summary>
        /// 人员列表
        /// </summary>
        private static readonly string strSelectDataSetList = "select ryid,dwdm.dwid,mc,xm,rydm.dm,rydm.pybm,xb,csrq,mz,whcd,zc,rydm.lxdh,qq,rydm.dzyx from " +
                                              DbHelper._DataBaseWhgj +
                                              ".dbo.vw_dm_gsdm gsdm inner join " + DbHelper._DataBaseWhgj +
                                              ".dbo.dm_dwdm dwdm on gsdm.dwid=dwdm.dwid inner join " + DbHelper._DataBaseWhgj +
                                              ".dbo.dm_dw_rydm rydm on rydm.dwid=dwdm.dwid  where dwdm.zt=0 and dwdm.sd=0";
        /// <summary>
        /// Returns a DataSet of 14 columns joined from vw_dm_gsdm, dm_dwdm and dm_dw_rydm, limited
        /// to units whose zt and sd are 0. The base query is a static readonly field, so its
        /// database prefix is read once when the type is first used, not on every call. These rows
        /// lack most model columns, so they cannot be passed to GetModel(DbDataReader).
        /// </summary>
        public static DataSet GetDataSetList(string strWhere, string strZt, string strOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(strSelectDataSetList);
            // strWhere is appended as given, directly after "dwdm.sd=0", so it has to begin with a
            // space and a connective such as " and (...)" to form valid SQL. Null or empty adds no
            // filter.
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(strWhere);
            }

            // Filters on the personnel status, for example "0" for active rows only. When strZt is
            // empty, rows with any status are returned, including soft-deleted ones.
            if (!string.IsNullOrEmpty(strZt))
            {
                strSql.Append(" and(rydm.zt ='" + EscapeSql(strZt) + "')");
            }
            // strOrder is also appended as given and must name columns that are unambiguous in the
            // join, such as rydm.dm. Without it, rows are sorted by unit id in descending order.
            if (!string.IsNullOrEmpty(strOrder))
            {
                strSql.Append(" order by " + strOrder);
            }
            else
            {
                strSql.Append(" order by dwdm.dwid desc");
            }
            return DbHelper.Query(strSql.ToString());
        }
        #endregion

        #region 校验
        /// <summary>
        /// 校验执勤人员代码对象
        /// </summary>
        public static bool ValidateCheck(DataModels.PersonnelRecord model,out string sMsg)
        {
            // Collects the messages in sTempMsg, and any message means the result is false. Each
            // required-field message starts with a newline, so with both xm and dm empty sMsg
            // holds two lines, each beginning with a line break. A null model throws a
            // NullReferenceException at the first field access.
            string sTempMsg = string.Empty;
            bool bReturnValue = true;
            if (string.IsNullOrEmpty(model.xm))
            {
                sTempMsg = sTempMsg + Environment.NewLine + "姓名不能为空！";
            }
            if (string.IsNullOrEmpty(model.dm))
            {
                sTempMsg = sTempMsg + Environment.NewLine + "人员代码不能为空!";
            }
            // The database check runs only when both name and code are present, so the duplicate
            // message is added only when the string is still empty. That is why it has no leading
            // newline.
            if (string.IsNullOrEmpty(sTempMsg))
            {
                // Counts other active rows in the same unit (dwid) with the same code, leaving out
                // the record's own ryid, so an update that keeps its code does not count as a
                // clash with itself. When ryid is null the condition becomes ryid<>'', so for a
                // new record every matching row counts. Soft-deleted rows are ignored, so a code
                // can be reused once its old row is deleted.
                object obj =DbHelper.GetSingle("select count(*) as zs from " + DbHelper._DataBaseWhgj +
                                              ".dbo.dm_dw_rydm where zt=0 and  (dm='" + EscapeSql(model.dm) +
                                              "')and(dwid = '" + EscapeSql(model.dwid) + "')and (ryid<> '"+EscapeSql(model.ryid)+"')");
                if ((obj != null) && ( Convert.ToInt32(obj) > 0))
                {
                    // Any count above zero means the code is already taken, for example one active
                    // row in unit A with code 001 rejects a new 001 in unit A but not in unit B.
                    sTempMsg += "你所输入的人员代码已经存在,不能重复!";
                }
            }
            if (!string.IsNullOrEmpty(sTempMsg))
            {
                bReturnValue = false;
            }
            // sMsg is always assigned, and it is an empty string when validation passes.
            sMsg =  sTempMsg;
            return bReturnValue ;
        }

        #endregion

        #region 获得实体对象
        /// <summary>
        /// 获取人员实体对象
        /// </summary>
        public static DataModels.PersonnelRecord GetModel(DbDataReader reader)
        {
            // Maps the reader's current row into a new PersonnelRecord, or returns null if the
            // reader is null or closed. It does not call Read() itself, so the caller must already
            // have moved onto a row. The row must include all 43 columns by name, because looking
            // up a column that is missing throws.
            if ((reader != null)&&(!reader.IsClosed))
            {
                // A column that is DBNull is skipped, so that property keeps whatever default
                // PersonnelRecord's constructor gives it, not an explicit null.
                DataModels.PersonnelRecord tmodel=new PersonnelRecord();        
                if (!(reader["ryid"] is DBNull))
                {
                    tmodel.ryid= Convert.ToString(reader["ryid"]);
                }
                if (!(reader["bbh"] is DBNull))
                {
                    // bbh is read as a DateTime, so this column needs a date value or text that
                    // Convert.ToDateTime can parse, or the call throws.
                    tmodel.bbh= Convert.ToDateTime(reader["bbh"]);
                }
                if (!(reader["dwid"] is DBNull))
                {
                   tmodel.dwid = Convert.ToString(reader["dwid"]);
                }
                if (!(reader["zt"] is DBNull))
                {
                   // zt is converted to a byte; the '0' and '1' text that the queries use for it
                   // becomes 0 and 1 here.
                   tmodel.zt  = Convert.ToByte(reader["zt"]);
                }
                if (!(reader["dm"] is DBNull))
                {
                   tmodel.dm  = Convert.ToString(reader["dm"]);
                }
                if (!(reader["xm"] is DBNull))
                {
                   tmodel.xm  = Convert.ToString(reader["xm"]);
                }
                if (!(reader["pybm"] is DBNull))
                {
                   tmodel.pybm  = Convert.ToString(reader["pybm"]);
                }
                if (!(reader["xb"] is DBNull))
                {
                   tmodel.xb = Convert.ToString(reader["xb"]);
                }
                if (!(reader["csrq"] is DBNull))
                {
                    tmodel.csrq= Convert.ToDateTime(reader["csrq"]);
                }
                if (!(reader["gj"] is DBNull))
                {
                   tmodel.gj  = Convert.ToString(reader["gj"]);
                }
                if (!(reader["mz"] is DBNull))
                {
                   tmodel.mz  = Convert.ToString(reader["mz"]);
                }
                if (!(reader["whcd"] is DBNull))
                {
                   tmodel.whcd  = Convert.ToString(reader["whcd"]);
                }
                if (!(reader["lb"] is DBNull))
                {
                   tmodel.lb  = Convert.ToString(reader["lb"]);
                }
                if (!(reader["zc"] is DBNull))
                {
                   tmodel.zc  = Convert.ToString(reader["zc"]);
                }
                if (!(reader["zw"] is DBNull))
                {
                   tmodel.zw  = Convert.ToString(reader["zw"]);
                }
                if (!(reader["lxdh"] is DBNull))
                {
                   tmodel.lxdh  = Convert.ToString(reader["lxdh"]);
                }
                if (!(reader["qq"] is DBNull))
                {
                   tmodel.qq  = Convert.ToString(reader["qq"]);
                }
                if (!(reader["dzyx"] is DBNull))
                {
                   tmodel.dzyx  = Convert.ToString(reader["dzyx"]);
                }
                if (!(reader["jtzz"] is DBNull))
                {
                   tmodel.jtzz  = Convert.ToString(reader["jtzz"]);
                }
                if (!(reader["jcd"] is DBNull))
                {
                   tmodel.jcd  = Convert.ToString(reader["jcd"]);
                }
                if (!(reader["bz"] is DBNull))
                {
                   tmodel.bz  = Convert.ToString(reader["bz"]);
                }
                if (!(reader["cjrq"] is DBNull))
                {
                    tmodel.cjrq= Convert.ToDateTime(reader["cjrq"]);
                }
                if (!(reader["cjczyid"] is DBNull))
                {
                   tmodel.cjczyid  = Convert.ToString(reader["cjczyid"]);
                }
                if (!(reader["cjczyxm"] is DBNull))
                {
                   tmodel.cjczyxm  = Convert.ToString(reader["cjczyxm"]);
                }
                if (!(reader["gxrq"] is DBNull))
                {
                    tmodel.gxrq= Convert.ToDateTime(reader["gxrq"]);
                }
                if (!(reader["gxczyid"] is DBNull))
                {
                   tmodel.gxczyid  = Convert.ToString(reader["gxczyid"]);
                }
                if (!(reader["gxczyxm"] is DBNull))
                {
                   tmodel.gxczyxm  = Convert.ToString(reader["gxczyxm"]);
                }
                if (!(reader["scrq"] is DBNull))
                {
                    tmodel.scrq= Convert.ToDateTime(reader["scrq"]);
                }
                if (!(reader["scczyid"] is DBNull))
                {
                   tmodel.scczyid  = Convert.ToString(reader["scczyid"]);
                }
                if (!(reader["scczyxm"] is DBNull))
                {
                   tmodel.scczyxm  = Convert.ToString(reader["scczyxm"]);
                }
                if (!(reader["sctx"] is DBNull))
                {
                   tmodel.sctx  = Convert.ToString(reader["sctx"]);
                }
                if (!(reader["sy_xz"] is DBNull))
                {
                    // sy_xz and tb_ysc are mapped to bool with Convert.ToBoolean, which accepts
                    // bit values and the text "True" or "False" but throws on other text such as
                    // "1".
                    tmodel.sy_xz= Convert.ToBoolean(reader["sy_xz"]);
                }
                if (!(reader["cjjqid"] is DBNull))
                {
                   tmodel.cjjqid  = Convert.ToString(reader["cjjqid"]);
                }
                if (!(reader["jqid"] is DBNull))
                {
                   tmodel.jqid  = Convert.ToString(reader["jqid"]);
                }
                if (!(reader["ks"] is DBNull))
                {
                   tmodel.ks  = Convert.ToString(reader["ks"]);
                }
                if (!(reader["zjlx"] is DBNull))
                {
                   tmodel.zjlx  = Convert.ToString(reader["zjlx"]);
                }
                if (!(reader["zjhm"] is DBNull))
                {
                   tmodel.zjhm  = Convert.ToString(reader["zjhm"]);
                }
                if (!(reader["qypt_id"] is DBNull))
                {
                   tmodel.qypt_id  = Convert.ToString(reader["qypt_id"]);
                }
                if (!(reader["qypt_lx"] is DBNull))
                {
                   tmodel.qypt_lx  = Convert.ToString(reader["qypt_lx"]);
                }
                if (!(reader["last_modified"] is DBNull))
                {
                    tmodel.last_modified= Convert.ToDateTime(reader["last_modified"]);
                }
                if (!(reader["tb_ysc"] is DBNull))
                {
                    tmodel.tb_ysc= Convert.ToBoolean(reader["tb_ysc"]);
                }
                if (!(reader["sfz_hm"] is DBNull))
                {
                   tmodel.sfz_hm  = Convert.ToString(reader["sfz_hm"]);
                }
                if (!(reader["yhid"] is DBNull))
                {
                   tmodel.yhid  = Convert.ToString(reader["yhid"]);
                }
                // Only the fields with non-null columns have been set at this point; the model is
                // returned without checking required values such as xm or dm.
                return tmodel;
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
