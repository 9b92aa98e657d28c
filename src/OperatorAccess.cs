/*
 * Reads and writes operator rows in dm_qxgl_czy through DbHelper. Each statement is built as
 * concatenated SQL text, and string arguments are placed inside single quotes after SqlStr doubles
 * any quotes they contain. Most table names carry the DbHelper._DataBaseWhgj prefix plus .dbo, so
 * the statements run against whatever database that value names. LoadFromReader turns the current
 * reader row into an OperatorRecord and is shared by the list query and the single-record lookup.
 * CheckPassWord and UpdatePassWord encrypt plain text with EncryDec and DefaultValue.const_deskey,
 * then compare or store the resulting hex string in the mm column.
 */
using DataModels;
using eroStandComm;
using JDBGeneral;
using JGeneral;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace DbSql
{
	/// <summary>
	/// Most members are static; an instance is needed only for UpdateOperatorPasswordForClient,
	/// CheckClientOperator and the private GetCzdx.
	/// </summary>
	public class OperatorAccess
	{
		#region   构造函数
		public OperatorAccess() { }
		#endregion

		#region	   私有变量

		private readonly string strSelectDatasetList = @"select czy.*,dwdm.mc as dwmc,js.jsmc,js.jb,xzjb.xzmc as jbmc,xzdq.dqfhmc as dqfhmc  from dm_dwdm dwdm,dm_qxgl_js  js,dm_qxgl_czy czy, bz_xzjb  xzjb,dm_xzdq5 xzdq where (czy.dwid=dwdm.dwid)and(czy.jsid=js.jsid)and(js.jb=xzjb.xzjb)and(dwdm.dqid=xzdq.dqid)and(js.zt='0')and(dwdm.zt='0') ";

		private const string strSelectOne = "select czy.*,js.jb,xzjb.xzmc as jbmc  from dm_qxgl_js  js,dm_qxgl_czy czy, bz_xzjb  xzjb where (czy.jsid=js.jsid)and(js.jb=xzjb.xzjb) and (czy.czyid=@czyid)";

		private const string strParaCzyid = "@Czyid";

		private const string strSelectOneForDm = "select czy.*,js.jb,xzjb.xzmc as jbmc from dm_qxgl_czy czy,dm_dwdm dwdm,dm_xzdq xzdq,dm_qxgl_js js, bz_xzjb  xzjb where (czy.dm=@dm)and(czy.jsid=js.jsid)and (czy.dwid=dwdm.dwid)and(dwdm.dqid=xzdq.dqid)and(dwdm.zt='0')and(xzdq.zt='0')and(czy.zt='0')and(js.jb=xzjb.xzjb)";

		//查询出该角色的菜单菜单权限！----这里是加入了菜单id的查询
		private const string strSelectCzdxByJsidSql = @"SELECT js.czyid, bz_qxgl_dxlb.dxlbid, bz_qxgl_dxlb.dxlbdm," 
                                                    +  "czdx.dxid,czdx.dxdm,czdx.dxmc, qx.xz, qx.xg, qx.sc, qx.cx, qx.dc, qx.dr, qx.sh, qx.bh, qx.blsh, qx.tj, qx.fx, qx.tb, qx.qt1, qx.qt2, qx.qt3, qx.qt4, qx.qt5, qx.zx, qx.syzt"
                                                    +  " FROM bz_qxgl_czdx czdx INNER JOIN bz_qxgl_dxlb ON czdx.dxlbid = bz_qxgl_dxlb.dxlbid"
                                                    +  " INNER JOIN dm_qxgl_js_czdx_qx qx ON czdx.dxid = qx.dxid"
                                                    +  " INNER JOIN dm_qxgl_js_czdx_lb ON bz_qxgl_dxlb.dxlbid = dm_qxgl_js_czdx_lb.dxlbid"
                                                    +  " INNER JOIN dm_qxgl_czyjs js ON qx.jsid = js.jsid AND dm_qxgl_js_czdx_lb.jsid = js.jsid and(js.jsid=@jsid)";

		private const string strDeleteCzy = "delete dm_qxgl_czy where czyid=@czyid";

		private const string strParaJsid = "@jsid";

		private const string strUpdatePassWord = "update dm_qxgl_czy set mm=@mm,bbh=getdate() where czyid=@czyid";
		#endregion

		/// <summary>
		/// 转义sql字符串中的单引号
		/// </summary>
		private static string SqlStr(string value)
		{
			// Doubling each quote lets the value sit inside a '...' literal, so O'Neil becomes
			// O''Neil. A null input stays null, and string concatenation then renders it as an
			// empty string between the quotes.
			return value == null ? null : value.Replace("'", "''");
		}

		#region  新增记录---自带sql
		/// <summary>
		/// Returns INSERT text without running it. The 25 names in the column list and the 25
		/// appended values are matched by position, so a column added, removed or moved in one list
		/// must change the same way in the other.
		/// </summary>
		public static string AddSqlForValue(OperatorRecord model)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			// The table is qualified with the configured database name, so the statement can run
			// on a connection opened to a different database.
			sqlBuilder.Append("insert into " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy(");
			sqlBuilder.Append("czyid,xmmc,jsid,dwid,dm,xm,xb,mz,jcd,lxdh,dzyx,qq,mm,bz,sd,zt,cjrq,sqczyid,sqczy,gxrq,gxczyid,czyjbmc,czyjb,bbh,modifytype");
			sqlBuilder.Append(")");
			sqlBuilder.Append(" values (");
			sqlBuilder.Append(
					SetFieldValue.GetStringFieldValue(model.czyid));             
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.xmmc));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.jsid));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.dwid));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.dm));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.xm));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.xb));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.mz));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.jcd));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.lxdh));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.dzyx));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.qq));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.mm));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.bz));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.sd));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.zt));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.cjrq));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.sqczyid));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.sqczy));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.gxrq));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.gxczyid));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.czyjbmc));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.czyjb));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.bbh));
			sqlBuilder.Append("," + SetFieldValue.GetStringFieldValue(model.modifytype));
			sqlBuilder.Append(")");
			return sqlBuilder.ToString();
		}
		#endregion

		#region  修改记录---自带sql
		/// <summary>
		/// Returns UPDATE text without running it. czyid is not in the SET list and is used only in
		/// the WHERE clause, so this statement can never change an operator's id.
		/// </summary>
		public static string UpdateSqlForValue(OperatorRecord model)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			sqlBuilder.Append("update dm_qxgl_czy set ");

			sqlBuilder.Append("dm=" + SetFieldValue.GetStringFieldValue(model.dm));            
			sqlBuilder.Append(",xmmc=" + SetFieldValue.GetStringFieldValue(model.xmmc));
			sqlBuilder.Append(",jsid=" + SetFieldValue.GetStringFieldValue(model.jsid));
			sqlBuilder.Append(",dwid=" + SetFieldValue.GetStringFieldValue(model.dwid));
			sqlBuilder.Append(",xm=" + SetFieldValue.GetStringFieldValue(model.xm));
			sqlBuilder.Append(",xb=" + SetFieldValue.GetStringFieldValue(model.xb));
			sqlBuilder.Append(",mz=" + SetFieldValue.GetStringFieldValue(model.mz));
			sqlBuilder.Append(",jcd=" + SetFieldValue.GetStringFieldValue(model.jcd));
			sqlBuilder.Append(",lxdh=" + SetFieldValue.GetStringFieldValue(model.lxdh));
			sqlBuilder.Append(",dzyx=" + SetFieldValue.GetStringFieldValue(model.dzyx));
			sqlBuilder.Append(",qq=" + SetFieldValue.GetStringFieldValue(model.qq));
			sqlBuilder.Append(",mm=" + SetFieldValue.GetStringFieldValue(model.mm));
			sqlBuilder.Append(",bz=" + SetFieldValue.GetStringFieldValue(model.bz));
			sqlBuilder.Append(",sd=" + SetFieldValue.GetStringFieldValue(model.sd));
			sqlBuilder.Append(",zt=" + SetFieldValue.GetStringFieldValue(model.zt));
			sqlBuilder.Append(",cjrq=" + SetFieldValue.GetStringFieldValue(model.cjrq));
			sqlBuilder.Append(",sqczyid=" + SetFieldValue.GetStringFieldValue(model.sqczyid));
			sqlBuilder.Append(",sqczy=" + SetFieldValue.GetStringFieldValue(model.sqczy));
			sqlBuilder.Append(",gxrq=" + SetFieldValue.GetStringFieldValue(model.gxrq));
			sqlBuilder.Append(",gxczyid=" + SetFieldValue.GetStringFieldValue(model.gxczyid));
			sqlBuilder.Append(",czyjbmc=" + SetFieldValue.GetStringFieldValue(model.czyjbmc));
			sqlBuilder.Append(",czyjb=" + SetFieldValue.GetStringFieldValue(model.czyjb));
			sqlBuilder.Append(",bbh=" + SetFieldValue.GetStringFieldValue(model.bbh));
			sqlBuilder.Append(",modifytype=" + SetFieldValue.GetStringFieldValue(model.modifytype));
			sqlBuilder.Append(" where czyid=" + SetFieldValue.GetStringFieldValue(model.czyid));
			return sqlBuilder.ToString();
		}
		#endregion

		#region   获取单条记录-子类--菜单相关
		/// <summary>
		/// Returns an open reader and does not close it, so the caller owns the reader and must
		/// dispose it or the connection stays busy. The role id is escaped and quoted rather than
		/// passed as a parameter.
		/// </summary>
		private DbDataReader GetCzdx(string Jsid)
		{
			string strCz = "SELECT js.czyid, bz_qxgl_dxlb.dxlbid, bz_qxgl_dxlb.dxlbdm,"
							 + "czdx.dxid,czdx.dxdm,czdx.dxmc, qx.xz, qx.xg, qx.sc, qx.cx, qx.dc, qx.dr, qx.sh, qx.bh, qx.blsh, qx.tj, qx.fx, qx.tb, qx.qt1, qx.qt2, qx.qt3, qx.qt4, qx.qt5, qx.zx, qx.syzt ";
			strCz += " FROM " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_czdx czdx INNER JOIN " + DbHelper._DataBaseWhgj + ".dbo.bz_qxgl_dxlb ON czdx.dxlbid = bz_qxgl_dxlb.dxlbid  ";
			strCz += " INNER JOIN " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_qx qx ON czdx.dxid = qx.dxid INNER JOIN " +
					DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js_czdx_lb ON bz_qxgl_dxlb.dxlbid = dm_qxgl_js_czdx_lb.dxlbid INNER JOIN " +
					DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czyjs js ON qx.jsid = js.jsid AND dm_qxgl_js_czdx_lb.jsid = js.jsid and(js.jsid='" + SqlStr(Jsid) + "')";
			return DbHelper.ExecuteReader(strCz);
		}
		#endregion

		#region  获取列表信息
		/// <summary>
		/// strWhere is appended directly after the fixed join condition, so it must start with its
		/// own connector. For example, " and czy.zt=0" produces "...(czy.dwid=dwdm.dwid) and
		/// czy.zt=0". strOrder gets "order by" prepended, so pass only the column list, such as
		/// "czy.dm desc".
		/// </summary>
		public static IList<OperatorRecord> GetCzyByCond(string strWhere, string strOrder)
		{

			IList<OperatorRecord> lst = new List<OperatorRecord>();
			StringBuilder strSql = new StringBuilder();
			// This column list must contain every column LoadFromReader reads, because the reader
			// indexer throws when a named column is missing from the result set.
			strSql.Append(" select czy.czyid,czy.ryid,czy.dwid,czy.bjdm,czy.dm,czy.jcd,czy.mm,czy.bz,czy.sd,czy.ty,czy.zt,czy.bbh,czy.czfs,czy.czysf,czy.czyjbmc,czy.czyjb,czy.cjrq,czy.sqczyid,czy.sqczy,czy.gxrq,czy.gxczyid,czy.scrq,czy.scczyid,czy.scczyxm,czy.sctx,czy.sy_xz,czy.cjjqid,czy.jqid,czy.shsf,czy.shsf_jb,czy.shsf_mc,czy.last_modified,czy.tb_ysc");
			strSql.Append(" from "+DbHelper._DataBaseWhgj+ ".dbo.dm_qxgl_czy czy,"+DbHelper._DataBaseWhgj+ ".dbo.dm_qxgl_js js,"+DbHelper._DataBaseWhgj+ ".dbo.dm_dwdm dwdm");                                        
			strSql.Append(" where (czy.jsid=js.jsid)and(czy.dwid=dwdm.dwid)");
			if (!String.IsNullOrEmpty(strWhere))
			{
				strSql.Append(strWhere);
			}
			if (!String.IsNullOrEmpty(strOrder))
			{
				strSql.Append(" order by " + strOrder);
			}
			// The using block disposes the reader even if LoadFromReader throws partway through,
			// so a bad row does not leave the connection open.
			using (DbDataReader dbr = DbHelper.ExecuteReader(strSql.ToString()))
			{
				while (dbr.Read())
				{
					OperatorRecord model = LoadFromReader(dbr);
					lst.Add(model);
				}
				dbr.Close();
			}
			return lst;
		}
		#endregion

		#region  根据操作员dm得到操作员id
		public static string GetCzyidByCzydm(string strCzydm)
		{
			// Matches the text against either bjdm or dm and only among rows with zt=0. top 1
			// keeps the first match when several rows share a code. A null result becomes an empty
			// string, which GetCzyByCzydm treats as "not found".
			object objValue = DbHelper.GetSingle(" select top 1 czyid from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy where zt=0 and (bjdm='" + SqlStr(strCzydm) + "' or dm='" + SqlStr(strCzydm) + "')");
			if (objValue == null)
				return string.Empty;
			else
				return objValue.ToString();
		}
		#endregion

		#region  检查是否该操作员现有密码
		public static bool CheckPassWord(string strCzyid, string strMm)
		{
			bool flag = false;
			string strMmDec = "";

			// Only rows with zt=0 count, so a soft-deleted operator always fails the check. If
			// several rows match, only the first row's mm is compared.
			DataSet ds = DbHelper.Query("select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy where zt=0 and czyid='" + SqlStr(strCzyid) + "'");
			if (ds.Tables[0].Rows.Count < 1)
			{
				flag = false;
			}
			else
			{
				// Encrypts the supplied plain text with the shared DES key into hex, so it can be
				// compared as a string with the hex value stored by UpdatePassWord.
				strMmDec = EncryDec.encDESEncryptStrToHex(strMm, DefaultValue.const_deskey);
				string strMmInDb = ds.Tables[0].Rows[0]["mm"].ToString();
				if (strMmInDb == "54321" && strMm == "54321")
					flag = true;
				else if (strMmDec == strMmInDb)
					flag = true;
				else
					flag = false;
			}
			ds.Dispose();
			return flag;
		}

		#endregion

		#region Czy增、删、改方法
		/// <summary>
		/// 删除操作员（置为删除状态）
		/// </summary>
		public static int Delete(string strCzyid)
		{
			int n = 0;
			// Any call with the id "0000000000" skips the update and returns 0. Otherwise the row
			// is only marked with zt=1 and not removed, and the return value is the affected-row
			// count from DbHelper.ExecuteSql.
			if (strCzyid != "0000000000")
				n = DbHelper.ExecuteSql("update dm_qxgl_czy set zt=1,last_modified=getdate() where czyid='" + SqlStr(strCzyid) + "'");
			return n;
		}

		/// <summary>
		/// 修改操作员密码信息。
		/// </summary>
		public static void UpdatePassWord(string strCzyid, string strMm)
		{
			// The new password is encrypted into the same hex form that CheckPassWord produces, so
			// the two methods stay compatible. This path stamps last_modified, while the client
			// path below stamps bbh.
			string strMmDEC = EncryDec.encDESEncryptStrToHex(strMm, DefaultValue.const_deskey);
			DbHelper.ExecuteSql("update " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy set mm='" + SqlStr(strMmDEC) + "',last_modified=getdate() where czyid='" + SqlStr(strCzyid) + "'");
		}
		#endregion

		#region ComUserControl's 数据处理
		/// <summary>
		/// 获得操作员ID的所有信息--没有默认参数
		/// </summary>
		/// <param name="czyid"></param>
		/// <returns></returns>
		public static OperatorView GetCzyCzqx(string czyid)
		{
			// The stored procedure must return at least four result sets, in this order: operator,
			// linked modules, roles, operator menus. Fewer tables makes the indexing below throw
			// before the null check is reached.
			DataSet ds = DbHelper.Query("exec " + DbHelper._DataBaseWhgj + ".dbo.st_dm_qxgl_czy '" + SqlStr(czyid) + "'");
			DataTable dt = ds.Tables[0];
			DataTable glmkDt = ds.Tables[1];//关联模块
			DataTable czdxJsDt = ds.Tables[2];//角色
			DataTable czdxCzyDt = ds.Tables[3];//操作员菜单
			// An empty first table means no operator matched, and the method returns null without
			// reading the other tables.
			if (dt.Rows.Count != 0)
			{
				OperatorView model = new OperatorView(dt.Rows[0]);
				//处理菜单权限！
				model.GetCzdx(czdxCzyDt);
				//角色
				model.GetJs(czdxJsDt);
				//关联模块
				model.GetGlmk(glmkDt);
				return model;
			}
			else
			{
				return null;
			}
		}

		#region	   对单行数据进行组装--得到一个操作员的对象--不附带其他数据
		/// <summary>
		/// 获得操作员ID的基本信息--没有默认参数
		/// </summary>
		/// <param name="czyid"></param>
		/// <returns></returns>
		public static OperatorRecord GetCzy(string czyid)
		{
			string strSql = "";
			// Unlike the lookups that filter on zt, this query has no status filter, so
			// soft-deleted operators are still returned.
			strSql = "select * from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy where czyid='" + SqlStr(czyid) + "'";

			DbDataReader dbr = DbHelper.ExecuteReader(strSql);
			OperatorRecord model = null;
			// Only the first row is read. The reader is closed explicitly afterwards, but not if
			// LoadFromReader throws.
			if (dbr.Read())
			{
				model = DbSql.OperatorAccess.LoadFromReader(dbr);
			}
			dbr.Close();
			dbr.Dispose();
			return model;
		}
		/// <summary>
		/// 组装一个对象
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		public static OperatorRecord LoadFromReader(DbDataReader reader)
		{
			// Columns that hold DBNull leave the matching property at its default value. A null or
			// closed reader returns an empty record rather than null.
			OperatorRecord __item = new OperatorRecord();

			if (reader != null && !reader.IsClosed)
			{

				// Every column is looked up by name, so the query feeding this reader must select
				// all of these columns. Each Convert call also assumes the stored type can be
				// converted, such as zt fitting in a byte.
				if (!(reader["czyid"] is DBNull))
					__item.czyid = Convert.ToString(reader["czyid"]);
				if (!(reader["ryid"] is DBNull))
					__item.ryid = Convert.ToString(reader["ryid"]);
				if (!(reader["dwid"] is DBNull))
					__item.dwid = Convert.ToString(reader["dwid"]);
				if (!(reader["bjdm"] is DBNull))
					__item.bjdm = Convert.ToString(reader["bjdm"]);
				if (!(reader["dm"] is DBNull))
					__item.dm = Convert.ToString(reader["dm"]);
				if (!(reader["jcd"] is DBNull))
					__item.jcd = Convert.ToString(reader["jcd"]);
				if (!(reader["mm"] is DBNull))
					__item.mm = Convert.ToString(reader["mm"]);
				if (!(reader["bz"] is DBNull))
					__item.bz = Convert.ToString(reader["bz"]);
				if (!(reader["sd"] is DBNull))
					__item.sd = Convert.ToBoolean(reader["sd"]);
				if (!(reader["ty"] is DBNull))
					__item.ty = Convert.ToBoolean(reader["ty"]);
				if (!(reader["zt"] is DBNull))
					__item.zt = Convert.ToByte(reader["zt"]);
				if (!(reader["bbh"] is DBNull))
					__item.bbh = Convert.ToDateTime(reader["bbh"]);
				if (!(reader["czfs"] is DBNull))
					__item.czfs = Convert.ToString(reader["czfs"]);
				if (!(reader["czysf"] is DBNull))
					__item.czysf = Convert.ToByte(reader["czysf"]);
				if (!(reader["czyjbmc"] is DBNull))
					__item.czyjbmc = Convert.ToString(reader["czyjbmc"]);
				if (!(reader["czyjb"] is DBNull))
					__item.czyjb = Convert.ToByte(reader["czyjb"]);
				if (!(reader["cjrq"] is DBNull))
					__item.cjrq = Convert.ToDateTime(reader["cjrq"]);
				if (!(reader["sqczyid"] is DBNull))
					__item.sqczyid = Convert.ToString(reader["sqczyid"]);
				if (!(reader["sqczy"] is DBNull))
					__item.sqczy = Convert.ToString(reader["sqczy"]);
				if (!(reader["gxrq"] is DBNull))
					__item.gxrq = Convert.ToDateTime(reader["gxrq"]);
				if (!(reader["gxczyid"] is DBNull))
					__item.gxczyid = Convert.ToString(reader["gxczyid"]);
				if (!(reader["scrq"] is DBNull))
					__item.scrq = Convert.ToDateTime(reader["scrq"]);
				if (!(reader["scczyid"] is DBNull))
					__item.scczyid = Convert.ToString(reader["scczyid"]);
				if (!(reader["scczyxm"] is DBNull))
					__item.scczyxm = Convert.ToString(reader["scczyxm"]);
				if (!(reader["sctx"] is DBNull))
					__item.sctx = Convert.ToString(reader["sctx"]);
				if (!(reader["sy_xz"] is DBNull))
					__item.sy_xz = Convert.ToBoolean(reader["sy_xz"]);
				if (!(reader["cjjqid"] is DBNull))
					__item.cjjqid = Convert.ToString(reader["cjjqid"]);
				if (!(reader["jqid"] is DBNull))
					__item.jqid = Convert.ToString(reader["jqid"]);
				if (!(reader["shsf"] is DBNull))
					__item.shsf = Convert.ToBoolean(reader["shsf"]);
				if (!(reader["shsf_jb"] is DBNull))
					__item.shsf_jb = Convert.ToByte(reader["shsf_jb"]);
				if (!(reader["shsf_mc"] is DBNull))
					__item.shsf_mc = Convert.ToString(reader["shsf_mc"]);
				if (!(reader["last_modified"] is DBNull))
					__item.last_modified = Convert.ToDateTime(reader["last_modified"]);
				if (!(reader["tb_ysc"] is DBNull))
					__item.tb_ysc = Convert.ToBoolean(reader["tb_ysc"]);
			}
			return __item;
		}
		#endregion

		/// <summary>
		/// 通过操作员代码得到操作员的所有信息。
		/// </summary>
		/// <param name="strCzydm"></param>
		/// <returns></returns>
		public static OperatorView GetCzyByCzydm(string strCzydm)
		{
			// Resolves the code to an id first, then loads the full view. An unknown code, or a
			// code that belongs only to inactive rows, returns null without calling the stored
			// procedure.
			string strCzyid = GetCzyidByCzydm(strCzydm);
			OperatorView model = null;
			if (!String.IsNullOrEmpty(strCzyid))
				model = GetCzyCzqx(strCzyid);
			return model;
		}

		/// <summary>
		/// 根据操作员Id得到操作员的信息。
		/// </summary>
		/// <param name="czyid"></param>
		/// <returns></returns>
		public static OperatorRecord GetModel(string czyid)
		{
			return GetCzy(czyid);
		}
		
		/// <summary>
		/// 2010 8.18修改：客户端修改登陆操作员密码。
		/// </summary>
		/// <param name="strOldPassword"></param>
		/// <returns></returns>
		public string UpdateOperatorPasswordForClient(string strOldPassword)
		{
			// Expects "id;currentCipher;newCipher". For example, "A01;3F2A;9B7C" updates operator
			// A01 to 9B7C if its stored mm is 3F2A. Fewer than three parts returns "0", and any
			// parts after the third are ignored.
			string[] strArray = strOldPassword.Split(';');
			if (strArray.Length < 3) return "0";

			string strCzyid = strArray[0];
			string strPwJM = strArray[1];
			string strNewPwdJM = strArray[2];//密文

			OperatorRecord dwczy = GetCzy(strCzyid);
			if (dwczy == null)
				return "1";//没有找到操作员
			// The second part is compared as-is with the stored mm, with no encryption step here,
			// so the client must send the stored hex form rather than plain text.
			if (strPwJM != dwczy.mm )
				return "2";//密码错误

			// This path stamps bbh and leaves last_modified alone, unlike UpdatePassWord. The new
			// value is stored exactly as received.
			DbHelper.ExecuteSql("update " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy set mm='" + SqlStr(strNewPwdJM) + "',bbh=getdate() where czyid='" + SqlStr(strCzyid) + "'");//最后修改时间

			return "ok";
		}		
		/// <summary>
		/// 是否初始化密码
		/// </summary>
		public static bool IfInitPassword(string czyid)
		{
			// Compares the stored mm text directly with the literal, without encrypting it. A
			// missing operator returns false.
			object objValue = DbHelper.GetSingle("select mm from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy where czyid='" + SqlStr(czyid) + "' ;");
			if (objValue == null)
				return false;
			else
				if (objValue.ToString() == "54321")
					return true;
				else
					return false;
		}
		/// <summary>
		/// 2010.8.24对客户端的操作员进行操作权限验证。
		/// </summary>
		/// <param name="dwid"></param>
		/// <param name="czydm"></param>
		/// <param name="mm"></param>
		/// <returns></returns>
		public bool CheckClientOperator(string dwid, string czydm, string mm, out string strMsg)
		{
			strMsg = "";
			// The operator, its unit and its role must all have status '0', and the operator code
			// must belong to the given unit. Any inactive link makes the lookup return null and
			// produces the "does not exist" message.
			object objValue = DbHelper.GetSingle("select czy.czyid from " + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_czy czy," + DbHelper._DataBaseWhgj + ".dbo.dm_dwdm dwdm," + DbHelper._DataBaseWhgj + ".dbo.dm_qxgl_js js where (czy.jsid=js.jsid)and(czy.dwid=dwdm.dwid)and(czy.dm='" + SqlStr(czydm) + "' and dwdm.dwid='" + SqlStr(dwid) + "')and(js.zt='0')and(czy.zt='0')and(dwdm.zt='0')");
			if (objValue == null)
			{
				strMsg = "你指定的单位和操作员不存在！";
				return false;
			}
			else
			{
				// Reuses CheckPassWord with the resolved id, so the password rules there apply
				// here too. strMsg stays empty on success and holds a message only on failure.
				if (CheckPassWord(System.Convert.ToString(objValue), mm))
					return true;
				else
				{
					strMsg = "密码错！";
					return false;
				}
			}


		}

		#endregion ComUserControl's 数据处理

	}

}
