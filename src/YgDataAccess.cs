/*
 * Maps rows of the vw_dm_yg view, in the database named by DbHelper._DataBaseWhgj, to EmployeeView
 * objects, and builds insert and update SQL text from an EmployeeView. The two builders join each
 * value, formatted by SetFieldValue.GetStringFieldValue, into one statement string. On the read
 * side, the string GetModel and GetModelFilter run their queries through DbHelper. They pass a
 * reader already on a row, or a filled DataTable, to the mapping overloads, which copy every
 * non-null column into a new EmployeeView. Exists only counts rows whose zt is 0.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using DataModels;
using JDBGeneral;
using eroStandComm;
using JGeneral;

namespace DbSql
{
	/// <summary>
	/// YgDataAccess
	/// </summary>
	public class YgDataAccess
	{      
		   #region SQL语句拼接
    
        /// <summary>
        /// Builds an INSERT for the view. The column list and the values list must name the same 23
        /// fields in the same order, so adding or moving a field means editing both places.
        /// </summary>
        private   static string AddSqlForValue(EmployeeView model)
		{
            
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into " +DbHelper._DataBaseWhgj+".dbo.vw_dm_yg(");
			  			strSql.Append("emid,emguid,emsn,xm,icno,sfzh,xb,lxdh_sj,bz,xy,rlzp,rlsj,dwmc,bmmc,ytjmac,ygid,guid,tzcd,zt,cjrq,last_modified,xyjc_xinqi,yhid");
			  			strSql.Append(")");
			            strSql.Append(" values(");
			
				// The first value has no leading comma and each later value is prefixed with one.
				// Quoting and formatting of each value come entirely from GetStringFieldValue.
				strSql.Append( SetFieldValue.GetStringFieldValue(model.emid));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.emguid));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.emsn));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.xm));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.icno));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.sfzh));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.xb));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.lxdh_sj));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.bz));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.xy));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.rlzp));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.rlsj));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.dwmc));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.bmmc));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.ytjmac));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.ygid));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.guid));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.tzcd));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.zt));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.cjrq));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.last_modified));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.xyjc_xinqi));
				strSql.Append("," +  SetFieldValue.GetStringFieldValue(model.yhid));
			            strSql.Append(")");
            
			return strSql.ToString();
		}

		/// <summary>
		/// Builds an UPDATE that sets the same 23 columns as AddSqlForValue, each as "name =
		/// value", with the first pair written without a leading comma.
		/// </summary>
		private static string UpdateSqlForValue(EmployeeView model)
		{
            
			StringBuilder strSql=new StringBuilder();
            strSql.Append("update " +DbHelper._DataBaseWhgj+".dbo.vw_dm_yg set ");
			strSql.Append("emid = " +  SetFieldValue.GetStringFieldValue(model.emid)+ "");
			strSql.Append(",emguid = " +  SetFieldValue.GetStringFieldValue(model.emguid)+ "");
			strSql.Append(",emsn = " +  SetFieldValue.GetStringFieldValue(model.emsn)+ "");
			strSql.Append(",xm = " +  SetFieldValue.GetStringFieldValue(model.xm)+ "");
			strSql.Append(",icno = " +  SetFieldValue.GetStringFieldValue(model.icno)+ "");
			strSql.Append(",sfzh = " +  SetFieldValue.GetStringFieldValue(model.sfzh)+ "");
			strSql.Append(",xb = " +  SetFieldValue.GetStringFieldValue(model.xb)+ "");
			strSql.Append(",lxdh_sj = " +  SetFieldValue.GetStringFieldValue(model.lxdh_sj)+ "");
			strSql.Append(",bz = " +  SetFieldValue.GetStringFieldValue(model.bz)+ "");
			strSql.Append(",xy = " +  SetFieldValue.GetStringFieldValue(model.xy)+ "");
			strSql.Append(",rlzp = " +  SetFieldValue.GetStringFieldValue(model.rlzp)+ "");
			strSql.Append(",rlsj = " +  SetFieldValue.GetStringFieldValue(model.rlsj)+ "");
			strSql.Append(",dwmc = " +  SetFieldValue.GetStringFieldValue(model.dwmc)+ "");
			strSql.Append(",bmmc = " +  SetFieldValue.GetStringFieldValue(model.bmmc)+ "");
			strSql.Append(",ytjmac = " +  SetFieldValue.GetStringFieldValue(model.ytjmac)+ "");
			strSql.Append(",ygid = " +  SetFieldValue.GetStringFieldValue(model.ygid)+ "");
			strSql.Append(",guid = " +  SetFieldValue.GetStringFieldValue(model.guid)+ "");
			strSql.Append(",tzcd = " +  SetFieldValue.GetStringFieldValue(model.tzcd)+ "");
			strSql.Append(",zt = " +  SetFieldValue.GetStringFieldValue(model.zt)+ "");
			strSql.Append(",cjrq = " +  SetFieldValue.GetStringFieldValue(model.cjrq)+ "");
			strSql.Append(",last_modified = " +  SetFieldValue.GetStringFieldValue(model.last_modified)+ "");
			strSql.Append(",xyjc_xinqi = " +  SetFieldValue.GetStringFieldValue(model.xyjc_xinqi)+ "");
			strSql.Append(",yhid = " +  SetFieldValue.GetStringFieldValue(model.yhid)+ "");
			// The only condition is zt = 0, so the statement applies to every row whose zt is 0,
			// not to one employee picked by key.
			strSql.Append(" where 1=1 and zt= 0");
            
			return strSql.ToString();
		}
		 #endregion SQL语句拼接
        #region 常規方法

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		private static EmployeeView GetModel(System.Data.Common.DbDataReader reader)
		{
           // The reader must already have been advanced with Read(). This method does not move it;
           // it only maps the current row. It returns null for a null or closed reader.
           if(reader==null || reader.IsClosed == true)
            {
                return null;
            }

			// Each column is copied only when it is not DBNull, so a null column leaves the
			// property at its default. Columns are looked up by name, so a result set without one
			// of these 24 columns makes the lookup throw.
			EmployeeView model=new EmployeeView();
					if(!(reader["emid"] is DBNull))
					{
					model.emid = Convert.ToInt32(reader["emid"]);
					}
					if(!(reader["emguid"] is DBNull))
					{
					model.emguid = Convert.ToString(reader["emguid"]);
					}
					if(!(reader["emsn"] is DBNull))
					{
					model.emsn = Convert.ToString(reader["emsn"]);
					}
					if(!(reader["xm"] is DBNull))
					{
					model.xm = Convert.ToString(reader["xm"]);
					}
					if(!(reader["icno"] is DBNull))
					{
					model.icno = Convert.ToString(reader["icno"]);
					}
					if(!(reader["sfzh"] is DBNull))
					{
					model.sfzh = Convert.ToString(reader["sfzh"]);
					}
					if(!(reader["xb"] is DBNull))
					{
					model.xb = Convert.ToString(reader["xb"]);
					}
					if(!(reader["lxdh_sj"] is DBNull))
					{
					model.lxdh_sj = Convert.ToString(reader["lxdh_sj"]);
					}
					if(!(reader["bz"] is DBNull))
					{
					model.bz = Convert.ToString(reader["bz"]);
					}
					if(!(reader["xy"] is DBNull))
					{
					// xy, rlzp and rlsj go through Convert.ToBoolean. A numeric value becomes true
					// when it is non-zero, for example 1 gives true and 0 gives false.
					model.xy = Convert.ToBoolean(reader["xy"]);
					}
					if(!(reader["rlzp"] is DBNull))
					{
					model.rlzp = Convert.ToBoolean(reader["rlzp"]);
					}
					if(!(reader["rlsj"] is DBNull))
					{
					model.rlsj = Convert.ToBoolean(reader["rlsj"]);
					}
					if(!(reader["dwmc"] is DBNull))
					{
					model.dwmc = Convert.ToString(reader["dwmc"]);
					}
					if(!(reader["bmmc"] is DBNull))
					{
					model.bmmc = Convert.ToString(reader["bmmc"]);
					}
					if(!(reader["ytjmac"] is DBNull))
					{
					model.ytjmac = Convert.ToString(reader["ytjmac"]);
					}
					if(!(reader["ygid"] is DBNull))
					{
					model.ygid = Convert.ToString(reader["ygid"]);
					}
					if(!(reader["guid"] is DBNull))
					{
					model.guid = Convert.ToString(reader["guid"]);
					}
					if(!(reader["tzcd"] is DBNull))
					{
					model.tzcd = Convert.ToInt32(reader["tzcd"]);
					}
					if(!(reader["zt"] is DBNull))
					{
					// zt and xyjc_xinqi are converted to byte, so a stored value outside 0 to 255,
					// for example 300, makes Convert.ToByte throw an OverflowException.
					model.zt = Convert.ToByte(reader["zt"]);
					}
					if(!(reader["cjrq"] is DBNull))
					{
					model.cjrq = Convert.ToDateTime(reader["cjrq"]);
					}
					if(!(reader["last_modified"] is DBNull))
					{
					model.last_modified = Convert.ToDateTime(reader["last_modified"]);
					}
					if(!(reader["xyjc_xinqi"] is DBNull))
					{
					model.xyjc_xinqi = Convert.ToByte(reader["xyjc_xinqi"]);
					}
					if(!(reader["yhid"] is DBNull))
					{
					model.yhid = Convert.ToString(reader["yhid"]);
					}
					// dwid is read here but appears in neither the insert nor the update text.
					if(!(reader["dwid"] is DBNull))
					{
					model.dwid = Convert.ToString(reader["dwid"]);
					}
			    return model; 
			
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static List<EmployeeView> GetModel(System.Data.DataTable dt)
		{
            // Applies the same per-column rules as the reader overload to every row and returns a
            // list in row order. A table with no rows gives an empty list, not null.
            List<EmployeeView> Ls = new List<EmployeeView>();
            // dt is dereferenced without a check, so a null table throws here.
            foreach (DataRow row in dt.Rows)
			{
							EmployeeView model=new EmployeeView();
							if(!(row["emid"] is DBNull))
							{
							model.emid = Convert.ToInt32(row["emid"]);
							}
							if(!(row["emguid"] is DBNull))
							{
							model.emguid = Convert.ToString(row["emguid"]);
							}
							if(!(row["emsn"] is DBNull))
							{
							model.emsn = Convert.ToString(row["emsn"]);
							}
							if(!(row["xm"] is DBNull))
							{
							model.xm = Convert.ToString(row["xm"]);
							}
							if(!(row["icno"] is DBNull))
							{
							model.icno = Convert.ToString(row["icno"]);
							}
							if(!(row["sfzh"] is DBNull))
							{
							model.sfzh = Convert.ToString(row["sfzh"]);
							}
							if(!(row["xb"] is DBNull))
							{
							model.xb = Convert.ToString(row["xb"]);
							}
							if(!(row["lxdh_sj"] is DBNull))
							{
							model.lxdh_sj = Convert.ToString(row["lxdh_sj"]);
							}
							if(!(row["bz"] is DBNull))
							{
							model.bz = Convert.ToString(row["bz"]);
							}
							if(!(row["xy"] is DBNull))
							{
							model.xy = Convert.ToBoolean(row["xy"]);
							}
							if(!(row["rlzp"] is DBNull))
							{
							model.rlzp = Convert.ToBoolean(row["rlzp"]);
							}
							if(!(row["rlsj"] is DBNull))
							{
							model.rlsj = Convert.ToBoolean(row["rlsj"]);
							}
							if(!(row["dwmc"] is DBNull))
							{
							model.dwmc = Convert.ToString(row["dwmc"]);
							}
							if(!(row["bmmc"] is DBNull))
							{
							model.bmmc = Convert.ToString(row["bmmc"]);
							}
							if(!(row["ytjmac"] is DBNull))
							{
							model.ytjmac = Convert.ToString(row["ytjmac"]);
							}
							if(!(row["ygid"] is DBNull))
							{
							model.ygid = Convert.ToString(row["ygid"]);
							}
							if(!(row["guid"] is DBNull))
							{
							model.guid = Convert.ToString(row["guid"]);
							}
							if(!(row["tzcd"] is DBNull))
							{
							model.tzcd = Convert.ToInt32(row["tzcd"]);
							}
							if(!(row["zt"] is DBNull))
							{
							model.zt = Convert.ToByte(row["zt"]);
							}
							if(!(row["cjrq"] is DBNull))
							{
							model.cjrq = Convert.ToDateTime(row["cjrq"]);
							}
							if(!(row["last_modified"] is DBNull))
							{
							model.last_modified = Convert.ToDateTime(row["last_modified"]);
							}
							if(!(row["xyjc_xinqi"] is DBNull))
							{
							model.xyjc_xinqi = Convert.ToByte(row["xyjc_xinqi"]);
							}
							if(!(row["yhid"] is DBNull))
							{
							model.yhid = Convert.ToString(row["yhid"]);
							}
							if(!(row["dwid"] is DBNull))
							{
							model.dwid = Convert.ToString(row["dwid"]);
							}


				Ls.Add(model);
			}

            return Ls;
		}

		/// <summary>
		/// 根据emsn得到对象实体
		/// </summary>
        public static EmployeeView GetModel(string emsn )
		{
			// Single quotes in emsn are doubled before being placed inside the literal, for
			// example O'Neil becomes 'O''Neil'. A null emsn is sent as an empty string. Unlike the
			// other queries, this one does not filter on zt.
			DbDataReader reader = DbHelper.ExecuteReader("select * from "+DbHelper._DataBaseWhgj+ ".dbo.vw_dm_yg where  emsn='"+(emsn ?? "").Replace("'", "''")+"'");
			// Only the first matching row is mapped. Any further rows with the same emsn are
			// ignored.
			if(reader.Read())
			{
				EmployeeView model = GetModel(reader);
				// The reader is closed and disposed in both branches before returning, because the
				// caller never receives it.
				reader.Close();
				reader.Dispose();
				return model;
			}
			else
			{	
				reader.Close();
				reader.Dispose();
				return null;
			}
            
		}

		/// <summary>
		/// 自定义条件查询
		/// </summary>
		public static List<EmployeeView> GetModelFilter(string yhid, string strWhere)
		{
			List<EmployeeView> ls = new List<EmployeeView>();
			// yhid is escaped by doubling quotes, but strWhere is appended exactly as given right
			// after the yhid condition. It must therefore be empty or begin with a connector, for
			// example " and bmmc='A'". Only the first table of the returned DataSet is used.
			System.Data.DataTable dt = DbHelper.Query("select * from "+DbHelper._DataBaseWhgj+ ".dbo.vw_dm_yg where 1 = 1 and zt = 0 and yhid='"+(yhid ?? "").Replace("'", "''")+"' "+ strWhere + "").Tables[0];
			dt.Dispose();

			// With no rows the method returns the empty list created above, so callers always get
			// a non-null list.
			if (dt.Rows.Count > 0)
			{
				ls =GetModel(dt);
			}

			return ls;
		}

        /// <summary>
		/// 查询记录数量
		/// </summary>
		public static bool Exists()
		{
			// count(1) is taken over all rows with zt = 0. No employee or yhid is passed, so this
			// reports on the whole view.
			object obj = DbHelper.GetSingle("select count(1) from "+DbHelper._DataBaseWhgj+ ".dbo.vw_dm_yg where 1 = 1 and zt = 0");                
			// A null scalar is treated as no rows.
			if (obj == null)
			{
				return false;
			}

			// A count of 0 returns false and any positive count, for example 3, returns true.
			if (Convert.ToInt32(obj) <= 0)
			{
				return false;
			}

			return true;

		}
        #endregion
    }
}
