/*
 * RoleAnimInfo pairs two default string fields, and RoleAnimNames gathers nine motion-name string
 * constants, from idle to wait.
 */
using UnityEngine;
public class RoleAnimInfo {
	public string chName="必杀1";
	public string roleName="skill0";
}
public class RoleAnimNames
{
	public const string idle = "idle";
	public const string hit  = "hit";
	public const string hit1 = "hit1";
	public const string hit3 = "hit3";
	public const string skill ="skill";
	public const string win  = "win";
	public const string lose = "lose";
	public const string Crisis = "Crisis";
	public const string wait = "wait";
	
}
