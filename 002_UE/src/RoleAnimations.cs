/*
 * Holds one motion file name constant, ra_1.
 */
using UnityEngine;

public class RoleAnimations {

	public const string ra_1 = "crisis00.mtn";
}
