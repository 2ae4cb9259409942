using System;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Melnovel.UILibrary
{
	/// <summary>
	/// 表单操作工具类
	/// </summary>
	public class FormConvertUtils
	{
		public FormConvertUtils()
		{
		}

		/// <summary>
		/// 解析界面数据到Hashtable
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="ht"></param>
		public static void UI2Data(Object obj, Hashtable ht)
		{
			foreach (Control c in (obj as Control).Controls)
			{
				// A control without an ID has no key, so it is skipped; its children are still read.
				if (c.ID != null && c is TextBox)
				{
					// Hashtable.Add throws on a duplicate key, so every collected control needs a
					// distinct ID across the whole tree.
					ht.Add(c.ID, (c as TextBox).Text);
				}
				else if (c.ID != null && c is DropDownList)
				{
					ht.Add(c.ID, (c as DropDownList).SelectedValue);
				}
				else if (c.ID != null && c is HtmlTextArea)
				{
					ht.Add(c.ID, (c as HtmlTextArea).Value);
				}
				// Recursion also reads controls nested inside other containers.
				UI2Data(c, ht);
			}
		}

		/// <summary>
		/// 把对应数据解析到控件上
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="ht"></param>
		public static void Data2UI(Object obj, Hashtable ht)
		{
			String value = String.Empty;
			foreach (Control c in (obj as Control).Controls)
			{
				// Controls without an ID are skipped, but their children are still visited below.
				if (c.ID != null && ht.ContainsKey(c.ID))
				{
					// A null entry for a matching ID throws here.
					value = ht[c.ID].ToString();
					if (c is TextBox)
					{
						(c as TextBox).Text = value;
					}
					else if (c is DropDownList)
					{
						(c as DropDownList).SelectedValue = value;
					}
					else if (c is HtmlTextArea)
					{
						(c as HtmlTextArea).Value = value;
					}
				}
				Data2UI(c, ht);
			}
		}
		/// <summary>
		/// 把下拉列表数据解析到控件上
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="ht"></param>
		public static void InitDropDownList(Object obj, Hashtable ht)
		{
			foreach (Control c in (obj as Control).Controls)
			{
				if (c is DropDownList)
				{
					// Each entry must hold a String array; any other type makes the cast below
					// throw.
					if (c.ID != null && ht.ContainsKey(c.ID))
					{
						(c as DropDownList).DataSource = (String[])ht[c.ID];
						(c as DropDownList).DataBind();
					}

				}
				InitDropDownList(c, ht);
			}
		}
		/// <summary>
		/// 是否放开控件权限
		/// </summary>
		/// <param name="obj">web对象</param>
		/// <param name="sign">1:放开,0:不放开</param>
		public static void InitUIControl(Object obj, Boolean sign)
		{
			foreach (Control c in (obj as Control).Controls)
			{
				if (c is TextBox)
				{
					(c as TextBox).Enabled = sign;
				}
				else if (c is DropDownList)
				{
					(c as DropDownList).Enabled = sign;
				}
				else if (c is HtmlTextArea)
				{
					(c as HtmlTextArea).Disabled = !sign;
				}
				else if (c is Button)
				{
					(c as Button).Visible = sign;
				}
				else if (c is Label)
				{
					(c as Label).Enabled = sign;
				}
				// Recursion also changes controls nested inside other containers.
				InitUIControl(c, sign);
			}

		}
	}
}
