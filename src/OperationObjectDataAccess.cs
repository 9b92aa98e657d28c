/*
 * Reads and writes rows of bz_qxgl_czdx in the database named by DbHelper._DataBaseWhgj, and
 * builds role permission listings by joining it with bz_qxgl_dxlb and dm_qxgl_js_czdx_qx.
 * Single-row writes and the batch upsert share AddSqlForValue and UpdateSqlForValue, which splice
 * every model field into literal SQL text. Delete and the single-row GetModel instead pass sjid as
 * a parameter. Reads go through GetModel(DbDataReader), which maps columns by position, so the
 * table's column order must match the insert column list. The select strings are static and built
 * once, when the class's static fields are initialized, so they capture the database name at that
 * moment.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Newtonsoft.Json;
using eroStandComm;
using JDBGeneral;
using JGeneral;

namespace DbSql
{
    /// <summary>
	/// 数据访问类:bz_qxgl_czdx
	/// </summary>
    public class OperationObjectDataAccess
    {
        /// <summary>
        /// Holds no state; every method works only through DbHelper and its own arguments.
        /// </summary>
        public OperationObjectDataAccess()
        { }

        #region 生成sql文

        /// <summary>
        /// 添加包含集合的sql
        /// </summary>
        /// <returns></returns>
	    private string AddSqlForValue(DataModels.OperationObjectModel model)
    	{
    		// Builds one INSERT covering all 32 columns. The column list and the value list must
    		// stay the same length and in the same order, and GetModel reads the same positions
    		// back, so a new column has to be added in all three places. Each value is whatever
    		// text SetFieldValue.GetStringFieldValue returns for that field, appended directly
    		// rather than bound as a parameter.
    		StringBuilder strSql=new StringBuilder();
    		strSql.Append("insert into  "+DbHelper._DataBaseWhgj+".dbo.bz_qxgl_czdx(");
    		strSql.Append("sjid,dxid,dxlbid,dxlbdm,dxdm,dxmc,syzt,zt,hsz,rz,bm,dbll,bbh,xz,xg,sc,cx,dc,dr,sh,bh,blsh,tj,fx,tb,qt1,qt2,qt3,qt4,qt5,zx,last_modified");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append(eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dxid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dxlbid));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dxlbdm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dxdm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dxmc));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.syzt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.hsz));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.rz));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.bm));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dbll));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.xz));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.xg));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sc));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.cx));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dc));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.dr));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.sh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.bh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.blsh));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.tj));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.fx));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.tb));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.qt1));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.qt2));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.qt3));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.qt4));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.qt5));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.zx));
            strSql.Append("," + eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));

            strSql.Append(")");

            return strSql.ToString();
    	}
        #region 修改数据信息

        /// <summary>
        /// 修改包含集合的sql
        /// </summary>
        /// <returns></returns>
        private string UpdateSqlForValue(DataModels.OperationObjectModel model)
    	{
    		// Writes every column except sjid, which appears only in the where clause as the row
    		// key, so an update cannot change a row's sjid. The column names here must stay in
    		// step with the insert list in AddSqlForValue.
    		StringBuilder strSql=new StringBuilder();
    		strSql.Append("update  "+DbHelper._DataBaseWhgj+".dbo.bz_qxgl_czdx set ");
                      strSql.Append("dxid="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dxid));
            strSql.Append(",dxlbid="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dxlbid));
            strSql.Append(",dxlbdm="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dxlbdm));
            strSql.Append(",dxdm="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dxdm));
            strSql.Append(",dxmc="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dxmc));
            strSql.Append(",syzt="+eroStandComm.SetFieldValue.GetStringFieldValue(model.syzt));
            strSql.Append(",zt="+eroStandComm.SetFieldValue.GetStringFieldValue(model.zt));
            strSql.Append(",hsz="+eroStandComm.SetFieldValue.GetStringFieldValue(model.hsz));
            strSql.Append(",rz="+eroStandComm.SetFieldValue.GetStringFieldValue(model.rz));
            strSql.Append(",bm="+eroStandComm.SetFieldValue.GetStringFieldValue(model.bm));
            strSql.Append(",dbll="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dbll));
            strSql.Append(",bbh="+eroStandComm.SetFieldValue.GetStringFieldValue(model.bbh));
            strSql.Append(",xz="+eroStandComm.SetFieldValue.GetStringFieldValue(model.xz));
            strSql.Append(",xg="+eroStandComm.SetFieldValue.GetStringFieldValue(model.xg));
            strSql.Append(",sc="+eroStandComm.SetFieldValue.GetStringFieldValue(model.sc));
            strSql.Append(",cx="+eroStandComm.SetFieldValue.GetStringFieldValue(model.cx));
            strSql.Append(",dc="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dc));
            strSql.Append(",dr="+eroStandComm.SetFieldValue.GetStringFieldValue(model.dr));
            strSql.Append(",sh="+eroStandComm.SetFieldValue.GetStringFieldValue(model.sh));
            strSql.Append(",bh="+eroStandComm.SetFieldValue.GetStringFieldValue(model.bh));
            strSql.Append(",blsh="+eroStandComm.SetFieldValue.GetStringFieldValue(model.blsh));
            strSql.Append(",tj="+eroStandComm.SetFieldValue.GetStringFieldValue(model.tj));
            strSql.Append(",fx="+eroStandComm.SetFieldValue.GetStringFieldValue(model.fx));
            strSql.Append(",tb="+eroStandComm.SetFieldValue.GetStringFieldValue(model.tb));
            strSql.Append(",qt1="+eroStandComm.SetFieldValue.GetStringFieldValue(model.qt1));
            strSql.Append(",qt2="+eroStandComm.SetFieldValue.GetStringFieldValue(model.qt2));
            strSql.Append(",qt3="+eroStandComm.SetFieldValue.GetStringFieldValue(model.qt3));
            strSql.Append(",qt4="+eroStandComm.SetFieldValue.GetStringFieldValue(model.qt4));
            strSql.Append(",qt5="+eroStandComm.SetFieldValue.GetStringFieldValue(model.qt5));
            strSql.Append(",zx="+eroStandComm.SetFieldValue.GetStringFieldValue(model.zx));
            strSql.Append(",last_modified="+eroStandComm.SetFieldValue.GetStringFieldValue(model.last_modified));
            strSql.Append(" where sjid="+eroStandComm.SetFieldValue.GetStringFieldValue(model.sjid));
    	    
            return strSql.ToString();
    	}

        /// <summary>
        /// 转义sql字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b. Null stays null, and concatenating null into a string adds nothing, so
            // a null key ends up as an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
        #endregion

        #region 添加数据
        /// <summary>
        /// 添加一条记录
        /// </summary>
        public int Add(DataModels.OperationObjectModel model)
        {
            StringBuilder strSql = new StringBuilder();
            // Add and Update pass the generated text straight to DbHelper.ExecuteSql and return
            // whatever it returns.
            strSql.Append(AddSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// 更新一个数据象
        /// </summary>
        public int Update(DataModels.OperationObjectModel model)
        {
            StringBuilder strSql = new StringBuilder();
        	strSql.Append(UpdateSqlForValue(model));
            return DbHelper.ExecuteSql(strSql.ToString());
        }
        #endregion

        #region 删除数据

		/// <summary>
        /// 删除一条数据
		/// </summary>
		public int Delete(string sjid)
		{
			// Unlike the insert and update paths, the key here is bound as the @sjid parameter via
			// MakeInParam rather than written into the text.
			return DbHelper.ExecuteSql("delete " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx where (sjid=@sjid)", DbHelper.MakeInParam("@sjid", sjid));
		}

        #endregion

        #region 判断数据是否存在

		/// <summary>
        /// 是否存在该记录
		/// </summary>
		public bool Exists(string sjid)
		{
            // Counts matching rows instead of fetching them. A null scalar or a count of 0 gives
            // false, and any count above 0 gives true, so duplicate sjid rows still read as
            // present.
            object obj = DbHelper.GetSingle("select count(*) as zs from  "+DbHelper._DataBaseWhgj+".dbo.bz_qxgl_czdx where sjid='" + EscapeSqlText(sjid) + "'");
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
        #endregion

        #region 返回model


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public DataModels.OperationObjectModel GetModel(string sjid)
		{
			DataModels.OperationObjectModel model;
			// Only the first row is mapped, so later rows with the same sjid are ignored, and no
			// matching row yields null. The using block disposes the reader even if mapping
			// throws; the explicit Close and Dispose run only on the normal path.
			using (System.Data.Common.DbDataReader reader = DbHelper.ExecuteReader("select * from "+DbHelper._DataBaseWhgj+".dbo.bz_qxgl_czdx where sjid=@sjid", DbHelper.MakeInParam("@sjid", sjid)))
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
				reader.Dispose();
			}
			return model;
		}

                #region 得到一个数据集

        /// <summary>
        /// strWhere is appended right after the fixed filter ending in bz.zt=0, with no connector,
        /// so it must start with its own ' and ...'. Passing -1 for intZt skips the extra status
        /// filter, and an empty strOrder falls back to ordering by dm.jsid, then bz.dxid.
        /// </summary>
        public static DataSet GetDataSetList(string strWhere,int intZt, string strOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(strSelectOne);
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(strWhere);
            }
            if (intZt != -1)
            {
                strSql.Append(" and (bz.syzt=1 and bz.zt=" + intZt.ToString() + ")");
            }
            if (!string.IsNullOrEmpty(strOrder))
            {
                strSql.Append(" order by " + strOrder);
            }
            else
            {
                strSql.Append(" order by dm.jsid,bz.dxid");
            }
            return DbHelper.Query(strSql.ToString());
        }
        /// <summary>
        /// Each permission flag from dm_qxgl_js_czdx_qx goes through isnull(...,0) and a cast to
        /// bit, so a missing permission row reads as false rather than null. Because dm is left
        /// joined, an object appears once per matching permission row, or once with a null jsid
        /// when there are none.
        /// </summary>
        private static readonly string strSelectOne = "select dm.jsid,lbbz.dxlbmc,bz.dxdm,bz.dxmc,cast(isnull(dm.xz,0) as bit)as xz,cast(isnull(dm.xg,0) as bit) as xg,cast(isnull(dm.sc,0) as bit) as sc, cast(isnull(dm.cx,0) as bit) as cx,cast(isnull(dm.dc,0) as bit) as dc,cast(isnull(dm.dr,0) as bit) as dr,cast(isnull(dm.tj,0) as bit) as tj,cast(isnull(dm.fx,0) as bit) as fx,cast(isnull(dm.tb,0) as bit) as tb, cast(isnull(dm.zx,0) as bit) as zx, cast(isnull(dm.sh,0) as bit) as sh, cast(isnull(dm.bh,0) as bit) as bh, cast(isnull(dm.blsh,0) as bit) as blsh from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx bz inner join  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb lbbz on bz.dxlbid=lbbz.dxlbid left join  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx dm on bz.dxid=dm.dxid where bz.syzt=1 and bz.zt=0 ";
        #endregion

        #region 得到一个数据集(根据条件查询)
        #region 判断条件（两种，其中一种有角色id）
        /// <summary>
        /// 获取角色对某对象类别的操作授权列表
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="strJsid">角色id</param>
        /// <param name="dxdm">对象类别代码</param>
        /// <returns></returns>
        public static DataSet GetDataSetList(string strWhere, string strJsid,string dxdm)
        {
            // Runs in two passes on one StringBuilder: a count first, then a list query chosen by
            // that count. With a role id and a nonzero count, the result unions the role's stored
            // permission rows with all-false rows for the category's other objects. Without a role
            // id, or when the count is zero, every object of category dxdm comes back with all
            // flags false.
            StringBuilder strSql = new StringBuilder();
            int all;
            if (string.IsNullOrEmpty(strJsid))
            {
                // Without a role, the count ignores strWhere and dxdm, so it is nonzero whenever
                // any row passes the fixed bz.syzt=1 and bz.zt=0 filter.
                strSql.Append(strSelectAllNumber);
            }
            else
            {
                strSql.Append(strjsSelectAllNumber);

            }
            if (!string.IsNullOrEmpty(strJsid))
            {
                strSql.Append(strWhere);
                // Narrowed by strWhere, the role id and the category code, this count covers the
                // role's stored permission rows in that category. Example: a role with permission
                // rows for 3 objects of the category gives all=3 and takes the union path below.
                strSql.Append(" and dm.jsid = '" + EscapeSqlText(strJsid) + "' and bz.dxlbdm =  '" + EscapeSqlText(dxdm) + "'");
            }
            object allNum = DbHelper.GetSingle(strSql.ToString());
            if (allNum == null)
            {
                all = 0;
            }
            else
            {
                all = Convert.ToInt32(allNum);
            }
            // Empties the builder so the count text is not carried into the list query.
            strSql.Remove(0, strSql.Length);

            if (all != 0)
            {
                if (string.IsNullOrEmpty(strJsid))
                {
                    strSql.Append(strSelect);
                    if (!string.IsNullOrEmpty(strWhere))
                    {
                        strSql.Append(strWhere);
                    }
                }
                else
                {
                    strSql.Append(strjsSelect);
                    if (!string.IsNullOrEmpty(strWhere))
                    {
                        strSql.Append(strWhere);
                    }
                }
                if (!string.IsNullOrEmpty(strJsid))
                {
                    strSql.Append(" and dm.jsid = '" + EscapeSqlText(strJsid) + "' and bz.dxlbdm =  '" + EscapeSqlText(dxdm) + "'");
                    // union all needs both selects to return the same columns in the same order.
                    // strjsSelect and strSelect both yield dxid, dxdm, dxmc and the same 13 flags,
                    // so a change to one must be mirrored in the other.
                    strSql.Append(" union all ");
                    strSql.Append(strSelect);
                    if (!string.IsNullOrEmpty(strWhere))
                    {
                        strSql.Append(strWhere);
                    }
                    // The second half keeps only objects of the category with no permission row
                    // for this role, so they still appear, with every flag false, next to the
                    // role's stored rows.
                    strSql.Append(" and bz.dxlbdm =  '" + EscapeSqlText(dxdm) + "' and dm.dxid not in (select dxid from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx where jsid = '" + EscapeSqlText(strJsid) + "')");
                }
                else
                {
                    strSql.Append(" and bz.dxlbdm =  '" + EscapeSqlText(dxdm) + "'");
                }
            }
            else
            {
                // Zero-count path: returns an all-false list for the category, sorted by bz.dxid.
                // The nonzero paths above add no order by.
                strSql.Append(strSelect);
                if (!string.IsNullOrEmpty(strWhere))
                {
                    strSql.Append(strWhere);
                }

                strSql.Append(" and bz.dxlbdm =  '" + EscapeSqlText(dxdm) + "'");
                strSql.Append(" order by bz.dxid");
            }

            return DbHelper.Query(strSql.ToString());
        }
        /// <summary>
        /// Selects the same flags as strSelectOne but without jsid and dxlbmc. Flags come from
        /// dm_qxgl_js_czdx_qx through isnull, so missing rows read as false.
        /// </summary>
        private static readonly string strjsSelect = "select bz.dxid,bz.dxdm,bz.dxmc,cast(isnull(dm.xz,0) as bit)as xz,cast(isnull(dm.xg,0) as bit) as xg,cast(isnull(dm.sc,0) as bit) as sc, cast(isnull(dm.cx,0) as bit) as cx,cast(isnull(dm.dc,0) as bit) as dc,cast(isnull(dm.dr,0) as bit) as dr,cast(isnull(dm.tj,0) as bit) as tj,cast(isnull(dm.fx,0) as bit) as fx,cast(isnull(dm.tb,0) as bit) as tb,cast(isnull(dm.zx,0) as bit) as zx, cast(isnull(dm.sh,0) as bit) as sh, cast(isnull(dm.bh,0) as bit) as bh, cast(isnull(dm.blsh,0) as bit) as blsh from  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx bz inner join  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb lbbz on bz.dxlbid=lbbz.dxlbid left join  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx dm on bz.dxid=dm.dxid where bz.syzt=1 and bz.zt=0  ";
        /// <summary>
        /// Each count string shares the from and where text of its matching select string, so the
        /// count and the list apply the same joins and fixed filter.
        /// </summary>
        private static readonly string strjsSelectAllNumber = "select count(*) from  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx bz inner join  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb lbbz on bz.dxlbid=lbbz.dxlbid left join  " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx dm on bz.dxid=dm.dxid where bz.syzt=1 and bz.zt=0 ";
        /// <summary>
        /// Reads no stored flags: every flag is the literal cast(0 as bit). The dm alias here is
        /// bz_qxgl_czdx joined to itself on dxid, and the not in clause of the union tests that
        /// alias.
        /// </summary>
        private static readonly string strSelect = "select bz.dxid,bz.dxdm,bz.dxmc,cast(0 as bit) as xz,cast(0 as bit) as xg,cast(0 as bit) as sc, cast(0 as bit) as cx,cast(0 as bit) as dc,cast(0 as bit) as dr,cast(0 as bit) as tj,cast(0 as bit) as fx,cast(0 as bit) as tb,cast(0 as bit) as zx, cast(0 as bit) as sh, cast(0 as bit) as bh, cast(0 as bit) as blsh from  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx bz inner join  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb lbbz on bz.dxlbid=lbbz.dxlbid left join  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx dm on bz.dxid=dm.dxid where bz.syzt=1 and bz.zt=0  ";
        private static readonly string strSelectAllNumber = "select count(*) from  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx bz inner join  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb lbbz on bz.dxlbid=lbbz.dxlbid left join  " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx dm on bz.dxid=dm.dxid where bz.syzt=1 and bz.zt=0 ";
        #endregion
        #endregion

        #region 实体类变化
        /// <summary>
        /// Maps the reader's current row by column position, 0 to 31, in the order of the insert
        /// column list, so it fits only select * on bz_qxgl_czdx with that layout. A null column
        /// leaves the model's default for that field. Typed getters such as GetInt32 for sjid and
        /// GetByte for zt need the stored column type to match. A null or closed reader gives null
        /// instead of throwing.
        /// </summary>
        public DataModels.OperationObjectModel GetModel(DbDataReader reader)
		{
			if (reader != null && !reader.IsClosed)
			{
				DataModels.OperationObjectModel model = new DataModels.OperationObjectModel();
				if (!reader.IsDBNull(0))
				{
					model.sjid = reader.GetInt32(0);
				}
				if (!reader.IsDBNull(1))
				{
					model.dxid = reader.GetString(1);
				}
				if (!reader.IsDBNull(2))
				{
					model.dxlbid = reader.GetString(2);
				}
				if (!reader.IsDBNull(3))
				{
					model.dxlbdm = reader.GetString(3);
				}
				if (!reader.IsDBNull(4))
				{
					model.dxdm = reader.GetString(4);
				}
				if (!reader.IsDBNull(5))
				{
					model.dxmc = reader.GetString(5);
				}
				if (!reader.IsDBNull(6))
				{
					model.syzt = reader.GetBoolean(6);
				}
				if (!reader.IsDBNull(7))
				{
					model.zt = reader.GetByte(7);
				}
				if (!reader.IsDBNull(8))
				{
					model.hsz = reader.GetBoolean(8);
				}
				if (!reader.IsDBNull(9))
				{
					model.rz = reader.GetBoolean(9);
				}
				if (!reader.IsDBNull(10))
				{
					model.bm = reader.GetString(10);
				}
				if (!reader.IsDBNull(11))
				{
					model.dbll = reader.GetString(11);
				}
				if (!reader.IsDBNull(12))
				{
					model.bbh = reader.GetDateTime(12);
				}
				if (!reader.IsDBNull(13))
				{
					model.xz = reader.GetBoolean(13);
				}
				if (!reader.IsDBNull(14))
				{
					model.xg = reader.GetBoolean(14);
				}
				if (!reader.IsDBNull(15))
				{
					model.sc = reader.GetBoolean(15);
				}
                if (!reader.IsDBNull(16))
                {
                    model.cx = reader.GetBoolean(16);
                }
                if (!reader.IsDBNull(17))
                {
                    model.dc = reader.GetBoolean(17);
                }
                if (!reader.IsDBNull(18))
                {
                    model.dr = reader.GetBoolean(18);
                }
                if (!reader.IsDBNull(19))
                {
                    model.sh = reader.GetBoolean(19);
                }
                if (!reader.IsDBNull(20))
                {
                    model.bh = reader.GetBoolean(20);
                }
                if (!reader.IsDBNull(21))
                {
                    model.blsh = reader.GetBoolean(21);
                }
                if (!reader.IsDBNull(22))
                {
                    model.tj = reader.GetBoolean(22);
                }
                if (!reader.IsDBNull(23))
                {
                    model.fx = reader.GetBoolean(23);
                }
                if (!reader.IsDBNull(24))
                {
                    model.tb = reader.GetBoolean(24);
                }
                if (!reader.IsDBNull(25))
                {
                    model.qt1 = reader.GetBoolean(25);
                }
                if (!reader.IsDBNull(26))
                {
                    model.qt2 = reader.GetBoolean(26);
                }
                if (!reader.IsDBNull(27))
                {
                    model.qt3 = reader.GetBoolean(27);
                }
                if (!reader.IsDBNull(28))
                {
                    model.qt4 = reader.GetBoolean(28);
                }
                if (!reader.IsDBNull(29))
                {
                    model.qt5 = reader.GetBoolean(29);
                }
                if (!reader.IsDBNull(30))
                {
                    model.zx = reader.GetBoolean(30);
                }
				if (!reader.IsDBNull(31))
				{
					model.last_modified = reader.GetDateTime(31);
				}
				return model;
			}
			else
			{
				return null;
			}
		}



        #region 根据条件得到记录
        /// <summary>
        /// 根据条件得到记录
        /// </summary>
        public DataModels.OperationObjectModel[] GetModels(string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			// strWhere follows '(1=1) ' directly, so callers pass conditions beginning with '
			// and'. An empty strWhere returns the whole table.
			strSql.Append("select * from " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx where (1=1) ").Append(strWhere);
			DbDataReader reader = DbHelper.ExecuteReader(strSql.ToString());
			List<DataModels.OperationObjectModel> ls = new List<DataModels.OperationObjectModel>();
			while (reader.Read())
			{
				// Each row is mapped through GetModel(DbDataReader) in read order.
				ls.Add(GetModel(reader));
			}
			reader.Close();
			reader.Dispose();
			int intCount = ls.Count;
			// An empty result gives an empty array, never null. Otherwise the list is copied into
			// an array of the same length, in the same order.
			if (intCount == 0)
			{
				return new DataModels.OperationObjectModel[] { };
			}
			else
			{
				DataModels.OperationObjectModel[] dss = new DataModels.OperationObjectModel[intCount];
				int i = 0;
				foreach (DataModels.OperationObjectModel model in ls)
				{
					dss[i] = model;
					i++;
				}
				return dss;
			}
		}


        #endregion
        #endregion
        #endregion 实体类变化

        #region 批量数据的增加修改
        /// <summary>
        /// Upserts each model by sending T-SQL IF EXISTS blocks that run UpdateSqlForValue when a
        /// row with the model's sjid exists and AddSqlForValue otherwise. Blocks are sent in
        /// batches. The return value is the number of models passed in, not a count reported by the
        /// database.
        /// </summary>
        public int InsertUpdate(DataModels.OperationObjectModel[] Models,string dwid,string jqid)
        {
            var strInsertUpdate = new StringBuilder();
            int idl = 0;
            foreach (var modelitm in Models)
            {
                // The existence test keys on sjid, the same key the update's where clause uses, so
                // the branch taken matches the row the update would touch.
                strInsertUpdate.Append(" IF EXISTS(SELECT * FROM " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx WHERE sjid = '" + modelitm.sjid + "')");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(UpdateSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append(" ELSE ");
                strInsertUpdate.Append(" BEGIN ");
                strInsertUpdate.Append(AddSqlForValue(modelitm));
                strInsertUpdate.Append(" END ");
                strInsertUpdate.Append("   ;");
                idl++;
                // idl > 50 flushes after every 51st block. Example: 120 models send batches of 51
                // and 51 during the loop, and the remaining 18 are sent after it.
                if (idl > 50)
                {
                    DbHelper.ExecuteSql(strInsertUpdate.ToString());
                    idl = 0;
                    strInsertUpdate.Remove(0, strInsertUpdate.Length);
                }
            }
            // Sends the tail batch. With an empty array nothing is executed and 0 is returned.
            if (idl > 0)
            {
                DbHelper.ExecuteSql(strInsertUpdate.ToString());
            }
            return Models.Length;
        }
        #endregion
    }
}
