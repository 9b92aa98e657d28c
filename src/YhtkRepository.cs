/*
 * Reads and writes dm_yhtk rows keyed by sjid, mapping each to a YhtkRecord. Insert and update
 * text is built once in AddSqlForValue and UpdateSqlForValue and reused by the single, batch, sync
 * and insert-or-update paths, while the two GetModel mappers convert a reader row or a DataTable.
 * Deletion is soft: zt becomes 1 and scrq is stamped, and every query and the update's where
 * clause only match rows whose zt is 0.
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
	/// 数据访问:dm_yhtk
	/// </summary>
	public class YhtkRepository
	{
		public YhtkRepository()
		{}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string Quote(string value)
		{
			// Doubles single quotes for use inside a quoted SQL literal, e.g. a'b becomes a''b;
			// null yields an empty literal.
			return value == null ? string.Empty : value.Replace("'", "''");
		}

		#region AddSqlForValue
		/// <summary>
		/// 得到AddSql
		/// </summary>
		private static string AddSqlForValue(YhtkRecord model)
		{
			// Column names and values must stay in matching order, nine of each; a new column
			// belongs in both lists, in UpdateSqlForValue and in both mappers.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into "+DbHelper._DataBaseWhgj+".dbo.dm_yhtk(");
			strSql.Append("sjid,yhid,tkid,ly,zt,cjrq,cjczyxm,scrq,scczyxm");
			strSql.Append(")");
			strSql.Append(" values(");
			// Values are appended exactly as SetFieldValue.GetStringFieldValue returns them, with
			// no quoting added here.
			strSql.Append(SetFieldValue.GetStringFieldValue(model.sjid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.yhid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.tkid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.ly));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.zt));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.cjrq));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.cjczyxm));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.scrq));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.scczyxm));
			strSql.Append(")");
			return strSql.ToString();
		}
		#endregion

		#region UpdateSqlForValue
		/// <summary>
		/// 得到UpdateSql
		/// </summary>
		private static string UpdateSqlForValue(YhtkRecord model)
		{
			// Overwrites every column except the key sjid with the model's current values.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update "+DbHelper._DataBaseWhgj+".dbo.dm_yhtk set ");
			strSql.Append("yhid = "+SetFieldValue.GetStringFieldValue(model.yhid));
			strSql.Append(",tkid = "+SetFieldValue.GetStringFieldValue(model.tkid));
			strSql.Append(",ly = "+SetFieldValue.GetStringFieldValue(model.ly));
			strSql.Append(",zt = "+SetFieldValue.GetStringFieldValue(model.zt));
			strSql.Append(",cjrq = "+SetFieldValue.GetStringFieldValue(model.cjrq));
			strSql.Append(",cjczyxm = "+SetFieldValue.GetStringFieldValue(model.cjczyxm));
			strSql.Append(",scrq = "+SetFieldValue.GetStringFieldValue(model.scrq));
			strSql.Append(",scczyxm = "+SetFieldValue.GetStringFieldValue(model.scczyxm));
			// Only a row whose stored zt is 0 is changed, so setting zt to 1 in the same statement
			// still matches while a row already deleted is left alone.
			strSql.Append(" where 1=1 and zt= 0 and sjid="+SetFieldValue.GetStringFieldValue(model.sjid)+"");
			return strSql.ToString();
		}
		#endregion

		#region GetModel
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		private static YhtkRecord GetModel(DbDataReader reader)
		{
			// Uses the reader's current row, so Read() must already have returned true; a null or
			// closed reader gives null.
			if (reader!=null&&!reader.IsClosed)
			{
				YhtkRecord model=new YhtkRecord();
				// DBNull columns are skipped and keep the record's defaults; zt becomes a byte,
				// cjrq and scrq DateTime, the rest strings.
				if(!(reader["sjid"] is DBNull)){model.sjid=Convert.ToString(reader["sjid"]);}
				if(!(reader["yhid"] is DBNull)){model.yhid=Convert.ToString(reader["yhid"]);}
				if(!(reader["tkid"] is DBNull)){model.tkid=Convert.ToString(reader["tkid"]);}
				if(!(reader["ly"] is DBNull)){model.ly=Convert.ToString(reader["ly"]);}
				if(!(reader["zt"] is DBNull)){model.zt=Convert.ToByte(reader["zt"]);}
				if(!(reader["cjrq"] is DBNull)){model.cjrq=Convert.ToDateTime(reader["cjrq"]);}
				if(!(reader["cjczyxm"] is DBNull)){model.cjczyxm=Convert.ToString(reader["cjczyxm"]);}
				if(!(reader["scrq"] is DBNull)){model.scrq=Convert.ToDateTime(reader["scrq"]);}
				if(!(reader["scczyxm"] is DBNull)){model.scczyxm=Convert.ToString(reader["scczyxm"]);}
				return model;
			}
			return null;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static List<YhtkRecord> GetModel(System.Data.DataTable dt)
		{
			// One record per row in table order; an empty table gives an empty list and the [key]
			// alias column is ignored.
			List<YhtkRecord> models=new List<YhtkRecord>();
			foreach (DataRow row in dt.Rows)
			{
				YhtkRecord model=new YhtkRecord();
				if(!(row["sjid"] is DBNull)){model.sjid=Convert.ToString(row["sjid"]);}
					if(!(row["yhid"] is DBNull)){model.yhid=Convert.ToString(row["yhid"]);}
					if(!(row["tkid"] is DBNull)){model.tkid=Convert.ToString(row["tkid"]);}
					if(!(row["ly"] is DBNull)){model.ly=Convert.ToString(row["ly"]);}
					if(!(row["zt"] is DBNull)){model.zt=Convert.ToByte(row["zt"]);}
					if(!(row["cjrq"] is DBNull)){model.cjrq=Convert.ToDateTime(row["cjrq"]);}
					if(!(row["cjczyxm"] is DBNull)){model.cjczyxm=Convert.ToString(row["cjczyxm"]);}
					if(!(row["scrq"] is DBNull)){model.scrq=Convert.ToDateTime(row["scrq"]);}
					if(!(row["scczyxm"] is DBNull)){model.scczyxm=Convert.ToString(row["scczyxm"]);}
					models.Add(model);
			}
			return models;
		}
		#endregion

		#region  BasicMethod

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static YhtkRecord GetModel(string sjid)
		{
			YhtkRecord model;
				// Only live rows (zt 0) match, so Delete below finds nothing for an sjid already
				// deleted and returns without writing.
				var reader = DbHelper.ExecuteReader("select * from "+DbHelper._DataBaseWhgj+".dbo.dm_yhtk where 1 = 1 and zt = 0 and sjid='"+Quote(sjid)+"'");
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
		public static List<YhtkRecord> GetModelFilter(string yhid, string strWhere)
		{
			List<YhtkRecord> models=new List<YhtkRecord>();
			// strWhere is appended verbatim after the yhid condition and must bring its own
			// leading " and ..." or " order by ...".
			DataTable dt=DbHelper.Query("select sjid as [key],* from "+DbHelper._DataBaseWhgj+".dbo.dm_yhtk where 1 = 1 and zt = 0 and yhid='"+Quote(yhid)+"' "+strWhere).Tables[0];dt.Dispose();
			if(dt.Rows.Count>0)
			{
				models=GetModel(dt);
			}
			return models;
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public static bool Exists(string sjid)
		{
			// Counts live rows with this sjid; a null result or a count of 0 or less gives false.
			var obj = DbHelper.GetSingle("select count(1) from "+DbHelper._DataBaseWhgj+".dbo.dm_yhtk where 1 = 1 and zt = 0 and sjid='"+Quote(sjid)+"'");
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
		public static void Add(YhtkRecord model)
		{
			var sql=new StringBuilder();
			sql.Append(AddSqlForValue(model));
			DbHelper.ExecuteSql(sql.ToString());
		}
		/// <summary>
		/// 批量增加数据
		/// </summary>
		public static void Add(List<YhtkRecord> List)
		{
			// Statements are built for the whole list first and sent together through
			// ExecuteSqlTran; an empty list sends an empty batch.
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YhtkRecord m in List)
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
		public static void Update(YhtkRecord model)
		{
			var sql=new StringBuilder();
			sql.Append(UpdateSqlForValue(model));
			DbHelper.ExecuteSql(sql.ToString());
		}
		/// <summary>
		/// 批量更新数据
		/// </summary>
		public static void Update(List<YhtkRecord> List)
		{
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YhtkRecord m in List)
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
		public static string AddSql(YhtkRecord model)
		{
			// Returns the insert text without running it, for callers that execute it themselves.
			return AddSqlForValue(model);
		}
		/// <summary>
		/// 批量增加数据
		/// </summary>
		public static System.Collections.ArrayList AddSql(List<YhtkRecord> List)
		{
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YhtkRecord m in List)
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
		public static string UpdateSql(YhtkRecord model)
		{
			return UpdateSqlForValue(model);
		}
		/// <summary>
		/// 批量更新数据
		/// </summary>
		public static System.Collections.ArrayList UpdateSql(List<YhtkRecord> List)
		{
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YhtkRecord m in List)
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
		public static string InsertUpdateSqlForValue(YhtkRecord model)
		{
			if (model == null) return string.Empty;
			var sb = new StringBuilder();
			// The EXISTS test looks for a live row with this sjid, and the selected yhid column
			// only serves that test; a deleted row with the same sjid sends the batch into the
			// insert branch. A null model yields an empty string.
			sb.Append("IF EXISTS(SELECT yhid FROM "+DbHelper._DataBaseWhgj+".dbo.dm_yhtk where 1=1 and zt=0 and sjid='"+Quote(model.sjid)+"')");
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
		public static string InsertUpdateSqlForValue(List<YhtkRecord> List)
		{
			var sb = new StringBuilder();
			foreach (YhtkRecord model in List)
			{
				// Blocks are joined with semicolons and the trailing one is trimmed, so an empty
				// list gives an empty string.
				sb.Append("IF EXISTS(SELECT yhid FROM "+DbHelper._DataBaseWhgj+".dbo.dm_yhtk where 1=1 and zt=0 and sjid='"+Quote(model.sjid)+"')");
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
		public static void Delete(string sjid)
		{
			// Soft delete through Update: zt is set to 1 and scrq stamped with local time; an sjid
			// with no live row does nothing.
			YhtkRecord model = GetModel(sjid);
			if (model != null)
			{
				model.zt = 1;
				model.scrq = DateTime.Now;
				Update(model);
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public static void Delete(List<YhtkRecord> List)
		{
			var alSql = new System.Collections.ArrayList();
			try
			{
				foreach (YhtkRecord m in List)
				{
					// The caller's records are changed in place, with zt set to 1 and scrq
					// stamped, before their update statements are built and sent together.
					m.zt = 1;
					m.scrq = DateTime.Now;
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
