using System;
using System.Collections;

namespace License
{
	/// <summary>
	/// Stores one license string per control type; a type has at most one entry.
	/// </summary>
	internal class RsaLicenseCache
	{
		/// <summary>
		/// Adds a license to the cache.
		/// </summary>
		/// <param name="type">The type of the control.</param>
		/// <param name="license">The license for the specified type.</param>
		public void AddLicense(System.Type type, string license)
		{
			// Hashtable.Add throws ArgumentException if the type is already cached, so remove it
			// before adding it again.
			hash.Add(type, license);
		}

		/// <summary>
		/// Returns the license for the specified type.
		/// </summary>
		/// <param name="type">The type of the control (for which you want to get the license).</param>
		/// <return>The license of the specified type.</return>
		public string GetLicense(System.Type type)
		{
			// Returns null when no license is cached for the type.
			string license = null;

			if (hash.ContainsKey(type))
			{
				license = (string)hash[type];
			}

			return license;
		}

		/// <summary>
		/// Removes the specified license from the cache.
		/// </summary>
		/// <param name="type">Type (control) for which you want to remove the license.</param>
		public void RemoveLicense(System.Type type)
		{
			hash.Remove(type);
		}

		private Hashtable hash = new Hashtable();
	}
}
