using UnityEngine;

namespace Victory.Utils
{
	public static class Utils
	{
		/// <summary>
		/// The digits of num, most significant first: 120 gives 1, 2, 0 and 0 gives 0.
		/// </summary>
		public static int[] GetIntArray(int num)
		{
			var digits = new System.Collections.Generic.List<int>();
			do {
				digits.Insert(0, num % 10);
				num /= 10;
			} while (num > 0);
			return digits.ToArray();
		}

		public static void PlaySound2D(AudioClip clip)
		{
			AudioSource.PlayClipAtPoint(clip, Vector3.zero);
		}
	}
}
