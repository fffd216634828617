/*
 * Thirteen fixed two-value float lists, r_1 to r_13, shared as static fields and numbered like the
 * role constants in RoleNames.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleAttackTime {
	/// <summary>
	/// readonly fixes only the field reference; Add, Remove or index assignment still change the
	/// list, and every reader sees the change.
	/// </summary>
	public static readonly List<float> r_1 = new List<float>(){.6f,.8f};
	public static readonly List<float> r_2 = new List<float>(){.5f,.5f};
	public static readonly List<float> r_3 = new List<float>(){.6f,.6f};
	public static readonly List<float> r_4 = new List<float>(){.4f,.5f};
	public static readonly List<float> r_5 = new List<float>(){.8f,.6f};
	public static readonly List<float> r_6 = new List<float>(){.75f,.75f};
	public static readonly List<float> r_7 = new List<float>(){.75f,.9f};
	public static readonly List<float> r_8 = new List<float>(){.9f,.9f};
	public static readonly List<float> r_9 = new List<float>(){.11f,.1f};
	public static readonly List<float> r_10 = new List<float>(){.3f,.5f};
	public static readonly List<float> r_11 = new List<float>(){.5f,.3f};
	public static readonly List<float> r_12 = new List<float>(){.75f,.75f};
	public static readonly List<float> r_13 = new List<float>(){.95f,.001f};
}
