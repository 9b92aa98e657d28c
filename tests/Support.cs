/*
 * Test helpers: NewId takes the first 16 of a GUID's 32 hex digits as a per-test key. SetTenant
 * writes yhid into rows chosen by a key column after the repositories have stored them.
 */
using System;
using JDBGeneral;
using Xunit;

// 所有测试共用一个替身数据库文件：串行执行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class Support
    {
        /// <summary>
        /// 每个测试自己的编号，测试之间不共用数据
        /// </summary>
        public static string NewId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 16);
        }

        /// <summary>
        /// 本库不写的租户列(yhid)由库外写入：测试按键列补上
        /// </summary>
        public static void SetTenant(string table, string keyColumn, string key, string yhid)
        {
            DbHelper.ExecuteSql("update " + table + " set yhid=@yhid where " + keyColumn + "=@key",
                DbHelper.MakeInParam("@yhid", yhid), DbHelper.MakeInParam("@key", key));
        }
    }
}
