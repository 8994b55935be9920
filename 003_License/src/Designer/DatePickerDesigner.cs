/*
 * Supplies the design-time view of a SmartControls.SmartDatePicker. The designer keeps its own
 * TextBox and ImageButton and copies the picker's sizes, enabled state and image path onto them.
 * It then renders both into a one-row HTML table. The picker's Width is recomputed as text box
 * width plus button width, both in Initialize and on every GetDesignTimeHtml call.
 */
using System.ComponentModel;
using System.Web.UI.Design;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Designer
{
	public class DatePickerDesigner : System.Web.UI.Design.ControlDesigner
	{   
		public override string GetDesignTimeHtml() 
		{       
			SmartControls.SmartDatePicker oDatePicker = (SmartControls.SmartDatePicker)Component;
			// Only the numeric values are added and their unit types are ignored: 100px and 20px
			// give "120", which Unit.Parse reads as 120 pixels.
			oDatePicker.Width=Unit.Parse("" + (oDatePicker.TextBoxWidth.Value + oDatePicker.ButtonWidth.Value));
			return RenderDatePicker(oDatePicker);
 		}   
		
		public override void Initialize(IComponent component) 
		{ 
			base.Initialize(component); 
			SmartControls.SmartDatePicker oDatePicker = (SmartControls.SmartDatePicker)component; 
			oTextBox.Width = oDatePicker.TextBoxWidth;
			oButton.Width = oDatePicker.ButtonWidth;
			oTextBox.Style.Add("border", "1 solid #a0a0a0");
			oDatePicker.Width=Unit.Parse("" + (oDatePicker.TextBoxWidth.Value + oDatePicker.ButtonWidth.Value));
		}   

		/// <summary>
		/// Resizing is turned off because the width is always derived from the text box and button
		/// widths.
		/// </summary>
		public override bool AllowResize 
		{ 
			get{ return false; } 
		}

		private string RenderDatePicker(SmartControls.SmartDatePicker oDatePicker)
		{
			oTextBox.Height = oDatePicker.TextBoxHeight;
			oTextBox.Width = oDatePicker.TextBoxWidth;
			oButton.Height = oDatePicker.ButtonHeight;
			oButton.Width = oDatePicker.ButtonWidth;

			oTextBox.Enabled = oDatePicker.Enabled;
			oButton.Enabled = oDatePicker.Enabled;
			oButton.ImageUrl = oDatePicker.ImageDirectoryUrl + oDatePicker.CalendarButtonImageName;
	
			StringBuilder oStringBuilder = new StringBuilder();
			HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(new System.IO.StringWriter(oStringBuilder));
			oHtmlTextWriter.Write("<TABLE border=0 cellpadding=0 cellspacing=0><tr><td>");
			oTextBox.RenderControl(oHtmlTextWriter);
			oHtmlTextWriter.Write("</td><td>");
			oButton.RenderControl(oHtmlTextWriter);
			oHtmlTextWriter.Write("</td></tr></TABLE>");

			return oStringBuilder.ToString();
		}

		private TextBox oTextBox = new TextBox();
		private ImageButton oButton = new ImageButton(); 
	}
}
