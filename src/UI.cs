/*
 * Base user control for forms that open in new, view or modify mode. On Page_Load it fills
 * drop-downs from IniSource, copies IniData into controls by ID, then runs the virtual hook for
 * Type. Subclasses call ExecActionEvent to gather control values by ID and pass them, with Type,
 * to ActionEvent subscribers. Type, IniSource and IniData must be set before Page_Load, as LoadUI
 * does before adding the control.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Melnovel.UILibrary
{
	#region 委托
	public delegate void ActivityEventHandler(Hashtable dataList, UIType type);
	#endregion

	#region 页面类别
	/// <summary>
	/// 页面类别
	/// </summary>
	public enum UIType
	{
		/// <summary>
		/// 新增
		/// </summary>
		New = 1,
		/// <summary>
		/// 查看
		/// </summary>
		View = 2,
		/// <summary>
		/// 修改
		/// </summary>
		Modify = 3
	}
	#endregion

	/// <summary>
	/// 功能描述《UI类》
	/// </summary>
	public class UI:System.Web.UI.UserControl
	{
		public UI()
		{ }
		private ActivityEventHandler m_ActivityEvent;

		public event ActivityEventHandler ActionEvent
		{
			// Synchronized accessors lock on this instance, so concurrent subscribe and
			// unsubscribe calls are serialized.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_ActivityEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_ActivityEvent -= value;
			}
		}

		#region 属性
		/// <summary>
		/// Defaults to View, so a control whose Type is never set is shown read-only.
		/// </summary>
		private UIType type = UIType.View;
		/// <summary>
		/// Keys are drop-down IDs; each value must be a String[] because InitDropDownList casts it.
		/// </summary>
		private Hashtable iniSource;
		private Hashtable iniData;
		public UIType Type
		{
			get { return type; }
			set { type = value; }
		}
		public Hashtable IniSource
		{
			get { return iniSource; }
			set { iniSource = value; }
		}
		public Hashtable IniData
		{
			get { return iniData; }
			set { iniData = value; }
		}
		#endregion

		#region 方法
		protected virtual void Page_Load(object sender, EventArgs e)
		{
			InitPage();
		}
		/// <summary>
		/// 如表单类型为新增时所执行的操作
		/// </summary>
		protected virtual void UITypeIsNew()
		{
		}
		/// <summary>
		/// 如表单类型为查看时所执行的操作
		/// </summary>
		protected virtual void UITypeIsView()
		{
			// Passing false disables text boxes, drop-downs, text areas and labels and hides
			// buttons, nested controls too.
			FormConvertUtils.InitUIControl(this, false);
		}
		/// <summary>
		/// 如表单类型为修改时所执行的操作
		/// </summary>
		protected virtual void UITypeIsModify()
		{
		}
		#endregion

		#region 调用事件
		/// <summary>
		/// 调用事件
		/// </summary>
		protected void ExecActionEvent()
		{
			// A fresh table each call, because UI2Data uses Add, which throws if a key is already
			// present.
			Hashtable data = new Hashtable();
			FormConvertUtils.UI2Data(this, data);
			if (m_ActivityEvent != null)
				m_ActivityEvent(data, Type);
		}
		#endregion

		#region 私有方法
		/// <summary>
		///  加载页面所需内容
		/// </summary>
		private void InitPage()
		{
			Thread.Sleep(3000);
			#region 初始化下拉列表的数据
			// Lists are filled before Data2UI so setting SelectedValue can find a matching item.
			if (IniSource != null)
				FormConvertUtils.InitDropDownList(this, IniSource);
			#endregion

			#region 初始化控件数据
			if (IniData != null)
				FormConvertUtils.Data2UI(this, IniData);
			#endregion         
			//修改页面等等操作
			InitControl(Type);
		}
		/// <summary>
		/// 修改页面等等操作
		/// </summary>
		/// <param name="type"></param>
		private void InitControl(UIType type)
		{
			// An undefined UIType value matches no case, so no hook runs.
			switch (type)
			{
				case UIType.New:
					UITypeIsNew();
					break;
				case UIType.View:
					UITypeIsView();
					break;
				case UIType.Modify:
					UITypeIsModify();
					break;
			}
		}
		#endregion
	}
}
