/*
 * Builds a SmartDatePicker with fixed sizes and an image path, prints the HTML its designer
 * renders and its width, then prints sample outputs of the licence helpers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace Example
{
	/// <summary>
	/// Shows a SmartDatePicker as a designer host does, then the licence helpers. Run it inside
	/// the Visual Studio stand-in, which supplies the design surface.
	/// </summary>
	public class Example
	{
		static void Main()
		{
			SmartControls.SmartDatePicker oDatePicker = new SmartControls.SmartDatePicker();
			oDatePicker.TextBoxWidth = Unit.Pixel(120);
			oDatePicker.TextBoxHeight = Unit.Pixel(20);
			oDatePicker.ButtonWidth = Unit.Pixel(24);
			oDatePicker.ButtonHeight = Unit.Pixel(20);
			oDatePicker.ImageDirectoryUrl = "images/";
			oDatePicker.CalendarButtonImageName = "calendar.gif";

			ControlDesigner oDesigner = (ControlDesigner)TypeDescriptor.CreateDesigner(oDatePicker, typeof(IDesigner));
			oDesigner.Initialize(oDatePicker);
			Console.WriteLine(oDesigner.GetDesignTimeHtml());
			// As the tests check, the designer sets Width to text box plus button width: 120 + 24
			// = 144 pixels.
			Console.WriteLine("Width: " + oDatePicker.Width);

			// Only the last digits are kept: 12345 gives 345 in decimal and 0x1A2B gives 2B in
			// hex.
			Console.WriteLine("Decimal checksum 12345, 3 digits: " + License.NumberDisplay.CreateNumberString(12345, 3, true));
			Console.WriteLine("Hex checksum 0x1A2B, 2 digits: " + License.NumberDisplay.CreateNumberString(0x1A2B, 2, false));
			string sEncrypted = License.Encryption.RSAEncrypt("SMART-DATE-PICKER");
			Console.WriteLine("RSAEncrypt: " + sEncrypted);
			try
			{
				Console.WriteLine("RSADecrypt: " + License.Encryption.RSADecrypt(sEncrypted));
			}
			catch(Exception oError)
			{
				// Decryption throws here, as the tests expect, so the error is printed instead.
				Console.WriteLine("RSADecrypt refuses: " + oError.GetType().Name + ": " + oError.Message);
			}
		}
	}
}
