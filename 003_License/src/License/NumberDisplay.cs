/*
 * Formats a checksum as a fixed-width decimal or hexadecimal string. TrimCheckSum keeps only the
 * lowest numberLength digits, and CreateNumberString left-pads the result with zeros.
 */
using System;

namespace License
{
	public class NumberDisplay
	{
		private static uint TrimCheckSum(uint sum, int numberLength, bool useBase10)
		{
			uint iSum = sum;

			if(useBase10)
			{
				uint maxBase10 = (uint)(Math.Pow(10, numberLength));
				// Repeated subtraction acts as modulo 10^numberLength: 12345 with length 3 becomes
				// 345.
				while(iSum >= maxBase10)
				{
					iSum-=maxBase10;
				}
			}
			else
			{
				uint maxBase16 = 0;
				for(int idx=0; idx<numberLength; idx++)
				{
					maxBase16=maxBase16<<4;
					maxBase16+=0xF;
				}

				// Masks the sum to numberLength hex digits: length 2 builds 0xFF, so 0x1234
				// becomes 0x34.
				iSum&=maxBase16;
			}
			return iSum;
		}

		public static string CreateNumberString(uint sum, int numberLength, bool useBase10)
		{
			// truncate longer sums
			// to maximum size
			sum = TrimCheckSum(sum, numberLength, useBase10);

			string retVal;
			int padding =0;

			if(useBase10)
			{
				padding = sum.ToString("D").Length;
			}
			else
			{
				padding = sum.ToString("X").Length;
			}

			padding = numberLength-padding;

			retVal = "";

			while(padding > 0)
			{
				retVal += "0";
				padding--;
			}
			
			if(useBase10)
			{
				retVal += sum.ToString("D");
			}
			else
			{
				retVal += sum.ToString("X");
			}
			return retVal;
		}	
	}
}
