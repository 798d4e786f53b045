namespace JalriMex.ERP.Model
{
    /// <summary>
    /// 登录账户信息（Global.LoginInfo）
    /// </summary>
    public class LoginAccount
    {
    }
}
