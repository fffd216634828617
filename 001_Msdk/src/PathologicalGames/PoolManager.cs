using System;
using UnityEngine;
using Object = UnityEngine.Object;


namespace PathologicalGames
{
	// ------------------------------------
	#region Global Static Manager Class
	// ------------------------------------ 
	/// <summary>
	/// A Static class to manage all your spawn pools.  
	/// Each pool has it's own instance of SpawnPool.
	/// Use PoolManager.Pools[<i>pool_name</i>] to get a reference to any pool.
	/// </summary>
	/// <example>
	/// <code>
	/// SpawnPool pool = PoolManager.Pools["public"];
	/// pool.Spawn(prefab);
	/// </code>
	/// </example>
	// ------------------------------------
	public static class PoolManager
	{
		/// <summary>
		/// The static Pools dictionary is the master list of pools 
		/// managed by the PoolManager.  It is static and accessible globally  
		/// via <i><c>PoolManager.Pools["pool_name"]</c></i> syntax.
		/// </summary>
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
	#endregion
}
