/*
 * Maps rows of table dm_tz, in the database named by JDBGeneral.DbHelper._DataBaseWhgj, to
 * TzRecord objects and turns records back into plain SQL text for insert, update and upsert. Reads
 * filter on zt = 0 and copy each non-DBNull column into a TzRecord; writes either run at once
 * through ExecuteSql or ExecuteSqlTran, or are returned as strings for the caller to run. Deleting
 * sets zt to 1 through an UPDATE instead of removing rows. GetDmrltz splits a float array into
 * fixed-width chunks, encodes each chunk as one hex string and returns one unsaved TzRecord per
 * chunk, numbered downward through xh.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using DataModels;

namespace DbSql
{
    /// <summary>
    /// 数据访问类:dm_tz
    /// </summary>
    public class TzDataAccess
    {
        #region 私有方法

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeValue(string value)
        {
            // Doubles each single quote so the value can sit between quotes in the SQL text; a'b
            // becomes a''b, and null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成新增指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        private static string AddSqlForValue(TzRecord model)
        {
            // Builds one INSERT with nine columns, and the value order must stay aligned with the
            // column list; each value is formatted by GetStringFieldValue.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz(");
            strSql.Append("tzid,ryid,xh,dtz,zt,cjrq,cjczyxm,scrq,scczyxm");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.tzid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.ryid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.xh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dtz));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            strSql.Append(")");

            return strSql.ToString();
        }

        /// <summary>
        /// 生成更新指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        private static string UpdateSqlForValue(TzRecord model)
        {
            // Sets every column except tzid, which serves only as the match key in the WHERE
            // clause.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz set ");
            strSql.Append("ryid = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.ryid));
            strSql.Append(",xh = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.xh));
            strSql.Append(",dtz = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.dtz));
            strSql.Append(",zt = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",cjrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql.Append(",cjczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.cjczyxm));
            strSql.Append(",scrq = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.scrq));
            strSql.Append(",scczyxm = " + eroStandComm.SetFieldValue.GetStringFieldValue(model.scczyxm));
            // Only rows with zt 0 can be updated, which lets Delete's update match the row while
            // it switches zt to 1.
            strSql.Append(" where 1=1 and zt= 0 and tzid=" + eroStandComm.SetFieldValue.GetStringFieldValue(model.tzid));
            return strSql.ToString();
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        static private TzRecord GetModel(DbDataReader reader)
        {
            // A null or closed reader gives null; otherwise the reader must already sit on a row,
            // after Read returned true.
            if ((reader != null) && (reader.IsClosed == false))
            {
                TzRecord model = new TzRecord();

                if (!(reader["tzid"] is DBNull))
                {
                    model.tzid = Convert.ToString(reader["tzid"]);
                }
                if (!(reader["ryid"] is DBNull))
                {
                    model.ryid = Convert.ToString(reader["ryid"]);
                }
                // xh and zt go through Convert.ToByte, so a stored value outside 0 to 255 throws
                // OverflowException.
                if (!(reader["xh"] is DBNull))
                {
                    model.xh = Convert.ToByte(reader["xh"]);
                }
                if (!(reader["dtz"] is DBNull))
                {
                    model.dtz = Convert.ToString(reader["dtz"]);
                }
                if (!(reader["zt"] is DBNull))
                {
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
                return model;
            }
            else
            {
                return null;
            }
        }
      
        /// <summary>
        /// 得到对象实体列表
        /// </summary>
        static public System.Collections.Generic.List<TzRecord> GetModel(DataTable dt)
        {
           // Adds one record per row, in table order, so an empty table gives an empty list.
           System.Collections.Generic.List<TzRecord> list = new System.Collections.Generic.List<TzRecord>();

            foreach (DataRow row in dt.Rows)
            {
                    TzRecord model = new TzRecord();

                    if (!(row["tzid"] is DBNull))
                    {
                        model.tzid = Convert.ToString(row["tzid"]);
                    }
                    if (!(row["ryid"] is DBNull))
                    {
                        model.ryid = Convert.ToString(row["ryid"]);
                    }
                    if (!(row["xh"] is DBNull))
                    {
                        model.xh = Convert.ToByte(row["xh"]);
                    }
                    if (!(row["dtz"] is DBNull))
                    {
                        model.dtz = Convert.ToString(row["dtz"]);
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
                    list.Add(model);
                }
               return list;
        }
        #endregion
        #region 方法

        /// <summary>
        /// 根据人员编号获取指定数据模型
        /// </summary>
        public static System.Collections.Generic.List<TzRecord> GetModel(string ryid, bool desc)
        {
            // Selects the rows for one ryid that have zt 0, ordered by xh descending when desc is
            // true and ascending otherwise.
            string sql = "select * from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz where zt=0 and  ryid='" + SafeValue(ryid) + "' ";
            if (desc)
            {
                sql += " order by xh desc";
            }
            else
            {
                sql += " order by xh";
            }
            // Only the first table of the returned DataSet is read.
            DataTable dt = JDBGeneral.DbHelper.Query(sql).Tables[0];
            dt.Dispose();
            if (dt == null)
            {
                return null;
            }
            else
            {
                // Returns an empty list when nothing matches.
                return GetModel(dt);
            }
        }
        #endregion
        /// <summary>
        /// 获取指定数据模型
        /// </summary>
        public static TzRecord GetModel(string tzid)
        {
            TzRecord model;
            // Looks up one row by tzid among rows with zt 0, maps only the first row read, and
            // returns null when none is found.
            DbDataReader dr = JDBGeneral.DbHelper.ExecuteReader("select * from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz where 1 = 1 and zt = 0 and tzid='" + SafeValue(tzid) + "'");
            if (dr.Read())
            {
                model = GetModel(dr);    
            }
            else
            {
                model = null;
            }
            // The reader is closed and disposed only after the record has been filled, because the
            // mapping returns null for a closed reader.
            dr.Close();
            dr.Dispose();
            return model;
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        public static System.Collections.Generic.List<TzRecord> GetModelFilter(string yhid, string strWhere)
        {
            // Starts with an empty list, so no match gives an empty list rather than null.
            System.Collections.Generic.List<TzRecord> list = new System.Collections.Generic.List<TzRecord>();
            // strWhere is appended after the yhid condition and must begin with a connector such
            // as "and" or "order by", or be empty. Each row also gets a [key] column that copies
            // tzid.
            DataTable dt = JDBGeneral.DbHelper.Query("select tzid as [key],* from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz where 1 = 1 and zt = 0 and yhid='" + SafeValue(yhid) + "' " + strWhere).Tables[0];
            dt.Dispose();
            if (dt.Rows.Count > 0)
            {
                list = GetModel(dt);
            }
            return list;
        }
        #region  方法
        /// <summary>
        /// 是否存在
        /// </summary>
        public static bool Exists(string  tzid)
        {
            // Counts rows with zt 0 for the tzid; a null scalar or a count of zero gives false,
            // and any count from 1 up gives true.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(1) from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz where 1 = 1 and zt = 0 and tzid='" + SafeValue(tzid) + "'");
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
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(TzRecord model)
        {
            StringBuilder strSql = new StringBuilder();
            // Runs the INSERT from AddSqlForValue through ExecuteSql.
            strSql.Append(AddSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }
    
        /// <summary>
        /// 批量增加数据
        /// </summary>
        public static void Add(System.Collections.Generic.List<TzRecord> List)
        {
            // Every INSERT is built before anything runs, so a null element in the list throws
            // before any row is written.
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (TzRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
                // The batch goes to ExecuteSqlTran in one call, in input order.
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(TzRecord model)
        {
            // Runs the UPDATE from UpdateSqlForValue; nothing changes when no row with zt 0 has
            // this tzid.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 批量更新一组数据
        /// </summary>
        public static void Update(System.Collections.Generic.List<TzRecord> List)
        {

            // Collects one UPDATE per record, in list order, and sends them together through
            // ExecuteSqlTran.
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (TzRecord model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw (e);
            
            }
        }

        /// <summary>
        /// 生成新增指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static string AddSql(TzRecord model)
        {
            // Returns the INSERT text without running it.
            return AddSqlForValue(model);
        }

        /// <summary>
        /// 批量生成新增指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static System.Collections.ArrayList AddSql(System.Collections.Generic.List<TzRecord> List)
        {
            // Returns one INSERT string per record, in input order, in an ArrayList.
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (TzRecord model in List)
                {
                    strSql.Add(AddSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            return strSql;
        }

        /// <summary>
        /// 生成更新指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static string UpdateSql(TzRecord model)
        {
            // Returns the UPDATE text without running it.
            return UpdateSqlForValue(model);
        }

        /// <summary>
        /// 生成更新指定模型数据的SQL(不包含主键)
        /// </summary>
        /// <remarks>
        /// 返回SQL中的数值都进行了模型的省略处理
        /// </remarks>
        public static System.Collections.ArrayList UpdateSql(System.Collections.Generic.List<TzRecord> List)
        {
            // Returns one UPDATE string per record, in input order, in an ArrayList.
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                foreach (TzRecord model in List)
                {
                    strSql.Add(UpdateSqlForValue(model));
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
            return strSql;
        }

         /// <summary>
        /// 生成更新记录的sql，如果记录为空，那么添加，如果不为空那么更新(根据主键判断记录是否存在
        /// </summary>
        public static string InsertUpdateSqlForValue(TzRecord model)
        {
            // A null model gives an empty string instead of SQL.
            if (model == null)
            {
                return string.Empty;
            }
            //根据主键判断记录是否存在，如果不存在则插入，否则更新
            StringBuilder strSql = new StringBuilder();
            // The IF EXISTS test looks for the tzid among rows with zt 0, so a row with that tzid
            // and zt 1 counts as absent and the ELSE branch inserts.
            strSql.Append("IF EXISTS(SELECT tzid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz where 1=1 and zt=0 and tzid='" + SafeValue(model.tzid) + "')");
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
        /// 生成更新记录的sql，如果记录为空，那么添加，如果不为空那么更新(根据主键判断记录是否存在
        /// </summary>
        public static string InsertUpdateSqlForValue(System.Collections.Generic.List<TzRecord> List)
        {
            //根据主键判断记录是否存在，如果不存在则插入，否则更新
            StringBuilder strSql = new StringBuilder();
            // Writes one IF EXISTS ... BEGIN update END ELSE BEGIN insert END block per record,
            // each ending with a semicolon. An empty list gives an empty string, and a null
            // element throws.
            foreach (TzRecord model in List)
            {
                strSql.Append("IF EXISTS(SELECT tzid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_tz where 1=1 and zt=0 and tzid='" + SafeValue(model.tzid) + "')");
                strSql.Append(" BEGIN ");
                strSql.Append(UpdateSqlForValue(model));
                strSql.Append(" END");
                strSql.Append(" ELSE");
                strSql.Append(" BEGIN ");
                strSql.Append(AddSqlForValue(model));
                strSql.Append(" END;");
            }
            // Trim removes the semicolon after the last block.
            return strSql.ToString().Trim(';');
        }



        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Delete(string tzid)
        {
            // Reads the current row first; a missing tzid, or a row that already has zt 1, makes
            // the call do nothing.
            TzRecord model = GetModel(tzid);
            if (model != null)
            {
                // The single delete stamps scrq with the current time before the UPDATE writes
                // every column back.
                model.zt = 1;
                model.scrq = System.DateTime.Now;
                Update(model);
            }
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public static void Delete(System.Collections.Generic.List<TzRecord> List)
        {
            System.Collections.ArrayList strSql = new System.Collections.ArrayList();
            try
            {
                // The batch delete sets only zt to 1 on the caller's records; scrq keeps whatever
                // value each record already carries.
                foreach (TzRecord model in List)
                {
                    model.zt = 1;
                    strSql.Add(UpdateSql(model));
                }              
                JDBGeneral.DbHelper.ExecuteSqlTran(strSql);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        #endregion  方法
        #region 测力计
        /// <summary>
        /// 将特征数据按行生成特征记录列表
        /// </summary>
        public static System.Collections.Generic.List<TzRecord> GetDmrltz(string ryid, string czyid, string czyxm, float[] data)
        {
            // yn is the number of chunks, computed as whole chunks plus one for any partial chunk.
            // For example, 10 values with a chunk width of 4 give 10 / 4 = 2, and the remainder of
            // 2 raises yn to 3. An empty array gives 0 and an empty list.
            int yn = (int)Math.Floor((float)(data.Length / eroStandComm.DefaultValue.vfRowbitnumb));
            if (data.Length % eroStandComm.DefaultValue.vfRowbitnumb > 0)
            {
                yn++;
            }
            string tz = string.Empty;
            int y = 0;
            // The id from GetTableid is fetched once from czyid and reused for every chunk's tzid.
            string strid = JDBGeneral.JImportData.GetTableid(czyid);//操作员编号
            System.Collections.Generic.List<TzRecord> list = new System.Collections.Generic.List<TzRecord>();
            // y walks through data once, and each pass of the outer loop consumes at most one
            // chunk of values.
            while (y < data.Length)
            {
                tz = string.Empty;
                // Each value is widened to double and its hex text is appended, so a chunk's dtz
                // is the values' hex strings joined in order.
                for (int j = 0; j < eroStandComm.DefaultValue.vfRowbitnumb; j++)
                {
                    double dval = data[y];
                    tz += JGeneral.JString.DoubleToHexString(dval);
                    y++;
                    // The loop stops as soon as the last value is used, so the final chunk can be
                    // shorter; in the 10-value example it holds values 8 and 9.
                    if (y >= data.Length)
                    {
                        break;
                    }
                }
                TzRecord dl = new TzRecord();
                // tzid is built from the operator id and the current yn, so each chunk passes a
                // different number to bunchid.
                dl.tzid = JDBGeneral.JImportData.bunchid(strid, yn);
                // xh counts down: in the 10-value example the chunks get xh 3, 2 and 1, so the
                // first list entry has the highest xh. The byte cast keeps only the low eight
                // bits, so a row count above 255 wraps.
                dl.xh = (byte)yn;
                dl.dtz = tz;
                dl.zt = 0;
                dl.cjrq = DateTime.Now;
                dl.ryid = ryid;
                dl.cjczyxm = czyxm;
                list.Add(dl);
                yn--;
            }
            // The records are returned without being saved; scrq and scczyxm stay unset, and the
            // caller must store them, for example with Add.
            return list;
        }
        #endregion 测力计
    }
}
