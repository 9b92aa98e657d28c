/*
 * Reads and writes rows of the dm_yg table in the database named by DbHelper._DataBaseWhgj,
 * mapping each row to a YgRecord. Statements are built as text: AddSqlForValue and
 * UpdateSqlForValue produce the insert and the update that every write path reuses, including the
 * single, batch, sync and insert-or-update paths. The two GetModel mappers turn a reader row or a
 * DataTable into records. Rows are soft-deleted by setting zt to 1, and most queries and the
 * update's where clause only match rows whose zt is 0.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using JDBGeneral;
using eroStandComm;
using DataModels;
namespace DbSql
{
	/// <summary>
	/// 数据访问:dm_yg
	/// </summary>
	public class YgRepository
	{
		public YgRepository()
		{}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string Quote(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
			// becomes a''b; a null value yields an empty literal rather than an exception.
			return value == null ? string.Empty : value.Replace("'", "''");
		}

		#region AddSqlForValue
		/// <summary>
		/// 得到AddSql
		/// </summary>
		private static string AddSqlForValue(YgRecord model)
		{
			// The column list and the value list below must stay in the same order, one value per
			// column; a new column has to be added to both, and also to UpdateSqlForValue and both
			// GetModel mappers.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into "+DbHelper._DataBaseWhgj+".dbo.dm_yg(");
			strSql.Append("ygid,guid,gqdwguid,csrq,ytjguid,tzcd,zt,cjrq,cjczyxm,scrq,scczyxm,last_modified,rltz,xyjc_xinqi,yhid");
			strSql.Append(")");
			strSql.Append(" values(");
			// Each value is rendered by SetFieldValue.GetStringFieldValue and appended as
			// returned, with no quoting added here, so its output has to be a complete SQL literal
			// for the column.
			strSql.Append(SetFieldValue.GetStringFieldValue(model.ygid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.guid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.gqdwguid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.csrq));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.ytjguid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.tzcd));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.zt));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.cjrq));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.cjczyxm));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.scrq));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.scczyxm));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.last_modified));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.rltz));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.xyjc_xinqi));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.yhid));
			strSql.Append(")");
			return strSql.ToString();
		}
		#endregion

		#region UpdateSqlForValue
		/// <summary>
		/// 得到UpdateSql
		/// </summary>
		private static string UpdateSqlForValue(YgRecord model)
		{
			// Every column except the key ygid is overwritten with whatever the model holds, so
			// fields the caller never set are written back as they stand in the record.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update "+DbHelper._DataBaseWhgj+".dbo.dm_yg set ");
			strSql.Append("guid = "+SetFieldValue.GetStringFieldValue(model.guid));
			strSql.Append(",gqdwguid = "+SetFieldValue.GetStringFieldValue(model.gqdwguid));
			strSql.Append(",csrq = "+SetFieldValue.GetStringFieldValue(model.csrq));
			strSql.Append(",ytjguid = "+SetFieldValue.GetStringFieldValue(model.ytjguid));
			strSql.Append(",tzcd = "+SetFieldValue.GetStringFieldValue(model.tzcd));
			strSql.Append(",zt = "+SetFieldValue.GetStringFieldValue(model.zt));
			strSql.Append(",cjrq = "+SetFieldValue.GetStringFieldValue(model.cjrq));
			strSql.Append(",cjczyxm = "+SetFieldValue.GetStringFieldValue(model.cjczyxm));
			strSql.Append(",scrq = "+SetFieldValue.GetStringFieldValue(model.scrq));
			strSql.Append(",scczyxm = "+SetFieldValue.GetStringFieldValue(model.scczyxm));
			strSql.Append(",last_modified = "+SetFieldValue.GetStringFieldValue(model.last_modified));
			strSql.Append(",rltz = "+SetFieldValue.GetStringFieldValue(model.rltz));
			strSql.Append(",xyjc_xinqi = "+SetFieldValue.GetStringFieldValue(model.xyjc_xinqi));
			strSql.Append(",yhid = "+SetFieldValue.GetStringFieldValue(model.yhid));
			// Only a row whose stored zt is 0 is changed; the condition is checked against the
			// stored row, so an update that sets zt to 1, as Delete does, still matches, while a
			// row already at 1 is left untouched.
			strSql.Append(" where 1=1 and zt= 0 and ygid="+SetFieldValue.GetStringFieldValue(model.ygid)+"");
			return strSql.ToString();
		}
		#endregion

		#region GetModel
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		private static YgRecord GetModel(DbDataReader reader)
		{
			// Maps the reader's current row, so the caller must already have called Read(); a null
			// or closed reader gives null.
			if (reader!=null&&!reader.IsClosed)
			{
				YgRecord model=new YgRecord();
				// Columns holding DBNull are skipped and keep the record's own defaults; the
				// others are converted to the field's type, e.g. tzcd to Int32, zt and xyjc_xinqi
				// to byte, rltz to bool and the dates to DateTime.
				if(!(reader["ygid"] is DBNull)){model.ygid=Convert.ToString(reader["ygid"]);}
				if(!(reader["guid"] is DBNull)){model.guid=Convert.ToString(reader["guid"]);}
				if(!(reader["gqdwguid"] is DBNull)){model.gqdwguid=Convert.ToString(reader["gqdwguid"]);}
				if(!(reader["csrq"] is DBNull)){model.csrq=Convert.ToDateTime(reader["csrq"]);}
				if(!(reader["ytjguid"] is DBNull)){model.ytjguid=Convert.ToString(reader["ytjguid"]);}
				if(!(reader["tzcd"] is DBNull)){model.tzcd=Convert.ToInt32(reader["tzcd"]);}
				if(!(reader["zt"] is DBNull)){model.zt=Convert.ToByte(reader["zt"]);}
				if(!(reader["cjrq"] is DBNull)){model.cjrq=Convert.ToDateTime(reader["cjrq"]);}
				if(!(reader["cjczyxm"] is DBNull)){model.cjczyxm=Convert.ToString(reader["cjczyxm"]);}
				if(!(reader["scrq"] is DBNull)){model.scrq=Convert.ToDateTime(reader["scrq"]);}
				if(!(reader["scczyxm"] is DBNull)){model.scczyxm=Convert.ToString(reader["scczyxm"]);}
				if(!(reader["last_modified"] is DBNull)){model.last_modified=Convert.ToDateTime(reader["last_modified"]);}
				if(!(reader["rltz"] is DBNull)){model.rltz=Convert.ToBoolean(reader["rltz"]);}
				if(!(reader["xyjc_xinqi"] is DBNull)){model.xyjc_xinqi=Convert.ToByte(reader["xyjc_xinqi"]);}
				if(!(reader["yhid"] is DBNull)){model.yhid=Convert.ToString(reader["yhid"]);}
				return model;
			}
			return null;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static List<YgRecord> GetModel(System.Data.DataTable dt)
		{
			// One record per row in table order; an empty table gives an empty list, and extra
			// columns such as the [key] alias added by GetModelFilter are ignored.
			List<YgRecord> models=new List<YgRecord>();
			foreach (DataRow row in dt.Rows)
			{
				YgRecord model=new YgRecord();
				if(!(row["ygid"] is DBNull)){model.ygid=Convert.ToString(row["ygid"]);}
					if(!(row["guid"] is DBNull)){model.guid=Convert.ToString(row["guid"]);}
					if(!(row["gqdwguid"] is DBNull)){model.gqdwguid=Convert.ToString(row["gqdwguid"]);}
					if(!(row["csrq"] is DBNull)){model.csrq=Convert.ToDateTime(row["csrq"]);}
					if(!(row["ytjguid"] is DBNull)){model.ytjguid=Convert.ToString(row["ytjguid"]);}
					if(!(row["tzcd"] is DBNull)){model.tzcd=Convert.ToInt32(row["tzcd"]);}
					if(!(row["zt"] is DBNull)){model.zt=Convert.ToByte(row["zt"]);}
					if(!(row["cjrq"] is DBNull)){model.cjrq=Convert.ToDateTime(row["cjrq"]);}
					if(!(row["cjczyxm"] is DBNull)){model.cjczyxm=Convert.ToString(row["cjczyxm"]);}
					if(!(row["scrq"] is DBNull)){model.scrq=Convert.ToDateTime(row["scrq"]);}
					if(!(row["scczyxm"] is DBNull)){model.scczyxm=Convert.ToString(row["scczyxm"]);}
					if(!(row["last_modified"] is DBNull)){model.last_modified=Convert.ToDateTime(row["last_modified"]);}
					if(!(row["rltz"] is DBNull)){model.rltz=Convert.ToBoolean(row["rltz"]);}
					if(!(row["xyjc_xinqi"] is DBNull)){model.xyjc_xinqi=Convert.ToByte(row["xyjc_xinqi"]);}
					if(!(row["yhid"] is DBNull)){model.yhid=Convert.ToString(row["yhid"]);}
					models.Add(model);
			}
			return models;
		}
		#endregion

		#region  BasicMethod

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static YgRecord GetModel(string ygid)
		{
			YgRecord model;
				// Unlike the other lookups this query has no zt filter, so a row already
				// soft-deleted is returned as well; only the first row read is mapped.
				var reader = DbHelper.ExecuteReader("select * from "+DbHelper._DataBaseWhgj+".dbo.dm_yg where ygid='"+Quote(ygid)+"'");
				if (reader.Read())
				{
					model=GetModel(reader);
				}
				else
				{
					model=null;
				}
				// The reader stays open until mapping is done, since GetModel(reader) returns null
				// for a closed reader; the fields already converted into the model remain usable
				// afterwards.
				reader.Close();reader.Dispose();
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static YgRecord GetModel(string ygid, bool useguid)
		{
			// Restricts to zt 0, then matches the same argument against guid when useguid is true
			// and against ygid otherwise.
			string str = "select * from "+DbHelper._DataBaseWhgj+".dbo.dm_yg where  zt=0 ";
			if (useguid)
			{
				str += " and guid='"+Quote(ygid)+"'";
			}
			else
			{
				str += " and ygid='"+Quote(ygid)+"'";
			}
			YgRecord model;
				var reader = DbHelper.ExecuteReader(str);
				if (reader.Read())
				{
					model=GetModel(reader);
				}
				else
				{
					model=null;
				}
				reader.Close();reader.Dispose();
			return model;
		}

		/// <summary>
		/// 获取某个用户的所有数据[按条件过滤]
		/// </summary>
		public static List<YgRecord> GetModelFilter(string yhid, string strWhere)
		{
			List<YgRecord> models=new List<YgRecord>();
			// strWhere is appended verbatim after the yhid condition, so it must carry its own
			// leading connector such as " and ..." or " order by ..."; rows are read from the
			// first table of the result.
			DataTable dt=DbHelper.Query("select ygid as [key],* from "+DbHelper._DataBaseWhgj+".dbo.dm_yg where 1 = 1 and zt = 0 and yhid='"+Quote(yhid)+"' "+strWhere).Tables[0];dt.Dispose();
			// With no rows the empty list created above is returned without calling the mapper.
			if(dt.Rows.Count>0)
			{
				models=GetModel(dt);
			}
			return models;
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public static bool Exists(string ygid)
		{
			// Counts live rows (zt 0) with this ygid; a null result or a count of 0 or less gives
			// false.
			var obj = DbHelper.GetSingle("select count(1) from "+DbHelper._DataBaseWhgj+".dbo.dm_yg where 1 = 1 and zt = 0 and ygid='"+Quote(ygid)+"'");
			if (obj == null)
			{
				return false;
			}
			else
			{
				if(Convert.ToInt32(obj)<=0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static void Add(YgRecord model)
		{
			var sql=new StringBuilder();
			sql.Append(AddSqlForValue(model));
			DbHelper.ExecuteSql(sql.ToString());
		}
		/// <summary>
		/// 批量增加数据
		/// </summary>
		public static void Add(List<YgRecord> List)
		{
			// All insert statements are built before anything runs, then handed to ExecuteSqlTran
			// as one batch; an empty list passes an empty batch.
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YgRecord m in List)
				{
					alSql.Add(AddSqlForValue(m));
				}
				DbHelper.ExecuteSqlTran(alSql);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static void Update(YgRecord model)
		{
			var sql=new StringBuilder();
			sql.Append(UpdateSqlForValue(model));
			DbHelper.ExecuteSql(sql.ToString());
		}
		/// <summary>
		/// 批量更新数据
		/// </summary>
		public static void Update(List<YgRecord> List)
		{
			// Builds every update statement first and sends them together through ExecuteSqlTran,
			// each still limited to rows with zt 0.
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YgRecord m in List)
				{
					alSql.Add(UpdateSqlForValue(m));
				}
				DbHelper.ExecuteSqlTran(alSql);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#region 同步=======================
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static string AddSql(YgRecord model)
		{
			// Returns the insert text without executing it, leaving execution to the caller.
			return AddSqlForValue(model);
		}
		/// <summary>
		/// 批量增加数据
		/// </summary>
		public static System.Collections.ArrayList AddSql(List<YgRecord> List)
		{
			// Builds one insert string per record in list order; nothing is executed here.
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YgRecord m in List)
				{
					alSql.Add(AddSqlForValue(m));
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return alSql;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static string UpdateSql(YgRecord model)
		{
			return UpdateSqlForValue(model);
		}
		/// <summary>
		/// 批量更新数据
		/// </summary>
		public static System.Collections.ArrayList UpdateSql(List<YgRecord> List)
		{
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YgRecord m in List)
				{
					alSql.Add(UpdateSqlForValue(m));
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return alSql;
		}

		/// <summary>
		/// 创建插入或修改的SQL
		/// </summary>
		public static string InsertUpdateSqlForValue(YgRecord model)
		{
			if (model == null) return string.Empty;
			var sb = new StringBuilder();
			// Produces one T-SQL batch that updates the live row with this ygid if it exists and
			// inserts otherwise; a row with the same ygid but zt other than 0 does not count as
			// existing, so the insert branch runs. A null model yields an empty string.
			sb.Append("IF EXISTS(SELECT ygid FROM "+DbHelper._DataBaseWhgj+".dbo.dm_yg where 1=1 and zt=0 and ygid='"+Quote(model.ygid)+"')");
			sb.Append(" BEGIN ");
			sb.Append(UpdateSqlForValue(model));
			sb.Append(" END");
			sb.Append(" ELSE");
			sb.Append(" BEGIN ");
			sb.Append(AddSqlForValue(model));
			sb.Append(" END");
			return sb.ToString();
		}
		/// <summary>
		/// 创建插入或修改的SQL
		/// </summary>
		public static string InsertUpdateSqlForValue(List<YgRecord> List)
		{
			var sb = new StringBuilder();
			foreach (YgRecord model in List)
			{
				// Each record gets its own IF/ELSE block ended by a semicolon; the final Trim
				// drops the trailing one, so two records give "IF ... END;IF ... END" and an empty
				// list gives an empty string.
				sb.Append("IF EXISTS(SELECT ygid FROM "+DbHelper._DataBaseWhgj+".dbo.dm_yg where 1=1 and zt=0 and ygid='"+Quote(model.ygid)+"')");
				sb.Append(" BEGIN ");
				sb.Append(UpdateSqlForValue(model));
				sb.Append(" END");
				sb.Append(" ELSE");
				sb.Append(" BEGIN ");
				sb.Append(AddSqlForValue(model));
				sb.Append(" END;");
			}
			return sb.ToString().Trim(';');
		}
		#endregion
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static void Delete(string ygid)
		{
			// Soft delete: the row is fetched, zt set to 1 and last_modified stamped with local
			// time, then written through Update; an unknown ygid does nothing. This lookup ignores
			// zt, so an already deleted row is fetched too, and the update's zt 0 condition then
			// leaves it unchanged.
			YgRecord model = GetModel(ygid);
			if (model != null)
			{
				model.zt = 1;
				model.last_modified = DateTime.Now;
				Update(model);
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public static void Delete(List<YgRecord> List)
		{
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YgRecord m in List)
				{
					// The caller's records are modified in place before their update statements
					// are built, and the updates are then sent together through ExecuteSqlTran.
					m.zt = 1;
					m.last_modified = DateTime.Now;
					alSql.Add(UpdateSql(m));
				}
				DbHelper.ExecuteSqlTran(alSql);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion  BasicMethod
	}
}
