/*
 * Reads and writes the object category table bz_qxgl_dxlb and maps its rows to ObjectCategory.
 * Add, Update and InsertUpdate get their SQL text from AddSqlForValue and UpdateSqlForValue and
 * run it through DbHelper.ExecuteSql. Read methods return DataSets for grids, some joined with the
 * role link table dm_qxgl_js_czdx_lb to flag which categories a role holds. Other read methods
 * build ObjectCategory objects through GetModel(DbDataReader), which reads columns by position. No
 * state is kept between calls beyond the fixed SQL strings.
 */
using System;
using System.Text;
using eroStandComm;
using DataModels;
using System.Data.SqlClient;
using System.Data;
using JDBGeneral;
using System.Data.Common;

namespace DbSql
{
    /// <summary>
    ///数据访问类:bz_qxgl_dxlb
    /// </summary>
    public class ObjectCategoryRepository
    {
        #region  BasicMethod

        /// <summary>
        /// Base query for GetDataSetList(strWhere, intZt, strOrder). It lists active categories
        /// (bz.syzt=1, bz.zt=0) with a left join to role links whose zt is 0. A category with no
        /// such link still appears, with a null jsid and syzt forced to false by isnull(...,0). A
        /// category linked to several roles gives one row per link. The text ends inside the WHERE
        /// clause, so appended conditions must start with " and".
        /// </summary>
        private static readonly string strSelectOne = "select dm.jsid,bz.dxlbid,bz.dxlbdm,bz.dxlbmc,cast(isnull(dm.syzt,0) as bit) as syzt" +
            " from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb bz left join " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb dm on bz.dxlbid=dm.dxlbid and dm.zt=0" +
            " where bz.syzt=1 and bz.zt=0 ";

        private readonly string strSelectEdit = "select dm.jsid,bz.dxlbid,bz.dxlbdm,bz.dxlbmc,cast(isnull(dm.syzt,0) as bit) as syzt" +
            " from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb bz left join " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb dm on bz.dxlbid=dm.dxlbid and dm.zt=0" +
           " where bz.syzt=1 and bz.zt=0 and dm.jsid = @jsid" +
           " union select '' as jsid,dxlbid,dxlbdm,dxlbmc,'0' as syzt" +
           " from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb where dxlbid not in (select dxlbid from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where jsid=@jsid) and syzt = 1 ";

        /// <summary>
        /// Used by GetDataSetList(strJsid) when no role id is given: every active category, with
        /// syzt fixed to false, ordered by dxlbid.
        /// </summary>
        private static readonly string strSelectDataSetList = "select bz.dxlbid,bz.dxlbdm,bz.dxlbmc,cast(0 as bit) as syzt" +
           " from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb bz where bz.syzt=1 and bz.zt=0 order by bz.dxlbid";

