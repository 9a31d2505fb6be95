<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" CodeFile="PageAudit.aspx.cs" Inherits="manage_Page_PageAudit" Title="黄页用户列表" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:Label ID="usertype" runat="server" />
    <asp:DropDownList ID="quicksouch" runat="server" AutoPostBack="true">
        <asp:ListItem Value="0">快速查找</asp:ListItem>
        <asp:ListItem Value="1">所有黄页</asp:ListItem>
        <asp:ListItem Value="2">未审核</asp:ListItem>
        <asp:ListItem Value="3">已审核</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="modefileds" runat="server" />
    <input type="text" name="keyword" /> <input type="submit" value="搜索" />
    <asp:HiddenField ID="modelids" runat="server" />
    <table>
        <tr><th></th><th>ID</th><th>用户名</th><th>公司名称</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="Pagetable" runat="server">
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" name="Item" value="<%# Eval("ID") %>" /></td>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("UserName") %></td>
                    <td><%# Eval("CompanyName") %></td>
                    <td><%# Eval("Status").ToString() == "99" ? "已审核" : "未审核" %></td>
                    <td><a href="?menu=Audit&id=<%# Eval("ID") %>">审核</a> <a href="?menu=cancel&id=<%# Eval("ID") %>">取消审核</a> <a href="?menu=del&id=<%# Eval("ID") %>" onclick="return confirm('确定删除？');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    共 <asp:Label ID="Allnum" runat="server" /> 条
    <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Uppage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
    第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="Allpage" runat="server" /> 页
    转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" /> 页
    <select name="act">
        <option value="0">选择操作</option>
        <option value="1">批量审核</option>
        <option value="2">取消审核</option>
        <option value="3">批量删除</option>
    </select>
    <asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</asp:Content>
