/*
 * Checks by reflection whether a named property's value is null or prints as empty text.
 */
using System;

namespace eroStandComm
{
    /// <summary>
    /// 公用函数
    /// </summary>
    public static class pub_function
    {
        /// <summary>
        /// 对象的某个属性是否为空(null或空串)
        /// </summary>
        public static bool ObjectPropertyIsNullOrEmpty(object model, string property)
        {
            // model must be non-null and expose a public property of that exact name, otherwise a
            // NullReferenceException is thrown.
            object value = model.GetType().GetProperty(property).GetValue(model, null);
            return value == null || value.ToString().Length == 0;
        }
    }
}
