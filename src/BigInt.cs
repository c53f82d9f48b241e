/*
 * Formats ScottGarland BigInteger values as short display strings. Values under 1000 print in
 * full. From 1000 up, the value is cut to its first three digits, and a letter marks the digit
 * count, from A for four digits through Z for twenty-nine. The component only keeps its GameObject
 * alive across scene loads; Tostringbig is static and needs no instance.
 */
using UnityEngine;
using ScottGarland;

public class BigInt : MonoBehaviour
{
	void OnEnable()
    {
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Each branch compares against the next power of ten, where Compare returning -1 means less
	/// than, so the first matching branch picks the letter. Example: 12345 fails the 10000 test and
	/// passes the 100000 test, giving "123B"; 1000 gives "100A".
	/// </summary>
	public static string Tostringbig(BigInteger value)
	{
		string tostring = "";

		// Negative values also take this branch and print in full, sign included.
		if (value < 1000)
		{
			tostring = value.ToString();
		}
		else if (BigInteger.Compare(value, new BigInteger("10000")) == -1)
		{
			// The three digits carry no decimal point, so 1500 shows as "150A" and 15000 as
			// "150B"; only the letter carries the magnitude.
			tostring = value.ToString().Substring(0, 3) + "A";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "B";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "C";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "D";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "E";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "F";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "G";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "H";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "I";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "J";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "K";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "L";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "M";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "N";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "O";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "P";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "Q";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "R";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "S";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "T";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "U";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "V";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "W";
		}
		else if (BigInteger.Compare(value, new BigInteger("1000000000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "X";
		}
		else if (BigInteger.Compare(value, new BigInteger("10000000000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "Y";
		}
		else if (BigInteger.Compare(value, new BigInteger("100000000000000000000000000000")) == -1)
		{
			tostring = value.ToString().Substring(0, 3) + "Z";
		}

		// Values of 10^29 or more match no branch and return the empty string assigned at the
		// start.
		return tostring;
	}

}
