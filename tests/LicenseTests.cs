/*
 * Checks the licence helpers: number strings keep the last digits and zero-pad, encryption yields
 * one block or an empty string, decryption throws, and the licence cache holds one key a type.
 */
using System;
using License;
using Xunit;

namespace Tests
{
	public class LicenseTests
	{
		[Fact]
		public void CreateNumberStringKeepsTheLastDigitsAndPads()
		{
			Assert.Equal("345", NumberDisplay.CreateNumberString(12345, 3, true));
			// 7 has one digit, so two leading zeros pad it to 3.
			Assert.Equal("007", NumberDisplay.CreateNumberString(7, 3, true));
			Assert.Equal("2B", NumberDisplay.CreateNumberString(0x1A2B, 2, false));
		}

		[Fact]
		public void RSAEncryptGivesOneBlockOrNothing()
		{
			// 58 characters fit one 128-byte block, as from a 1024-bit key; 59 do not, and the
			// result is an empty string rather than an exception.
			Assert.Equal(128, Convert.FromBase64String(Encryption.RSAEncrypt(new string('K', 58))).Length);
			Assert.Equal("", Encryption.RSAEncrypt(new string('K', 59)));
		}

		[Fact]
		public void RSADecryptRefusesWithoutThePrivateKey()
		{
			Assert.ThrowsAny<Exception>(() => Encryption.RSADecrypt(Encryption.RSAEncrypt("SMART-DATE-PICKER")));
		}

		[Fact]
		public void RsaLicenseCacheKeepsOneLicenseAType()
		{
			RsaLicenseCache oCache = new RsaLicenseCache();
			oCache.AddLicense(typeof(SmartControls.SmartDatePicker), "KEY");
			Assert.Equal("KEY", oCache.GetLicense(typeof(SmartControls.SmartDatePicker)));
			Assert.Throws<ArgumentException>(() => oCache.AddLicense(typeof(SmartControls.SmartDatePicker), "OTHER"));
			oCache.RemoveLicense(typeof(SmartControls.SmartDatePicker));
			Assert.Null(oCache.GetLicense(typeof(SmartControls.SmartDatePicker)));
		}
	}
}
