using System;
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
    }
}
