using System;
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Xunit;

namespace Melnovel.UILibrary.Tests
{
	/// <summary>
	/// A form as a site writes one: it derives from UI and calls the protected members from inside.
	/// </summary>
	public class TestForm : UI
	{
		/// <summary>
		/// The IDs are the keys the utilities match in the hashtables.
		/// </summary>
		public TextBox Name = new TextBox { ID = "Name" };
		public DropDownList City = new DropDownList { ID = "City" };
		public HtmlTextArea Note = new HtmlTextArea { ID = "Note" };
		public Button Save = new Button { ID = "Save" };
		public Label Caption = new Label { ID = "Caption" };
		public Panel Box = new Panel { ID = "Box" };
		/// <summary>
		/// Inner sits inside Box so the tests cover nested lookup.
		/// </summary>
		public TextBox Inner = new TextBox { ID = "Inner" };

		public TestForm()
		{
			Controls.Add(Name);
			Controls.Add(City);
			Controls.Add(Note);
			Controls.Add(Save);
			Controls.Add(Caption);
			Controls.Add(Box);
			Box.Controls.Add(Inner);
		}

		/// <summary>
		/// These two wrappers only expose the protected members to the tests.
		/// </summary>
		public void Submit()
		{
			ExecActionEvent();
		}

		public void RunPageLoad()
		{
			Page_Load(this, EventArgs.Empty);
		}
	}

	public class FormTests
	{
		static readonly String[] Cities = { "Oslo", "Rome" };

		[Theory]
		[InlineData("n", UIType.New)]
		[InlineData("V", UIType.View)]
		[InlineData("m", UIType.Modify)]
		[InlineData(null, UIType.View)]
		[InlineData("X", UIType.View)]
		public void TransitionTypeReadsCodesInAnyCase(String code, UIType expected)
		{
			Assert.Equal(expected, FormLoadUtils.TransitionType(code));
		}

		[Fact]
		public void SubmitHandsTheValuesByIdAndTheMode()
		{
			TestForm form = new TestForm { Type = UIType.Modify };
			form.City.Items.Add("Oslo");
			form.City.Items.Add("Rome");
			form.Name.Text = "Ann";
			form.City.SelectedValue = "Rome";
			form.Note.Value = "hi";
			form.Inner.Text = "deep";
			// A list without an ID, the label, the panel and the button are all absent from the
			// expected data.
			form.Box.Controls.Add(new DropDownList());
			Hashtable got = null;
			// Starting at New proves the handler really received Modify.
			UIType mode = UIType.New;
			form.ActionEvent += delegate(Hashtable data, UIType type) { got = data; mode = type; };
			form.Submit();
			Assert.Equal(UIType.Modify, mode);
			Assert.Equal(new Hashtable { { "Name", "Ann" }, { "City", "Rome" }, { "Note", "hi" }, { "Inner", "deep" } }, got);
		}

		[Fact]
		public void SubmitWithoutOrAfterRemovingAHandlerCallsNone()
		{
			TestForm form = new TestForm();
			// Submitting with no handler must not throw.
			form.Submit();
			int calls = 0;
			ActivityEventHandler handler = delegate { calls++; };
			form.ActionEvent += handler;
			form.ActionEvent -= handler;
			form.Submit();
			Assert.Equal(0, calls);
		}

		[Fact]
		public void Data2UIFillsMatchingIdsNestedTooAndLeavesTheRest()
		{
			TestForm form = new TestForm();
			// City needs its options before Data2UI can select Rome.
			FormConvertUtils.InitDropDownList(form, new Hashtable { { "City", Cities } });
			TextBox noId = new TextBox { Text = "kept" };
			TextBox noKey = new TextBox { ID = "Other", Text = "kept" };
			form.Box.Controls.Add(noId);
			form.Controls.Add(noKey);
			FormConvertUtils.Data2UI(form, new Hashtable { { "Name", "Ann" }, { "City", "Rome" }, { "Note", "hi" }, { "Inner", "deep" } });
			Assert.Equal("Ann", form.Name.Text);
			Assert.Equal("Rome", form.City.SelectedValue);
			Assert.Equal("hi", form.Note.Value);
			Assert.Equal("deep", form.Inner.Text);
			Assert.Equal("kept", noId.Text);
			Assert.Equal("kept", noKey.Text);
		}

		[Fact]
		public void InitDropDownListBindsListsByIdNestedToo()
		{
			TestForm form = new TestForm();
			DropDownList deep = new DropDownList { ID = "Deep" };
			form.Box.Controls.Add(deep);
			form.Box.Controls.Add(new DropDownList());
			FormConvertUtils.InitDropDownList(form, new Hashtable { { "City", Cities }, { "Deep", new String[] { "x" } } });
			Assert.Equal("Rome", form.City.Items[1].Value);
			Assert.Equal("x", deep.Items[0].Value);
		}

		[Fact]
		public void InitUIControlLocksThenOpensNestedControlsToo()
		{
			TestForm form = new TestForm();
			FormConvertUtils.InitUIControl(form, false);
			Assert.False(form.Name.Enabled || form.City.Enabled || form.Save.Visible || form.Caption.Enabled);
			Assert.True(form.Note.Disabled);
			Assert.False(form.Inner.Enabled);
			FormConvertUtils.InitUIControl(form, true);
			Assert.True(form.Name.Enabled && form.City.Enabled && form.Save.Visible && form.Caption.Enabled && form.Inner.Enabled);
			Assert.False(form.Note.Disabled);
		}

		[Theory]
		[InlineData(UIType.View, false)]
		[InlineData((UIType)9, true)]
		public void PageLoadFillsTheFieldsThenRunsTheModeStep(UIType type, Boolean editable)
		{
			TestForm form = new TestForm { Type = type, IniSource = new Hashtable { { "City", Cities } } };
			form.IniData = new Hashtable { { "Name", "Ann" }, { "City", "Rome" } };
			form.RunPageLoad();
			Assert.Equal("Ann", form.Name.Text);
			Assert.Equal("Rome", form.City.SelectedValue);
			Assert.Equal(editable, form.Name.Enabled);
			Assert.Equal(editable, form.Save.Visible);
		}

		[Fact]
		public void BadInputThrows()
		{
			TestForm form = new TestForm();
			// A second control with ID Name makes UI2Data throw ArgumentException.
			form.Box.Controls.Add(new TextBox { ID = "Name" });
			Assert.Throws<ArgumentException>(() => FormConvertUtils.UI2Data(form, new Hashtable()));
			// A plain string instead of an array throws InvalidCastException.
			Assert.Throws<InvalidCastException>(() => FormConvertUtils.InitDropDownList(form, new Hashtable { { "City", "Oslo" } }));
			Assert.Throws<NullReferenceException>(() => FormConvertUtils.Data2UI(form, new Hashtable { { "Name", null } }));
		}
	}
}
