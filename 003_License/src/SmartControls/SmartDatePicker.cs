using System.ComponentModel;
using System.Web.UI.WebControls;

namespace SmartControls
{
	/// <summary>
	/// A date picker: a text box with a calendar image button beside it. Its design-time view is
	/// Designer.DatePickerDesigner.
	/// </summary>
	[Designer(typeof(Designer.DatePickerDesigner))]
	public class SmartDatePicker : WebControl
	{
		public Unit TextBoxWidth
		{
			get{ return oTextBoxWidth; }
			set{ oTextBoxWidth = value; }
		}

		public Unit ButtonWidth
		{
			get{ return oButtonWidth; }
			set{ oButtonWidth = value; }
		}

		public Unit TextBoxHeight
		{
			get{ return oTextBoxHeight; }
			set{ oTextBoxHeight = value; }
		}

		public Unit ButtonHeight
		{
			get{ return oButtonHeight; }
			set{ oButtonHeight = value; }
		}

		/// <summary>
		/// The directory of the button's image, with its trailing separator.
		/// </summary>
		public string ImageDirectoryUrl
		{
			get{ return sImageDirectoryUrl; }
			set{ sImageDirectoryUrl = value; }
		}

		public string CalendarButtonImageName
		{
			get{ return sCalendarButtonImageName; }
			set{ sCalendarButtonImageName = value; }
		}

		private Unit oTextBoxWidth;
		private Unit oButtonWidth;
		private Unit oTextBoxHeight;
		private Unit oButtonHeight;
		private string sImageDirectoryUrl = "";
		private string sCalendarButtonImageName = "";
	}
}
