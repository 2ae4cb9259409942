<%@ Control Language="C#" Inherits="Melnovel.UILibrary.UI" %>
<asp:TextBox ID="Name" runat="server" />
<asp:DropDownList ID="City" runat="server" />
<textarea id="Note" runat="server"></textarea>
<asp:Button ID="Save" runat="server" Text="Save" OnClick="Save_Click" />
<script runat="server">
	void Save_Click(object sender, EventArgs e)
	{
		ExecActionEvent();
	}
</script>
