using System;
using System.Data;
namespace DataModels
{
    /// <summary>
    /// st_dm_qxgl_czy 操作员及其权限：第一个结果集的操作员行，另有关联模块、角色、操作员菜单三个表
    /// </summary>
    [Serializable]
    public class OperatorView
    {
        /// <summary>
        /// 取操作员行中 dm_qxgl_czy 的各列（行中没有的列或 DBNull 保持类型默认值）
        /// </summary>
        public OperatorView(DataRow row)
        {
            czyid = GetString(row, "czyid");
            ryid = GetString(row, "ryid");
            dwid = GetString(row, "dwid");
            bjdm = GetString(row, "bjdm");
            dm = GetString(row, "dm");
            jcd = GetString(row, "jcd");
            mm = GetString(row, "mm");
            bz = GetString(row, "bz");
            sd = GetBoolean(row, "sd");
            ty = GetBoolean(row, "ty");
            zt = GetByte(row, "zt");
            bbh = GetDateTime(row, "bbh");
            czfs = GetString(row, "czfs");
            czysf = GetByte(row, "czysf");
            czyjbmc = GetString(row, "czyjbmc");
            czyjb = GetByte(row, "czyjb");
            cjrq = GetDateTime(row, "cjrq");
            sqczyid = GetString(row, "sqczyid");
            sqczy = GetString(row, "sqczy");
            gxrq = GetDateTime(row, "gxrq");
            gxczyid = GetString(row, "gxczyid");
            scrq = GetDateTime(row, "scrq");
            scczyid = GetString(row, "scczyid");
            scczyxm = GetString(row, "scczyxm");
            sctx = GetString(row, "sctx");
            sy_xz = GetBoolean(row, "sy_xz");
            cjjqid = GetString(row, "cjjqid");
            jqid = GetString(row, "jqid");
            shsf = GetBoolean(row, "shsf");
            shsf_jb = GetByte(row, "shsf_jb");
            shsf_mc = GetString(row, "shsf_mc");
            last_modified = GetDateTime(row, "last_modified");
            tb_ysc = GetBoolean(row, "tb_ysc");
        }

        public string czyid { get; set; }
        public string ryid { get; set; }
        public string dwid { get; set; }
        public string bjdm { get; set; }
        public string dm { get; set; }
        public string jcd { get; set; }
        public string mm { get; set; }
        public string bz { get; set; }
        public bool sd { get; set; }
        public bool ty { get; set; }
        public byte zt { get; set; }
        public DateTime bbh { get; set; }
        public string czfs { get; set; }
        public byte czysf { get; set; }
        public string czyjbmc { get; set; }
        public byte czyjb { get; set; }
        public DateTime cjrq { get; set; }
        public string sqczyid { get; set; }
        public string sqczy { get; set; }
        public DateTime gxrq { get; set; }
        public string gxczyid { get; set; }
        public DateTime scrq { get; set; }
        public string scczyid { get; set; }
        public string scczyxm { get; set; }
        public string sctx { get; set; }
        public bool sy_xz { get; set; }
        public string cjjqid { get; set; }
        public string jqid { get; set; }
        public bool shsf { get; set; }
        public byte shsf_jb { get; set; }
        public string shsf_mc { get; set; }
        public DateTime last_modified { get; set; }
        public bool tb_ysc { get; set; }

        /// <summary>
        /// 操作员菜单（操作对象权限）
        /// </summary>
        public DataTable Czdx { get; set; }

        /// <summary>
        /// 角色
        /// </summary>
        public DataTable Js { get; set; }

        /// <summary>
        /// 关联模块
        /// </summary>
        public DataTable Glmk { get; set; }

        public void GetCzdx(DataTable dt)
        {
            Czdx = dt;
        }

        public void GetJs(DataTable dt)
        {
            Js = dt;
        }

        public void GetGlmk(DataTable dt)
        {
            Glmk = dt;
        }

        private static object GetValue(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row[column] is DBNull)
                return null;
            return row[column];
        }

        private static string GetString(DataRow row, string column)
        {
            object value = GetValue(row, column);
            return value == null ? null : Convert.ToString(value);
        }

        private static bool GetBoolean(DataRow row, string column)
        {
            object value = GetValue(row, column);
            return value == null ? false : Convert.ToBoolean(value);
        }

        private static byte GetByte(DataRow row, string column)
        {
            object value = GetValue(row, column);
            return value == null ? (byte)0 : Convert.ToByte(value);
        }

        private static DateTime GetDateTime(DataRow row, string column)
        {
            object value = GetValue(row, column);
            return value == null ? DateTime.MinValue : Convert.ToDateTime(value);
        }
    }
}
