/// <summary>
/// 后台页面基类
/// </summary>
public class CustomerPageAction : System.Web.UI.Page
{
    public static string customPath2 = "/";   //后台根路径
}
