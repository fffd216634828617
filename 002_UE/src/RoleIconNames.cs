/*
 * Twelve icon name constants, r_1 to r_12; each names icon_charaNN with NN one below the r_
 * number, so r_5 gives icon_chara04.
 */
using UnityEngine;

public class RoleIconNames {

	public const string r_1 = "icon_chara00";
	public const string r_2 = "icon_chara01";
	public const string r_3 = "icon_chara02";
	public const string r_4 = "icon_chara03";
	public const string r_5 = "icon_chara04";
	public const string r_6 = "icon_chara05";
	public const string r_7 = "icon_chara06";
	public const string r_8 = "icon_chara07";
	public const string r_9 = "icon_chara08";
	public const string r_10 = "icon_chara09";
	public const string r_11 = "icon_chara10";
	public const string r_12 = "icon_chara11";
}
