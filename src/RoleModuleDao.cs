/*
 * Maintains dm_qxgl_js_glmk, the link rows that pair a role id (jsid) with a module id (mkid) from
 * bz_glmk, by building SQL text and running it through DbHelper. A row is identified by jsid and
 * mkid together: the update builder and the batched InsertUpdate match on that pair. Delete,
 * Exists and GetModel(string) act on all rows of one role. Single and batched writes share the
 * statement builders, and readers are mapped by column position in GetModel(DbDataReader). The
 * static GetDataSetList joins the links to bz_glmk to show module names and status.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using JGeneral;
using System.Collections.Generic;
using JDBGeneral;
using eroStandComm;
using DataModels;
using DbSql;
namespace DbSql
{
    /// <summary>
    /// 背景:权限功能:数据库层授权角色对功能模块权限状态
    /// 数据访问类:dm_qxgl_js_glmk
    /// </summary>
    public class RoleModuleDao
    {

        #region 字段预构造

        //sql语句拼接前面

        private static readonly string strSelectDataSetList = "select jsmk.jsid,jsmk.mkid,glmk.cxmc,glmk.syzt from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk jsmk inner join " +
                                                        DbHelper._DataBaseWhgj + ".dbo.bz_glmk glmk on jsmk.mkid=glmk.mkid where (1=1) ";

        #endregion



        #region BasicMethod

        /// <summary>
        /// 构造插入的语句
        /// </summary>
        private string AddSqlForValue(dm_qxgl_js_glmk model)
        {
            // The column order here must match the values that follow and the ordinals read in
            // GetModel(DbDataReader): jsid, mkid, bbh, last_modified.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk(");
            strSql.Append("jsid,mkid,bbh,last_modified");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(SetFieldValue.GetStringFieldValue(model.jsid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.mkid));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(")");
            return strSql.ToString();
        }
        /// <summary>
        /// 构造sql的更新语句
        /// </summary>
        private string UpdateSqlForValue(dm_qxgl_js_glmk model)
        {
            // mkid is set to the same value it is matched on, so in effect only bbh and
            // last_modified change. Moving a link to a different module therefore needs a delete
            // and an insert.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk set ");
            strSql.Append("mkid=" + SetFieldValue.GetStringFieldValue(model.mkid));
            strSql.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(" where jsid=" + SetFieldValue.GetStringFieldValue(model.jsid) + " and mkid=" + SetFieldValue.GetStringFieldValue(model.mkid));
            return strSql.ToString();
        }

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(dm_qxgl_js_glmk model)
        {

            // There is no existence check, so a second Add for the same jsid and mkid pair is left
            // to the database.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        ///更新一条数据
        /// </summary>
        public int Update(dm_qxgl_js_glmk model)
        {
          
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return JDBGeneral.DbHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 根据角色ID删除一条数据
        /// </summary>
        public int Delete(string jsid)
        {
            // Removes every module link of the role, not a single pair.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk");
            strSql.Append(" where (jsid='" + SqlEscape(jsid) + "')");

            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string jsid)
        {
            // True when the role has at least one module link; a null scalar counts as none.
            object obj = JDBGeneral.DbHelper.GetSingle("select count(*) as zs from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk where jsid='" + SqlEscape(jsid) + "'");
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
        public dm_qxgl_js_glmk GetModel(string jsid)
        {
            dm_qxgl_js_glmk model;
            // jsid is passed as @jsid. A role can have several link rows; only the first row
            // returned is mapped, and no match gives null.
            using (DbDataReader dr = DbHelper.ExecuteReader("select * from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk where jsid=@jsid", DbHelper.MakeInParam("@jsid", jsid)))
            {
                if (dr.Read())
                {
                    model = GetModel(dr);
                }
                else
                {
                    model = null;
                }
                dr.Close();
            }
            return model;
        }
        /// <summary>
        /// 查询角色已分配的功能模块权限(strWhere 如 and jsmk.jsid='..'),intZt为功能模块的使用状态
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="intZt">状态0或者1或者-1.</param>
        /// <param name="strOrder">Order</param>
        /// <returns></returns>
        public static DataSet GetDataSetList(string strWhere,int intZt,string strOrder)
        {
           
            var sb = new StringBuilder();
            // The base text inner-joins links to bz_glmk, so a link whose mkid has no module row
            // is left out. It ends in where (1=1), so strWhere must start with ' and ', e.g. " and
            // jsmk.jsid='R1'".
            sb.Append(strSelectDataSetList);
            if (!string.IsNullOrEmpty(strWhere))
            {
                sb.Append(strWhere);
            }
            // intZt filters on the module's own syzt, not on the link, and -1 keeps all rows.
            // Example: intZt 1 with a strWhere for role R lists only R's modules whose syzt is 1.
            if (intZt != -1)
            {
                sb.Append(" and (glmk.syzt=" + intZt + ")");
            }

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
        /// Reads columns 0 to 3 as jsid, mkid, bbh and last_modified, so select * must return them
        /// in that order. A NULL leaves the property at its default, and a null or closed reader
        /// yields null.
        /// </summary>
        public dm_qxgl_js_glmk GetModel(DbDataReader reader)
        {
            if (reader != null && !reader.IsClosed)
            {
                var model = new dm_qxgl_js_glmk();

                if (!reader.IsDBNull(0))
                {
                    model.jsid = reader.GetString(0);
                }

                if (!reader.IsDBNull(1))
                {
                    model.mkid = reader.GetInt32(1);
                }

                if (!reader.IsDBNull(2))
                {
                    model.bbh = reader.GetDateTime(2);
                }

                if (!reader.IsDBNull(3))
                {
                    model.last_modified = reader.GetDateTime(3);
                }

                return model;
            }
            return null;
        }

        /// <summary>
        /// 根据条件获取数据实体
        /// </summary>
        public dm_qxgl_js_glmk[] GetModels(string strWhere)
        {
            var strSql = new StringBuilder();
            strSql.Append("select * from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk");
            strSql.Append(" where (1=1) ").Append(strWhere);
            List<dm_qxgl_js_glmk> reslist = new List<dm_qxgl_js_glmk>();
            // The reader sits in a using block, so it is disposed even if mapping a row throws.
            // The Close and Dispose calls inside repeat what the block already does.
            using (var reader = DbHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    reslist.Add(this.GetModel(reader));
                }
                reader.Close();
                reader.Dispose();
            }
            // Copies the rows into an exact-length array; no matches give an empty array, not
            // null.
            int reslen = reslist.Count;
            if (reslen == 0)
            {
                return new dm_qxgl_js_glmk[0];
            }
            else
            {
                dm_qxgl_js_glmk[] res = new dm_qxgl_js_glmk[reslen];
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
        public int InsertUpdate(dm_qxgl_js_glmk[] Models,string dwid,string jqid)
        {
            
            // For each model, an IF EXISTS test on jsid and mkid picks the update or the insert
            // text. Rerunning the same array refreshes bbh and last_modified without adding
            // duplicate pairs.
            var strInsertUpdate = new StringBuilder();
            int idl = 0;
            foreach (var modelitm in Models)
            {
                strInsertUpdate.Append(" IF EXISTS(SELECT jsid FROM " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk WHERE jsid = '" + SqlEscape(modelitm.jsid) + "' and mkid = '" + modelitm.mkid + "')");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(UpdateSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append(" ELSE ");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(AddSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append("   ;");
                idl++;
                // Blocks are sent in chunks of 51 because the test follows the increment. For
                // example, 60 models go out as 51, then 9 in the trailing call below.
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
            // Reports how many models were submitted, not rows changed. An empty array returns 0
            // without touching the database.
            return Models.Length;
        }
        #endregion BasicMethod

    }
}
