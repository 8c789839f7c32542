using UnityEngine;


// Add this namespace once to any of your files to make the extensions 
// available in all other scripts. Note that all methods are marked static.
namespace NorveRo 
{
	public static class FloatExtensions
	{
		public static string MakeString(this float aFloat)
		{
			return "" + aFloat;
		}
		
		public static string MakeString(this float aFloat, int decimals)
		{
			if(decimals <= 0)
			{
				return "" + Mathf.RoundToInt(aFloat);
			}
			else
			{
				string f = "{0:F" + decimals + "}";
				return string.Format(f, aFloat);
			}
		}
		
		public static float To180Angle(this float f)
		{
			while(f <= -180)
				f += 360;
			while(f > 180)
				f -= 360;
			
			return f;
		}
	}
}
