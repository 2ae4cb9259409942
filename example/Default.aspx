<%@ Page Language="C#" %>
<%@ Import Namespace="Melnovel.UILibrary" %>
<script runat="server">
	// Runs on postbacks too: the form is loaded again so that its button's click fires.
	protected void Page_Load(object sender, EventArgs e)
	{
		Hashtable source = new Hashtable();
		source.Add("City", new String[] { "Oslo", "Rome", "Lima" });
		Hashtable data = new Hashtable();
		data.Add("Name", "Ann");
		data.Add("City", "Rome");
		data.Add("Note", "Likes tea");
		FormLoadUtils.LoadUI(Page, Holder, "Form.ascx", OnSave, FormLoadUtils.TransitionType(Request["type"]), source, data);
	}

	void OnSave(Hashtable dataList, UIType type)
	{
		Result.Text = type.ToString();
		foreach (DictionaryEntry entry in dataList)
			Result.Text += " " + entry.Key + "=[" + Server.HtmlEncode((String)entry.Value) + "]";
	}
</script>
<html>
<body>
	<form runat="server">
		<asp:PlaceHolder ID="Holder" runat="server" />
		<p><asp:Label ID="Result" runat="server" /></p>
	</form>
</body>
</html>
