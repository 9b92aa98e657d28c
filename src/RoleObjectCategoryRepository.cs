/*
 * Reads and writes dm_qxgl_js_czdx_lb, which links a role id (jsid) to object category ids
 * (dxlbid), and maps its rows to RoleObjectCategory. UpdateSqlForValue and InsertUpdate identify a
 * row by the jsid and dxlbid pair. Delete, Exists and GetModel(string) work on jsid alone, so they
 * cover every category of the role. Statements are built as SQL text, with values rendered by
 * SetFieldValue.GetStringFieldValue, and run through DbHelper. GetModel(DbDataReader) turns the
 * current reader row into a model by column position.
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
    ///数据访问类:dm_qxgl_js_czdx_lb
    /// </summary>
    public class RoleObjectCategoryRepository
    {
        #region  BasicMethod

        /// <summary>
        /// Parameterised lookup used by GetModel(string). It has no ORDER BY, so when a role has
        /// several links, which row comes first is not fixed.
        /// </summary>
        private readonly string strSelectOne = "select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where jsid=@jsid";

        private readonly string strSelectDataSetList = "";

        private readonly string strSelectAllNumber = "";

        /// <summary>
        /// Doubles single quotes for values placed inside quoted literals; null passes through and
        /// concatenates as nothing.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region SQL变量值 
        /// <summary>
        /// One INSERT into the database-qualified table. The value order must match the column list
        /// jsid, dxlbid, syzt, zt, bbh, last_modified.
        /// </summary>
        private string AddSqlForValue(RoleObjectCategory model)
        {
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            strSql1.Append("insert into " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb(");
            strSql1.Append("jsid,dxlbid,syzt,zt,bbh,last_modified");
            strSql1.Append(")");
            strSql1.Append(" values (");
            strSql1.Append(SetFieldValue.GetStringFieldValue(model.jsid));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.dxlbid));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql1.Append(")");
            return strSql1.ToString();
        }
        /// <summary>
        /// Matches on both jsid and dxlbid, and the SET gives dxlbid the same value it matches on,
        /// so this statement never changes the pair itself.
        /// </summary>
        private string UpdateSqlForValue(RoleObjectCategory model)
        {
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            strSql1.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb set ");

            strSql1.Append("dxlbid=" + SetFieldValue.GetStringFieldValue(model.dxlbid));
            strSql1.Append(",syzt=" + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql1.Append(",zt=" + SetFieldValue.GetStringFieldValue(model.zt));
            strSql1.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql1.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql1.Append(" where jsid=" + SetFieldValue.GetStringFieldValue(model.jsid) + " and dxlbid=" + SetFieldValue.GetStringFieldValue(model.dxlbid));
            return strSql1.ToString();
        }
        #endregion
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(DataModels.RoleObjectCategory model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(DataModels.RoleObjectCategory model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 删除一条数据
        /// </summary> 
        public int Delete(string jsid)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Deletes every link of the role in one statement, whatever its category or zt.
            strSql.Append("delete " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where (jsid='" + EscapeSql(jsid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());

        }

        /// <summary>
        /// 是否存在
        /// </summary>
        public bool Exists(string jsid)
        {
            // True when at least one link row exists for the role; a null scalar counts as none.
            object obj = DbHelper.GetSingle("select count(*) as zs from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where jsid='" + EscapeSql(jsid) + "'");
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
        public DataModels.RoleObjectCategory GetModel(string jsid)
        {
            RoleObjectCategory model;
            // Only the first row is mapped; null is returned when the role has no links.
            DbDataReader reader = DbHelper.ExecuteReader(strSelectOne, DbHelper.MakeInParam("@jsid", jsid));
            if (reader.Read())
            {
                model = this.GetModel(reader);
            }
            else
            {
                model = null;
            }
            reader.Close();
            return model;
        }


        public DataSet GetDataSetList(string strWhere, int intZt, string strOrder, int shownumber, out int allNumber)
        {
            StringBuilder strSql = new StringBuilder();
            // The FROM/WHERE text is built once and shared by the count and the page query, so
            // both see the same filters. strWhere is raw SQL that must start with " and".
            strSql.Append(" from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where (1=1) ");
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(strWhere);
            }
            if (intZt != -1)
            {
                // zt is bound as @zt. The parameter is passed on both calls even when -1 leaves it
                // out of the text.
                strSql.Append(" and (zt=@zt)");
            }
            // The count runs before ORDER BY is appended, because SQL Server rejects an ORDER BY
            // on a non-aggregated column in this aggregate query. allNumber is the full match
            // count. For example, with 230 matches and shownumber 20, the caller gets allNumber
            // 230 and 20 rows.
            allNumber = Convert.ToInt32(DbHelper.GetSingle("select count(*)" + strSql.ToString(), DbHelper.MakeInParam("@zt", intZt)));
            strSql.Append(" order by " + (string.IsNullOrEmpty(strOrder) ? "jsid,dxlbid" : strOrder));
            // shownumber goes straight into TOP, so 0 returns no rows. The default order is jsid,
            // then dxlbid.
            return DbHelper.Query("select top " + shownumber + " *" + strSql.ToString(), DbHelper.MakeInParam("@zt", intZt));
        }
      
        /// <summary>
        /// 返回实体类
        /// </summary>        
        public DataModels.RoleObjectCategory GetModel(DbDataReader reader)
        {
            // Maps the current row by ordinal: jsid, dxlbid, syzt (bit), zt (tinyint), bbh and
            // last_modified. A null or closed reader gives null, and Read must already have been
            // called.
            if (reader != null && !reader.IsClosed)
            {
                DataModels.RoleObjectCategory model = new DataModels.RoleObjectCategory();
                if (!reader.IsDBNull(0))
                {
                    model.jsid = reader.GetString(0);
                }
                if (!reader.IsDBNull(1))
                {
                    model.dxlbid = reader.GetString(1);
                }
                if (!reader.IsDBNull(2))
                {
                    model.syzt = reader.GetBoolean(2);
                }
                if (!reader.IsDBNull(3))
                {
                    model.zt = reader.GetByte(3);
                }

                if (!reader.IsDBNull(4))
                {
                    model.bbh = reader.GetDateTime(4);
                }
                if (!reader.IsDBNull(5))
                {
                    model.last_modified = reader.GetDateTime(5);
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
        public DataModels.RoleObjectCategory[] GetModels(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // strWhere follows "(1=1)" and must start with " and"; no match gives an empty array,
            // not null.
            strSql.Append("select * from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where (1=1) ").Append(strWhere);
            DbDataReader Sdr = DbHelper.ExecuteReader(strSql.ToString());

            System.Collections.Generic.List<DataModels.RoleObjectCategory> modelList = new System.Collections.Generic.List<DataModels.RoleObjectCategory>();
            while (Sdr.Read())
            {
                modelList.Add(GetModel(Sdr));
            }
            Sdr.Close();
            Sdr.Dispose();

            int cont = modelList.Count;
            if (cont == 0)
            {
                return new DataModels.RoleObjectCategory[] { };
            }

            DataModels.RoleObjectCategory[] pModels = new DataModels.RoleObjectCategory[cont];
            int i = 0;
            foreach (DataModels.RoleObjectCategory model in modelList)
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
        /// Upserts each link, keyed on the jsid and dxlbid pair. The IF EXISTS/UPDATE/ELSE INSERT
        /// blocks are batched into ExecuteSql calls, and the remainder is sent at the end. The
        /// method returns Models.Length rather than the rows affected.
        /// </summary>
        public int InsertUpdate(DataModels.RoleObjectCategory[] Models, string dwid, string jqid)
        {
            var strInsertUpdate = new StringBuilder();
            int idl = 0;
            foreach (var modelitm in Models)
            {
                strInsertUpdate.Append(" IF EXISTS(SELECT * FROM " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb WHERE jsid = '" + EscapeSql(modelitm.jsid) + "' and dxlbid = '" + EscapeSql(modelitm.dxlbid) + "')");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(UpdateSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append(" ELSE ");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(AddSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append("   ;");
                idl++;
                // The test is idl > 50, so a batch is sent after its 51st block; for example, 60
                // links go out as calls of 51 and then 9.
                if (idl > 50)
                {
                    DbHelper.ExecuteSql(strInsertUpdate.ToString());
                    idl = 0;
                    strInsertUpdate.Remove(0, strInsertUpdate.Length);
                }
            }
            if (idl > 0)
            {
                // Sends any blocks left after the last full batch; an empty array sends nothing.
                DbHelper.ExecuteSql(strInsertUpdate.ToString());
            }
            return Models.Length;
        }
        #endregion
    }
}