        private readonly string strSelectAllNumber = "";

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example
        /// O'Brien becomes O''Brien. Null stays null, and concatenation then puts nothing between
        /// the quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region SQL变量值
        /// <summary>
        /// Builds one INSERT statement from the model. Each value is rendered by
        /// SetFieldValue.GetStringFieldValue and must stay in the same order as the column list.
        /// </summary>
        private string AddSqlForValue(DataModels.ObjectCategory model)
        {
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            strSql1.Append("insert into bz_qxgl_dxlb(");
            strSql1.Append("dxlbid,dxlbdm,dxlbmc,syzt,zt,bbh,last_modified");
            strSql1.Append(")");
            strSql1.Append(" values (");
            strSql1.Append(SetFieldValue.GetStringFieldValue(model.dxlbid));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.dxlbdm));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.dxlbmc));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql1.Append(")");
            return strSql1.ToString();
        }
        /// <summary>
        /// Builds one UPDATE that rewrites every column except dxlbid, which appears only in the
        /// WHERE clause. An id that is not in the table updates no rows.
        /// </summary>
        private string UpdateSqlForValue(DataModels.ObjectCategory model)
        {
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            strSql1.Append("update bz_qxgl_dxlb set ");

            strSql1.Append("dxlbdm=" + SetFieldValue.GetStringFieldValue(model.dxlbdm));
            strSql1.Append(",dxlbmc=" + SetFieldValue.GetStringFieldValue(model.dxlbmc));
            strSql1.Append(",syzt=" + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql1.Append(",zt=" + SetFieldValue.GetStringFieldValue(model.zt));
            strSql1.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql1.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql1.Append(" where dxlbid=" + SetFieldValue.GetStringFieldValue(model.dxlbid));
            return strSql1.ToString();
        }
        #endregion
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(DataModels.ObjectCategory model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(DataModels.ObjectCategory model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string dxlbid)
        {

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Deletes the row itself rather than setting zt; this statement does not touch link
            // rows in dm_qxgl_js_czdx_lb that refer to the dxlbid.
            strSql.Append("delete " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb where (dxlbid='" + EscapeSql(dxlbid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());
        }


        /// <summary>
        /// 是否存在
        /// </summary>
        public bool Exists(string dxlbid)
        {
            // Counts rows with the id. A null scalar counts as not found, and any count above
            // zero, duplicates included, gives true.
            object obj = DbHelper.GetSingle("select count(*) as zs from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb where dxlbid='" + EscapeSql(dxlbid) + "'");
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

        /// <summary>
        /// 返回实体类
        /// </summary>                
        public DataModels.ObjectCategory GetModel(string dxlbid)
        {
            ObjectCategory model;
            // The id is bound as a parameter. The select * result feeds GetModel(DbDataReader),
            // which reads by ordinal, so the table's columns must run dxlbid, dxlbdm, dxlbmc,
            // syzt, zt, bbh, last_modified.
            using (DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb where dxlbid=@dxlbid", DbHelper.MakeInParam("@dxlbid", dxlbid)))
            {
                if (reader.Read())
                {
                    model = this.GetModel(reader);
                }
                else
                {
                    model = null;
                }
                reader.Close();
            }
            return model;
        }

        /// <summary>
        /// 返回DataSet
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="intZt">停用启用状态</param>
        /// <param name="strOrder">排序</param>
        /// <returns></returns>
        public static DataSet GetDataSetList(string strWhere, int intZt, string strOrder)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(strSelectOne);
            // strWhere is appended as raw SQL after the fixed conditions, so it must begin with "
            // and".
            if (!String.IsNullOrEmpty(strWhere))
            {
                strSql.Append(strWhere);
            }
            // -1 skips the status condition; any other value is written into the text as a number
            // compared with bz.zt.
            if (intZt != -1)
            {
                strSql.Append(" and (bz.syzt=1 and bz.zt=" + intZt.ToString() + ")");
            }
            // strOrder is raw SQL as well; when it is empty, rows are sorted by dxlbid.
            if (!String.IsNullOrEmpty(strOrder))
            {
                strSql.Append(" order by " + strOrder);
            }
            else
            {
                strSql.Append(" order by bz.dxlbid");
            }

            return DbHelper.Query(strSql.ToString());
        }


        /// <summary>
        /// 返回DataSet
        /// </summary>
        /// <param name="strJsid">角色ID</param>
        /// <returns></returns>
        public static DataSet GetDataSetList(string strJsid)
        {
            DataSet ds;
            // With a role id, the query has two branches joined by UNION, which also drops
            // duplicate rows. The first branch returns the role's zt=0 links with their own syzt;
            // the jsid test in WHERE discards the left join's unmatched rows. The second branch
            // adds categories with syzt 1 that have no link row at all for that role, with an
            // empty jsid and syzt '0'.
            if (!String.IsNullOrEmpty(strJsid))
            {
                ds = DbHelper.Query("select dm.jsid,bz.dxlbid,bz.dxlbdm,bz.dxlbmc,cast(isnull(dm.syzt,0) as bit) as syzt" +
                            " from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb bz left join " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb dm on bz.dxlbid=dm.dxlbid and dm.zt=0" +
                            " where bz.syzt=1 and bz.zt=0 and dm.jsid = '" + EscapeSql(strJsid) + "' union select '' as jsid,dxlbid,dxlbdm,dxlbmc,'0' as syzt" +
                            " from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb where dxlbid not in (select dxlbid from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where jsid='" + EscapeSql(strJsid) + "') and syzt = 1 ");
            }
            else
            {
                ds = DbHelper.Query(strSelectDataSetList);
            }


            return ds;
        }

        /// <summary>
        /// 返回实体类
        /// </summary>        
        public DataModels.ObjectCategory GetModel(DbDataReader reader)
        {
            // Maps the reader's current row, so the caller must already have called Read; a null
            // or closed reader gives null. Columns are read by position, with syzt read as bit, zt
            // as tinyint and bbh and last_modified as datetime.
            if (reader != null && !reader.IsClosed)
            {
                DataModels.ObjectCategory model = new DataModels.ObjectCategory();
                if (!reader.IsDBNull(0))
                {
                    model.dxlbid = reader.GetString(0);
                }
                if (!reader.IsDBNull(1))
                {
                    model.dxlbdm = reader.GetString(1);
                }
                if (!reader.IsDBNull(2))
                {
                    model.dxlbmc = reader.GetString(2);
                }
                if (!reader.IsDBNull(3))
                {
                    model.syzt = reader.GetBoolean(3);
                }
                if (!reader.IsDBNull(4))
                {
                    model.zt = reader.GetByte(4);
                }

                if (!reader.IsDBNull(5))
                {
                    model.bbh = reader.GetDateTime(5);
                }
                if (!reader.IsDBNull(6))
                {
                    model.last_modified = reader.GetDateTime(6);
                }

                return model;
            }
            else
            {
                return null;
            }
        }
        #endregion  BasicMethod

        #region  
        public ObjectCategory[] GetModels(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // strWhere follows "(1=1)", so it must start with " and". An empty strWhere returns
            // the whole table, including rows that syzt or zt would hide in the grid queries.
            strSql.Append("select * from  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb where (1=1) ").Append(strWhere);
            DbDataReader Sdr = DbHelper.ExecuteReader(strSql.ToString());

            System.Collections.Generic.List<ObjectCategory> modelList = new System.Collections.Generic.List<ObjectCategory>();
            // Rows are mapped while the reader is open. The list is then copied into the returned
            // array, which is empty rather than null when nothing matches.
            while (Sdr.Read())
            {
                modelList.Add(GetModel(Sdr));
            }
            Sdr.Close();
            Sdr.Dispose();

            int cont = modelList.Count;
            if (cont == 0)
            {
                return new ObjectCategory[] { };
            }

            ObjectCategory[] pModels = new ObjectCategory[cont];
            int i = 0;
            foreach (ObjectCategory model in modelList)
            {
                pModels[i] = model;
                i++;
            }
            return pModels;
        }
        #endregion

        #region 变量信息判断
        #endregion
        #region 提交
        /// <summary>
        /// Upserts each model. For every model it writes an IF EXISTS test on dxlbid that runs the
        /// UPDATE, or else the INSERT. The blocks are sent in batches through DbHelper.ExecuteSql.
        /// The result is the input length, not a count of affected rows.
        /// </summary>
        public int InsertUpdate(DataModels.ObjectCategory[] Models, string dwid, string jqid)
        {
            var strInsertUpdate = new StringBuilder();
            int idl = 0;
            foreach (var modelitm in Models)
            {
                strInsertUpdate.Append(" IF EXISTS(SELECT * FROM " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb WHERE dxlbid = '" + EscapeSql(modelitm.dxlbid) + "')");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(UpdateSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append(" ELSE ");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(AddSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append("   ;");
                idl++;
                // The counter is tested after it is incremented, so a batch is sent once it holds
                // 51 blocks. For example, 120 models go out in calls of 51, 51 and the remaining
                // 18.
                if (idl > 50)
                {
                    DbHelper.ExecuteSql(strInsertUpdate.ToString());
                    idl = 0;
                    // Emptying the builder keeps the next batch from re-sending statements already
                    // executed.
                    strInsertUpdate.Remove(0, strInsertUpdate.Length);
                }
            }
            // Sends the leftover blocks; an empty array executes nothing.
            if (idl > 0)
            {
                DbHelper.ExecuteSql(strInsertUpdate.ToString());
            }
            return Models.Length;
        }
        #endregion
    }
}
