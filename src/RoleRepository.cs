/*
 * Manages roles in dm_qxgl_js and the rows that depend on them. It builds INSERT and UPDATE text
 * for Role, maps reader rows to Role by position, and lists roles for grids. It can also list
 * roles for an operator, flagging those assigned through dm_qxgl_czyjs. Delete sets zt=1 on the
 * role and its czdx_lb and czdx_qx rows and removes its dm_qxgl_js_glmk rows, all in one
 * DbHelper.ExecuteSqlTran call. When editing, InsertUpdate deletes the role and its dependent rows
 * and then runs caller-built statements in that same call.
 */
using System;
using System.Collections;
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
    ///数据访问类:dm_qxgl_js
    /// </summary>
    public class RoleRepository
    {
        #region  BasicMethod

        /// <summary>
        /// Base for GetDataSetList(strWhere, intZt, strOrder). It returns every role column plus
        /// syzt fixed to false and a display column gd1, which holds a fixed label when gd = 1 and
        /// empty text otherwise. The text ends in "where (1=1)", so appended conditions start with
        /// " and".
        /// </summary>
        private static readonly string strSelectDataSetList = "select *,cast('0' as bit) as syzt,(case when gd = 1 then '系统' else '' end) as gd1 from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where (1=1)";
        private readonly string strSelectOne = "select * from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where (zt='0') and jsid = @jsid order by jsdm";
        private readonly string strSelectEdit = "select js.jsid,js.jsmc,cast(case when cast(isnull(zt,0) as bit) = 0 then '1' else '0' end as bit) as syzt" +
            " from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js js left join  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs czyjs on js.jsid = czyjs.jsid and js.sd = 0 and js.zt = 0" +
           " where czyjs.czyid = @czyid " +
           " union select jsid,jsmc,cast('0' as bit)as syzt from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where jsid not in (select jsid from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs where czyid=@czyid and sy_xz = 0) ";
        private readonly string strSelectAllNumber = "select count(*) from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where ";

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
        /// Builds one INSERT covering all 18 columns. The column list follows the same order as the
        /// ordinals GetModel(DbDataReader) reads from select *, and the values must follow it too.
        /// </summary>
        private string AddSqlForValue(Role model)
        {
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            strSql1.Append("insert into " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js(");
            strSql1.Append("jsid,xmmc,jb,jbmc,jsdm,jsmc,sm,czyid,czyxm,cjrq,gxrq,sd,zt,ty,lb,bbh,gd,last_modified");
            strSql1.Append(")");
            strSql1.Append(" values (");
            strSql1.Append(SetFieldValue.GetStringFieldValue(model.jsid));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.xmmc));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.jb));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.jbmc));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.jsdm));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.jsmc));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.sm));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.czyid));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.czyxm));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.sd));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.ty));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.lb));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.gd));
            strSql1.Append("," + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql1.Append(")");
            return strSql1.ToString();
        }
        /// <summary>
        /// Rewrites every column except jsid, which is used only to find the row.
        /// </summary>
        private string UpdateSqlForValue(Role model)
        {
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            strSql1.Append("update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js set ");
            strSql1.Append("xmmc=" + SetFieldValue.GetStringFieldValue(model.xmmc));
            strSql1.Append(",jb=" + SetFieldValue.GetStringFieldValue(model.jb));
            strSql1.Append(",jbmc=" + SetFieldValue.GetStringFieldValue(model.jbmc));
            strSql1.Append(",jsdm=" + SetFieldValue.GetStringFieldValue(model.jsdm));
            strSql1.Append(",jsmc=" + SetFieldValue.GetStringFieldValue(model.jsmc));
            strSql1.Append(",sm=" + SetFieldValue.GetStringFieldValue(model.sm));
            strSql1.Append(",czyid=" + SetFieldValue.GetStringFieldValue(model.czyid));
            strSql1.Append(",czyxm=" + SetFieldValue.GetStringFieldValue(model.czyxm));
            strSql1.Append(",cjrq=" + SetFieldValue.GetStringFieldValue(model.cjrq));
            strSql1.Append(",gxrq=" + SetFieldValue.GetStringFieldValue(model.gxrq));
            strSql1.Append(",sd=" + SetFieldValue.GetStringFieldValue(model.sd));
            strSql1.Append(",zt=" + SetFieldValue.GetStringFieldValue(model.zt));
            strSql1.Append(",ty=" + SetFieldValue.GetStringFieldValue(model.ty));
            strSql1.Append(",lb=" + SetFieldValue.GetStringFieldValue(model.lb));
            strSql1.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
            strSql1.Append(",gd=" + SetFieldValue.GetStringFieldValue(model.gd));
            strSql1.Append(",last_modified=" + SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql1.Append(" where jsid=" + SetFieldValue.GetStringFieldValue(model.jsid));
            return strSql1.ToString();
        }
        #endregion
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(DataModels.Role model)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(DataModels.Role model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool Delete(string jsid)
        {
            // Passes the four statements to one DbHelper.ExecuteSqlTran call. Three updates set
            // zt=1 and the current time on the role's category links, its czdx_qx rows and the
            // role row, so those rows stay but drop out of queries that filter on zt. The fourth
            // deletes the role's glmk rows outright. The method returns true when ExecuteSqlTran
            // completes; an exception is passed on to the caller.
            string strErr = string.Empty;
            //删除角色表的角色
            string strMsg1 = "update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb set zt=1,last_modified=getdate() where jsid='" + EscapeSql(jsid) + "';";
            string strMsg2 = "update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx set zt=1,last_modified=getdate() where jsid='" + EscapeSql(jsid) + "';";
            string strMsg3 = "update " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js set zt=1,last_modified=getdate() where jsid='" + EscapeSql(jsid) + "';";
            //删除角色子系统表中的角色记录
            string strMsg4 = "delete from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk where jsid='" + EscapeSql(jsid) + "';";
            ArrayList alSql = new ArrayList();
            alSql.Add(strMsg1);
            alSql.Add(strMsg2);
            alSql.Add(strMsg3);
            alSql.Add(strMsg4);
            try
            {
                DbHelper.ExecuteSqlTran(alSql);
            }
            catch (Exception ex)
            {
                strErr = ex.ToString();
                throw ex;
            }

            if (!string.IsNullOrEmpty(strErr))
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// 是否存在
        /// </summary>
        public bool Exists(string jsid)
        {
            // Counts rows with that jsid whatever their zt, so a role flagged by Delete still
            // counts here while GetModel(string) no longer returns it.
            object obj = DbHelper.GetSingle("select count(*) as zs from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where jsid='" + EscapeSql(jsid) + "'");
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
        public static DataModels.Role GetModel(string jsid)
        {
            Role model;
            // Reads only rows with zt '0', so a role flagged by Delete gives null. The id is
            // escaped into the literal, and only the first row is mapped.
            using (DbDataReader reader = DbHelper.ExecuteReader("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where (zt='0') and jsid = '" + EscapeSql(jsid) + "' order by jsdm"))
            {
                if (reader.Read())
                {
                    model = GetModel(reader);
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
        public static DataSet GetDataSetList(string strWhere, int intZt, string strOrder)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append(strSelectDataSetList);
            // strWhere is raw SQL after "where (1=1)" and must start with " and".
            if (!String.IsNullOrEmpty(strWhere))
            {
                strSql.Append(strWhere);
            }
            // -1 returns roles of every status; any other value is compared with zt.
            if (intZt != -1)
            {
                strSql.Append(" and(zt=" + intZt.ToString() + ")");
            }

            if (!String.IsNullOrEmpty(strOrder))
            {
                strSql.Append(" order by " + strOrder);
            }
            else
            {
                // Default order when strOrder is empty.
                strSql.Append(" order by jsdm ");
            }

            return DbHelper.Query(strSql.ToString());
        }




        /// <summary>
        /// 根据操作员显示角色表
        /// </summary>
        public static DataSet GetDataSetList(string strCzyid)
        {
            DataSet ds;
            // Without an operator id, the query returns every role except jsid '0000000000', each
            // with syzt false.
            if (string.IsNullOrEmpty(strCzyid))
            {
                string sql = "select *,cast('0' as bit) as syzt,(case when gd = 1 then '系统' else '' end) as gd1 from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where jsid<>'0000000000' ";
                ds = new DataSet();
                ds = DbHelper.Query(sql);

            }
            else
            {
                // With an operator id, the query has two branches joined by UNION, which drops
                // duplicate rows, and both skip jsid '0000000000'. The first lists roles assigned
                // in dm_qxgl_czyjs; the join also requires js.sd=0 and js.zt=0, and the czyid test
                // in WHERE drops unmatched rows. syzt is computed so that zt 0 or null gives bit 0
                // and then '1' (true), while zt 1 gives '0'. The second branch adds roles that
                // have no sy_xz=0 assignment for the operator, with syzt 0.
                string sql = "select js.jsid,js.jsmc,cast(case when cast(isnull(zt, 0) as bit) = 0 then '1' else '0' end as bit) as syzt" +
                    " from " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js js left join  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs czyjs on js.jsid = czyjs.jsid and js.sd = 0 and js.zt = 0" +
                    " where czyjs.czyid = '" + EscapeSql(strCzyid) + "' and js.jsid<>'0000000000' " +
                    " union select jsid,jsmc,cast('0' as bit) as syzt from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where jsid not in (select jsid from  " + JDBGeneral.DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs where czyid = '" + EscapeSql(strCzyid) + "' and sy_xz = 0) and jsid<>'0000000000'";

                ds = new DataSet();
                ds = DbHelper.Query(sql);

            }

            return ds;
        }


        /// <summary>
        /// 返回实体类
        /// </summary>        
        public static DataModels.Role GetModel(DbDataReader reader)
        {
            // Maps the current row by position, so select * must return the 18 columns in the
            // order AddSqlForValue lists them. jb and zt are read as tinyint; sd, ty and gd as
            // bit; the four date columns as datetime. A null or closed reader gives null, and Read
            // must already have been called.
            if (reader != null && !reader.IsClosed)
            {
                DataModels.Role model = new DataModels.Role();
                if (!reader.IsDBNull(0))
                {
                    model.jsid = reader.GetString(0);
                }
                if (!reader.IsDBNull(1))
                {
                    model.xmmc = reader.GetString(1);
                }
                if (!reader.IsDBNull(2))
                {
                    model.jb = reader.GetByte(2);
                }
                if (!reader.IsDBNull(3))
                {
                    model.jbmc = reader.GetString(3);
                }
                if (!reader.IsDBNull(4))
                {
                    model.jsdm = reader.GetString(4);
                }
                if (!reader.IsDBNull(5))
                {
                    model.jsmc = reader.GetString(5);
                }
                if (!reader.IsDBNull(6))
                {
                    model.sm = reader.GetString(6);
                }
                if (!reader.IsDBNull(7))
                {
                    model.czyid = reader.GetString(7);
                }

                if (!reader.IsDBNull(8))
                {
                    model.czyxm = reader.GetString(8);
                }
                if (!reader.IsDBNull(9))
                {
                    model.cjrq = reader.GetDateTime(9);
                }
                if (!reader.IsDBNull(10))
                {
                    model.gxrq = reader.GetDateTime(10);
                }
                if (!reader.IsDBNull(11))
                {
                    model.sd = reader.GetBoolean(11);
                }
                if (!reader.IsDBNull(12))
                {
                    model.zt = reader.GetByte(12);
                }

                if (!reader.IsDBNull(13))
                {
                    model.ty = reader.GetBoolean(13);
                }
                if (!reader.IsDBNull(14))
                {
                    model.lb = reader.GetString(14);
                }
                if (!reader.IsDBNull(15))
                {
                    model.bbh = reader.GetDateTime(15);
                }
                if (!reader.IsDBNull(16))
                {
                    model.gd = reader.GetBoolean(16);
                }
                if (!reader.IsDBNull(17))
                {
                    model.last_modified = reader.GetDateTime(17);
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
        public DataModels.Role[] GetModels(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // strWhere follows "(1=1)" and must begin with " and"; unlike GetModel(string), this
            // query does not filter on zt.
            strSql.Append("select * from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where (1=1) ").Append(strWhere);
            System.Collections.Generic.List<DataModels.Role> modelList = new System.Collections.Generic.List<Role>();
            // The using block disposes the reader even when mapping a row throws.
            using (DbDataReader Sdr = DbHelper.ExecuteReader(strSql.ToString()))
            {
                while (Sdr.Read())
                {
                    modelList.Add(GetModel(Sdr));
                }
                Sdr.Close();
                Sdr.Dispose();
            }

            int cont = modelList.Count;
            // An empty result returns an empty array, not null.
            if (cont == 0)
            {
                return new DataModels.Role[] { };
            }

            DataModels.Role[] pModels = new Role[cont];
            int i = 0;
            foreach (Role model in modelList)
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
        /// strList holds SQL statements built by the caller. editModel must equal "insert" exactly
        /// for them to run alone; any other value is treated as an edit of strJsid. Every caught
        /// exception is rethrown, so a normal return carries an empty string.
        /// </summary>
        public string InsertUpdate(ArrayList strList, string editModel, string strJsid)
        {
            string strErr = string.Empty;
            if (editModel == "insert")//新增
            {
                try
                {
                    DbHelper.ExecuteSqlTran(strList);
                }
                catch (Exception e)
                {
                    strErr = e.ToString();
                    throw (e);
                }
            }
            else//修改
            {
                try
                {
                    //先删除原来的
                    ArrayList arrSql = new ArrayList();
                    // These deletes remove the role row and its glmk, czdx_lb and czdx_qx rows
                    // outright, unlike the zt flag set by Delete. Whatever strList does not insert
                    // again is gone after the call.
                    arrSql.Add("delete from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js where jsid = '" + EscapeSql(strJsid) + "';");
                    arrSql.Add("delete from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_glmk where jsid = '" + EscapeSql(strJsid) + "';");
                    arrSql.Add("delete from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb where jsid = '" + EscapeSql(strJsid) + "';");
                    arrSql.Add("delete from  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx where jsid = '" + EscapeSql(strJsid) + "';");
                    //新增，与删除同在一个事务
                    arrSql.AddRange(strList);
                    // The deletes sit ahead of strList in the same list, so re-inserted rows with
                    // the same jsid do not meet the old ones.
                    DbHelper.ExecuteSqlTran(arrSql);

                }
                catch (Exception e)
                {
                    strErr = e.ToString();
                    throw (e);
                }
            }

            return strErr;
        }
        #endregion
    }
}
