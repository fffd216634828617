/*
 * Two parallel sets of thirteen two-entry string lists, numbered r_1 to r_13 like the role
 * constants in RoleNames: the first set holds paired effect asset names, the second paired skill
 * strings. Nothing in this class picks an entry; each list is plain shared data.
 */
using UnityEngine;
using System.Collections.Generic;
public class RoleEffect {
	/// <summary>
	/// Being static readonly fixes only the reference; the lists stay mutable and are shared by
	/// every reader.
	/// </summary>
	public static readonly List<string> r_1 = new List<string>(){"shuibingyue1","shuibingyuelvmax"};
	public static readonly List<string> r_2 = new List<string>(){"shuibingshuixing1","shuibingshuixinglvmax"};
	public static readonly List<string> r_3 = new List<string>(){"shuibinghuoxing1","shuibinghuoxing_max"};
	public static readonly List<string> r_4 = new List<string>(){"shuibingmuxinglv2","shuibingmuxinglvmax"};
	public static readonly List<string> r_5 = new List<string>(){"shuibingjinxing1","shuibingjinxinglvmax"};
	public static readonly List<string> r_6 = new List<string>(){"yueyetulv2","yueyetulvmax"};
	public static readonly List<string> r_7 = new List<string>(){"shuiyeyameilv2","shuiyeyameilvmax"};
	public static readonly List<string> r_8 = new List<string>(){"huoyelilv2","huoyelimax"};
	public static readonly List<string> r_9 = new List<string>(){"muyezhenqin1","muyezhenqin2"};
	public static readonly List<string> r_10 = new List<string>(){"aiyemeinaizilv2","aiyemeinaizilvmax"};
	public static readonly List<string> r_11 = new List<string>(){"PrincessSerenitylv2","PrincessSerenitylvmax"};
	/// <summary>
	/// Its first entry equals the second entry of r_7, so both rows name that same asset.
	/// </summary>
	public static readonly List<string> r_12 = new List<string>(){"shuiyeyameilvmax","shuiyeyameiLvmax_bz"};
	/// <summary>
	/// The second entry is string.Empty, not null, so reading index 1 yields an empty name rather
	/// than a null reference.
	/// </summary>
	public static readonly List<string> r_13 = new List<string>(){"eff_goumaidaoju",string.Empty};

	
	
	public static readonly List<string> SkillNamesr_1 =new List<string>(){"SM01_150_SE","SM01_149_SE"};
	public static readonly List<string> SkillNamesr_2 =new List<string>(){"SM01_146_SE","SM01_145_SE"};
	public static readonly List<string> SkillNamesr_3 =new List<string>(){"SM01_148_SE","SM01_147_SE"};
	public static readonly List<string> SkillNamesr_4 =new List<string>(){"SM01_143_SE","SM01_144_SE"};
	public static readonly List<string> SkillNamesr_5 =new List<string>(){"SM01_142_SE","SM01_141_SE"};
	/// <summary>
	/// Several SkillNames lists repeat one string in both slots, so either index gives the same
	/// value.
	/// </summary>
	public static readonly List<string> SkillNamesr_6 =new List<string>(){"tool_normalSkill","tool_normalSkill"};
	public static readonly List<string> SkillNamesr_7 =new List<string>(){"tool_normalSkill","tool_normalSkill"};
	public static readonly List<string> SkillNamesr_8 =new List<string>(){"tool_normalSkill","tool_normalSkill"};
	public static readonly List<string> SkillNamesr_9 =new List<string>(){"tool_normalSkill","tool_normalSkill"};
	public static readonly List<string> SkillNamesr_10 =new List<string>(){"tool_normalSkill","tool_normalSkill"};
	public static readonly List<string> SkillNamesr_11 =new List<string>(){"tool_qiannidiL2","tool_qiannidiL5"};
	public static readonly List<string> SkillNamesr_12 =new List<string>(){"tool_normalSkill","tool_normalSkill"};
	public static readonly List<string> SkillNamesr_13 =new List<string>(){"tool_normalSkill","tool_normalSkill"};
}
