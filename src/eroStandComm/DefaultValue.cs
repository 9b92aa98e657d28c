/*
 * Shared marker values meaning not set, plus a few constants used elsewhere.
 */
using System;

namespace eroStandComm
{
    /// <summary>
    /// 各类型“未设置”的标记值，以及公用常量
    /// </summary>
    public static class DefaultValue
    {
        public const int DefaultValueForInt = 0;
        public const short DefaultValueForInt16 = 0;
        public const byte DefaultValueForByte = 0;
        public const double DefaultValueForDouble = 0;
        public const decimal DefaultValueForDecimal = 0;
        /// <summary>
        /// SetFieldValue renders this date as SQL null, so a model DateTime left at its default is
        /// stored as null.
        /// </summary>
        public static readonly DateTime DefaultValueForNullDate = DateTime.MinValue;

        /// <summary>
        /// 人脸特征每行保存的浮点数个数
        /// </summary>
        public const int vfRowbitnumb = 128;

        /// <summary>
        /// 密码加密用的DES密钥(8字节)
        /// </summary>
        public const string const_deskey = "Jdbq2k8s";
    }
}
