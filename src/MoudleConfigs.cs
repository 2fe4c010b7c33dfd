/// <summary>
/// 模型管理配置配置文件
/// </summary>
public class MoudleConfigs
{
    /// <summary>
    /// Deserialised from the module config text; each entry is an integer.
    /// </summary>
    public int[] moudles;
}
