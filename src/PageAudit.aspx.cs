/*
 * Lists registered yellow-page records from ZL_Pagereg for an admin, ten per page, filtered by
 * model, by a keyword on one model field or the user name, and by a status quick-filter. Page_Load
 * checks the "PageAudit" permission, merges filter values from the posted form with those carried
 * in the query string, builds a where clause, binds a PagedDataSource and writes paging links that
 * repeat the filters. The same method also acts on a "menu" query value to audit, un-audit or
 * delete one record. Button2_Click applies the same three actions to the checked ids, which
 * JoinIds first reduces to positive integers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using ZoomLa.BLL;
using ZoomLa.Common;

public partial class manage_Page_PageAudit : CustomerPageAction
{
    /// <summary>
    /// Business-layer helpers built per request; bll serves both the model field list and the raw
    /// SelectTableName queries used for every listing and lookup below.
    /// </summary>
    protected B_ModelField bll = new B_ModelField();
    protected B_User ull = new B_User();
    protected B_Group gll = new B_Group();
    protected B_Content cll = new B_Content();
    protected B_Model mll = new B_Model();

    protected void Page_Load(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
        if (!badmin.ChkPermissions("PageAudit"))
            ZoomLa.Common.function.WriteErrMsg("没有权限进行此项操作");
		Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "I/Main.aspx'>工作台</a></li><li><a href='PageManage.aspx'>企业黄页</a></li><li><a href='PageManage.aspx'>黄页管理</a></li><li class='active'>黄页用户列表</li>" + Call.GetHelp(87));
        //查询条件
        string KeyWord = DataSecurity.FilterBadChar(Request.Form["keyword"]);      //查询的关键词，显示查询的关键词
        string ModeFileds = DataSecurity.FilterBadChar(Request.Form[modefileds.UniqueID]); //查询的条件
        // When the form has no field choice, as on a GET from a paging link, the field carried in
        // formodefileds is used so the search survives paging.
        string HideModel = DataSecurity.FilterBadChar(Request.QueryString["formodefileds"]); //分页时重复查询条件
        if (ModeFileds == "" && HideModel != "")
        {
            ModeFileds = HideModel;
        }
        if (string.IsNullOrEmpty(KeyWord))
        {
            KeyWord = DataSecurity.FilterBadChar(Request.QueryString["keytxt"]);
        }

        //分页
        int CurrentPage;   //接收当前页
        // A page picked in DropDownList1 wins over the query string; Convert.ToInt32 of a missing
        // value gives 0, which the next check turns into page 1.
        if (Request.Form[DropDownList1.UniqueID] != null)
        {
            CurrentPage = Convert.ToInt32(Request.Form[DropDownList1.UniqueID]);   //手动分页
        }
        else
        {
            CurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (CurrentPage <= 0) { CurrentPage = 1; }
        //顶部下拉搜索
        int quicksouchs = DataConverter.CLng(Request.Form[this.quicksouch.UniqueID]);
        int quicksouch = DataConverter.CLng(Request.QueryString["quicksouch"]);
        int ModelID = DataConverter.CLng(Request.QueryString["ModelID"]);
        // Merges the posted and query quick-filter values: form 0 with query 2 gives 2, form -1
        // gives 0, form 3 with query -1 gives 0, and form 3 with query 0 keeps 3.
        if (quicksouchs == 0 && quicksouch > 0)
        {
            quicksouchs = quicksouch;
        }
        else if (quicksouchs <= 0)
        {
            quicksouchs = 0;
        }
        else if (quicksouchs > 0 && quicksouch < 0)
        {
            quicksouchs = 0;
        }
        // Written back so the next postback posts the same filter.
        this.quicksouch.Text = quicksouchs.ToString();
        string wherestr = string.Empty;

        //有模型用户就自动获取modelID
        if (DataConverter.CLng(modelids.Value) > 0 && ModelID == 0)
        {
            ModelID = DataConverter.CLng(modelids.Value);
        }
        if (ModelID > 0)
        {
            modelids.Value = ModelID.ToString();
            wherestr = " and ModelID=" + ModelID;
            usertype.Text = "当前所浏览：[" + mll.GetModelById(ModelID).ModelName + "]";
            // Model fields are added only on first load; view state keeps the list afterwards, so
            // adding them again would duplicate items.
            if (!Page.IsPostBack)
            {
                DataTable modfiledtable = bll.GetModelFieldList(ModelID).Tables[0];
                for (int i = 0; i < modfiledtable.Rows.Count; i++)
                {
                    modefileds.Items.Add(new ListItem(modfiledtable.Rows[i]["FieldAlias"].ToString(), modfiledtable.Rows[i]["FieldName"].ToString()));
                }
            }
        }
        else
        {
            usertype.Text = "当前所浏览：[所有黄页用户]";
        }
        //加载操作下拉信息
        if (!Page.IsPostBack)
        {
            // Inserting at 0 and 1 after the model fields were added puts the placeholder and
            // UserName ahead of them.
            modefileds.Items.Insert(0, new ListItem("请选择条件", ""));
            modefileds.Items.Insert(1, new ListItem("用户名", "UserName"));
            modefileds.Text = ModeFileds;
        }
        //开始组合查询条件
        string tempwherestr = "";
        // The field name must look like a plain identifier because it is placed into the SQL text
        // as a column name, not as a quoted value.
        if (!string.IsNullOrEmpty(KeyWord) && !string.IsNullOrEmpty(ModeFileds) && Regex.IsMatch(ModeFileds, "^[A-Za-z_][A-Za-z0-9_]*$"))
        {
            // Doubling single quotes keeps the keyword inside its SQL string literal.
            string SqlKeyWord = KeyWord.Replace("'", "''");
            if (ModeFileds != "UserName")
            {
                // Other fields are searched in the model's own table, and only rows whose InfoID
                // is among the matching IDs are kept.
                tempwherestr = " and InfoID in (select ID from " + mll.GetModelById(ModelID).TableName + " where " + ModeFileds + " like '%" + SqlKeyWord + "%')";
            }
            else
            {
                tempwherestr = " and UserName like '%" + SqlKeyWord + "%'";
            }
        }
        wherestr += tempwherestr;
        DataTable dt;
        // Cases 1 and default give the same query; 2 keeps rows whose Status is not 99 and 3 keeps
        // only Status 99.
        switch (quicksouchs)
        {
            case 1:
                dt = bll.SelectTableName("ZL_Pagereg", "where TableName like 'ZL_Reg_%'" + wherestr + " order by CreationTime desc,InfoID desc");
                break;
            case 2: dt = bll.SelectTableName("ZL_Pagereg", "where Status<>99 and TableName like 'ZL_Reg_%'" + wherestr + " order by CreationTime desc,InfoID desc");
                break;
            case 3: dt = bll.SelectTableName("ZL_Pagereg", "where Status=99 and TableName like 'ZL_Reg_%'" + wherestr + " order by CreationTime desc,InfoID desc");
                break;
            default: dt = bll.SelectTableName("ZL_Pagereg", "where TableName like 'ZL_Reg_%'" + wherestr + " order by CreationTime desc,InfoID desc");
                break;
        }
        PagedDataSource pdssoft = new PagedDataSource();
        pdssoft.DataSource = dt.DefaultView;
        pdssoft.AllowPaging = true;
        pdssoft.PageSize = 10;
        // PagedDataSource indexes pages from zero while CurrentPage starts at 1.
        pdssoft.CurrentPageIndex = CurrentPage - 1;
        Pagetable.DataSource = pdssoft;
        Pagetable.DataBind();
        // Counts all matching rows, not just those on the current page.
        Allnum.Text = dt.DefaultView.Count.ToString();
        int Pagecount;     //总页数
        int PageUp;        //上一页
        int PageDown;      //下一页
        Pagecount = pdssoft.PageCount;
        PageUp = CurrentPage - 1;
        PageDown = CurrentPage + 1;
        // With 25 rows PageCount is 3: on page 3 PageDown stays 3 and Next is disabled; on page 1
        // PageUp is 0 and Previous is disabled.
        if (Pagecount <= CurrentPage) { PageDown = Pagecount; Downpage.Enabled = false; } else { Downpage.Enabled = true; }  //当前页等于或大于总页数，则下一页按钮不可点
        if (PageUp <= 0) { PageUp = 0; Uppage.Enabled = false; } else { Uppage.Enabled = true; }                              //上一页页码小于或=0，则上一页按钮不可点
        // tempwherestr is reused here as the query-string suffix that carries the model and the
        // URL-encoded keyword.
        tempwherestr = "&ModelID=" + ModelID + (!string.IsNullOrEmpty(KeyWord) ? "&keytxt=" + HttpUtility.UrlEncode(KeyWord) : "");
        Toppage.Text = "<a href=?Currentpage=0&quicksouch=" + quicksouchs + "&formodefileds=" + ModeFileds + tempwherestr + ">首页</a>";
        Uppage.Text = "<a href=?Currentpage=" + PageUp.ToString() + "&quicksouch=" + quicksouchs + "&formodefileds=" + ModeFileds + tempwherestr + ">上一页</a>";
        Downpage.Text = "<a href=?Currentpage=" + PageDown.ToString() + "&quicksouch=" + quicksouchs + "&formodefileds=" + ModeFileds + tempwherestr + ">下一页</a>";
        Endpage.Text = "<a href=?Currentpage=" + Pagecount.ToString() + "&quicksouch=" + quicksouchs + "&formodefileds=" + ModeFileds + tempwherestr + ">尾页</a>";
        Nowpage.Text = CurrentPage.ToString();              //当前页
        Allpage.Text = Pagecount.ToString();                //总页数
        //手动选择页
        if (!Page.IsPostBack)
        {
            // The page picker gets items 1 to Pagecount once; on postbacks the first-load count
            // stays.
            for (int i = 1; i <= Pagecount; i++)
            {
                DropDownList1.Items.Add(i.ToString());
            }
        }
        // Single-record actions come from links; they run after the list is bound, and audit and
        // cancel then redirect to the bare page.
        string operate = DataSecurity.FilterBadChar(Request.QueryString["menu"]);            //操作变量
        int TitleID = DataConverter.CLng(Request.QueryString["id"]);                         //链接过来的Id
        //点击审核
        if (operate == "Audit")
        {
            ull.Audit(TitleID.ToString(), 1, 0);
            Response.Redirect("PageAudit.aspx");
        }
        else if (operate == "cancel")
        {
            ull.Audit(TitleID.ToString(), 0, 0);
            Response.Redirect("PageAudit.aspx");
        }
        else if (operate == "del")
        {
            // The id is matched against GeneralID of a registration-table row in ZL_CommonModel;
            // when no row matches, DelContent receives 0.
            DataTable modeltable = bll.SelectTableName("ZL_CommonModel", "where GeneralID=" + TitleID + " and TableName like 'ZL_Reg_%'");
            int generalid = modeltable.Rows.Count > 0 ? DataConverter.CLng(modeltable.Rows[0]["GeneralID"]) : 0;
            cll.DelContent(generalid);
            Response.Write("<script language=javascript>alert('操作成功!');location.href='PageAudit.aspx';</script>");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Item holds the checked row values, cleaned by JoinIds.
        string ids = JoinIds(Request.Form["Item"]);
        int mode = DataConverter.CLng(Request.Form["act"]);

        // Nothing is written when no valid id was checked or act is not positive.
        if (!string.IsNullOrEmpty(ids) && mode > 0)
        {
            if (mode == 1)
            {
                if (ull.Audit(ids, 1, 0))
                {
                    Response.Write("<script language=javascript>alert('操作成功!');location.href='PageAudit.aspx';</script>");
                }
                else
                {
                    Response.Write("<script language=javascript>alert('操作失败!');location.href='PageAudit.aspx';</script>");
                }
            }
            else if (mode == 2)
            {
                //批量取消审核认证信息
                if (ull.Audit(ids, 0, 0))
                {
                    Response.Write("<script language=javascript>alert('操作成功!');location.href='PageAudit.aspx';</script>");
                }
                else
                {
                    Response.Write("<script language=javascript>alert('操作失败!');location.href='PageAudit.aspx';</script>");
                }
            }
            else if (mode == 3)
            {
                if (!string.IsNullOrEmpty(ids))
                {
                    int useridint = 0;
                    if (ids.IndexOf(",") > 0)//如果是多个用户ID
                    {
                        foreach (string userid in ids.Split(','))
                        {
                            useridint = DataConverter.CLng(userid);
                            cll.DelContent(useridint);
                        }
                        Response.Write("<script language=javascript>alert('操作成功!');location.href='PageAudit.aspx';</script>");
                    }
                    else
                    {
                        useridint = DataConverter.CLng(ids);
                        cll.DelContent(useridint);
                        Response.Write("<script language=javascript>alert('操作成功!');location.href='PageAudit.aspx';</script>");
                    }
                }
            }
            else
            {
                // Reached for any act value above 3.
                Response.Write("<script language=javascript>alert('请选择操作项');location.href='PageAudit.aspx';</script>");
            }
        }
    }
    /// <summary>
    /// Splits a comma list and keeps only ids that convert to a positive number, so "3,-2,7,0"
    /// becomes "3,7"; null or empty input gives "".
    /// </summary>
    private static string JoinIds(string ids)
    {
        if (string.IsNullOrEmpty(ids)) { return ""; }
        List<string> list = new List<string>();
        foreach (string s in ids.Split(','))
        {
            int id = DataConverter.CLng(s);
            if (id > 0) { list.Add(id.ToString()); }
        }
        return string.Join(",", list.ToArray());
    }
    /// <summary>
    /// Has no body, so this event changes nothing itself; the chosen page is read from
    /// DropDownList1 in Page_Load.
    /// </summary>
    protected void txtPage_TextChanged(object sender, EventArgs e)
    {

    }
}
