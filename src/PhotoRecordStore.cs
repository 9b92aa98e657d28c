/*
 * Builds T-SQL text for the sj_po table in the database named by DbHelper._DataBasePhoto, runs it
 * through DbHelper and maps result rows to DataModels.PhotoRecord. A record is found by bm, zj and
 * zdm, plus ytjmac when that is non-empty, and lookups and updates consider only rows with zt = 0.
 * AddSqlForValue and UpdateSqlForValue produce the single statements that the execute, batch,
 * string-returning, insert-or-update and delete methods reuse.
 */
namespace DbSql
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    using JDBGeneral;
    using eroStandComm;
    public class PhotoRecordStore
    {
        public PhotoRecordStore()
        { }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal, so O'Neil
        /// becomes O''Neil. Null stays null. Each call site writes the surrounding quotes itself.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        //添加Values
        public static string AddSqlForValue(DataModels.PhotoRecord model)
        {
            // Builds one INSERT of fourteen columns. The column list and the value list must stay
            // in the same order, since values match columns by position.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + DbHelper._DataBasePhoto + ".dbo.sj_po(");
            strSql.Append("bm,zj,zdm,po,zt,dwguid,cjrq,cjczyxm,scrq,scczyid,sccyxm,last_modified,ytjmac,zpid");
            strSql.Append(")");
            strSql.Append(" values(");
            // Values are appended exactly as SetFieldValue.GetStringFieldValue returns them, with
            // no quotes added here.
            strSql.Append(SetFieldValue.GetStringFieldValue(model.bm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zj));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zdm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.po));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dwguid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.sccyxm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ytjmac));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.zpid));
            strSql.Append(")");
            return strSql.ToString();
        }

        //更新Values
        private static string UpdateSqlForValue(DataModels.PhotoRecord model)
        {
            // Rewrites every non-key column. bm, zj and zdm are left unchanged and serve only to
            // find the row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBasePhoto + ".dbo.sj_po set ");
            strSql.Append("po = " + SetFieldValue.GetStringFieldValue(model.po));
            strSql.Append(",zt = " + SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",dwguid = " + SetFieldValue.GetStringFieldValue(model.dwguid));
            strSql.Append(",cjrq = " + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyid = " + SetFieldValue.GetStringFieldValue(model.scczyid));
            strSql.Append(",sccyxm = " + SetFieldValue.GetStringFieldValue(model.sccyxm));
            strSql.Append(",last_modified = " + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(",ytjmac = " + SetFieldValue.GetStringFieldValue(model.ytjmac));
            strSql.Append(",zpid = " + SetFieldValue.GetStringFieldValue(model.zpid));
            // Only live rows (zt = 0) with the given key are touched. Without a ytjmac the filter
            // ends here, so every live row with that key is updated whatever its ytjmac.
            strSql.Append(" where 1=1 and zt= 0 and bm=" + SetFieldValue.GetStringFieldValue(model.bm) + " and zj=" + SetFieldValue.GetStringFieldValue(model.zj) + " and zdm=" + SetFieldValue.GetStringFieldValue(model.zdm));
            if (!string.IsNullOrEmpty(model.ytjmac))
            {
                // isnull turns a NULL column into '' so the comparison is false rather than
                // unknown. Rows with no ytjmac therefore never match a non-empty value.
                strSql.Append(" and isnull(ytjmac,'')='" + SqlText(model.ytjmac) + "'");
            }
            return strSql.ToString();
        }

        //查询返回单条对象
        private static DataModels.PhotoRecord GetModel(System.Data.Common.DbDataReader reader)
        {
            // Reads the row the reader already points at, so the caller must have called Read and
            // got true. A null or closed reader gives null. All fourteen columns must be in the
            // result set, and a DBNull column leaves its property at its default.
            if (reader != null && !reader.IsClosed)
            {
                DataModels.PhotoRecord model = new DataModels.PhotoRecord();
                if (!(reader["bm"] is DBNull))
                {
                    model.bm = Convert.ToString(reader["bm"]);
                }
                if (!(reader["zj"] is DBNull))
                {
                    model.zj = Convert.ToString(reader["zj"]);
                }
                if (!(reader["zdm"] is DBNull))
                {
                    model.zdm = Convert.ToString(reader["zdm"]);
                }
                if (!(reader["po"] is DBNull))
                {
                    model.po = Convert.ToString(reader["po"]);
                }
                if (!(reader["zt"] is DBNull))
                {
                    // zt is read as a byte, so a stored value outside 0 to 255 makes
                    // Convert.ToByte throw an OverflowException.
                    model.zt = Convert.ToByte(reader["zt"]);
                }
                if (!(reader["dwguid"] is DBNull))
                {
                    model.dwguid = Convert.ToString(reader["dwguid"]);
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
                if (!(reader["scczyid"] is DBNull))
                {
                    model.scczyid = Convert.ToString(reader["scczyid"]);
                }
                if (!(reader["sccyxm"] is DBNull))
                {
                    model.sccyxm = Convert.ToString(reader["sccyxm"]);
                }
                if (!(reader["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(reader["last_modified"]);
                }
                if (!(reader["ytjmac"] is DBNull))
                {
                    model.ytjmac = Convert.ToString(reader["ytjmac"]);
                }
                if (!(reader["zpid"] is DBNull))
                {
                    model.zpid = Convert.ToString(reader["zpid"]);
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        //从dataTable生成对象
        public static List<DataModels.PhotoRecord> GetModel(DataTable dt)
        {
            // Uses the same mapping as the reader overload, one model per DataRow in table order.
            // An empty table gives an empty list.
            List<DataModels.PhotoRecord> list = new List<DataModels.PhotoRecord>();
            foreach (DataRow dr in dt.Rows)
            {
                DataModels.PhotoRecord model = new DataModels.PhotoRecord();

                if (!(dr["bm"] is DBNull))
                {
                    model.bm = Convert.ToString(dr["bm"]);
                }
                if (!(dr["zj"] is DBNull))
                {
                    model.zj = Convert.ToString(dr["zj"]);
                }
                if (!(dr["zdm"] is DBNull))
                {
                    model.zdm = Convert.ToString(dr["zdm"]);
                }
                if (!(dr["po"] is DBNull))
                {
                    model.po = Convert.ToString(dr["po"]);
                }
                if (!(dr["zt"] is DBNull))
                {
                    model.zt = Convert.ToByte(dr["zt"]);
                }
                if (!(dr["dwguid"] is DBNull))
                {
                    model.dwguid = Convert.ToString(dr["dwguid"]);
                }
                if (!(dr["cjrq"] is DBNull))
                {
                    model.cjrq = Convert.ToDateTime(dr["cjrq"]);
                }
                if (!(dr["cjczyxm"] is DBNull))
                {
                    model.cjczyxm = Convert.ToString(dr["cjczyxm"]);
                }
                if (!(dr["scrq"] is DBNull))
                {
                    model.scrq = Convert.ToDateTime(dr["scrq"]);
                }
                if (!(dr["scczyid"] is DBNull))
                {
                    model.scczyid = Convert.ToString(dr["scczyid"]);
                }
                if (!(dr["sccyxm"] is DBNull))
                {
                    model.sccyxm = Convert.ToString(dr["sccyxm"]);
                }
                if (!(dr["last_modified"] is DBNull))
                {
                    model.last_modified = Convert.ToDateTime(dr["last_modified"]);
                }
                if (!(dr["ytjmac"] is DBNull))
                {
                    model.ytjmac = Convert.ToString(dr["ytjmac"]);
                }
                if (!(dr["zpid"] is DBNull))
                {
                    model.zpid = Convert.ToString(dr["zpid"]);
                }
                list.Add(model);
            }
            return list;
        }

        public static DataModels.PhotoRecord GetModel(string bm, string zj, string zdm, string ytjmc)
        {
            // Returns the first live row for the key, or null when none matches. The query has no
            // ORDER BY, so with several matches which one comes first is not fixed. A non-empty
            // ytjmc narrows the match to that ytjmac.
            string strSql = "select * from " + DbHelper._DataBasePhoto + ".dbo.sj_po where 1 = 1 and zt = 0 and bm='" + SqlText(bm) + "' and zj='" + SqlText(zj) + "' and zdm='" + SqlText(zdm) + "'";
            if (!string.IsNullOrEmpty(ytjmc))
            {
                strSql += " and isnull(ytjmac,'')='" + SqlText(ytjmc) + "'";
            }
            DbDataReader reader = DbHelper.ExecuteReader(strSql);
            DataModels.PhotoRecord model;
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            // The reader is closed here on both the found and the not-found path.
            reader.Close(); reader.Dispose();
            return model;
        }
        /// <summary>
        /// The same lookup with no ytjmac filter, so any live row with this key can be returned.
        /// </summary>
        public static DataModels.PhotoRecord GetModel(string bm, string zj, string zdm)
        {
            DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBasePhoto + ".dbo.sj_po where 1 = 1 and zt = 0 and bm='" + SqlText(bm) + "' and zj='" + SqlText(zj) + "' and zdm='" + SqlText(zdm) + "'");
            DataModels.PhotoRecord model;
            if (reader.Read())
            {
                model = GetModel(reader);
            }
            else
            {
                model = null;
            }
            reader.Close(); reader.Dispose();
            return model;
        }

        /// <summary>
        /// Lists live rows for the given yhid. strWhere is appended as raw SQL after the fixed
        /// conditions, so it must be empty or start with a connector such as " and". The extra
        /// [key] column copies bm and is not read by the mapping.
        /// </summary>
        public static List<DataModels.PhotoRecord> GetModelFilter(string yhid, string strWhere)
        {
            List<DataModels.PhotoRecord> list = new List<DataModels.PhotoRecord>();
            DataTable dt = DbHelper.Query("select bm as [key],* from " + DbHelper._DataBasePhoto + ".dbo.sj_po where 1 = 1 and zt = 0 and yhid='" + SqlText(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }

        /// <summary>
        /// Returns true only when the first matching live row's ID converts to an integer above
        /// zero. A null result gives false.
        /// </summary>
        public static bool Exists(string bm, string zj, string zdm, string ytjmac)
        {
            string strQuerySql = "select ID from " + DbHelper._DataBasePhoto + ".dbo.sj_po where 1 = 1 and zt = 0 and bm='" + SqlText(bm) + "' and zj='" + SqlText(zj) + "' and zdm='" + SqlText(zdm) + "'";
            if (!string.IsNullOrEmpty(ytjmac))
            {
                strQuerySql += " and isnull(ytjmac,'')='" + SqlText(ytjmac) + "'";
            }
            object present = DbHelper.GetSingle(strQuerySql);
            if (present == null)
            {
                return false;
            }

            if (Convert.ToInt32(present) > 0)
            {

                return true;
            }

            return false;
        }

        //添加
        public static void Add(DataModels.PhotoRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }

        //添加(批量)
        public static void Add(List<DataModels.PhotoRecord> List)
        {
            // All statements are built first and then handed to DbHelper.ExecuteSqlTran together,
            // so an error while building any of them stops the batch before anything is sent.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (DataModels.PhotoRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //更新
        public static void Update(DataModels.PhotoRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            DbHelper.ExecuteSql(strSql.ToString());
        }


        //更新(批量)
        public static void Update(List<DataModels.PhotoRecord> List)
        {
            // Works like the batch Add. Each statement carries its own WHERE, so a model with no
            // live row changes nothing.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (DataModels.PhotoRecord model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }
                DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //添加(Sql串)
        public static string AddSql(DataModels.PhotoRecord model)
        {
            // Returns the INSERT text without running it, for callers that combine it with other
            // statements.
            return AddSqlForValue(model);
        }

        //添加(Sql串)(批量)
        public static ArrayList AddSql(List<DataModels.PhotoRecord> List)
        {
            // Builds one INSERT string per model in list order and runs none of them.
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (DataModels.PhotoRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            return strSql;
        }

        //更新(Sql串)
        public static string UpdateSql(DataModels.PhotoRecord model)
        {
            // Returns the UPDATE text without running it.
            return UpdateSqlForValue(model);
        }

        //更新(Sql串)(批量)
        public static ArrayList UpdateSql(List<DataModels.PhotoRecord> List)
        {
            ArrayList strSql = new ArrayList();
            try
            {
                foreach (DataModels.PhotoRecord model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            return strSql;
        }

        //插入更新
        public static string InsertUpdateSqlForValue(DataModels.PhotoRecord model)
        {
            // A null model yields an empty string, and the batch overload still adds its separator
            // after it.
            if (model == null)
            {
                return string.Empty;
            }
            StringBuilder strSql = new StringBuilder();
            // The IF EXISTS test repeats the conditions of UpdateSqlForValue, the optional ytjmac
            // filter included. The UPDATE branch runs when a live row matches and the INSERT
            // branch otherwise. The result has the form IF EXISTS(SELECT ...) BEGIN update END
            // ELSE BEGIN insert END.
            strSql.Append("IF EXISTS(SELECT bm FROM " + DbHelper._DataBasePhoto + ".dbo.sj_po where 1=1 and zt=0 and bm='" + SqlText(model.bm) + "' and zj='" + SqlText(model.zj) + "' and zdm='" + SqlText(model.zdm) + "'");
            if (!string.IsNullOrEmpty(model.ytjmac))
            {
                strSql.Append(" and isnull(ytjmac,'')='" + SqlText(model.ytjmac) + "'");
            }
            strSql.Append(")");
            strSql.Append(" BEGIN ");
            strSql.Append(UpdateSqlForValue(model));
            strSql.Append(" END");
            strSql.Append(" ELSE");
            strSql.Append(" BEGIN ");
            strSql.Append(AddSqlForValue(model));
            strSql.Append(" END");
            return strSql.ToString();
        }

        //插入更新(批量)
        public static string InsertUpdateSqlForValue(List<DataModels.PhotoRecord> List)
        {
            // Joins one insert-or-update block per model with semicolons. Trim removes the
            // separator after the last block, and an empty list gives an empty string.
            StringBuilder strSql = new StringBuilder();
            foreach (DataModels.PhotoRecord model in List)
            {
                strSql.Append(InsertUpdateSqlForValue(model));
                strSql.Append(";");
            }
            return strSql.ToString().Trim(';');
        }
        //删除
        public static void Delete(string bm, string zj, string zdm, string ytjmac)
        {
            // Soft delete: the live row is loaded, given zt = 1 and a fresh last_modified, and
            // written back. Update still finds it because the stored row keeps zt = 0 until that
            // statement runs, and afterwards it drops out of every zt = 0 query. Nothing happens
            // when no live row matches.
            DataModels.PhotoRecord model = GetModel(bm, zj, zdm, ytjmac);
            if (model != null)
            {
                model.zt = 1;
                model.last_modified = DateTime.Now;
                Update(model);
            }
        }

        //删除
        public static void Delete(List<DataModels.PhotoRecord> List)
        {
            ArrayList strSql = new ArrayList();
            try
            {
                // The caller's models are changed in place. zt and last_modified stay set after
                // the call, even if running the batch fails.
                foreach (DataModels.PhotoRecord model in List)
                {
                    model.zt = 1;
                    model.last_modified = DateTime.Now;
                    strSql.Add(UpdateSql(model));
                }
                DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns, without running it, an UPDATE of po, dwguid and ytjmac for the row whose bm and
        /// zdm are the literals shown and whose zj is iRecordNumb as text, so 12 becomes zj='12'.
        /// Unlike the lookups above it has no zt filter, so rows with zt = 1 match too.
        /// </summary>
        public static string UpdateForReTest(int iRecordNumb, DataModels.PhotoRecord Model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + DbHelper._DataBasePhoto + ".dbo.sj_po set po='" + SqlText(Model.po) + "',dwguid=" + SetFieldValue.GetStringFieldValue(Model.dwguid) + ",ytjmac=" + SetFieldValue.GetStringFieldValue(Model.ytjmac) + " where bm='jcsj' and zdm='jjjc' and zj='" + iRecordNumb.ToString() + "'");
            return strSql.ToString();
        }
    }
}
