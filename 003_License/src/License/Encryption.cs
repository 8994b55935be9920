/*
 * Converts license keys to and from RSA ciphertext. RSAEncrypt turns the key into UTF-16 bytes,
 * encrypts them with a built-in public key and returns Base64. RSADecrypt reverses this with the
 * matching private key parameters. Both use PKCS#1 v1.5 padding rather than OAEP, so output from
 * RSAEncrypt can only be read by RSADecrypt with the same setting.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace License
{
	/// <summary>
	/// Implement a helper class to encrypt and decrypt the license key with RSACryptoServiceProvider
	/// </summary>
	public class Encryption
	{
		public static string RSAEncrypt(string sLicensekey)
		{
			bool fOAEP = false;
			try
			{
				byte[] mybyte;
				string sXmlPublicKey = "<RSAKeyValue>" +
					"<Modulus>x18kMTycrR3UFJDV6e4n1lqXC8aVNgi9/oHmSuDHtH6sCnPFwc7nQe14" +
					"jbuG0l9TnHRJ2AFSPwPvXWqDBKDHIobNAWCt0VfP+5XbjZsx/DAN8/GrGniyQ+ZB" +
					"5n1wNk5pDOS8zDmxWB2dIDPelB75o0yZxjFx4amOyHJ3M9tfUrE=</Modulus>" +
					"<Exponent>AQAB</Exponent></RSAKeyValue>";
				RSACryptoServiceProvider eRSA = new RSACryptoServiceProvider();
				mybyte = (new UnicodeEncoding()).GetBytes(sLicensekey);
				eRSA.FromXmlString(sXmlPublicKey);
				// The ciphertext length equals the modulus size. If a CryptographicException
				// occurs, such as when the key is too long for one RSA block, the caller gets an
				// empty string instead of an exception.
				return Convert.ToBase64String(eRSA.Encrypt(mybyte, fOAEP));
			}
			catch (CryptographicException)
			{
				return ""; 
			}
		}

		public static string RSADecrypt(string sLicensekey)
		{
			bool fOAEP = false;
			try
			{
				byte[] mybyte;
				string sXmlPublicKey = "<RSAKeyValue>" +
						"<Modulus>x18kMTycrR3UFJDV6e4n1lqXC8aVNgi9/oHmSuDHtH6sCnPFwc7nQe14" +
						"jbuG0l9TnHRJ2AFSPwPvXWqDBKDHIobNAWCt0VfP+5XbjZsx/DAN8/GrGniyQ+ZB" +
						"5n1wNk5pDOS8zDmxWB2dIDPelB75o0yZxjFx4amOyHJ3M9tfUrE=</Modulus>" +
						"<Exponent>AQAB</Exponent><P>" +
						"YOUR_RSA_P_HERE</P>" +
						"<Q>" +
						"YOUR_RSA_Q_HERE</Q>" +
						"<DP>" +
						"YOUR_RSA_DP_HERE</DP>" +
						"<DQ>" +
						"YOUR_RSA_DQ_HERE</DQ>" +
						"<InverseQ>" +
						"YOUR_RSA_INVERSEQ_HERE</InverseQ>" +
						"<D>" +
						"YOUR_RSA_D_HERE</D></RSAKeyValue>";

				CspParameters csp = new CspParameters();
				// Keeps the key container in the computer's key store rather than the current
				// user's.
				csp.Flags = CspProviderFlags.UseMachineKeyStore;
				RSACryptoServiceProvider eRSA = new RSACryptoServiceProvider(csp);

				eRSA.FromXmlString(sXmlPublicKey);
				mybyte = Convert.FromBase64String(sLicensekey);
				return System.Text.Encoding.Unicode.GetString(eRSA.Decrypt(mybyte, fOAEP));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
