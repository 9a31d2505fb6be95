/*
 * Static page helpers that strip characters from text, parse integers leniently, write a message
 * and end the response, and build breadcrumb and help-link HTML using the back-end root path from
 * CustomerPageAction.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZoomLa.Common
{
    public class DataSecurity
    {
        /// <summary>
        /// 去掉SQL或HTML中不安全的字符，null返回""
        /// </summary>
        public static string FilterBadChar(string str)
        {
            // Removes each ' " < > ; and backslash, and every "--", e.g. "a--b';" becomes "ab".
            return str == null ? "" : Regex.Replace(str, "['\"<>;\\\\]|--", "");
        }
    }

    public class DataConverter
    {
        /// <summary>
        /// 转为整数，空值或非数字返回0
        /// </summary>
        public static int CLng(object obj)
        {
            int result;
            // TryParse leaves result at 0 on failure, so null, "", "1.5" and "abc" all give 0.
            int.TryParse(Convert.ToString(obj), out result);
            return result;
        }
    }

    public class function
    {
        /// <summary>
        /// 输出错误信息并结束响应
        /// </summary>
        public static void WriteErrMsg(string msg)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.Write(msg);
            // Response.End stops page processing here, so code after a WriteErrMsg call does not
            // run.
            response.End();
        }
    }

    public class Call
    {
        public static void SetBreadCrumb(MasterPage master, string html)
        {
            ((Literal)master.FindControl("BreadCrumb")).Text = html;
        }

        public static string GetHelp(int id)
        {
            // With the default customPath2 of "/", id 7 yields a link to "/Help.aspx?id=7".
            return "<li><a href='" + CustomerPageAction.customPath2 + "Help.aspx?id=" + id + "'>帮助</a></li>";
        }
    }
}
