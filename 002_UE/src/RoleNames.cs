/*
 * Thirteen role name constants; the number prefix inside each string does not follow the r_ suffix
 * (r_6 is "07_...", r_7 is "24_..."), so neither can be computed from the other.
 */
using UnityEngine;

public class RoleNames {

	public const string r_1 = "01_SailorMoon";
	public const string r_2 = "02_SailorMercury";
	public const string r_3 = "03_SailorMars";
	public const string r_4 = "04_SailorJupiter";
	public const string r_5 = "05_SailorVenus";

	public const string r_6 = "07_SailorMoon2";
	public const string r_7 = "24_SailorMercury2";
	public const string r_8 = "08_SailorMars2";
	public const string r_9 = "09_SailorJupiter2";
	public const string r_10 = "10_SailorVenus2";

	public const string r_11 = "17_PrincessSerenity";
	
	public const string r_12 = "25_SailorMercury3";
	public const string r_13 = "12_Tuxedo";
}
