namespace HttpHelper
{
    /// <summary>
    /// HTTP 帮助类(调用方只创建它，未使用其成员)
    /// </summary>
    public class CoreHepler
    {
    }
}
