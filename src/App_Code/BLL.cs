/*
 * Runs SQLite data access through DBHelper. Each call opens a new connection from the "Connection"
 * connection string and binds its arguments by position as @p0, @p1 and so on. The business
 * classes build their SQL on DBHelper.Query or Execute to check admin permissions held in cookies,
 * read model and field metadata, set page registration status, and delete content rows across the
 * common, model and registration tables.
 */
using System.Configuration;
using System.Data;
using System.Web;
using Mono.Data.Sqlite;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 数据访问：参数依次为 @p0、@p1…
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// Opens the connection before returning it, so the caller owns both the command and its
        /// open connection and must dispose both, as Query and Execute do with their two using
        /// blocks.
        /// </summary>
        private static SqliteCommand Command(string sql, object[] ps)
        {
            SqliteConnection conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString);
            conn.Open();
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < ps.Length; i++)
            {
                // Parameter names follow argument order, e.g. Query(sql, 5, "a") binds @p0=5 and
                // @p1="a".
                cmd.Parameters.AddWithValue("@p" + i, ps[i]);
            }
            return cmd;
        }

        public static DataTable Query(string sql, params object[] ps)
        {
            // Disposing cmd.Connection closes the connection opened in Command, even when Fill or
            // ExecuteNonQuery throws.
            using (SqliteCommand cmd = Command(sql, ps))
            using (cmd.Connection)
            {
                DataTable dt = new DataTable();
                new SqliteDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        public static int Execute(string sql, params object[] ps)
        {
            using (SqliteCommand cmd = Command(sql, ps))
            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }

    public class B_Admin
    {
        /// <summary>
        /// 登录管理员（Cookie：AdminName、AdminPwd）是否拥有该权限
        /// </summary>
        public bool ChkPermissions(string code)
        {
            HttpCookieCollection cookies = HttpContext.Current.Request.Cookies;
            if (cookies["AdminName"] == null || cookies["AdminPwd"] == null)
            {
                return false;
            }
            DataTable dt = DBHelper.Query("select Permissions from ZL_Admin where AdminName=@p0 and AdminPassword=@p1", cookies["AdminName"].Value, cookies["AdminPwd"].Value);
            // Wrapping both sides in commas makes the match whole-item: with Permissions "a,bc",
            // code "b" looks for ",b," in ",a,bc," and fails, while "bc" matches. Only the first
            // returned row is checked.
            return dt.Rows.Count > 0 && ("," + dt.Rows[0][0] + ",").Contains("," + code + ",");
        }
    }

    public class M_ModelInfo
    {
        public string ModelName = "";
        public string TableName = "";
    }

    public class B_Model
    {
        public M_ModelInfo GetModelById(int id)
        {
            M_ModelInfo info = new M_ModelInfo();
            DataTable dt = DBHelper.Query("select ModelName,TableName from ZL_Model where ModelID=@p0", id);
            // When no model matches, the returned object keeps its empty strings rather than being
            // null.
            if (dt.Rows.Count > 0)
            {
                info.ModelName = dt.Rows[0]["ModelName"].ToString();
                info.TableName = dt.Rows[0]["TableName"].ToString();
            }
            return info;
        }
    }

    public class B_ModelField
    {
        public DataSet GetModelFieldList(int modelId)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(DBHelper.Query("select FieldName,FieldAlias from ZL_ModelField where ModelID=@p0", modelId));
            return ds;
        }

        public DataTable SelectTableName(string table, string where)
        {
            // The where text is appended after a space, so it must carry its own "where" keyword,
            // or be empty to return every row.
            return DBHelper.Query("select * from " + table + " " + where);
        }
    }

    public class B_User
    {
        /// <summary>
        /// 审核（status为1，Status=99）或取消审核（status为0，Status=0）ids所列黄页用户；无此ID时返回false
        /// </summary>
        public bool Audit(string ids, int status, int type)
        {
            // Matches each row whose ID is in the comma list: ids "3,12" becomes ",3,12,", so row
            // 12 tests like '%,12,%' and succeeds, while row 1 tests '%,1,%' and fails. Any status
            // other than 1 writes 0.
            return DBHelper.Execute("update ZL_Pagereg set Status=@p0 where ','||@p1||',' like '%,'||ID||',%'", status == 1 ? 99 : 0, ids) > 0;
        }
    }

    public class B_Content
    {
        /// <summary>
        /// 删除内容：ZL_CommonModel、模型表及黄页注册中的记录
        /// </summary>
        public void DelContent(int generalId)
        {
            DataTable dt = DBHelper.Query("select TableName,ItemID from ZL_CommonModel where GeneralID=@p0", generalId);
            if (dt.Rows.Count > 0)
            {
                // @p0 is generalId and @p1 is ItemID, so the model-table row is deleted by ItemID
                // while ZL_CommonModel and ZL_Pagereg rows are deleted by generalId, all in one
                // command text.
                DBHelper.Execute("delete from " + dt.Rows[0]["TableName"] + " where ID=@p1;delete from ZL_CommonModel where GeneralID=@p0;delete from ZL_Pagereg where ID=@p0", generalId, dt.Rows[0]["ItemID"]);
            }
        }
    }

    public class B_Group
    {
    }
}
