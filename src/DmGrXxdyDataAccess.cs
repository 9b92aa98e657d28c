/*
 * Reads and writes rows of the dm_gr_xxdy table, keyed by the pair ryid and xxid, by building SQL
 * text and passing it to DbHelper. Private builders turn a DmGrXxdyRecord into an insert or an
 * update statement. The public Add, Update and Delete methods run those statements one at a time,
 * or pass a list of them to DbHelper.ExecuteSqlTran. AddSql, UpdateSql and InsertUpdateSqlForValue
 * only return the text, so callers can batch it themselves. Reads map either one DbDataReader row
 * or every DataTable row into records, leaving fields whose column is DBNull at their defaults;
 * every method besides the empty constructor is static and no state is kept.
 */
using System; 
using System.Collections;
using System.Collections.Generic;
using System.Data; 
using System.Data.Common; 
using DataModels; 
using JDBGeneral;
using eroStandComm;

namespace DbSql
{
	/// <summary>
	/// Every statement names the table as DbHelper._DataBaseWhgj followed by .dbo.dm_gr_xxdy, so
	/// that value has to be a database name reachable through the connection DbHelper uses.
	/// </summary>
	public class DmGrXxdyDataAccess
	{
		public DmGrXxdyDataAccess()
		{ }
		#region  Method
        #region 发送SQL语句到数据库操作
        
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted T-SQL literal, e.g.
        /// O'Neil becomes O''Neil; null becomes an empty string, so a null key is compared as
        /// ryid='' rather than IS NULL.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        
        /// <summary>
        /// Lists the seven columns in a fixed order that the values appended below must follow; no
        /// quotes are added here, so any quoting of a value has to come from
        /// SetFieldValue.GetStringFieldValue.
        /// </summary>
        private static string AddSqlForValue(DataModels.DmGrXxdyRecord model)
        {
            System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			strSql.Append("insert into "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy("); 
			strSql.Append("ryid,xxid,wx,dx,cjrq,cjczyxm,last_modified"); 
			strSql.Append(")"); 
			strSql.Append(" values("); 
			strSql.Append(SetFieldValue.GetStringFieldValue(model.ryid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.xxid));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.wx));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.dx));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.cjrq));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.cjczyxm));
			strSql.Append(","+SetFieldValue.GetStringFieldValue(model.last_modified)); 
			strSql.Append(")");
			
			return strSql.ToString();
		}
		/// <summary>
		/// Rewrites the five non-key columns of the row matched by ryid and xxid; the keys
		/// themselves are never changed, and a record with no matching row updates nothing.
		/// </summary>
		private static string UpdateSqlForValue(DataModels.DmGrXxdyRecord model)
        {
			System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			strSql.Append("update "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy set "); 
			strSql.Append("wx = "+SetFieldValue.GetStringFieldValue(model.wx));
			strSql.Append(",dx = "+SetFieldValue.GetStringFieldValue(model.dx));
			strSql.Append(",cjrq = "+SetFieldValue.GetStringFieldValue(model.cjrq));
			strSql.Append(",cjczyxm = "+SetFieldValue.GetStringFieldValue(model.cjczyxm));
			strSql.Append(",last_modified = "+SetFieldValue.GetStringFieldValue(model.last_modified));
			strSql.Append(" where ryid="+SetFieldValue.GetStringFieldValue(model.ryid)+" and xxid="+SetFieldValue.GetStringFieldValue(model.xxid)+"");
			return strSql.ToString();
		}
	    #endregion
		
		#region  BasicMethod
		
		
		///<summary> 
		/// 得到一个对象实体
		///</summary> 
		private static DataModels.DmGrXxdyRecord GetModel(DbDataReader reader)
		{ 
			// The caller must already have called Read; a null or closed reader gives null, and a
			// column is copied only when it is not DBNull.
			if(reader!=null&&reader.IsClosed==false)
			{ 
				DataModels.DmGrXxdyRecord model=new DataModels.DmGrXxdyRecord(); 
				if(!DBNull.Value.Equals(reader["ryid"]))
				{ 
					model.ryid=Convert.ToString(reader["ryid"]); 
				} 
				if(!DBNull.Value.Equals(reader["xxid"]))
				{ 
					model.xxid=Convert.ToString(reader["xxid"]); 
				} 
				if(!DBNull.Value.Equals(reader["wx"]))
				{ 
					// wx and dx go through Convert.ToBoolean, so the columns must hold values it
					// accepts, such as a bit 0 or 1.
					model.wx=Convert.ToBoolean(reader["wx"]); 
				} 
				if(!DBNull.Value.Equals(reader["dx"]))
				{ 
					model.dx=Convert.ToBoolean(reader["dx"]); 
				} 
				if(!DBNull.Value.Equals(reader["cjrq"]))
				{ 
					model.cjrq=Convert.ToDateTime(reader["cjrq"]); 
				} 
				if(!DBNull.Value.Equals(reader["cjczyxm"]))
				{ 
					model.cjczyxm=Convert.ToString(reader["cjczyxm"]); 
				} 
				if(!DBNull.Value.Equals(reader["last_modified"]))
				{ 
					model.last_modified=Convert.ToDateTime(reader["last_modified"]); 
				} 
				return model; 
			} 
			return null; 
		} 
		#region 拆分数据表
		///<summary> 
		/// 获得数据列表
		///</summary> 
		public static List<DataModels.DmGrXxdyRecord> GetModel(DataTable dt)
		{ 
			// Same column mapping as the reader overload, applied to every row; an empty table
			// yields an empty list, never null.
			List<DataModels.DmGrXxdyRecord> list=new List<DataModels.DmGrXxdyRecord>(); 
			foreach(DataRow row in dt.Rows)
			{ 
				DataModels.DmGrXxdyRecord model=new DataModels.DmGrXxdyRecord(); 
				if(!DBNull.Value.Equals(row["ryid"]))
				{ 
					model.ryid=Convert.ToString(row["ryid"]); 
				} 
				if(!DBNull.Value.Equals(row["xxid"]))
				{ 
					model.xxid=Convert.ToString(row["xxid"]); 
				} 
				if(!DBNull.Value.Equals(row["wx"]))
				{ 
					model.wx=Convert.ToBoolean(row["wx"]); 
				} 
				if(!DBNull.Value.Equals(row["dx"]))
				{ 
					model.dx=Convert.ToBoolean(row["dx"]); 
				} 
				if(!DBNull.Value.Equals(row["cjrq"]))
				{ 
					model.cjrq=Convert.ToDateTime(row["cjrq"]); 
				} 
				if(!DBNull.Value.Equals(row["cjczyxm"]))
				{ 
					model.cjczyxm=Convert.ToString(row["cjczyxm"]); 
				} 
				if(!DBNull.Value.Equals(row["last_modified"]))
				{ 
					model.last_modified=Convert.ToDateTime(row["last_modified"]); 
				} 
				list.Add(model); 
			}
			
			return list; 
		}
		#endregion
		///<summary> 
		/// 得到一个对象实体
		///</summary> 
		public static DataModels.DmGrXxdyRecord GetModel(string ryid,string xxid)
		{ 
			// Keys are escaped and quoted; only the first matching row is read, and the reader is
			// closed and disposed before returning.
			DbDataReader reader=DbHelper.ExecuteReader("select * from "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy where  ryid='"+EscapeSql(ryid)+"' and xxid='"+EscapeSql(xxid)+"'"); 
			DataModels.DmGrXxdyRecord model=null; 
			if(reader.Read())
			{ 
				model=GetModel(reader);
			} 
			else
			{ 
				model=null; 
			}
			reader.Close(); 
			reader.Dispose(); 
			return model;
		}
		
		///<summary> 
		/// 获得数据列表
		///</summary> 
		public static List<DataModels.DmGrXxdyRecord> GetModelFilter(string ryid,string strWhere)
		{ 
			List<DataModels.DmGrXxdyRecord> list=new List<DataModels.DmGrXxdyRecord>(); 
			// strWhere is appended as given after the ryid condition, so it must be empty or begin
			// with a connective, e.g. " and wx=1" gives where ryid='7' and wx=1.
			DataSet ds=DbHelper.Query("select * from "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy where  ryid='"+EscapeSql(ryid)+"' "+strWhere); 
			DataTable dt=ds.Tables[0]; 
			dt.Dispose(); 
			// With no rows the empty list created above is returned.
			if(dt.Rows.Count>0)
			{ 
				list=GetModel(dt);
			}
			return list;
		}
		///<summary> 
		/// 是否存在信息
		///</summary> 
		public static bool Exists(string ryid,string xxid)
		{ 
			// A null scalar counts as false; otherwise any count above zero means the pair exists.
			object obj=DbHelper.GetSingle("select count(1) from "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy where  ryid='"+EscapeSql(ryid)+"' and xxid='"+EscapeSql(xxid)+"'"); 
			if(obj == null) 
			{ 
				return false; 
			} 
			else 
			{ 
				if(Convert.ToInt32(obj) > 0){ 
					return true; 
				} 
				else 
				{ 
					return false; 
				} 
			} 
		} 
		///<summary> 
		/// 增加一条信息
		///</summary> 
		public static void Add(DataModels.DmGrXxdyRecord model)
		{ 
			System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			strSql.Append(AddSqlForValue(model));
			DbHelper.ExecuteSql(strSql.ToString());
		}
		///<summary> 
		/// 增加一组信息
		///</summary> 
		public static void Add(List<DataModels.DmGrXxdyRecord> List)
		{ 
			ArrayList list=new ArrayList(); 
			try
			{ 
				foreach(DataModels.DmGrXxdyRecord model in List)
				{ 
					list.Add(AddSqlForValue(model));
				}
				// Every record is converted before anything is sent, and all statements then go to
				// DbHelper.ExecuteSqlTran in one call; an empty list still makes the call with no
				// statements.
				DbHelper.ExecuteSqlTran(list);
			} 
			catch (Exception ex)
			{ 
				throw ex; 
			} 
		}
		///<summary> 
		/// 更新一条信息
		///</summary> 
		public static void Update(DataModels.DmGrXxdyRecord model)
		{ 
			System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			strSql.Append(UpdateSqlForValue(model));
			DbHelper.ExecuteSql(strSql.ToString());

		}
		///<summary>
		/// 更新一组信息
		///</summary> 
		public static void Update(List<DataModels.DmGrXxdyRecord> List)
		{ 
			ArrayList list=new ArrayList(); 
			try
			{ 
				foreach(DataModels.DmGrXxdyRecord model in List)
				{ 
					list.Add(UpdateSqlForValue(model));
				}
				// Same pattern as the list Add, using update statements keyed by ryid and xxid.
				DbHelper.ExecuteSqlTran(list);
			} 
			catch (Exception ex)
			{ 
				throw ex; 
			} 
		}
		
		
		#endregion  BasicMethod
		#region  ExtensionMethod
		
		///<summary> 
		/// 增加一条信息
		///</summary> 
		public static string AddSql(DataModels.DmGrXxdyRecord model)
		{ 
			// Returns the insert text without running it, so a caller can add it to its own batch,
			// as Submit does.
			System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			strSql.Append(AddSqlForValue(model));
			return strSql.ToString();
		}
		
		///<summary> 
		/// 增加一组信息
		///</summary> 
		public static ArrayList AddSql(List<DataModels.DmGrXxdyRecord> List)
		{ 
			ArrayList list=new ArrayList(); 
			try
			{ 
				foreach(DataModels.DmGrXxdyRecord model in List)
				{ 
					list.Add(AddSqlForValue(model));
				}
			} 
			catch (Exception ex)
			{ 
				throw ex; 
			} 
			return list;
		}
		///<summary> 
		/// 更新一条信息
		///</summary> 
		public static string UpdateSql(DataModels.DmGrXxdyRecord model)
		{ 
			System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			strSql.Append(UpdateSqlForValue(model));
			return strSql.ToString();

		}
		///<summary>
		/// 更新一组信息
		///</summary> 
		public static ArrayList UpdateSql(List<DataModels.DmGrXxdyRecord> List)
		{ 
			ArrayList list=new ArrayList(); 
			try
			{ 
				foreach(DataModels.DmGrXxdyRecord model in List)
				{ 
					list.Add(UpdateSqlForValue(model));
				}
			} 
			catch (Exception ex)
			{ 
				throw ex; 
			} 
			return list;
		}
		
		///<summary>
		/// 更新一条操作信息,存在更新，不存在插入
		///</summary> 
		public static string InsertUpdateSqlForValue(DataModels.DmGrXxdyRecord model)
		{ 
			// A null record gives an empty string instead of a statement.
			if(model==null)
			{ 
				return string.Empty; 
			} 
			System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			// IF EXISTS lets the server choose between the update and the insert, so the check and
			// the write are sent as one piece of text.
			strSql.Append("IF EXISTS(SELECT yhid FROM "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy where ryid='"+EscapeSql(model.ryid)+"' and xxid='"+EscapeSql(model.xxid)+"')");
			strSql.Append(" BEGIN ");
			strSql.Append(UpdateSqlForValue(model)); 
			strSql.Append(" END");
			strSql.Append(" ELSE");
			strSql.Append(" BEGIN ");
			strSql.Append(AddSqlForValue(model));
			strSql.Append(" END");
			return strSql.ToString();
		}
		///<summary>
		/// 更新一组操作信息,存在更新，不存在插入
		///</summary>
		public static string InsertUpdateSqlForValue(List<DataModels.DmGrXxdyRecord> List)
		{ 
			System.Text.StringBuilder strSql=new System.Text.StringBuilder(); 
			foreach(DataModels.DmGrXxdyRecord model in List)
			{ 
				strSql.Append("IF EXISTS(SELECT yhid FROM "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy where  ryid='"+EscapeSql(model.ryid)+"' and xxid='"+EscapeSql(model.xxid)+"')");
				strSql.Append(" BEGIN ");
				strSql.Append(UpdateSqlForValue(model)); 
				strSql.Append(" END");
				strSql.Append(" ELSE");
				strSql.Append(" BEGIN ");
				strSql.Append(AddSqlForValue(model)); 
				strSql.Append(" END;");
			}
			// Each block ends in ';' and Trim drops the last one, e.g. two records give IF ...
			// END;IF ... END; an empty list gives an empty string.
			return strSql.ToString().Trim(';');
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static void Delete(string ryid,string xxid)
		{ 
			//更新变更时间                
			DataModels.DmGrXxdyRecord model = GetModel (ryid,xxid);
			// The row is kept: when the pair is found, last_modified is set to the local time and
			// the row is rewritten through Update; a missing pair does nothing.
			if (model != null)
			{ 
				model.last_modified = DateTime.Now; 
				Update(model);
			}
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public static void Delete(List<DataModels.DmGrXxdyRecord> List)
		{ 
			//更新变更时间 
			ArrayList list=new ArrayList(); 
			try
			{ 
				foreach (DataModels.DmGrXxdyRecord model in List)
				{ 
					// The caller's records are changed in place, and their other fields are
					// written as they stand, without reloading them from the table.
					model.last_modified = DateTime.Now; 
					list.Add(UpdateSql(model));
				} 
				DbHelper.ExecuteSqlTran(list);
			} 
			catch (Exception ex)
			{ 
				throw ex; 
			} 
		}

		//更新值。有值的更新，无则新增
		public static bool Submit(List<DataModels.DmGrXxdyRecord> List,out string msg)
		{
			msg = string.Empty;

			ArrayList list=new ArrayList(); 
			
			string strSql = string.Empty ;
			string wx = string.Empty ;
			string dx = string.Empty ;
			
			foreach(DataModels.DmGrXxdyRecord model in List)
			{ 
				strSql = string.Empty;
				
				// When both flags are false, only an update is emitted, so a pair not yet in the
				// table is not inserted.
				if(!model.wx && !model.dx)
				{
					strSql = " update "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy set wx=0,dx=0,last_modified=getdate() where "
					+"ryid='" + EscapeSql(model.ryid) + "' and xxid='"+ EscapeSql(model.xxid) +"' ;";
				}
				else
				{
					// The flags become the literals 1 and 0 written into the update text.
					if(model.wx) wx = "1"; else wx = "0";
					if(model.dx) dx = "1"; else dx = "0";
					
					
					strSql = " if exists (select ryid from "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy where ryid='" + EscapeSql(model.ryid) + "' and xxid='"+ EscapeSql(model.xxid) +"' ) ";
					
					// The update path stamps last_modified with the server's getdate(), while the
					// insert from AddSql uses the record's own last_modified.
					strSql = strSql + "   update "+ DbHelper._DataBaseWhgj +".dbo.dm_gr_xxdy set wx="+wx+",dx="+dx+",last_modified=getdate() where "
					+"ryid='" + EscapeSql(model.ryid) + "' and xxid='"+ EscapeSql(model.xxid) +"' ";
									
					strSql = strSql + " else "+AddSql(model)+" ;";
				}
							
				list.Add(strSql);		
			}
			// ExecuteSqlTranVal gets the whole list and may write to msg; only when it returns
			// true is the same list run through ExecuteSqlTran, the completion text appended to
			// msg and true returned, otherwise false is returned with msg as ExecuteSqlTranVal
			// left it.
			if(DbHelper.ExecuteSqlTranVal(list,ref msg))
			{
				DbHelper.ExecuteSqlTran(list);
				
				msg = msg + "保存完毕！";
				
				return true;
			}
			
			return false;
		}
		#endregion  ExtensionMethod
		#endregion  Method
	}
}
