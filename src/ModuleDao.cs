/*
 * Reads and writes rows of the bz_glmk table in the database named by DbHelper._DataBaseWhgj. Each
 * statement is built as SQL text and handed to DbHelper to run. Add, Update and the batched
 * InsertUpdate all reuse the insert and update text from AddSqlForValue and UpdateSqlForValue, so
 * a column change must be made in both builders and in the ordinal reader GetModel(DbDataReader).
 * Lookups turn reader rows into bz_glmk objects through that reader method. The two static
 * GetDataSetList overloads return DataSets of module id, name and a bit flag. Callers of GetModels
 * and the three-argument GetDataSetList pass raw SQL fragments that are appended as they are.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using JGeneral;
using JDBGeneral;
using System.Collections.Generic;
using eroStandComm;
using DataModels;
using DbSql;
namespace DbSql
{
    /// <summary>
    /// 功能模块管理
    /// </summary>
    public  class ModuleDao
    {

        #region 字段预构造

        //sql语句拼接前面
        private static readonly string strSelectOne = "select glmk.mkid, glmk.cxmc,cast(case when isnull(jsmk.mkid,-1)=-1 then 0 else 1 end as bit) as syzt from  " + DbHelper._DataBaseWhgj + ".dbo.bz_glmk glmk left join " + DbHelper._DataBaseWhgj + ".dbo. dm_qxgl_js_glmk jsmk on glmk.mkid=jsmk.mkid where glmk.syzt=1  ";

        /// <summary>
        /// Fallback list for GetDataSetList(string) when no role id is given: every module with
        /// syzt=1, each flagged 0 (not assigned), ordered by mkid.
        /// </summary>
        private static readonly string strSelectDataSetList = "select glmk.mkid, glmk.cxmc,cast(0 as bit) as syzt from "+ DbHelper._DataBaseWhgj + ".dbo.bz_glmk glmk where glmk.syzt=1 " +
                                                        "order by glmk.mkid";

        #endregion



        #region BasicMethod

        /// <summary>
        /// 构造插入的语句
        /// </summary>
        private string AddSqlForValue(bz_glmk model)
        {
            // The column list and the values list must stay in the same order. No quotes are added
            // here, so the literal text of each value comes entirely from
            // SetFieldValue.GetStringFieldValue.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.bz_glmk(");
            strSql.Append("mkid,dm,yycx,cxmc,syzt,ver,bbh,last_modified");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.mkid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.yycx));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.cxmc));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.ver));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// 构造sql的更新语句
        /// </summary>
        private string UpdateSqlForValue(bz_glmk model)
        {
            // mkid is the row key and appears only in the where clause, so this statement can
            // never change a module's id; the other seven columns are all overwritten from the
            // model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.bz_glmk set ");
            strSql.Append("dm=" + SetFieldValue.GetStringFieldValue(model.dm));
            strSql.Append(",yycx=" + SetFieldValue.GetStringFieldValue(model.yycx));
            strSql.Append(",cxmc=" + SetFieldValue.GetStringFieldValue(model.cxmc));
            strSql.Append(",syzt=" + SetFieldValue.GetStringFieldValue(model.syzt));
            strSql.Append(",ver=" + SetFieldValue.GetStringFieldValue(model.ver));
            strSql.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(" where mkid=" + SetFieldValue.GetStringFieldValue(model.mkid));
            return strSql.ToString();
        }

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubling single quotes keeps a value inside its literal, e.g. a'b becomes 'a''b'.
            // Null passes through and concatenates as empty text, giving mkid=''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(bz_glmk model)
        {

            // There is no Exists check first, so inserting an mkid that is already present is left
            // to the database to accept or reject.
            var strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        ///更新一条数据
        /// </summary>
        public int Update(bz_glmk model)
        {
     
            var strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string mkid)
        {
            // Runs two deletes in one batch: first the module row, then the sj_sjzt rows whose bm
            // is 'bz_glmk' and whose mkid matches. sj_sjzt has no database prefix, so it resolves
            // in the connection's current database.
            var strSql = new StringBuilder();
             
            strSql.Append("delete  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.bz_glmk");
            strSql.Append(" where (mkid='" + SqlEscape(mkid) + "')").Append(";");
            strSql.Append("delete sj_sjzt where (" + @"bm='bz_glmk'" + ")");
            strSql.Append("and(" + @"mkid" + "='" + SqlEscape(mkid) + "')");
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string mkid)
        {
            // count(*) yields one row, so obj is normally a number. The null branch covers a
            // missing scalar, and any count above zero means the mkid exists.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(*) as zs from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.bz_glmk where mkid='" + SqlEscape(mkid) + "'");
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
        /// 得到一个对象实体
        /// </summary>
        public bz_glmk GetModel(string mkid)
        {
           // This lookup passes mkid as the @mkid parameter instead of concatenating it. Only the
           // first row is mapped, and no matching row gives null.
           using (DbDataReader dr = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.bz_glmk where mkid=@mkid", DbHelper.MakeInParam("@mkid", mkid)))
            {
                bz_glmk model;
                if (dr.Read())
                {
                    model = GetModel(dr);
                }
                else
                {
                    model = null;
                }
                dr.Close();
                return model;
            }
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="intZt">状态0或者1或者-1.</param>
        /// <param name="strOrder">Order</param>
        /// <returns></returns>
        public static DataSet GetDataSetList(string strWhere, int intZt, string strOrder)
        {

           
            var sb = new StringBuilder();
            // strSelectOne left-joins bz_glmk to dm_qxgl_js_glmk and sets syzt to 1 when any role
            // row shares the mkid, otherwise 0. It already ends in where glmk.syzt=1, so strWhere
            // must begin with a connector such as ' and ...'.
            sb.Append(strSelectOne);
            if (!string.IsNullOrEmpty(strWhere))
            {
                sb.Append(strWhere);
            }
            // A value of -1 skips the status filter. Because the base text already requires
            // glmk.syzt=1, intZt of 1 adds nothing and intZt of 0 matches no rows.
            if (intZt != -1)
            {
                sb.Append(" and (glmk.syzt=" + intZt + ")");
            }

            // strOrder is placed after order by unchanged; an empty or null value falls back to
            // glmk.mkid.
            if (!string.IsNullOrEmpty(strOrder))
            {
                sb.Append(" order by " + strOrder);
            }
            else
            {
                sb.Append(" order by glmk.mkid");
            }
            return DbHelper.Query(sb.ToString());

        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        public static DataSet GetDataSetList(string strJsid)
        {
            DataSet res;
            // With a role id the result is a union of two selects. The first takes modules with
            // syzt=1 linked to that role; its test on jsmk.jsid drops unmatched join rows, so the
            // case expression yields 1 there. The second takes every module whose mkid has no row
            // for the role, flagged '0', with no syzt filter. Example: modules 1, 2, 3 with only 2
            // linked to role R give (1,0), (2,1), (3,0). No order by is applied.
            if (!string.IsNullOrEmpty(strJsid))
            {
                res = DbHelper.Query("select glmk.mkid, glmk.cxmc,cast(case when isnull(jsmk.mkid,-1)=-1 then 0 else 1 end as bit) as syzt from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.bz_glmk glmk " +
                                                "left join  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk jsmk on glmk.mkid=jsmk.mkid where glmk.syzt=1 and jsmk.jsid = '" + SqlEscape(strJsid) + "' union " +
                                                "select mkid, cxmc,'0' as syzt from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.bz_glmk where mkid not in(select mkid from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk where jsid = '" + SqlEscape(strJsid) + "')");
            }
            else
            {
                // An empty or null role id lists all active modules, none marked as assigned.
                res = DbHelper.Query(strSelectDataSetList);
            }

            return res;
        }
        /// <summary>
        /// Maps the current row by ordinal, so select * must return mkid, dm, yycx, cxmc, syzt,
        /// ver, bbh, last_modified in that order. A NULL column leaves the property at its default.
        /// A null or closed reader gives null, and the caller must already have called Read
        /// successfully.
        /// </summary>
        public bz_glmk GetModel(DbDataReader reader)
        {
            if (reader != null && !reader.IsClosed)
            {
                var model = new bz_glmk();

                if (!reader.IsDBNull(0))
                {
                    model.mkid = reader.GetInt32(0);
                }

                if (!reader.IsDBNull(1))
                {
                    model.dm = reader.GetString(1);
                }

                if (!reader.IsDBNull(2))
                {
                    model.yycx = reader.GetString(2);
                }

                if (!reader.IsDBNull(3))
                {
                    model.cxmc = reader.GetString(3);
                }

                if (!reader.IsDBNull(4))
                {
                    model.syzt = reader.GetBoolean(4);
                }

                if (!reader.IsDBNull(5))
                {
                    model.ver = reader.GetString(5);
                }

                if (!reader.IsDBNull(6))
                {
                    model.bbh = reader.GetDateTime(6);
                }

                if (!reader.IsDBNull(7))
                {
                    model.last_modified = reader.GetDateTime(7);
                }

                return model;
            }
            return null;
        }

        /// <summary>
        /// 根据条件获取数据实体
        /// </summary>
        public bz_glmk[] GetModels(string strWhere)
        {
            // strWhere is appended after where (1=1), so it must start with ' and ', e.g. ' and
            // mkid=3'. Null or empty returns every row.
            var strSql = new StringBuilder();
            strSql.Append("select * from "+JDBGeneral.DbHelper._DataBaseWhgj+".dbo.bz_glmk");
            strSql.Append(" where (1=1) ").Append(strWhere);
            var reader = DbHelper.ExecuteReader(strSql.ToString());
            List<bz_glmk> reslist = new List<bz_glmk>();
            // Each row becomes a new bz_glmk. The list is then copied into an array of exactly
            // that length, and no rows give an empty array, not null.
            while (reader.Read())
            {
                reslist.Add(this.GetModel(reader));
            }
            reader.Close();
            reader.Dispose();
            int reslen = reslist.Count;
            if (reslen == 0)
            {
                return new bz_glmk[0];
            }
            else
            {
                bz_glmk[] res = new bz_glmk[reslen];
                int ii = 0;
                foreach (var item in reslist)
                {
                    res[ii] = item;
                    ii++;
                }
                return res;
            }
        }

        /// <summary>
        /// 块批量数据提交 DEMO:批量数据插入或者更新
        /// </summary>
        public int InsertUpdate(bz_glmk[] Models, string dwid, string jqid)
        {
            // Builds one IF EXISTS / update / ELSE / insert block per model, keyed on mkid, and
            // sends the blocks to the database in chunks.
            var strInsertUpdate = new StringBuilder();
            int idl = 0;
            foreach (var modelitm in Models)
            {
                strInsertUpdate.Append(" IF EXISTS(SELECT mkid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.bz_glmk WHERE mkid = '" + modelitm.mkid + "')");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(UpdateSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append(" ELSE ");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(AddSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append("   ;");
                idl++;
                // The counter is tested after it is incremented, so a chunk holds 51 blocks.
                // Example: 120 models go out as 51, 51, then a final 18 in the trailing call
                // below. The builder is cleared after each send so no block runs twice.
                if (idl > 50)
                {
                   DbHelper.ExecuteSql(strInsertUpdate.ToString());
                    idl = 0;
                    strInsertUpdate.Remove(0, strInsertUpdate.Length);
                }
            }
            if (idl > 0)
            {
               DbHelper.ExecuteSql(strInsertUpdate.ToString());
            }
            // Returns the number of models submitted, not the rows the database changed. An empty
            // array sends nothing and returns 0; a null array throws at the foreach.
            return Models.Length;
        }
        #endregion BasicMethod

    }
}
