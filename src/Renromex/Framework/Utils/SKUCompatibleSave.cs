/*
 * Holds a serializable list of version strings whose saves are accepted. Init parses each string
 * into a three-part integer array, and IsCompatibleSave then looks for an exact major.minor.patch
 * match, so Init must run before any check.
 */
using System.Collections.Generic;

namespace Renromex.Framework.Utils
{
	[System.Serializable]
	public class SKUCompatibleSave
	{
		public List<string> compatibleSave;
		List<int[]> compatibleSaveList;

		public void Init ()
		{
			compatibleSaveList = new List<int[]> ();
			foreach (string version in compatibleSave) {
				compatibleSaveList.Add (ParseVersion (version));
			}
		}

		private int[] ParseVersion (string version)
		{
			// Missing or non-numeric parts stay 0, so "1.2" becomes [1,2,0] and "1.x.3" becomes
			// [1,0,3].
			int[] intList = new int[3];
			string[] tempVersionStr = version.Split ("." .ToCharArray ());
			for (int cnt = 0; cnt < tempVersionStr.Length; cnt++) {
				int tInt;
				if (int.TryParse (tempVersionStr [cnt], out tInt)) {
					intList [cnt] = tInt;
				}
			}
			return intList;
		}

		public bool IsCompatibleSave (int majorVersion, int minorVersion, int patchVersion)
		{
			foreach (int[] saveVer in compatibleSaveList) {
				if (saveVer [0] == majorVersion && saveVer [1] == minorVersion && saveVer [2] == patchVersion) {
					return true;
				}
			}
			return false;
		}
	}
}
