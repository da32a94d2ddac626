/// <summary>
/// 用户指纹信息：账号和十个手指的采集状态（已采集/未采集）。
/// </summary>
public class UserInfo
{
    /// <summary>
    /// 账号
    /// </summary>
    public string UserName { get; set; }
    /// <summary>
    /// Each finger property is set only by Data_Zwcj.GetAllUserSql, from the Zwcj column of the
    /// same name, and holds either 已采集 or 未采集.
    /// </summary>
    public string Zmz { get; set; }
    public string Zsz { get; set; }
    public string Zzz { get; set; }
    public string Zwmz { get; set; }
    public string Zxz { get; set; }
    public string Ymz { get; set; }
    public string Ysz { get; set; }
    public string Yzz { get; set; }
    public string Ywmz { get; set; }
    public string Yxz { get; set; }
}
