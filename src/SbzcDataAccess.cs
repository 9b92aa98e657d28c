/*
 * Maps rows of the dm_sbzc_b table, in the database named by DbHelper._DataBaseWhgj, to SbzcRecord
 * objects and back. Reads send literal SQL through DbHelper, with string keys passed through
 * EscapeSql, and copy each returned column by name into a model. Writes build insert or update
 * text in AddSqlForValue and UpdateSqlForValue. Add, Update and Delete run that text, one
 * statement through ExecuteSql or a list through ExecuteSqlTran, while the sync region only
 * returns it, including IF EXISTS upsert batches. Delete reuses the update path after setting zt
 * to 1, and the lookups GetModel, GetModelFilter and Exists only match rows with zt = 0.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using DataModels;
using JDBGeneral;
using eroStandComm;
namespace DbSql
{
    public class SbzcDataAccess
    {

        /// <summary>
        /// The class declares no fields, so an instance carries no state. Every working member is
        /// static and is called without creating one.
        /// </summary>
        public SbzcDataAccess()
        { }
        #region 基础方法
        /// <summary>
        /// 转义sql字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote lets the value sit inside a quoted T-SQL literal, so ab'c
            // becomes ab''c. A null stays null, and string concatenation then renders it as
            // nothing, so a null key yields zcid=''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加新增的sql方法
        /// </summary>
        private static string AddSqlForValue(SbzcRecord model)
        {
            // Builds one insert for all 23 listed columns. The column list and the value appends
            // below must stay in the same order, so a new column has to go in at the same position
            // in both places.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_sbzc_b(");
            strSql.Append("zcid,sbid,kind,code,mcode,name,companyguid,vehid,serial,dserial,mdate,reged,rdate,used,udate,yhid,unactive,uareason,uatime,uaperston,cjrq,cjczyxm,last_modified");
            strSql.Append(")");
            strSql.Append(" values(");
            // Each value is whatever SetFieldValue.GetStringFieldValue returns, pasted in with no
            // quotes or separators added here beyond the commas. That helper's output must
            // therefore already be a literal fit for its column.
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.zcid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sbid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.kind));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.code));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.mcode));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.name));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.companyguid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.vehid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.serial));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dserial));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.mdate));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.reged));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.rdate));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.used));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.udate));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.unactive));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.uareason));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.uatime));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.uaperston));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(")");
            return strSql.ToString();
        }

        /// <summary>
        /// 增加更新的sql方法
        /// </summary>
        private static string UpdateSqlForValue(SbzcRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column except zcid is assigned from the model, and zt is also assigned,
            // although the insert does not write it. A caller must pass a fully loaded record, as
            // Delete does through GetModel, or the fields it left unset are written over the
            // stored values.
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_sbzc_b set ");
            strSql.Append("sbid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.sbid) );
            strSql.Append(",kind = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.kind) );
            strSql.Append(",code = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.code) );
            strSql.Append(",mcode = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.mcode) );
            strSql.Append(",name = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.name) );
            strSql.Append(",companyguid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.companyguid) );
            strSql.Append(",vehid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.vehid) );
            strSql.Append(",serial = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.serial) );
            strSql.Append(",dserial = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.dserial) );
            strSql.Append(",mdate = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.mdate) );
            strSql.Append(",reged = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.reged) );
            strSql.Append(",rdate = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.rdate) );
            strSql.Append(",used = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.used) );
            strSql.Append(",udate = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.udate) );
            strSql.Append(",yhid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.yhid) );
            strSql.Append(",unactive = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.unactive) );
            strSql.Append(",uareason = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.uareason) );
            strSql.Append(",uatime = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.uatime) );
            strSql.Append(",uaperston = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.uaperston) );
            strSql.Append(",cjrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq) );
            strSql.Append(",cjczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm) );
            strSql.Append(",last_modified = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified) );
            strSql.Append(",zt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt) );
            // Only zcid selects the row, with no zt condition, so rows that have zt = 1 are
            // updated as well.
            strSql.Append(" where  zcid="+ eroStandComm.SetFieldValue.GetStringFieldValue(model.zcid) + "");
            return strSql.ToString();
        }

        #endregion

        #region Model
        /// <summary>
        /// Reads the reader's current row, so the caller must already have called Read and got
        /// true, as GetModel(string) does. It returns null for a null or closed reader. Columns are
        /// looked up by name, so the query must return all 23 of them, and zt is never copied into
        /// the model.
        /// </summary>
        private static SbzcRecord GetModel(DbDataReader reader)
        {
            if (reader != null && !reader.IsClosed)
            {
                SbzcRecord model = new SbzcRecord();

                // A DBNull column is skipped, which leaves that model field at whatever value a
                // new SbzcRecord starts with. Every block below follows the same pattern.
                if (!(reader["zcid"] is System.DBNull))
                {
                    model.zcid = Convert.ToString(reader["zcid"]);
                }

                if (!(reader["sbid"] is System.DBNull))
                {
                    model.sbid = Convert.ToString(reader["sbid"]);
                }

                if (!(reader["kind"] is System.DBNull))
                {
                    model.kind = Convert.ToString(reader["kind"]);
                }

                if (!(reader["code"] is System.DBNull))
                {
                    model.code = Convert.ToString(reader["code"]);
                }

                if (!(reader["mcode"] is System.DBNull))
                {
                    model.mcode = Convert.ToString(reader["mcode"]);
                }

                if (!(reader["name"] is System.DBNull))
                {
                    model.name = Convert.ToString(reader["name"]);
                }

                if (!(reader["companyguid"] is System.DBNull))
                {
                    model.companyguid = Convert.ToString(reader["companyguid"]);
                }

                if (!(reader["vehid"] is System.DBNull))
                {
                    model.vehid = Convert.ToString(reader["vehid"]);
                }

                if (!(reader["serial"] is System.DBNull))
                {
                    model.serial = Convert.ToString(reader["serial"]);
                }

                if (!(reader["dserial"] is System.DBNull))
                {
                    model.dserial = Convert.ToString(reader["dserial"]);
                }

                if (!(reader["mdate"] is System.DBNull))
                {
                    // Convert.ToDateTime passes a DateTime value through unchanged and parses a
                    // string value. A string it cannot parse throws FormatException and abandons
                    // the whole model.
                    model.mdate = Convert.ToDateTime(reader["mdate"]);
                }

                if (!(reader["reged"] is System.DBNull))
                {
                    // Convert.ToBoolean maps a bit column's bool directly, and maps a numeric
                    // value to true when it is non-zero. A string must read True or False, or the
                    // call throws.
                    model.reged = Convert.ToBoolean(reader["reged"]);
                }

                if (!(reader["rdate"] is System.DBNull))
                {
                    model.rdate = Convert.ToDateTime(reader["rdate"]);
                }

                if (!(reader["used"] is System.DBNull))
                {
                    model.used = Convert.ToBoolean(reader["used"]);
                }

                if (!(reader["udate"] is System.DBNull))
                {
                    model.udate = Convert.ToDateTime(reader["udate"]);
                }

                if (!(reader["yhid"] is System.DBNull))
                {
                    model.yhid = Convert.ToString(reader["yhid"]);
                }

                if (!(reader["unactive"] is System.DBNull))
                {
                    model.unactive = Convert.ToBoolean(reader["unactive"]);
                }

                if (!(reader["uareason"] is System.DBNull))
                {
                    model.uareason = Convert.ToString(reader["uareason"]);
                }

                if (!(reader["uatime"] is System.DBNull))
                {
                    model.uatime = Convert.ToDateTime(reader["uatime"]);
                }

                if (!(reader["uaperston"] is System.DBNull))
                {
                    model.uaperston = Convert.ToString(reader["uaperston"]);
                }

                if (!(reader["cjrq"] is System.DBNull))
                {
                    model.cjrq = Convert.ToDateTime(reader["cjrq"]);
                }

                if (!(reader["cjczyxm"] is System.DBNull))
                {
                    model.cjczyxm = Convert.ToString(reader["cjczyxm"]);
                }

                if (!(reader["last_modified"] is System.DBNull))
                {
                    model.last_modified = Convert.ToDateTime(reader["last_modified"]);
                }

                return model;
            }

            return null;
        }
        /// <summary>
        /// 得到一个对象实体
        /// <summary>
        public static List<SbzcRecord> GetModel(DataTable dt)
        {
            // Produces one record per row, in the table's row order. An empty table gives an empty
            // list, not null. Extra columns such as the key alias from GetModelFilter are ignored,
            // and a missing expected column throws from the DataRow indexer.
            List<SbzcRecord> list = new List<SbzcRecord>();
            foreach (DataRow dr in dt.Rows)
            {
                SbzcRecord model = new SbzcRecord();
                if (!(dr["zcid"] is System.DBNull))
                {
                    model.zcid = Convert.ToString(dr["zcid"]);
                }

                if (!(dr["sbid"] is System.DBNull))
                {
                    model.sbid = Convert.ToString(dr["sbid"]);
                }

                if (!(dr["kind"] is System.DBNull))
                {
                    model.kind = Convert.ToString(dr["kind"]);
                }

                if (!(dr["code"] is System.DBNull))
                {
                    model.code = Convert.ToString(dr["code"]);
                }

                if (!(dr["mcode"] is System.DBNull))
                {
                    model.mcode = Convert.ToString(dr["mcode"]);
                }

                if (!(dr["name"] is System.DBNull))
                {
                    model.name = Convert.ToString(dr["name"]);
                }

                if (!(dr["companyguid"] is System.DBNull))
                {
                    model.companyguid = Convert.ToString(dr["companyguid"]);
                }

                if (!(dr["vehid"] is System.DBNull))
                {
                    model.vehid = Convert.ToString(dr["vehid"]);
                }

                if (!(dr["serial"] is System.DBNull))
                {
                    model.serial = Convert.ToString(dr["serial"]);
                }

                if (!(dr["dserial"] is System.DBNull))
                {
                    model.dserial = Convert.ToString(dr["dserial"]);
                }

                if (!(dr["mdate"] is System.DBNull))
                {
                    model.mdate = Convert.ToDateTime(dr["mdate"]);
                }

                if (!(dr["reged"] is System.DBNull))
                {
                    model.reged = Convert.ToBoolean(dr["reged"]);
                }

                if (!(dr["rdate"] is System.DBNull))
                {
                    model.rdate = Convert.ToDateTime(dr["rdate"]);
                }

                if (!(dr["used"] is System.DBNull))
                {
                    model.used = Convert.ToBoolean(dr["used"]);
                }

                if (!(dr["udate"] is System.DBNull))
                {
                    model.udate = Convert.ToDateTime(dr["udate"]);
                }

                if (!(dr["yhid"] is System.DBNull))
                {
                    model.yhid = Convert.ToString(dr["yhid"]);
                }

                if (!(dr["unactive"] is System.DBNull))
                {
                    model.unactive = Convert.ToBoolean(dr["unactive"]);
                }

                if (!(dr["uareason"] is System.DBNull))
                {
                    model.uareason = Convert.ToString(dr["uareason"]);
                }

                if (!(dr["uatime"] is System.DBNull))
                {
                    model.uatime = Convert.ToDateTime(dr["uatime"]);
                }

                if (!(dr["uaperston"] is System.DBNull))
                {
                    model.uaperston = Convert.ToString(dr["uaperston"]);
                }

                if (!(dr["cjrq"] is System.DBNull))
                {
                    model.cjrq = Convert.ToDateTime(dr["cjrq"]);
                }

                if (!(dr["cjczyxm"] is System.DBNull))
                {
                    model.cjczyxm = Convert.ToString(dr["cjczyxm"]);
                }

                if (!(dr["last_modified"] is System.DBNull))
                {
                    model.last_modified = Convert.ToDateTime(dr["last_modified"]);
                }

                list.Add(model);
            }
            return list;
        }
        /// <summary>
        /// 得到一个对象实体
        /// <summary>
        public static SbzcRecord GetModel(string zcid)
        {
            SbzcRecord model;
            // select * returns every column that the reader-based GetModel needs. If several rows
            // with zt = 0 share this zcid, only the first one read is used.
            using (DbDataReader reader = DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_sbzc_b where zt = 0 and zcid='" + EscapeSql(zcid) + "'"))
            {
                // A false Read means no row matched, so the method returns null instead of calling
                // GetModel on an empty reader.
                if (reader.Read())
                {
                    model = GetModel(reader);
                }
                else
                {
                    model = null;
                }

                reader.Close();
                reader.Dispose();
            }
            return model;
        }
        /// <summary>
        /// 获取筛选的列表
        /// <summary>
        public static List<SbzcRecord> GetModelFilter(string yhid, string strWhere)
        {
            //1----获取对象
            DataTable dt = DbHelper.Query("select zcid as [key],* from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_sbzc_b where zt = 0 and yhid='" + EscapeSql(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();

            //2----返回值
            List<SbzcRecord> list = new List<SbzcRecord>();
            // The rows come from a query filtered on zt = 0 and the escaped yhid, with strWhere
            // appended verbatim after it. A non-empty fragment must therefore start with a
            // connector such as and or order by. The zcid column is also selected a second time as
            // key, and GetModel ignores it. With no rows the empty list from the line above is
            // returned.
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        /// <summary>
        /// 判断model实体是否存在
        /// <summary>
        public static bool Exists(string zcid)
        {
            // count(1) only counts rows with zt = 0. A zcid whose row has zt = 1 therefore reports
            // false here, while InsertUpdateSqlForValue(SbzcRecord) would still see it.
            var obj = DbHelper.GetSingle("select count(1) from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_sbzc_b where zt = 0 and zcid='" + EscapeSql(zcid) + "'");

            // A null scalar is treated as absent. Otherwise any count above zero means present, so
            // a count of 2 from duplicate keys also returns true.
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
        /// 增加一个对象实体
        /// <summary>
        public static void Add(SbzcRecord model)
        {
            // Runs a single insert with no prior existence check. What happens on a duplicate zcid
            // depends on the table's own constraints.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
            return;
        }
        /// <summary>
        /// 增加一个对象实体
        /// <summary>
        public static void Add(List<SbzcRecord> List)
        {
            // All inserts are built before anything is sent, so a null entry in the list throws
            // NullReferenceException inside AddSqlForValue before any SQL runs. The full list then
            // goes to DbHelper.ExecuteSqlTran in one call, and an empty input list passes an empty
            // ArrayList.
            ArrayList arrSql = new ArrayList();
            try
            {
                foreach (SbzcRecord model in List)
                {
                    arrSql.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(arrSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 更新一个model
        /// <summary>
        public static void Update(SbzcRecord model)
        {
            // The update matches on zcid alone. If no row has that key, the statement changes
            // nothing and no error is raised here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
            return;
        }
        /// <summary>
        /// 更新一个model
        /// <summary>
        public static void Update(List<SbzcRecord> List)
        {
            // As in the batch Add, every statement is built first and then handed over in a single
            // ExecuteSqlTran call, so a null entry fails before execution.
            ArrayList arrSql = new ArrayList();
            try
            {
                foreach (SbzcRecord model in List)
                {
                    arrSql.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(arrSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 用于数据同步的方法
        /// <summary>
        /// 增加新增的sql方法
        /// </summary>
        public static string AddSql(SbzcRecord model)
        {
            // Returns the same insert text that Add would run, without executing it, so a caller
            // can queue or send it elsewhere.
            return AddSqlForValue(model);
        }
        /// <summary>
        /// 增加新增的sql方法
        /// </summary>
        public static ArrayList AddSql(List<SbzcRecord> List)
        {
            // Builds one insert string per record in list order. The result has one entry per
            // input record, and an empty list gives an empty ArrayList.
            ArrayList sqllist = new ArrayList();
            try
            {
                foreach (SbzcRecord model in List)
                {
                    sqllist.Add(AddSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sqllist;
        }
        /// <summary>
        /// 增加更新的sql方法
        /// </summary>
        public static string UpdateSql(SbzcRecord model)
        {
            // Returns the full update text, keyed on zcid, without running it.
            return UpdateSqlForValue(model);

        }
        /// <summary>
        /// 增加更新的sql方法
        /// </summary>
        public static ArrayList UpdateSql(List<SbzcRecord> List)
        {
            // Collects one update per record in input order. A null list or a null entry throws
            // before any text is returned.
            ArrayList sqllist = new ArrayList();
            try
            {
                foreach (SbzcRecord model in List)
                {
                    sqllist.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return sqllist;
        }
        /// <summary>
        /// 增加更新操作的sql方法
        /// </summary>
        public static string InsertUpdateSqlForValue(SbzcRecord model)
        {
            // A null model yields an empty string, where the other builders would throw on the
            // first field access.
            if (model == null) return string.Empty;

            StringBuilder strSql = new StringBuilder();
            // The IF EXISTS test looks at zcid alone, ignoring zt, and picks the update or the
            // insert branch inside one batch. A stored row with zt = 1 therefore takes the update
            // branch, and zt is then taken from the model.
            strSql.Append("IF EXISTS(SELECT yhid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_sbzc_b where zcid='" + EscapeSql(model.zcid) + "')");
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
        /// 增加更新操作的sql方法
        /// </summary>
        public static string InsertUpdateSqlForValue(List<SbzcRecord> List)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (SbzcRecord model in List)
            {
                // Unlike the single-record version, this test adds zt=0. A stored row whose zt is
                // 1 makes the condition false, so the insert branch is chosen for it.
                strSql.Append("IF EXISTS(SELECT yhid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_sbzc_b where 1=1 and zt=0 and zcid='" + EscapeSql(model.zcid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                // Each block ends in END; so that consecutive IF statements are separated when the
                // records are concatenated into one string.
                strSql.Append(" END;");
            }
            // Trim(';') removes the final separator, so two records give IF … END;IF … END. An
            // empty list returns an empty string, and a null entry throws in EscapeSql's caller
            // when it reads model.zcid.
            return strSql.ToString().Trim(';');
        }
        #endregion
        /// <summary>
        /// 单个删除，伪删除
        /// <summary>
        public static void Delete(string zcid)
        {
            // The record is reloaded through GetModel, which only matches zt = 0. An unknown zcid,
            // or one already marked, therefore does nothing, and no exception is raised.
            SbzcRecord model = GetModel(zcid);
            if (model != null)
            {
                // Instead of issuing a delete, the row is kept and zt is set to 1 with a fresh
                // timestamp. The full update then writes every loaded field back unchanged along
                // with these two.
                model.zt = 1;
                model.last_modified = DateTime.Now;
                Update(model);
            }
        }
        /// <summary>
        /// 批量删除，伪删除
        /// <summary>
        public static void Delete(List<SbzcRecord> List)
        {
            // The records are used as the caller passed them, not reloaded, so every field they
            // hold is written back. A partially filled record overwrites stored values with its
            // unset fields.
            ArrayList arrSql = new ArrayList();

            try
            {
                foreach (SbzcRecord model in List)
                {
                    // The caller's objects are changed in place, and they keep zt = 1 and the new
                    // last_modified even if the later ExecuteSqlTran call throws. DateTime.Now is
                    // read once per record, so the timestamps can differ slightly across the
                    // batch.
                    model.zt = 1;
                    model.last_modified = DateTime.Now;
                    arrSql.Add(UpdateSql(model));
                }
                DbHelper.ExecuteSqlTran(arrSql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
