using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Threading;

namespace Melnovel.UILibrary
{
	/// <summary>
	/// 加载页面类
	/// </summary>
	public class FormLoadUtils
	{
		public FormLoadUtils()
		{
		}

		#region 加载WEB页面
		/// <summary>
		/// 加载WEB对应UI页面
		/// </summary>
		/// <param name="pg">页面所在的.cs类</param>
		/// <param name="ph"></param>
		/// <param name="uiPath">页面的路径</param>
		/// <param name="act">传输数据的方法：UI.ActionEvent</param>
		/// <param name="type">页面种类：N:新增 V:查看 M:修改</param>
		/// <param name="source">页面所需动态数据</param>
		/// <param name="data">页面所需的数据</param>
		public static void LoadUI(Page pg, PlaceHolder ph, string uiPath, ActivityEventHandler act, UIType type, Hashtable source, Hashtable data)
		{
			UI ui = (UI)pg.LoadControl(uiPath);
			// The handler has to be attached before the control is added to the page, because
			// Page_Load may raise the event.
			ui.ActionEvent += new ActivityEventHandler(act);
			ui.Type = type;
			ui.IniSource = source;
			ui.IniData = data; 
			// Type, source and data are set first, because adding the control can run its
			// Page_Load, which reads them.
			ph.Controls.Add(ui);
			Thread.Sleep(3000);
		}
		#endregion

		#region 转换页面类型
		/// <summary>
		/// 转换页面类型
		/// </summary>
		/// <param name="type">页面种类：N:新增 V:查看 M:修改</param>
		/// <returns></returns>
		public static UIType TransitionType(String type)
		{
			// A null, unknown or empty code yields View, the read-only mode.
			if (type == null)
				return UIType.View;
			// Matching ignores case, so "n" and "N" both give New.
			switch (type.ToUpper())
			{
				case "N":
					return UIType.New;
				case "V":
					return UIType.View;
				case "M":
					return UIType.Modify;
			}
			return UIType.View;
		}
		#endregion
	}
}
