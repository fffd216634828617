using System;
using UnityEngine;
using Object = UnityEngine.Object;


namespace PathologicalGames
{
// ------------------------------------
#region Static Util Methods Class
// ------------------------------------ 

	/// <summary>
	/// A few utility methods used internally by PoolManager classes...You might find them useful, too.
	/// </summary>
	public static class PoolManagerUtils
	{
		#region Internal Use SetActive and activeInHierarchy Compatibility Helpers
		/// <summary>
		/// Very internal use. 
		/// Converts calls to "SetActiveRecursively" calls to "SetActive" calls for 
		/// Unity 3.5 and higher.
		/// 
		/// In 3.5, SetActiveRecursively() was deprecated and SetActive() 
		/// was made to behave as SetActiveRecursively() used to behave.
		/// </summary>
		internal static void SetActive(GameObject obj, bool state)
		{
			// Children of an inactive object become inactive in the hierarchy but keep their own
			// activeSelf flags. A null obj throws.
			obj.SetActive(state);
		}


		/// <summary>
		/// Very, very internal method.  
		/// Returns whether the GameObject is active in the scene hierarchy.
		/// </summary>
		internal static bool activeInHierarchy(GameObject obj)
		{
			// True only when this object and all its parents are active; activeSelf alone would
			// miss an inactive parent.
			return obj.activeInHierarchy;
		}
		#endregion
	}
	#endregion
}
