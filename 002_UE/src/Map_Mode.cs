/*
 * Holds one flat record of 1,396 public fields: two integers followed by 1,394 strings. Each field
 * carries a CSVColumnAttributer whose string argument is the field's own name, so any code that
 * matches fields by that string gets a one-to-one pairing between names and fields. The type has
 * no methods, no constructor of its own and no logic. Values therefore get in and out only through
 * direct field access or through outside code that finds fields by their attribute strings. Every
 * field starts at its C# default, 0 for the two integers and null for each string, until something
 * assigns it.
 */
using UnityEngine;

/// <summary>
/// A plain reference type with only the implicit parameterless constructor, so `new Map_Mode()`
/// always yields posy and posx at 0 and every string null. The field run falls into four parts in
/// declaration order. The first is two integers, then element1 through element1000 with no gaps,
/// then 19 suffixed element fields, then 375 ac fields laid out as 5 × 5 × 15. On a 64-bit runtime
/// the string references alone take 1,394 × 8 = 11,152 bytes per instance, plus 8 bytes for the two
/// ints, before any string contents. Bulk loading many rows therefore costs memory in proportion to
/// row count even when most fields stay null.
/// </summary>
public class Map_Mode
{
	/// <summary>
	/// The first of only two non-string fields. An unassigned or never-filled posy reads as 0,
	/// which can't be told apart from an explicit 0 value. Code that needs to detect a missing
	/// value can't do it from this field alone. The key string "posy" equals the field name, as it
	/// does for every field here. Renaming the field without editing the string breaks that
	/// pairing, because C# does not tie the two together.
	/// </summary>
	[CSVColumnAttributer("posy")]
	public int posy;
	/// <summary>
	/// Declared after posy, so in declaration order the y value comes before the x value. Any code
	/// that walks the fields in the order they appear meets y first. Like posy, posx is an int that
	/// defaults to 0, and any stored value must fit in the 32-bit signed range of −2,147,483,648 to
	/// 2,147,483,647.
	/// </summary>
	[CSVColumnAttributer("posx")]
	public int posx;
	/// <summary>
	/// Opens the run of numbered string fields. element1 through element1000 run in unbroken order,
	/// with the number in each key matching the number in its field name. Counting the two ints
	/// ahead of it, elementN is field N + 2 in declaration order. For example, element1 is field 3
	/// and element1000 is field 1002. Each string is null until assigned, so null, rather than an
	/// empty string, is what these fields hold by default.
	/// </summary>
	[CSVColumnAttributer("element1")]
	public string element1;
	/// <summary>
	/// element2 follows element1 with the same pattern of a key string identical to the field name.
	/// The run has no shared array or indexer, so code that wants the Nth element must name the
	/// field directly or look it up by its key string. Moving from element2 to element3 is a
	/// different member lookup, not an index step.
	/// </summary>
	[CSVColumnAttributer("element2")]
	public string element2;
	[CSVColumnAttributer("element3")]
	public string element3;
	[CSVColumnAttributer("element4")]
	public string element4;
	[CSVColumnAttributer("element5")]
	public string element5;
	[CSVColumnAttributer("element6")]
	public string element6;
	[CSVColumnAttributer("element7")]
	public string element7;
	[CSVColumnAttributer("element8")]
	public string element8;
	[CSVColumnAttributer("element9")]
	public string element9;
	[CSVColumnAttributer("element10")]
	public string element10;
	[CSVColumnAttributer("element11")]
	public string element11;
	[CSVColumnAttributer("element12")]
	public string element12;
	[CSVColumnAttributer("element13")]
	public string element13;
	[CSVColumnAttributer("element14")]
	public string element14;
	[CSVColumnAttributer("element15")]
	public string element15;
	[CSVColumnAttributer("element16")]
	public string element16;
	[CSVColumnAttributer("element17")]
	public string element17;
	[CSVColumnAttributer("element18")]
	public string element18;
	[CSVColumnAttributer("element19")]
	public string element19;
	[CSVColumnAttributer("element20")]
	public string element20;
	[CSVColumnAttributer("element21")]
	public string element21;
	[CSVColumnAttributer("element22")]
	public string element22;
	[CSVColumnAttributer("element23")]
	public string element23;
	[CSVColumnAttributer("element24")]
	public string element24;
	[CSVColumnAttributer("element25")]
	public string element25;
	[CSVColumnAttributer("element26")]
	public string element26;
	[CSVColumnAttributer("element27")]
	public string element27;
	[CSVColumnAttributer("element28")]
	public string element28;
	[CSVColumnAttributer("element29")]
	public string element29;
	[CSVColumnAttributer("element30")]
	public string element30;
	[CSVColumnAttributer("element31")]
	public string element31;
	[CSVColumnAttributer("element32")]
	public string element32;
	[CSVColumnAttributer("element33")]
	public string element33;
	[CSVColumnAttributer("element34")]
	public string element34;
	[CSVColumnAttributer("element35")]
	public string element35;
	[CSVColumnAttributer("element36")]
	public string element36;
	[CSVColumnAttributer("element37")]
	public string element37;
	[CSVColumnAttributer("element38")]
	public string element38;
	[CSVColumnAttributer("element39")]
	public string element39;
	[CSVColumnAttributer("element40")]
	public string element40;
	[CSVColumnAttributer("element41")]
	public string element41;
	[CSVColumnAttributer("element42")]
	public string element42;
	[CSVColumnAttributer("element43")]
	public string element43;
	[CSVColumnAttributer("element44")]
	public string element44;
	[CSVColumnAttributer("element45")]
	public string element45;
	[CSVColumnAttributer("element46")]
	public string element46;
	[CSVColumnAttributer("element47")]
	public string element47;
	[CSVColumnAttributer("element48")]
	public string element48;
	[CSVColumnAttributer("element49")]
	public string element49;
	[CSVColumnAttributer("element50")]
	public string element50;
	[CSVColumnAttributer("element51")]
	public string element51;
	[CSVColumnAttributer("element52")]
	public string element52;
	[CSVColumnAttributer("element53")]
	public string element53;
	[CSVColumnAttributer("element54")]
	public string element54;
	[CSVColumnAttributer("element55")]
	public string element55;
	[CSVColumnAttributer("element56")]
	public string element56;
	[CSVColumnAttributer("element57")]
	public string element57;
	[CSVColumnAttributer("element58")]
	public string element58;
	[CSVColumnAttributer("element59")]
	public string element59;
	[CSVColumnAttributer("element60")]
	public string element60;
	[CSVColumnAttributer("element61")]
	public string element61;
	[CSVColumnAttributer("element62")]
	public string element62;
	[CSVColumnAttributer("element63")]
	public string element63;
	[CSVColumnAttributer("element64")]
	public string element64;
	[CSVColumnAttributer("element65")]
	public string element65;
	[CSVColumnAttributer("element66")]
	public string element66;
	[CSVColumnAttributer("element67")]
	public string element67;
	[CSVColumnAttributer("element68")]
	public string element68;
	[CSVColumnAttributer("element69")]
	public string element69;
	[CSVColumnAttributer("element70")]
	public string element70;
	[CSVColumnAttributer("element71")]
	public string element71;
	[CSVColumnAttributer("element72")]
	public string element72;
	[CSVColumnAttributer("element73")]
	public string element73;
	[CSVColumnAttributer("element74")]
	public string element74;
	[CSVColumnAttributer("element75")]
	public string element75;
	[CSVColumnAttributer("element76")]
	public string element76;
	[CSVColumnAttributer("element77")]
	public string element77;
	[CSVColumnAttributer("element78")]
	public string element78;
	[CSVColumnAttributer("element79")]
	public string element79;
	[CSVColumnAttributer("element80")]
	public string element80;
	[CSVColumnAttributer("element81")]
	public string element81;
	[CSVColumnAttributer("element82")]
	public string element82;
	[CSVColumnAttributer("element83")]
	public string element83;
	[CSVColumnAttributer("element84")]
	public string element84;
	[CSVColumnAttributer("element85")]
	public string element85;
	[CSVColumnAttributer("element86")]
	public string element86;
	[CSVColumnAttributer("element87")]
	public string element87;
	[CSVColumnAttributer("element88")]
	public string element88;
	[CSVColumnAttributer("element89")]
	public string element89;
	[CSVColumnAttributer("element90")]
	public string element90;
	[CSVColumnAttributer("element91")]
	public string element91;
	[CSVColumnAttributer("element92")]
	public string element92;
	[CSVColumnAttributer("element93")]
	public string element93;
	[CSVColumnAttributer("element94")]
	public string element94;
	[CSVColumnAttributer("element95")]
	public string element95;
	[CSVColumnAttributer("element96")]
	public string element96;
	[CSVColumnAttributer("element97")]
	public string element97;
	[CSVColumnAttributer("element98")]
	public string element98;
	[CSVColumnAttributer("element99")]
	public string element99;
	/// <summary>
	/// element100 is the 100th numbered string and field 102 overall. Its key "element100" shares
	/// its first digits with the later suffixed keys "element100_1" through "element100_3". Code
	/// that matches keys by prefix instead of whole-string equality would see four candidates.
	/// Exact equality picks out one field.
	/// </summary>
	[CSVColumnAttributer("element100")]
	public string element100;
	[CSVColumnAttributer("element101")]
	public string element101;
	[CSVColumnAttributer("element102")]
	public string element102;
	[CSVColumnAttributer("element103")]
	public string element103;
	[CSVColumnAttributer("element104")]
	public string element104;
	[CSVColumnAttributer("element105")]
	public string element105;
	[CSVColumnAttributer("element106")]
	public string element106;
	[CSVColumnAttributer("element107")]
	public string element107;
	[CSVColumnAttributer("element108")]
	public string element108;
	[CSVColumnAttributer("element109")]
	public string element109;
	[CSVColumnAttributer("element110")]
	public string element110;
	[CSVColumnAttributer("element111")]
	public string element111;
	[CSVColumnAttributer("element112")]
	public string element112;
	[CSVColumnAttributer("element113")]
	public string element113;
	[CSVColumnAttributer("element114")]
	public string element114;
	[CSVColumnAttributer("element115")]
	public string element115;
	[CSVColumnAttributer("element116")]
	public string element116;
	[CSVColumnAttributer("element117")]
	public string element117;
	[CSVColumnAttributer("element118")]
	public string element118;
	[CSVColumnAttributer("element119")]
	public string element119;
	[CSVColumnAttributer("element120")]
	public string element120;
	[CSVColumnAttributer("element121")]
	public string element121;
	[CSVColumnAttributer("element122")]
	public string element122;
	[CSVColumnAttributer("element123")]
	public string element123;
	[CSVColumnAttributer("element124")]
	public string element124;
	[CSVColumnAttributer("element125")]
	public string element125;
	[CSVColumnAttributer("element126")]
	public string element126;
	[CSVColumnAttributer("element127")]
	public string element127;
	[CSVColumnAttributer("element128")]
	public string element128;
	[CSVColumnAttributer("element129")]
	public string element129;
	[CSVColumnAttributer("element130")]
	public string element130;
	[CSVColumnAttributer("element131")]
	public string element131;
	[CSVColumnAttributer("element132")]
	public string element132;
	[CSVColumnAttributer("element133")]
	public string element133;
	[CSVColumnAttributer("element134")]
	public string element134;
	[CSVColumnAttributer("element135")]
	public string element135;
	[CSVColumnAttributer("element136")]
	public string element136;
	[CSVColumnAttributer("element137")]
	public string element137;
	[CSVColumnAttributer("element138")]
	public string element138;
	[CSVColumnAttributer("element139")]
	public string element139;
	[CSVColumnAttributer("element140")]
	public string element140;
	[CSVColumnAttributer("element141")]
	public string element141;
	[CSVColumnAttributer("element142")]
	public string element142;
	[CSVColumnAttributer("element143")]
	public string element143;
	[CSVColumnAttributer("element144")]
	public string element144;
	[CSVColumnAttributer("element145")]
	public string element145;
	[CSVColumnAttributer("element146")]
	public string element146;
	[CSVColumnAttributer("element147")]
	public string element147;
	[CSVColumnAttributer("element148")]
	public string element148;
	[CSVColumnAttributer("element149")]
	public string element149;
	[CSVColumnAttributer("element150")]
	public string element150;
	[CSVColumnAttributer("element151")]
	public string element151;
	[CSVColumnAttributer("element152")]
	public string element152;
	[CSVColumnAttributer("element153")]
	public string element153;
	[CSVColumnAttributer("element154")]
	public string element154;
	[CSVColumnAttributer("element155")]
	public string element155;
	[CSVColumnAttributer("element156")]
	public string element156;
	[CSVColumnAttributer("element157")]
	public string element157;
	[CSVColumnAttributer("element158")]
	public string element158;
	[CSVColumnAttributer("element159")]
	public string element159;
	[CSVColumnAttributer("element160")]
	public string element160;
	[CSVColumnAttributer("element161")]
	public string element161;
	[CSVColumnAttributer("element162")]
	public string element162;
	[CSVColumnAttributer("element163")]
	public string element163;
	[CSVColumnAttributer("element164")]
	public string element164;
	[CSVColumnAttributer("element165")]
	public string element165;
	[CSVColumnAttributer("element166")]
	public string element166;
	[CSVColumnAttributer("element167")]
	public string element167;
	[CSVColumnAttributer("element168")]
	public string element168;
	[CSVColumnAttributer("element169")]
	public string element169;
	[CSVColumnAttributer("element170")]
	public string element170;
	[CSVColumnAttributer("element171")]
	public string element171;
	[CSVColumnAttributer("element172")]
	public string element172;
	[CSVColumnAttributer("element173")]
	public string element173;
	[CSVColumnAttributer("element174")]
	public string element174;
	[CSVColumnAttributer("element175")]
	public string element175;
	[CSVColumnAttributer("element176")]
	public string element176;
	[CSVColumnAttributer("element177")]
	public string element177;
	[CSVColumnAttributer("element178")]
	public string element178;
	[CSVColumnAttributer("element179")]
	public string element179;
	[CSVColumnAttributer("element180")]
	public string element180;
	[CSVColumnAttributer("element181")]
	public string element181;
	[CSVColumnAttributer("element182")]
	public string element182;
	[CSVColumnAttributer("element183")]
	public string element183;
	[CSVColumnAttributer("element184")]
	public string element184;
	[CSVColumnAttributer("element185")]
	public string element185;
	[CSVColumnAttributer("element186")]
	public string element186;
	[CSVColumnAttributer("element187")]
	public string element187;
	[CSVColumnAttributer("element188")]
	public string element188;
	[CSVColumnAttributer("element189")]
	public string element189;
	[CSVColumnAttributer("element190")]
	public string element190;
	[CSVColumnAttributer("element191")]
	public string element191;
	[CSVColumnAttributer("element192")]
	public string element192;
	[CSVColumnAttributer("element193")]
	public string element193;
	[CSVColumnAttributer("element194")]
	public string element194;
	[CSVColumnAttributer("element195")]
	public string element195;
	[CSVColumnAttributer("element196")]
	public string element196;
	[CSVColumnAttributer("element197")]
	public string element197;
	[CSVColumnAttributer("element198")]
	public string element198;
	[CSVColumnAttributer("element199")]
	public string element199;
	[CSVColumnAttributer("element200")]
	public string element200;
	[CSVColumnAttributer("element201")]
	public string element201;
	[CSVColumnAttributer("element202")]
	public string element202;
	[CSVColumnAttributer("element203")]
	public string element203;
	[CSVColumnAttributer("element204")]
	public string element204;
	[CSVColumnAttributer("element205")]
	public string element205;
	[CSVColumnAttributer("element206")]
	public string element206;
	[CSVColumnAttributer("element207")]
	public string element207;
	[CSVColumnAttributer("element208")]
	public string element208;
	[CSVColumnAttributer("element209")]
	public string element209;
	[CSVColumnAttributer("element210")]
	public string element210;
	[CSVColumnAttributer("element211")]
	public string element211;
	[CSVColumnAttributer("element212")]
	public string element212;
	[CSVColumnAttributer("element213")]
	public string element213;
	[CSVColumnAttributer("element214")]
	public string element214;
	[CSVColumnAttributer("element215")]
	public string element215;
	[CSVColumnAttributer("element216")]
	public string element216;
	[CSVColumnAttributer("element217")]
	public string element217;
	[CSVColumnAttributer("element218")]
	public string element218;
	[CSVColumnAttributer("element219")]
	public string element219;
	[CSVColumnAttributer("element220")]
	public string element220;
	[CSVColumnAttributer("element221")]
	public string element221;
	[CSVColumnAttributer("element222")]
	public string element222;
	[CSVColumnAttributer("element223")]
	public string element223;
	[CSVColumnAttributer("element224")]
	public string element224;
	[CSVColumnAttributer("element225")]
	public string element225;
	[CSVColumnAttributer("element226")]
	public string element226;
	[CSVColumnAttributer("element227")]
	public string element227;
	[CSVColumnAttributer("element228")]
	public string element228;
	[CSVColumnAttributer("element229")]
	public string element229;
	[CSVColumnAttributer("element230")]
	public string element230;
	[CSVColumnAttributer("element231")]
	public string element231;
	[CSVColumnAttributer("element232")]
	public string element232;
	[CSVColumnAttributer("element233")]
	public string element233;
	[CSVColumnAttributer("element234")]
	public string element234;
	[CSVColumnAttributer("element235")]
	public string element235;
	[CSVColumnAttributer("element236")]
	public string element236;
	[CSVColumnAttributer("element237")]
	public string element237;
	[CSVColumnAttributer("element238")]
	public string element238;
	[CSVColumnAttributer("element239")]
	public string element239;
	[CSVColumnAttributer("element240")]
	public string element240;
	[CSVColumnAttributer("element241")]
	public string element241;
	[CSVColumnAttributer("element242")]
	public string element242;
	[CSVColumnAttributer("element243")]
	public string element243;
	[CSVColumnAttributer("element244")]
	public string element244;
	[CSVColumnAttributer("element245")]
	public string element245;
	[CSVColumnAttributer("element246")]
	public string element246;
	[CSVColumnAttributer("element247")]
	public string element247;
	[CSVColumnAttributer("element248")]
	public string element248;
	[CSVColumnAttributer("element249")]
	public string element249;
	[CSVColumnAttributer("element250")]
	public string element250;
	[CSVColumnAttributer("element251")]
	public string element251;
	[CSVColumnAttributer("element252")]
	public string element252;
	[CSVColumnAttributer("element253")]
	public string element253;
	[CSVColumnAttributer("element254")]
	public string element254;
	[CSVColumnAttributer("element255")]
	public string element255;
	[CSVColumnAttributer("element256")]
	public string element256;
	[CSVColumnAttributer("element257")]
	public string element257;
	[CSVColumnAttributer("element258")]
	public string element258;
	[CSVColumnAttributer("element259")]
	public string element259;
	[CSVColumnAttributer("element260")]
	public string element260;
	[CSVColumnAttributer("element261")]
	public string element261;
	[CSVColumnAttributer("element262")]
	public string element262;
	[CSVColumnAttributer("element263")]
	public string element263;
	[CSVColumnAttributer("element264")]
	public string element264;
	[CSVColumnAttributer("element265")]
	public string element265;
	[CSVColumnAttributer("element266")]
	public string element266;
	[CSVColumnAttributer("element267")]
	public string element267;
	[CSVColumnAttributer("element268")]
	public string element268;
	[CSVColumnAttributer("element269")]
	public string element269;
	[CSVColumnAttributer("element270")]
	public string element270;
	[CSVColumnAttributer("element271")]
	public string element271;
	[CSVColumnAttributer("element272")]
	public string element272;
	[CSVColumnAttributer("element273")]
	public string element273;
	[CSVColumnAttributer("element274")]
	public string element274;
	[CSVColumnAttributer("element275")]
	public string element275;
	[CSVColumnAttributer("element276")]
	public string element276;
	[CSVColumnAttributer("element277")]
	public string element277;
	[CSVColumnAttributer("element278")]
	public string element278;
	[CSVColumnAttributer("element279")]
	public string element279;
	[CSVColumnAttributer("element280")]
	public string element280;
	[CSVColumnAttributer("element281")]
	public string element281;
	[CSVColumnAttributer("element282")]
	public string element282;
	[CSVColumnAttributer("element283")]
	public string element283;
	[CSVColumnAttributer("element284")]
	public string element284;
	[CSVColumnAttributer("element285")]
	public string element285;
	[CSVColumnAttributer("element286")]
	public string element286;
	[CSVColumnAttributer("element287")]
	public string element287;
	[CSVColumnAttributer("element288")]
	public string element288;
	[CSVColumnAttributer("element289")]
	public string element289;
	[CSVColumnAttributer("element290")]
	public string element290;
	[CSVColumnAttributer("element291")]
	public string element291;
	[CSVColumnAttributer("element292")]
	public string element292;
	[CSVColumnAttributer("element293")]
	public string element293;
	[CSVColumnAttributer("element294")]
	public string element294;
	[CSVColumnAttributer("element295")]
	public string element295;
	[CSVColumnAttributer("element296")]
	public string element296;
	[CSVColumnAttributer("element297")]
	public string element297;
	[CSVColumnAttributer("element298")]
	public string element298;
	[CSVColumnAttributer("element299")]
	public string element299;
	[CSVColumnAttributer("element300")]
	public string element300;
	[CSVColumnAttributer("element301")]
	public string element301;
	[CSVColumnAttributer("element302")]
	public string element302;
	[CSVColumnAttributer("element303")]
	public string element303;
	[CSVColumnAttributer("element304")]
	public string element304;
	[CSVColumnAttributer("element305")]
	public string element305;
	[CSVColumnAttributer("element306")]
	public string element306;
	[CSVColumnAttributer("element307")]
	public string element307;
	[CSVColumnAttributer("element308")]
	public string element308;
	[CSVColumnAttributer("element309")]
	public string element309;
	[CSVColumnAttributer("element310")]
	public string element310;
	[CSVColumnAttributer("element311")]
	public string element311;
	[CSVColumnAttributer("element312")]
	public string element312;
	[CSVColumnAttributer("element313")]
	public string element313;
	[CSVColumnAttributer("element314")]
	public string element314;
	[CSVColumnAttributer("element315")]
	public string element315;
	[CSVColumnAttributer("element316")]
	public string element316;
	[CSVColumnAttributer("element317")]
	public string element317;
	[CSVColumnAttributer("element318")]
	public string element318;
	[CSVColumnAttributer("element319")]
	public string element319;
	[CSVColumnAttributer("element320")]
	public string element320;
	[CSVColumnAttributer("element321")]
	public string element321;
	[CSVColumnAttributer("element322")]
	public string element322;
	[CSVColumnAttributer("element323")]
	public string element323;
	[CSVColumnAttributer("element324")]
	public string element324;
	[CSVColumnAttributer("element325")]
	public string element325;
	[CSVColumnAttributer("element326")]
	public string element326;
	[CSVColumnAttributer("element327")]
	public string element327;
	[CSVColumnAttributer("element328")]
	public string element328;
	[CSVColumnAttributer("element329")]
	public string element329;
	[CSVColumnAttributer("element330")]
	public string element330;
	[CSVColumnAttributer("element331")]
	public string element331;
	[CSVColumnAttributer("element332")]
	public string element332;
	[CSVColumnAttributer("element333")]
	public string element333;
	[CSVColumnAttributer("element334")]
	public string element334;
	[CSVColumnAttributer("element335")]
	public string element335;
	[CSVColumnAttributer("element336")]
	public string element336;
	[CSVColumnAttributer("element337")]
	public string element337;
	[CSVColumnAttributer("element338")]
	public string element338;
	[CSVColumnAttributer("element339")]
	public string element339;
	[CSVColumnAttributer("element340")]
	public string element340;
	[CSVColumnAttributer("element341")]
	public string element341;
	[CSVColumnAttributer("element342")]
	public string element342;
	[CSVColumnAttributer("element343")]
	public string element343;
	[CSVColumnAttributer("element344")]
	public string element344;
	[CSVColumnAttributer("element345")]
	public string element345;
	[CSVColumnAttributer("element346")]
	public string element346;
	[CSVColumnAttributer("element347")]
	public string element347;
	[CSVColumnAttributer("element348")]
	public string element348;
	[CSVColumnAttributer("element349")]
	public string element349;
	[CSVColumnAttributer("element350")]
	public string element350;
	[CSVColumnAttributer("element351")]
	public string element351;
	[CSVColumnAttributer("element352")]
	public string element352;
	[CSVColumnAttributer("element353")]
	public string element353;
	[CSVColumnAttributer("element354")]
	public string element354;
	[CSVColumnAttributer("element355")]
	public string element355;
	[CSVColumnAttributer("element356")]
	public string element356;
	[CSVColumnAttributer("element357")]
	public string element357;
	[CSVColumnAttributer("element358")]
	public string element358;
	[CSVColumnAttributer("element359")]
	public string element359;
	[CSVColumnAttributer("element360")]
	public string element360;
	[CSVColumnAttributer("element361")]
	public string element361;
	[CSVColumnAttributer("element362")]
	public string element362;
	[CSVColumnAttributer("element363")]
	public string element363;
	[CSVColumnAttributer("element364")]
	public string element364;
	[CSVColumnAttributer("element365")]
	public string element365;
	[CSVColumnAttributer("element366")]
	public string element366;
	[CSVColumnAttributer("element367")]
	public string element367;
	[CSVColumnAttributer("element368")]
	public string element368;
	[CSVColumnAttributer("element369")]
	public string element369;
	[CSVColumnAttributer("element370")]
	public string element370;
	[CSVColumnAttributer("element371")]
	public string element371;
	[CSVColumnAttributer("element372")]
	public string element372;
	[CSVColumnAttributer("element373")]
	public string element373;
	[CSVColumnAttributer("element374")]
	public string element374;
	[CSVColumnAttributer("element375")]
	public string element375;
	[CSVColumnAttributer("element376")]
	public string element376;
	[CSVColumnAttributer("element377")]
	public string element377;
	[CSVColumnAttributer("element378")]
	public string element378;
	[CSVColumnAttributer("element379")]
	public string element379;
	[CSVColumnAttributer("element380")]
	public string element380;
	[CSVColumnAttributer("element381")]
	public string element381;
	[CSVColumnAttributer("element382")]
	public string element382;
	[CSVColumnAttributer("element383")]
	public string element383;
	[CSVColumnAttributer("element384")]
	public string element384;
	[CSVColumnAttributer("element385")]
	public string element385;
	[CSVColumnAttributer("element386")]
	public string element386;
	[CSVColumnAttributer("element387")]
	public string element387;
	[CSVColumnAttributer("element388")]
	public string element388;
	[CSVColumnAttributer("element389")]
	public string element389;
	[CSVColumnAttributer("element390")]
	public string element390;
	[CSVColumnAttributer("element391")]
	public string element391;
	[CSVColumnAttributer("element392")]
	public string element392;
	[CSVColumnAttributer("element393")]
	public string element393;
	[CSVColumnAttributer("element394")]
	public string element394;
	[CSVColumnAttributer("element395")]
	public string element395;
	[CSVColumnAttributer("element396")]
	public string element396;
	[CSVColumnAttributer("element397")]
	public string element397;
	[CSVColumnAttributer("element398")]
	public string element398;
	[CSVColumnAttributer("element399")]
	public string element399;
	[CSVColumnAttributer("element400")]
	public string element400;
	[CSVColumnAttributer("element401")]
	public string element401;
	[CSVColumnAttributer("element402")]
	public string element402;
	[CSVColumnAttributer("element403")]
	public string element403;
	[CSVColumnAttributer("element404")]
	public string element404;
	[CSVColumnAttributer("element405")]
	public string element405;
	[CSVColumnAttributer("element406")]
	public string element406;
	[CSVColumnAttributer("element407")]
	public string element407;
	[CSVColumnAttributer("element408")]
	public string element408;
	[CSVColumnAttributer("element409")]
	public string element409;
	[CSVColumnAttributer("element410")]
	public string element410;
	[CSVColumnAttributer("element411")]
	public string element411;
	[CSVColumnAttributer("element412")]
	public string element412;
	[CSVColumnAttributer("element413")]
	public string element413;
	[CSVColumnAttributer("element414")]
	public string element414;
	[CSVColumnAttributer("element415")]
	public string element415;
	[CSVColumnAttributer("element416")]
	public string element416;
	[CSVColumnAttributer("element417")]
	public string element417;
	[CSVColumnAttributer("element418")]
	public string element418;
	[CSVColumnAttributer("element419")]
	public string element419;
	[CSVColumnAttributer("element420")]
	public string element420;
	[CSVColumnAttributer("element421")]
	public string element421;
	[CSVColumnAttributer("element422")]
	public string element422;
	[CSVColumnAttributer("element423")]
	public string element423;
	[CSVColumnAttributer("element424")]
	public string element424;
	[CSVColumnAttributer("element425")]
	public string element425;
	[CSVColumnAttributer("element426")]
	public string element426;
	[CSVColumnAttributer("element427")]
	public string element427;
	[CSVColumnAttributer("element428")]
	public string element428;
	[CSVColumnAttributer("element429")]
	public string element429;
	[CSVColumnAttributer("element430")]
	public string element430;
	[CSVColumnAttributer("element431")]
	public string element431;
	[CSVColumnAttributer("element432")]
	public string element432;
	[CSVColumnAttributer("element433")]
	public string element433;
	[CSVColumnAttributer("element434")]
	public string element434;
	[CSVColumnAttributer("element435")]
	public string element435;
	[CSVColumnAttributer("element436")]
	public string element436;
	[CSVColumnAttributer("element437")]
	public string element437;
	[CSVColumnAttributer("element438")]
	public string element438;
	[CSVColumnAttributer("element439")]
	public string element439;
	[CSVColumnAttributer("element440")]
	public string element440;
	[CSVColumnAttributer("element441")]
	public string element441;
	[CSVColumnAttributer("element442")]
	public string element442;
	[CSVColumnAttributer("element443")]
	public string element443;
	[CSVColumnAttributer("element444")]
	public string element444;
	[CSVColumnAttributer("element445")]
	public string element445;
	[CSVColumnAttributer("element446")]
	public string element446;
	[CSVColumnAttributer("element447")]
	public string element447;
	[CSVColumnAttributer("element448")]
	public string element448;
	[CSVColumnAttributer("element449")]
	public string element449;
	[CSVColumnAttributer("element450")]
	public string element450;
	[CSVColumnAttributer("element451")]
	public string element451;
	[CSVColumnAttributer("element452")]
	public string element452;
	[CSVColumnAttributer("element453")]
	public string element453;
	[CSVColumnAttributer("element454")]
	public string element454;
	[CSVColumnAttributer("element455")]
	public string element455;
	[CSVColumnAttributer("element456")]
	public string element456;
	[CSVColumnAttributer("element457")]
	public string element457;
	[CSVColumnAttributer("element458")]
	public string element458;
	[CSVColumnAttributer("element459")]
	public string element459;
	[CSVColumnAttributer("element460")]
	public string element460;
	[CSVColumnAttributer("element461")]
	public string element461;
	[CSVColumnAttributer("element462")]
	public string element462;
	[CSVColumnAttributer("element463")]
	public string element463;
	[CSVColumnAttributer("element464")]
	public string element464;
	[CSVColumnAttributer("element465")]
	public string element465;
	[CSVColumnAttributer("element466")]
	public string element466;
	[CSVColumnAttributer("element467")]
	public string element467;
	[CSVColumnAttributer("element468")]
	public string element468;
	[CSVColumnAttributer("element469")]
	public string element469;
	[CSVColumnAttributer("element470")]
	public string element470;
	[CSVColumnAttributer("element471")]
	public string element471;
	[CSVColumnAttributer("element472")]
	public string element472;
	[CSVColumnAttributer("element473")]
	public string element473;
	[CSVColumnAttributer("element474")]
	public string element474;
	[CSVColumnAttributer("element475")]
	public string element475;
	[CSVColumnAttributer("element476")]
	public string element476;
	[CSVColumnAttributer("element477")]
	public string element477;
	[CSVColumnAttributer("element478")]
	public string element478;
	[CSVColumnAttributer("element479")]
	public string element479;
	[CSVColumnAttributer("element480")]
	public string element480;
	[CSVColumnAttributer("element481")]
	public string element481;
	[CSVColumnAttributer("element482")]
	public string element482;
	[CSVColumnAttributer("element483")]
	public string element483;
	[CSVColumnAttributer("element484")]
	public string element484;
	[CSVColumnAttributer("element485")]
	public string element485;
	[CSVColumnAttributer("element486")]
	public string element486;
	[CSVColumnAttributer("element487")]
	public string element487;
	[CSVColumnAttributer("element488")]
	public string element488;
	[CSVColumnAttributer("element489")]
	public string element489;
	[CSVColumnAttributer("element490")]
	public string element490;
	[CSVColumnAttributer("element491")]
	public string element491;
	[CSVColumnAttributer("element492")]
	public string element492;
	[CSVColumnAttributer("element493")]
	public string element493;
	[CSVColumnAttributer("element494")]
	public string element494;
	[CSVColumnAttributer("element495")]
	public string element495;
	[CSVColumnAttributer("element496")]
	public string element496;
	[CSVColumnAttributer("element497")]
	public string element497;
	[CSVColumnAttributer("element498")]
	public string element498;
	[CSVColumnAttributer("element499")]
	public string element499;
	/// <summary>
	/// element500 sits at the midpoint of the numbered run and is field 502 overall. Nothing in the
	/// type groups the elements, so the 1,000 fields are peers. Any grouping such as halves or
	/// ranges exists only in code that uses them.
	/// </summary>
	[CSVColumnAttributer("element500")]
	public string element500;
	[CSVColumnAttributer("element501")]
	public string element501;
	[CSVColumnAttributer("element502")]
	public string element502;
	[CSVColumnAttributer("element503")]
	public string element503;
	[CSVColumnAttributer("element504")]
	public string element504;
	[CSVColumnAttributer("element505")]
	public string element505;
	[CSVColumnAttributer("element506")]
	public string element506;
	[CSVColumnAttributer("element507")]
	public string element507;
	[CSVColumnAttributer("element508")]
	public string element508;
	[CSVColumnAttributer("element509")]
	public string element509;
	[CSVColumnAttributer("element510")]
	public string element510;
	[CSVColumnAttributer("element511")]
	public string element511;
	[CSVColumnAttributer("element512")]
	public string element512;
	[CSVColumnAttributer("element513")]
	public string element513;
	[CSVColumnAttributer("element514")]
	public string element514;
	[CSVColumnAttributer("element515")]
	public string element515;
	[CSVColumnAttributer("element516")]
	public string element516;
	[CSVColumnAttributer("element517")]
	public string element517;
	[CSVColumnAttributer("element518")]
	public string element518;
	[CSVColumnAttributer("element519")]
	public string element519;
	[CSVColumnAttributer("element520")]
	public string element520;
	[CSVColumnAttributer("element521")]
	public string element521;
	[CSVColumnAttributer("element522")]
	public string element522;
	[CSVColumnAttributer("element523")]
	public string element523;
	[CSVColumnAttributer("element524")]
	public string element524;
	[CSVColumnAttributer("element525")]
	public string element525;
	[CSVColumnAttributer("element526")]
	public string element526;
	[CSVColumnAttributer("element527")]
	public string element527;
	[CSVColumnAttributer("element528")]
	public string element528;
	[CSVColumnAttributer("element529")]
	public string element529;
	[CSVColumnAttributer("element530")]
	public string element530;
	[CSVColumnAttributer("element531")]
	public string element531;
	[CSVColumnAttributer("element532")]
	public string element532;
	[CSVColumnAttributer("element533")]
	public string element533;
	[CSVColumnAttributer("element534")]
	public string element534;
	[CSVColumnAttributer("element535")]
	public string element535;
	[CSVColumnAttributer("element536")]
	public string element536;
	[CSVColumnAttributer("element537")]
	public string element537;
	[CSVColumnAttributer("element538")]
	public string element538;
	[CSVColumnAttributer("element539")]
	public string element539;
	[CSVColumnAttributer("element540")]
	public string element540;
	[CSVColumnAttributer("element541")]
	public string element541;
	[CSVColumnAttributer("element542")]
	public string element542;
	[CSVColumnAttributer("element543")]
	public string element543;
	[CSVColumnAttributer("element544")]
	public string element544;
	[CSVColumnAttributer("element545")]
	public string element545;
	[CSVColumnAttributer("element546")]
	public string element546;
	[CSVColumnAttributer("element547")]
	public string element547;
	[CSVColumnAttributer("element548")]
	public string element548;
	[CSVColumnAttributer("element549")]
	public string element549;
	[CSVColumnAttributer("element550")]
	public string element550;
	[CSVColumnAttributer("element551")]
	public string element551;
	[CSVColumnAttributer("element552")]
	public string element552;
	[CSVColumnAttributer("element553")]
	public string element553;
	[CSVColumnAttributer("element554")]
	public string element554;
	[CSVColumnAttributer("element555")]
	public string element555;
	[CSVColumnAttributer("element556")]
	public string element556;
	[CSVColumnAttributer("element557")]
	public string element557;
	[CSVColumnAttributer("element558")]
	public string element558;
	[CSVColumnAttributer("element559")]
	public string element559;
	[CSVColumnAttributer("element560")]
	public string element560;
	[CSVColumnAttributer("element561")]
	public string element561;
	[CSVColumnAttributer("element562")]
	public string element562;
	[CSVColumnAttributer("element563")]
	public string element563;
	[CSVColumnAttributer("element564")]
	public string element564;
	[CSVColumnAttributer("element565")]
	public string element565;
	[CSVColumnAttributer("element566")]
	public string element566;
	[CSVColumnAttributer("element567")]
	public string element567;
	[CSVColumnAttributer("element568")]
	public string element568;
	[CSVColumnAttributer("element569")]
	public string element569;
	[CSVColumnAttributer("element570")]
	public string element570;
	[CSVColumnAttributer("element571")]
	public string element571;
	[CSVColumnAttributer("element572")]
	public string element572;
	[CSVColumnAttributer("element573")]
	public string element573;
	[CSVColumnAttributer("element574")]
	public string element574;
	[CSVColumnAttributer("element575")]
	public string element575;
	[CSVColumnAttributer("element576")]
	public string element576;
	[CSVColumnAttributer("element577")]
	public string element577;
	[CSVColumnAttributer("element578")]
	public string element578;
	[CSVColumnAttributer("element579")]
	public string element579;
	[CSVColumnAttributer("element580")]
	public string element580;
	[CSVColumnAttributer("element581")]
	public string element581;
	[CSVColumnAttributer("element582")]
	public string element582;
	[CSVColumnAttributer("element583")]
	public string element583;
	[CSVColumnAttributer("element584")]
	public string element584;
	[CSVColumnAttributer("element585")]
	public string element585;
	[CSVColumnAttributer("element586")]
	public string element586;
	[CSVColumnAttributer("element587")]
	public string element587;
	[CSVColumnAttributer("element588")]
	public string element588;
	[CSVColumnAttributer("element589")]
	public string element589;
	[CSVColumnAttributer("element590")]
	public string element590;
	[CSVColumnAttributer("element591")]
	public string element591;
	[CSVColumnAttributer("element592")]
	public string element592;
	[CSVColumnAttributer("element593")]
	public string element593;
	[CSVColumnAttributer("element594")]
	public string element594;
	[CSVColumnAttributer("element595")]
	public string element595;
	[CSVColumnAttributer("element596")]
	public string element596;
	[CSVColumnAttributer("element597")]
	public string element597;
	[CSVColumnAttributer("element598")]
	public string element598;
	[CSVColumnAttributer("element599")]
	public string element599;
	[CSVColumnAttributer("element600")]
	public string element600;
	[CSVColumnAttributer("element601")]
	public string element601;
	[CSVColumnAttributer("element602")]
	public string element602;
	[CSVColumnAttributer("element603")]
	public string element603;
	[CSVColumnAttributer("element604")]
	public string element604;
	[CSVColumnAttributer("element605")]
	public string element605;
	[CSVColumnAttributer("element606")]
	public string element606;
	[CSVColumnAttributer("element607")]
	public string element607;
	[CSVColumnAttributer("element608")]
	public string element608;
	[CSVColumnAttributer("element609")]
	public string element609;
	[CSVColumnAttributer("element610")]
	public string element610;
	[CSVColumnAttributer("element611")]
	public string element611;
	[CSVColumnAttributer("element612")]
	public string element612;
	[CSVColumnAttributer("element613")]
	public string element613;
	[CSVColumnAttributer("element614")]
	public string element614;
	[CSVColumnAttributer("element615")]
	public string element615;
	[CSVColumnAttributer("element616")]
	public string element616;
	[CSVColumnAttributer("element617")]
	public string element617;
	[CSVColumnAttributer("element618")]
	public string element618;
	[CSVColumnAttributer("element619")]
	public string element619;
	[CSVColumnAttributer("element620")]
	public string element620;
	[CSVColumnAttributer("element621")]
	public string element621;
	[CSVColumnAttributer("element622")]
	public string element622;
	[CSVColumnAttributer("element623")]
	public string element623;
	[CSVColumnAttributer("element624")]
	public string element624;
	[CSVColumnAttributer("element625")]
	public string element625;
	[CSVColumnAttributer("element626")]
	public string element626;
	[CSVColumnAttributer("element627")]
	public string element627;
	[CSVColumnAttributer("element628")]
	public string element628;
	[CSVColumnAttributer("element629")]
	public string element629;
	[CSVColumnAttributer("element630")]
	public string element630;
	[CSVColumnAttributer("element631")]
	public string element631;
	[CSVColumnAttributer("element632")]
	public string element632;
	[CSVColumnAttributer("element633")]
	public string element633;
	[CSVColumnAttributer("element634")]
	public string element634;
	[CSVColumnAttributer("element635")]
	public string element635;
	[CSVColumnAttributer("element636")]
	public string element636;
	[CSVColumnAttributer("element637")]
	public string element637;
	[CSVColumnAttributer("element638")]
	public string element638;
	[CSVColumnAttributer("element639")]
	public string element639;
	[CSVColumnAttributer("element640")]
	public string element640;
	[CSVColumnAttributer("element641")]
	public string element641;
	[CSVColumnAttributer("element642")]
	public string element642;
	[CSVColumnAttributer("element643")]
	public string element643;
	[CSVColumnAttributer("element644")]
	public string element644;
	[CSVColumnAttributer("element645")]
	public string element645;
	[CSVColumnAttributer("element646")]
	public string element646;
	[CSVColumnAttributer("element647")]
	public string element647;
	[CSVColumnAttributer("element648")]
	public string element648;
	[CSVColumnAttributer("element649")]
	public string element649;
	[CSVColumnAttributer("element650")]
	public string element650;
	[CSVColumnAttributer("element651")]
	public string element651;
	[CSVColumnAttributer("element652")]
	public string element652;
	[CSVColumnAttributer("element653")]
	public string element653;
	[CSVColumnAttributer("element654")]
	public string element654;
	[CSVColumnAttributer("element655")]
	public string element655;
	[CSVColumnAttributer("element656")]
	public string element656;
	[CSVColumnAttributer("element657")]
	public string element657;
	[CSVColumnAttributer("element658")]
	public string element658;
	[CSVColumnAttributer("element659")]
	public string element659;
	[CSVColumnAttributer("element660")]
	public string element660;
	[CSVColumnAttributer("element661")]
	public string element661;
	[CSVColumnAttributer("element662")]
	public string element662;
	[CSVColumnAttributer("element663")]
	public string element663;
	[CSVColumnAttributer("element664")]
	public string element664;
	[CSVColumnAttributer("element665")]
	public string element665;
	[CSVColumnAttributer("element666")]
	public string element666;
	[CSVColumnAttributer("element667")]
	public string element667;
	[CSVColumnAttributer("element668")]
	public string element668;
	[CSVColumnAttributer("element669")]
	public string element669;
	[CSVColumnAttributer("element670")]
	public string element670;
	[CSVColumnAttributer("element671")]
	public string element671;
	[CSVColumnAttributer("element672")]
	public string element672;
	[CSVColumnAttributer("element673")]
	public string element673;
	[CSVColumnAttributer("element674")]
	public string element674;
	[CSVColumnAttributer("element675")]
	public string element675;
	[CSVColumnAttributer("element676")]
	public string element676;
	[CSVColumnAttributer("element677")]
	public string element677;
	[CSVColumnAttributer("element678")]
	public string element678;
	[CSVColumnAttributer("element679")]
	public string element679;
	[CSVColumnAttributer("element680")]
	public string element680;
	[CSVColumnAttributer("element681")]
	public string element681;
	[CSVColumnAttributer("element682")]
	public string element682;
	[CSVColumnAttributer("element683")]
	public string element683;
	[CSVColumnAttributer("element684")]
	public string element684;
	[CSVColumnAttributer("element685")]
	public string element685;
	[CSVColumnAttributer("element686")]
	public string element686;
	[CSVColumnAttributer("element687")]
	public string element687;
	[CSVColumnAttributer("element688")]
	public string element688;
	[CSVColumnAttributer("element689")]
	public string element689;
	[CSVColumnAttributer("element690")]
	public string element690;
	[CSVColumnAttributer("element691")]
	public string element691;
	[CSVColumnAttributer("element692")]
	public string element692;
	[CSVColumnAttributer("element693")]
	public string element693;
	[CSVColumnAttributer("element694")]
	public string element694;
	[CSVColumnAttributer("element695")]
	public string element695;
	[CSVColumnAttributer("element696")]
	public string element696;
	[CSVColumnAttributer("element697")]
	public string element697;
	[CSVColumnAttributer("element698")]
	public string element698;
	[CSVColumnAttributer("element699")]
	public string element699;
	[CSVColumnAttributer("element700")]
	public string element700;
	[CSVColumnAttributer("element701")]
	public string element701;
	[CSVColumnAttributer("element702")]
	public string element702;
	[CSVColumnAttributer("element703")]
	public string element703;
	[CSVColumnAttributer("element704")]
	public string element704;
	[CSVColumnAttributer("element705")]
	public string element705;
	[CSVColumnAttributer("element706")]
	public string element706;
	[CSVColumnAttributer("element707")]
	public string element707;
	[CSVColumnAttributer("element708")]
	public string element708;
	[CSVColumnAttributer("element709")]
	public string element709;
	[CSVColumnAttributer("element710")]
	public string element710;
	[CSVColumnAttributer("element711")]
	public string element711;
	[CSVColumnAttributer("element712")]
	public string element712;
	[CSVColumnAttributer("element713")]
	public string element713;
	[CSVColumnAttributer("element714")]
	public string element714;
	[CSVColumnAttributer("element715")]
	public string element715;
	[CSVColumnAttributer("element716")]
	public string element716;
	[CSVColumnAttributer("element717")]
	public string element717;
	[CSVColumnAttributer("element718")]
	public string element718;
	[CSVColumnAttributer("element719")]
	public string element719;
	[CSVColumnAttributer("element720")]
	public string element720;
	[CSVColumnAttributer("element721")]
	public string element721;
	[CSVColumnAttributer("element722")]
	public string element722;
	[CSVColumnAttributer("element723")]
	public string element723;
	[CSVColumnAttributer("element724")]
	public string element724;
	[CSVColumnAttributer("element725")]
	public string element725;
	[CSVColumnAttributer("element726")]
	public string element726;
	[CSVColumnAttributer("element727")]
	public string element727;
	[CSVColumnAttributer("element728")]
	public string element728;
	[CSVColumnAttributer("element729")]
	public string element729;
	[CSVColumnAttributer("element730")]
	public string element730;
	[CSVColumnAttributer("element731")]
	public string element731;
	[CSVColumnAttributer("element732")]
	public string element732;
	[CSVColumnAttributer("element733")]
	public string element733;
	[CSVColumnAttributer("element734")]
	public string element734;
	[CSVColumnAttributer("element735")]
	public string element735;
	[CSVColumnAttributer("element736")]
	public string element736;
	[CSVColumnAttributer("element737")]
	public string element737;
	[CSVColumnAttributer("element738")]
	public string element738;
	[CSVColumnAttributer("element739")]
	public string element739;
	[CSVColumnAttributer("element740")]
	public string element740;
	[CSVColumnAttributer("element741")]
	public string element741;
	[CSVColumnAttributer("element742")]
	public string element742;
	[CSVColumnAttributer("element743")]
	public string element743;
	[CSVColumnAttributer("element744")]
	public string element744;
	[CSVColumnAttributer("element745")]
	public string element745;
	[CSVColumnAttributer("element746")]
	public string element746;
	[CSVColumnAttributer("element747")]
	public string element747;
	[CSVColumnAttributer("element748")]
	public string element748;
	[CSVColumnAttributer("element749")]
	public string element749;
	[CSVColumnAttributer("element750")]
	public string element750;
	[CSVColumnAttributer("element751")]
	public string element751;
	[CSVColumnAttributer("element752")]
	public string element752;
	[CSVColumnAttributer("element753")]
	public string element753;
	[CSVColumnAttributer("element754")]
	public string element754;
	[CSVColumnAttributer("element755")]
	public string element755;
	[CSVColumnAttributer("element756")]
	public string element756;
	[CSVColumnAttributer("element757")]
	public string element757;
	[CSVColumnAttributer("element758")]
	public string element758;
	[CSVColumnAttributer("element759")]
	public string element759;
	[CSVColumnAttributer("element760")]
	public string element760;
	[CSVColumnAttributer("element761")]
	public string element761;
	[CSVColumnAttributer("element762")]
	public string element762;
	[CSVColumnAttributer("element763")]
	public string element763;
	[CSVColumnAttributer("element764")]
	public string element764;
	[CSVColumnAttributer("element765")]
	public string element765;
	[CSVColumnAttributer("element766")]
	public string element766;
	[CSVColumnAttributer("element767")]
	public string element767;
	[CSVColumnAttributer("element768")]
	public string element768;
	[CSVColumnAttributer("element769")]
	public string element769;
	[CSVColumnAttributer("element770")]
	public string element770;
	[CSVColumnAttributer("element771")]
	public string element771;
	[CSVColumnAttributer("element772")]
	public string element772;
	[CSVColumnAttributer("element773")]
	public string element773;
	[CSVColumnAttributer("element774")]
	public string element774;
	[CSVColumnAttributer("element775")]
	public string element775;
	[CSVColumnAttributer("element776")]
	public string element776;
	[CSVColumnAttributer("element777")]
	public string element777;
	[CSVColumnAttributer("element778")]
	public string element778;
	[CSVColumnAttributer("element779")]
	public string element779;
	[CSVColumnAttributer("element780")]
	public string element780;
	[CSVColumnAttributer("element781")]
	public string element781;
	[CSVColumnAttributer("element782")]
	public string element782;
	[CSVColumnAttributer("element783")]
	public string element783;
	[CSVColumnAttributer("element784")]
	public string element784;
	[CSVColumnAttributer("element785")]
	public string element785;
	[CSVColumnAttributer("element786")]
	public string element786;
	[CSVColumnAttributer("element787")]
	public string element787;
	[CSVColumnAttributer("element788")]
	public string element788;
	[CSVColumnAttributer("element789")]
	public string element789;
	[CSVColumnAttributer("element790")]
	public string element790;
	[CSVColumnAttributer("element791")]
	public string element791;
	[CSVColumnAttributer("element792")]
	public string element792;
	[CSVColumnAttributer("element793")]
	public string element793;
	[CSVColumnAttributer("element794")]
	public string element794;
	[CSVColumnAttributer("element795")]
	public string element795;
	[CSVColumnAttributer("element796")]
	public string element796;
	[CSVColumnAttributer("element797")]
	public string element797;
	[CSVColumnAttributer("element798")]
	public string element798;
	[CSVColumnAttributer("element799")]
	public string element799;
	[CSVColumnAttributer("element800")]
	public string element800;
	[CSVColumnAttributer("element801")]
	public string element801;
	[CSVColumnAttributer("element802")]
	public string element802;
	[CSVColumnAttributer("element803")]
	public string element803;
	[CSVColumnAttributer("element804")]
	public string element804;
	[CSVColumnAttributer("element805")]
	public string element805;
	[CSVColumnAttributer("element806")]
	public string element806;
	[CSVColumnAttributer("element807")]
	public string element807;
	[CSVColumnAttributer("element808")]
	public string element808;
	[CSVColumnAttributer("element809")]
	public string element809;
	[CSVColumnAttributer("element810")]
	public string element810;
	[CSVColumnAttributer("element811")]
	public string element811;
	[CSVColumnAttributer("element812")]
	public string element812;
	[CSVColumnAttributer("element813")]
	public string element813;
	[CSVColumnAttributer("element814")]
	public string element814;
	[CSVColumnAttributer("element815")]
	public string element815;
	[CSVColumnAttributer("element816")]
	public string element816;
	[CSVColumnAttributer("element817")]
	public string element817;
	[CSVColumnAttributer("element818")]
	public string element818;
	[CSVColumnAttributer("element819")]
	public string element819;
	[CSVColumnAttributer("element820")]
	public string element820;
	[CSVColumnAttributer("element821")]
	public string element821;
	[CSVColumnAttributer("element822")]
	public string element822;
	[CSVColumnAttributer("element823")]
	public string element823;
	[CSVColumnAttributer("element824")]
	public string element824;
	[CSVColumnAttributer("element825")]
	public string element825;
	[CSVColumnAttributer("element826")]
	public string element826;
	[CSVColumnAttributer("element827")]
	public string element827;
	[CSVColumnAttributer("element828")]
	public string element828;
	[CSVColumnAttributer("element829")]
	public string element829;
	[CSVColumnAttributer("element830")]
	public string element830;
	[CSVColumnAttributer("element831")]
	public string element831;
	[CSVColumnAttributer("element832")]
	public string element832;
	[CSVColumnAttributer("element833")]
	public string element833;
	[CSVColumnAttributer("element834")]
	public string element834;
	[CSVColumnAttributer("element835")]
	public string element835;
	[CSVColumnAttributer("element836")]
	public string element836;
	[CSVColumnAttributer("element837")]
	public string element837;
	[CSVColumnAttributer("element838")]
	public string element838;
	[CSVColumnAttributer("element839")]
	public string element839;
	[CSVColumnAttributer("element840")]
	public string element840;
	[CSVColumnAttributer("element841")]
	public string element841;
	[CSVColumnAttributer("element842")]
	public string element842;
	[CSVColumnAttributer("element843")]
	public string element843;
	[CSVColumnAttributer("element844")]
	public string element844;
	[CSVColumnAttributer("element845")]
	public string element845;
	[CSVColumnAttributer("element846")]
	public string element846;
	[CSVColumnAttributer("element847")]
	public string element847;
	[CSVColumnAttributer("element848")]
	public string element848;
	[CSVColumnAttributer("element849")]
	public string element849;
	[CSVColumnAttributer("element850")]
	public string element850;
	[CSVColumnAttributer("element851")]
	public string element851;
	[CSVColumnAttributer("element852")]
	public string element852;
	[CSVColumnAttributer("element853")]
	public string element853;
	[CSVColumnAttributer("element854")]
	public string element854;
	[CSVColumnAttributer("element855")]
	public string element855;
	[CSVColumnAttributer("element856")]
	public string element856;
	[CSVColumnAttributer("element857")]
	public string element857;
	[CSVColumnAttributer("element858")]
	public string element858;
	[CSVColumnAttributer("element859")]
	public string element859;
	[CSVColumnAttributer("element860")]
	public string element860;
	[CSVColumnAttributer("element861")]
	public string element861;
	[CSVColumnAttributer("element862")]
	public string element862;
	[CSVColumnAttributer("element863")]
	public string element863;
	[CSVColumnAttributer("element864")]
	public string element864;
	[CSVColumnAttributer("element865")]
	public string element865;
	[CSVColumnAttributer("element866")]
	public string element866;
	[CSVColumnAttributer("element867")]
	public string element867;
	[CSVColumnAttributer("element868")]
	public string element868;
	[CSVColumnAttributer("element869")]
	public string element869;
	[CSVColumnAttributer("element870")]
	public string element870;
	[CSVColumnAttributer("element871")]
	public string element871;
	[CSVColumnAttributer("element872")]
	public string element872;
	[CSVColumnAttributer("element873")]
	public string element873;
	[CSVColumnAttributer("element874")]
	public string element874;
	[CSVColumnAttributer("element875")]
	public string element875;
	[CSVColumnAttributer("element876")]
	public string element876;
	[CSVColumnAttributer("element877")]
	public string element877;
	[CSVColumnAttributer("element878")]
	public string element878;
	[CSVColumnAttributer("element879")]
	public string element879;
	[CSVColumnAttributer("element880")]
	public string element880;
	[CSVColumnAttributer("element881")]
	public string element881;
	[CSVColumnAttributer("element882")]
	public string element882;
	[CSVColumnAttributer("element883")]
	public string element883;
	[CSVColumnAttributer("element884")]
	public string element884;
	[CSVColumnAttributer("element885")]
	public string element885;
	[CSVColumnAttributer("element886")]
	public string element886;
	[CSVColumnAttributer("element887")]
	public string element887;
	[CSVColumnAttributer("element888")]
	public string element888;
	[CSVColumnAttributer("element889")]
	public string element889;
	[CSVColumnAttributer("element890")]
	public string element890;
	[CSVColumnAttributer("element891")]
	public string element891;
	[CSVColumnAttributer("element892")]
	public string element892;
	[CSVColumnAttributer("element893")]
	public string element893;
	[CSVColumnAttributer("element894")]
	public string element894;
	[CSVColumnAttributer("element895")]
	public string element895;
	[CSVColumnAttributer("element896")]
	public string element896;
	[CSVColumnAttributer("element897")]
	public string element897;
	[CSVColumnAttributer("element898")]
	public string element898;
	[CSVColumnAttributer("element899")]
	public string element899;
	[CSVColumnAttributer("element900")]
	public string element900;
	[CSVColumnAttributer("element901")]
	public string element901;
	[CSVColumnAttributer("element902")]
	public string element902;
	[CSVColumnAttributer("element903")]
	public string element903;
	[CSVColumnAttributer("element904")]
	public string element904;
	[CSVColumnAttributer("element905")]
	public string element905;
	[CSVColumnAttributer("element906")]
	public string element906;
	[CSVColumnAttributer("element907")]
	public string element907;
	[CSVColumnAttributer("element908")]
	public string element908;
	[CSVColumnAttributer("element909")]
	public string element909;
	[CSVColumnAttributer("element910")]
	public string element910;
	[CSVColumnAttributer("element911")]
	public string element911;
	[CSVColumnAttributer("element912")]
	public string element912;
	[CSVColumnAttributer("element913")]
	public string element913;
	[CSVColumnAttributer("element914")]
	public string element914;
	[CSVColumnAttributer("element915")]
	public string element915;
	[CSVColumnAttributer("element916")]
	public string element916;
	[CSVColumnAttributer("element917")]
	public string element917;
	[CSVColumnAttributer("element918")]
	public string element918;
	[CSVColumnAttributer("element919")]
	public string element919;
	[CSVColumnAttributer("element920")]
	public string element920;
	[CSVColumnAttributer("element921")]
	public string element921;
	[CSVColumnAttributer("element922")]
	public string element922;
	[CSVColumnAttributer("element923")]
	public string element923;
	[CSVColumnAttributer("element924")]
	public string element924;
	[CSVColumnAttributer("element925")]
	public string element925;
	[CSVColumnAttributer("element926")]
	public string element926;
	[CSVColumnAttributer("element927")]
	public string element927;
	[CSVColumnAttributer("element928")]
	public string element928;
	[CSVColumnAttributer("element929")]
	public string element929;
	[CSVColumnAttributer("element930")]
	public string element930;
	[CSVColumnAttributer("element931")]
	public string element931;
	[CSVColumnAttributer("element932")]
	public string element932;
	[CSVColumnAttributer("element933")]
	public string element933;
	[CSVColumnAttributer("element934")]
	public string element934;
	[CSVColumnAttributer("element935")]
	public string element935;
	[CSVColumnAttributer("element936")]
	public string element936;
	[CSVColumnAttributer("element937")]
	public string element937;
	[CSVColumnAttributer("element938")]
	public string element938;
	[CSVColumnAttributer("element939")]
	public string element939;
	[CSVColumnAttributer("element940")]
	public string element940;
	[CSVColumnAttributer("element941")]
	public string element941;
	[CSVColumnAttributer("element942")]
	public string element942;
	[CSVColumnAttributer("element943")]
	public string element943;
	[CSVColumnAttributer("element944")]
	public string element944;
	[CSVColumnAttributer("element945")]
	public string element945;
	[CSVColumnAttributer("element946")]
	public string element946;
	[CSVColumnAttributer("element947")]
	public string element947;
	[CSVColumnAttributer("element948")]
	public string element948;
	[CSVColumnAttributer("element949")]
	public string element949;
	[CSVColumnAttributer("element950")]
	public string element950;
	[CSVColumnAttributer("element951")]
	public string element951;
	[CSVColumnAttributer("element952")]
	public string element952;
	[CSVColumnAttributer("element953")]
	public string element953;
	[CSVColumnAttributer("element954")]
	public string element954;
	[CSVColumnAttributer("element955")]
	public string element955;
	[CSVColumnAttributer("element956")]
	public string element956;
	[CSVColumnAttributer("element957")]
	public string element957;
	[CSVColumnAttributer("element958")]
	public string element958;
	[CSVColumnAttributer("element959")]
	public string element959;
	[CSVColumnAttributer("element960")]
	public string element960;
	[CSVColumnAttributer("element961")]
	public string element961;
	[CSVColumnAttributer("element962")]
	public string element962;
	[CSVColumnAttributer("element963")]
	public string element963;
	[CSVColumnAttributer("element964")]
	public string element964;
	[CSVColumnAttributer("element965")]
	public string element965;
	[CSVColumnAttributer("element966")]
	public string element966;
	[CSVColumnAttributer("element967")]
	public string element967;
	[CSVColumnAttributer("element968")]
	public string element968;
	[CSVColumnAttributer("element969")]
	public string element969;
	[CSVColumnAttributer("element970")]
	public string element970;
	[CSVColumnAttributer("element971")]
	public string element971;
	[CSVColumnAttributer("element972")]
	public string element972;
	[CSVColumnAttributer("element973")]
	public string element973;
	[CSVColumnAttributer("element974")]
	public string element974;
	[CSVColumnAttributer("element975")]
	public string element975;
	[CSVColumnAttributer("element976")]
	public string element976;
	[CSVColumnAttributer("element977")]
	public string element977;
	[CSVColumnAttributer("element978")]
	public string element978;
	[CSVColumnAttributer("element979")]
	public string element979;
	[CSVColumnAttributer("element980")]
	public string element980;
	[CSVColumnAttributer("element981")]
	public string element981;
	[CSVColumnAttributer("element982")]
	public string element982;
	[CSVColumnAttributer("element983")]
	public string element983;
	[CSVColumnAttributer("element984")]
	public string element984;
	[CSVColumnAttributer("element985")]
	public string element985;
	[CSVColumnAttributer("element986")]
	public string element986;
	[CSVColumnAttributer("element987")]
	public string element987;
	[CSVColumnAttributer("element988")]
	public string element988;
	[CSVColumnAttributer("element989")]
	public string element989;
	[CSVColumnAttributer("element990")]
	public string element990;
	[CSVColumnAttributer("element991")]
	public string element991;
	[CSVColumnAttributer("element992")]
	public string element992;
	[CSVColumnAttributer("element993")]
	public string element993;
	[CSVColumnAttributer("element994")]
	public string element994;
	[CSVColumnAttributer("element995")]
	public string element995;
	[CSVColumnAttributer("element996")]
	public string element996;
	[CSVColumnAttributer("element997")]
	public string element997;
	[CSVColumnAttributer("element998")]
	public string element998;
	[CSVColumnAttributer("element999")]
	public string element999;
	/// <summary>
	/// element1000 closes the unbroken numbered run. The next declarations are not element1001 but
	/// suffixed keys attached to lower numbers. Code that loops on a counter and builds names as
	/// "element" + i for i from 1 to 1000 matches every field in this run and none of the suffixed
	/// ones. A loop that goes one step further, to 1001, asks for a key that doesn't exist here.
	/// </summary>
	[CSVColumnAttributer("element1000")]
	public string element1000;
	/// <summary>
	/// Starts the 19 suffixed element fields, which occupy declaration positions 1003 to 1021. Each
	/// has a key of the form elementN_k that is distinct from the plain elementN key. A row can
	/// therefore hold separate values in element13, element13_1 and element13_2 at the same time.
	/// Only 11 base numbers get suffixes: 13, 16, 27, 32, 42, 55, 70, 79, 87, 100 and 110. The
	/// highest suffix per base ranges from 1 to 3.
	/// </summary>
	[CSVColumnAttributer("element13_1")]
	public string element13_1;
	/// <summary>
	/// The second suffix for base 13. Base 13 has exactly two suffixed fields, _1 and _2, so a
	/// lookup for "element13_3" finds no field here. Any counter-built name beyond the declared
	/// suffixes finds nothing.
	/// </summary>
	[CSVColumnAttributer("element13_2")]
	public string element13_2;
	/// <summary>
	/// Base 16 has a single suffixed field, _1. The suffixed list is sorted by base number and then
	/// by suffix, so keys for a lower base always come before keys for a higher one in declaration
	/// order.
	/// </summary>
	[CSVColumnAttributer("element16_1")]
	public string element16_1;
	/// <summary>
	/// Base 27 also has one suffixed field. Like every other string here, element27_1 and element27
	/// each default to null and are set independently. Filling one never touches the other, because
	/// they are separate members.
	/// </summary>
	[CSVColumnAttributer("element27_1")]
	public string element27_1;
	/// <summary>
	/// Base 32 is one of the two bases with three suffixed fields, _1, _2 and _3, declared together
	/// in that order. Counting positions, element32_1 is field 1007, element32_2 is 1008 and
	/// element32_3 is 1009.
	/// </summary>
	[CSVColumnAttributer("element32_1")]
	public string element32_1;
	[CSVColumnAttributer("element32_2")]
	public string element32_2;
	[CSVColumnAttributer("element32_3")]
	public string element32_3;
	/// <summary>
	/// Base 42 has a single suffixed field. It is field 1010, right after the three base-32 fields.
	/// A new suffixed field for a base between 32 and 42 would keep the base order only if it were
	/// declared between them.
	/// </summary>
	[CSVColumnAttributer("element42_1")]
	public string element42_1;
	/// <summary>
	/// Base 55 has one suffixed field, at position 1011. Its key string is exact, so "element55_1"
	/// and, say, "element55_01" are different keys, and only the first is declared.
	/// </summary>
	[CSVColumnAttributer("element55_1")]
	public string element55_1;
	/// <summary>
	/// Base 70 has two suffixed fields, _1 and _2, at positions 1012 and 1013. They follow the same
	/// null-by-default rule as every other string.
	/// </summary>
	[CSVColumnAttributer("element70_1")]
	public string element70_1;
	[CSVColumnAttributer("element70_2")]
	public string element70_2;
	/// <summary>
	/// Base 79 has one suffixed field, at position 1014.
	/// </summary>
	[CSVColumnAttributer("element79_1")]
	public string element79_1;
	/// <summary>
	/// Base 87 has two suffixed fields, _1 and _2, at positions 1015 and 1016.
	/// </summary>
	[CSVColumnAttributer("element87_1")]
	public string element87_1;
	[CSVColumnAttributer("element87_2")]
	public string element87_2;
	/// <summary>
	/// Base 100 is the second base with three suffixed fields, _1 to _3, at positions 1017 to 1019.
	/// Together with element100 itself, four fields have keys beginning "element100", and they are
	/// told apart only by the full string.
	/// </summary>
	[CSVColumnAttributer("element100_1")]
	public string element100_1;
	[CSVColumnAttributer("element100_2")]
	public string element100_2;
	[CSVColumnAttributer("element100_3")]
	public string element100_3;
	/// <summary>
	/// Base 110 has two suffixed fields, at positions 1020 and 1021, and ends the suffixed list.
	/// element110 itself lies in the plain numbered run at position 112. The base field and its
	/// suffixed fields therefore sit far apart in declaration order even though their keys share a
	/// prefix.
	/// </summary>
	[CSVColumnAttributer("element110_1")]
	public string element110_1;
	[CSVColumnAttributer("element110_2")]
	public string element110_2;
	/// <summary>
	/// Starts the ac fields. These form a complete three-level grid named ac_a_b_c, where a runs 1
	/// to 5, b runs 1 to 5 and c runs 1 to 15, giving 5 × 5 × 15 = 375 fields with no gaps. They
	/// are declared with c varying fastest, then b, then a. A field's position within the ac run is
	/// (a − 1) × 75 + (b − 1) × 15 + c. For example, ac_3_2_7 gives 2 × 75 + 1 × 15 + 7 = 172, the
	/// 172nd ac field. The run starts after 1,021 earlier fields, so ac_1_1_1 is field 1022
	/// overall.
	/// </summary>
	[CSVColumnAttributer("ac_1_1_1")]
	public string ac_1_1_1;
	[CSVColumnAttributer("ac_1_1_2")]
	public string ac_1_1_2;
	[CSVColumnAttributer("ac_1_1_3")]
	public string ac_1_1_3;
	[CSVColumnAttributer("ac_1_1_4")]
	public string ac_1_1_4;
	[CSVColumnAttributer("ac_1_1_5")]
	public string ac_1_1_5;
	[CSVColumnAttributer("ac_1_1_6")]
	public string ac_1_1_6;
	[CSVColumnAttributer("ac_1_1_7")]
	public string ac_1_1_7;
	[CSVColumnAttributer("ac_1_1_8")]
	public string ac_1_1_8;
	[CSVColumnAttributer("ac_1_1_9")]
	public string ac_1_1_9;
	[CSVColumnAttributer("ac_1_1_10")]
	public string ac_1_1_10;
	[CSVColumnAttributer("ac_1_1_11")]
	public string ac_1_1_11;
	[CSVColumnAttributer("ac_1_1_12")]
	public string ac_1_1_12;
	[CSVColumnAttributer("ac_1_1_13")]
	public string ac_1_1_13;
	[CSVColumnAttributer("ac_1_1_14")]
	public string ac_1_1_14;
	[CSVColumnAttributer("ac_1_1_15")]
	public string ac_1_1_15;
	/// <summary>
	/// ac_1_2_1 begins the second b-group under a = 1. By the position rule it is (0 × 75) + (1 ×
	/// 15) + 1 = 16 in the ac run, right after the 15 fields of ac_1_1_*. Each b-group holds
	/// exactly 15 fields, so code that steps through c from 1 to 15 covers one group fully without
	/// spilling into the next.
	/// </summary>
	[CSVColumnAttributer("ac_1_2_1")]
	public string ac_1_2_1;
	[CSVColumnAttributer("ac_1_2_2")]
	public string ac_1_2_2;
	[CSVColumnAttributer("ac_1_2_3")]
	public string ac_1_2_3;
	[CSVColumnAttributer("ac_1_2_4")]
	public string ac_1_2_4;
	[CSVColumnAttributer("ac_1_2_5")]
	public string ac_1_2_5;
	[CSVColumnAttributer("ac_1_2_6")]
	public string ac_1_2_6;
	[CSVColumnAttributer("ac_1_2_7")]
	public string ac_1_2_7;
	[CSVColumnAttributer("ac_1_2_8")]
	public string ac_1_2_8;
	[CSVColumnAttributer("ac_1_2_9")]
	public string ac_1_2_9;
	[CSVColumnAttributer("ac_1_2_10")]
	public string ac_1_2_10;
	[CSVColumnAttributer("ac_1_2_11")]
	public string ac_1_2_11;
	[CSVColumnAttributer("ac_1_2_12")]
	public string ac_1_2_12;
	[CSVColumnAttributer("ac_1_2_13")]
	public string ac_1_2_13;
	[CSVColumnAttributer("ac_1_2_14")]
	public string ac_1_2_14;
	[CSVColumnAttributer("ac_1_2_15")]
	public string ac_1_2_15;
	/// <summary>
	/// ac_1_3_1 starts the third b-group of a = 1, at ac position 31. The middle number in each key
	/// is a separate token from the last. ac_1_3_1 and ac_1_31 are unrelated strings, and only the
	/// three-part forms are declared.
	/// </summary>
	[CSVColumnAttributer("ac_1_3_1")]
	public string ac_1_3_1;
	[CSVColumnAttributer("ac_1_3_2")]
	public string ac_1_3_2;
	[CSVColumnAttributer("ac_1_3_3")]
	public string ac_1_3_3;
	[CSVColumnAttributer("ac_1_3_4")]
	public string ac_1_3_4;
	[CSVColumnAttributer("ac_1_3_5")]
	public string ac_1_3_5;
	[CSVColumnAttributer("ac_1_3_6")]
	public string ac_1_3_6;
	[CSVColumnAttributer("ac_1_3_7")]
	public string ac_1_3_7;
	[CSVColumnAttributer("ac_1_3_8")]
	public string ac_1_3_8;
	[CSVColumnAttributer("ac_1_3_9")]
	public string ac_1_3_9;
	[CSVColumnAttributer("ac_1_3_10")]
	public string ac_1_3_10;
	[CSVColumnAttributer("ac_1_3_11")]
	public string ac_1_3_11;
	[CSVColumnAttributer("ac_1_3_12")]
	public string ac_1_3_12;
	[CSVColumnAttributer("ac_1_3_13")]
	public string ac_1_3_13;
	[CSVColumnAttributer("ac_1_3_14")]
	public string ac_1_3_14;
	[CSVColumnAttributer("ac_1_3_15")]
	public string ac_1_3_15;
	/// <summary>
	/// ac_1_4_1 starts the fourth b-group of a = 1, at ac position 46. There is no array behind
	/// these fields, so a grid-style lookup must build the key as "ac_" + a + "_" + b + "_" + c and
	/// resolve it by name. Any value outside 1–5, 1–5 or 1–15 yields a key that matches nothing
	/// here.
	/// </summary>
	[CSVColumnAttributer("ac_1_4_1")]
	public string ac_1_4_1;
	[CSVColumnAttributer("ac_1_4_2")]
	public string ac_1_4_2;
	[CSVColumnAttributer("ac_1_4_3")]
	public string ac_1_4_3;
	[CSVColumnAttributer("ac_1_4_4")]
	public string ac_1_4_4;
	[CSVColumnAttributer("ac_1_4_5")]
	public string ac_1_4_5;
	[CSVColumnAttributer("ac_1_4_6")]
	public string ac_1_4_6;
	[CSVColumnAttributer("ac_1_4_7")]
	public string ac_1_4_7;
	[CSVColumnAttributer("ac_1_4_8")]
	public string ac_1_4_8;
	[CSVColumnAttributer("ac_1_4_9")]
	public string ac_1_4_9;
	[CSVColumnAttributer("ac_1_4_10")]
	public string ac_1_4_10;
	[CSVColumnAttributer("ac_1_4_11")]
	public string ac_1_4_11;
	[CSVColumnAttributer("ac_1_4_12")]
	public string ac_1_4_12;
	[CSVColumnAttributer("ac_1_4_13")]
	public string ac_1_4_13;
	[CSVColumnAttributer("ac_1_4_14")]
	public string ac_1_4_14;
	[CSVColumnAttributer("ac_1_4_15")]
	public string ac_1_4_15;
	/// <summary>
	/// ac_1_5_1 starts the last b-group of a = 1, at ac position 61. With ac_1_5_15 at position 75,
	/// the a = 1 block ends exactly at 75 fields, the block size used in the position rule.
	/// </summary>
	[CSVColumnAttributer("ac_1_5_1")]
	public string ac_1_5_1;
	[CSVColumnAttributer("ac_1_5_2")]
	public string ac_1_5_2;
	[CSVColumnAttributer("ac_1_5_3")]
	public string ac_1_5_3;
	[CSVColumnAttributer("ac_1_5_4")]
	public string ac_1_5_4;
	[CSVColumnAttributer("ac_1_5_5")]
	public string ac_1_5_5;
	[CSVColumnAttributer("ac_1_5_6")]
	public string ac_1_5_6;
	[CSVColumnAttributer("ac_1_5_7")]
	public string ac_1_5_7;
	[CSVColumnAttributer("ac_1_5_8")]
	public string ac_1_5_8;
	[CSVColumnAttributer("ac_1_5_9")]
	public string ac_1_5_9;
	[CSVColumnAttributer("ac_1_5_10")]
	public string ac_1_5_10;
	[CSVColumnAttributer("ac_1_5_11")]
	public string ac_1_5_11;
	[CSVColumnAttributer("ac_1_5_12")]
	public string ac_1_5_12;
	[CSVColumnAttributer("ac_1_5_13")]
	public string ac_1_5_13;
	[CSVColumnAttributer("ac_1_5_14")]
	public string ac_1_5_14;
	[CSVColumnAttributer("ac_1_5_15")]
	public string ac_1_5_15;
	/// <summary>
	/// ac_2_1_1 opens the a = 2 block at ac position 76, which is (1 × 75) + 0 + 1. Each a-block
	/// repeats the same 5 × 15 layout, so offsets within a block are identical across all five
	/// blocks. For example, ac_2_3_4 sits 75 places after ac_1_3_4.
	/// </summary>
	[CSVColumnAttributer("ac_2_1_1")]
	public string ac_2_1_1;
	[CSVColumnAttributer("ac_2_1_2")]
	public string ac_2_1_2;
	[CSVColumnAttributer("ac_2_1_3")]
	public string ac_2_1_3;
	[CSVColumnAttributer("ac_2_1_4")]
	public string ac_2_1_4;
	[CSVColumnAttributer("ac_2_1_5")]
	public string ac_2_1_5;
	[CSVColumnAttributer("ac_2_1_6")]
	public string ac_2_1_6;
	[CSVColumnAttributer("ac_2_1_7")]
	public string ac_2_1_7;
	[CSVColumnAttributer("ac_2_1_8")]
	public string ac_2_1_8;
	[CSVColumnAttributer("ac_2_1_9")]
	public string ac_2_1_9;
	[CSVColumnAttributer("ac_2_1_10")]
	public string ac_2_1_10;
	[CSVColumnAttributer("ac_2_1_11")]
	public string ac_2_1_11;
	[CSVColumnAttributer("ac_2_1_12")]
	public string ac_2_1_12;
	[CSVColumnAttributer("ac_2_1_13")]
	public string ac_2_1_13;
	[CSVColumnAttributer("ac_2_1_14")]
	public string ac_2_1_14;
	[CSVColumnAttributer("ac_2_1_15")]
	public string ac_2_1_15;
	/// <summary>
	/// ac_2_2_1 is at ac position 91, following the 15 fields of ac_2_1_*. All these strings start
	/// null, and an instance where only some of the grid is filled simply leaves the rest null.
	/// </summary>
	[CSVColumnAttributer("ac_2_2_1")]
	public string ac_2_2_1;
	[CSVColumnAttributer("ac_2_2_2")]
	public string ac_2_2_2;
	[CSVColumnAttributer("ac_2_2_3")]
	public string ac_2_2_3;
	[CSVColumnAttributer("ac_2_2_4")]
	public string ac_2_2_4;
	[CSVColumnAttributer("ac_2_2_5")]
	public string ac_2_2_5;
	[CSVColumnAttributer("ac_2_2_6")]
	public string ac_2_2_6;
	[CSVColumnAttributer("ac_2_2_7")]
	public string ac_2_2_7;
	[CSVColumnAttributer("ac_2_2_8")]
	public string ac_2_2_8;
	[CSVColumnAttributer("ac_2_2_9")]
	public string ac_2_2_9;
	[CSVColumnAttributer("ac_2_2_10")]
	public string ac_2_2_10;
	[CSVColumnAttributer("ac_2_2_11")]
	public string ac_2_2_11;
	[CSVColumnAttributer("ac_2_2_12")]
	public string ac_2_2_12;
	[CSVColumnAttributer("ac_2_2_13")]
	public string ac_2_2_13;
	[CSVColumnAttributer("ac_2_2_14")]
	public string ac_2_2_14;
	[CSVColumnAttributer("ac_2_2_15")]
	public string ac_2_2_15;
	/// <summary>
	/// ac_2_3_1 is at ac position 106, the midpoint group of the a = 2 block.
	/// </summary>
	[CSVColumnAttributer("ac_2_3_1")]
	public string ac_2_3_1;
	[CSVColumnAttributer("ac_2_3_2")]
	public string ac_2_3_2;
	[CSVColumnAttributer("ac_2_3_3")]
	public string ac_2_3_3;
	[CSVColumnAttributer("ac_2_3_4")]
	public string ac_2_3_4;
	[CSVColumnAttributer("ac_2_3_5")]
	public string ac_2_3_5;
	[CSVColumnAttributer("ac_2_3_6")]
	public string ac_2_3_6;
	[CSVColumnAttributer("ac_2_3_7")]
	public string ac_2_3_7;
	[CSVColumnAttributer("ac_2_3_8")]
	public string ac_2_3_8;
	[CSVColumnAttributer("ac_2_3_9")]
	public string ac_2_3_9;
	[CSVColumnAttributer("ac_2_3_10")]
	public string ac_2_3_10;
	[CSVColumnAttributer("ac_2_3_11")]
	public string ac_2_3_11;
	[CSVColumnAttributer("ac_2_3_12")]
	public string ac_2_3_12;
	[CSVColumnAttributer("ac_2_3_13")]
	public string ac_2_3_13;
	[CSVColumnAttributer("ac_2_3_14")]
	public string ac_2_3_14;
	[CSVColumnAttributer("ac_2_3_15")]
	public string ac_2_3_15;
	/// <summary>
	/// ac_2_4_1 is at ac position 121. Each key string still equals its field name exactly, which
	/// keeps name-based and key-based lookups in step across the whole grid.
	/// </summary>
	[CSVColumnAttributer("ac_2_4_1")]
	public string ac_2_4_1;
	[CSVColumnAttributer("ac_2_4_2")]
	public string ac_2_4_2;
	[CSVColumnAttributer("ac_2_4_3")]
	public string ac_2_4_3;
	[CSVColumnAttributer("ac_2_4_4")]
	public string ac_2_4_4;
	[CSVColumnAttributer("ac_2_4_5")]
	public string ac_2_4_5;
	[CSVColumnAttributer("ac_2_4_6")]
	public string ac_2_4_6;
	[CSVColumnAttributer("ac_2_4_7")]
	public string ac_2_4_7;
	[CSVColumnAttributer("ac_2_4_8")]
	public string ac_2_4_8;
	[CSVColumnAttributer("ac_2_4_9")]
	public string ac_2_4_9;
	[CSVColumnAttributer("ac_2_4_10")]
	public string ac_2_4_10;
	[CSVColumnAttributer("ac_2_4_11")]
	public string ac_2_4_11;
	[CSVColumnAttributer("ac_2_4_12")]
	public string ac_2_4_12;
	[CSVColumnAttributer("ac_2_4_13")]
	public string ac_2_4_13;
	[CSVColumnAttributer("ac_2_4_14")]
	public string ac_2_4_14;
	[CSVColumnAttributer("ac_2_4_15")]
	public string ac_2_4_15;
	/// <summary>
	/// ac_2_5_1 is at ac position 136. The a = 2 block closes with ac_2_5_15 at position 150, which
	/// is 2 × 75.
	/// </summary>
	[CSVColumnAttributer("ac_2_5_1")]
	public string ac_2_5_1;
	[CSVColumnAttributer("ac_2_5_2")]
	public string ac_2_5_2;
	[CSVColumnAttributer("ac_2_5_3")]
	public string ac_2_5_3;
	[CSVColumnAttributer("ac_2_5_4")]
	public string ac_2_5_4;
	[CSVColumnAttributer("ac_2_5_5")]
	public string ac_2_5_5;
	[CSVColumnAttributer("ac_2_5_6")]
	public string ac_2_5_6;
	[CSVColumnAttributer("ac_2_5_7")]
	public string ac_2_5_7;
	[CSVColumnAttributer("ac_2_5_8")]
	public string ac_2_5_8;
	[CSVColumnAttributer("ac_2_5_9")]
	public string ac_2_5_9;
	[CSVColumnAttributer("ac_2_5_10")]
	public string ac_2_5_10;
	[CSVColumnAttributer("ac_2_5_11")]
	public string ac_2_5_11;
	[CSVColumnAttributer("ac_2_5_12")]
	public string ac_2_5_12;
	[CSVColumnAttributer("ac_2_5_13")]
	public string ac_2_5_13;
	[CSVColumnAttributer("ac_2_5_14")]
	public string ac_2_5_14;
	[CSVColumnAttributer("ac_2_5_15")]
	public string ac_2_5_15;
	/// <summary>
	/// ac_3_1_1 opens the a = 3 block at ac position 151, which is (2 × 75) + 1. It is field 1021 +
	/// 151 = 1172 overall.
	/// </summary>
	[CSVColumnAttributer("ac_3_1_1")]
	public string ac_3_1_1;
	[CSVColumnAttributer("ac_3_1_2")]
	public string ac_3_1_2;
	[CSVColumnAttributer("ac_3_1_3")]
	public string ac_3_1_3;
	[CSVColumnAttributer("ac_3_1_4")]
	public string ac_3_1_4;
	[CSVColumnAttributer("ac_3_1_5")]
	public string ac_3_1_5;
	[CSVColumnAttributer("ac_3_1_6")]
	public string ac_3_1_6;
	[CSVColumnAttributer("ac_3_1_7")]
	public string ac_3_1_7;
	[CSVColumnAttributer("ac_3_1_8")]
	public string ac_3_1_8;
	[CSVColumnAttributer("ac_3_1_9")]
	public string ac_3_1_9;
	[CSVColumnAttributer("ac_3_1_10")]
	public string ac_3_1_10;
	[CSVColumnAttributer("ac_3_1_11")]
	public string ac_3_1_11;
	[CSVColumnAttributer("ac_3_1_12")]
	public string ac_3_1_12;
	[CSVColumnAttributer("ac_3_1_13")]
	public string ac_3_1_13;
	[CSVColumnAttributer("ac_3_1_14")]
	public string ac_3_1_14;
	[CSVColumnAttributer("ac_3_1_15")]
	public string ac_3_1_15;
	/// <summary>
	/// ac_3_2_1 is at ac position 166. Adding one more group under any a would shift every later ac
	/// field's position by 15 and break the fixed 75-per-block rule.
	/// </summary>
	[CSVColumnAttributer("ac_3_2_1")]
	public string ac_3_2_1;
	[CSVColumnAttributer("ac_3_2_2")]
	public string ac_3_2_2;
	[CSVColumnAttributer("ac_3_2_3")]
	public string ac_3_2_3;
	[CSVColumnAttributer("ac_3_2_4")]
	public string ac_3_2_4;
	[CSVColumnAttributer("ac_3_2_5")]
	public string ac_3_2_5;
	[CSVColumnAttributer("ac_3_2_6")]
	public string ac_3_2_6;
	[CSVColumnAttributer("ac_3_2_7")]
	public string ac_3_2_7;
	[CSVColumnAttributer("ac_3_2_8")]
	public string ac_3_2_8;
	[CSVColumnAttributer("ac_3_2_9")]
	public string ac_3_2_9;
	[CSVColumnAttributer("ac_3_2_10")]
	public string ac_3_2_10;
	[CSVColumnAttributer("ac_3_2_11")]
	public string ac_3_2_11;
	[CSVColumnAttributer("ac_3_2_12")]
	public string ac_3_2_12;
	[CSVColumnAttributer("ac_3_2_13")]
	public string ac_3_2_13;
	[CSVColumnAttributer("ac_3_2_14")]
	public string ac_3_2_14;
	[CSVColumnAttributer("ac_3_2_15")]
	public string ac_3_2_15;
	/// <summary>
	/// ac_3_3_1 is at ac position 181. It is the centre group of the centre block, the midpoint of
	/// the grid's first two dimensions.
	/// </summary>
	[CSVColumnAttributer("ac_3_3_1")]
	public string ac_3_3_1;
	[CSVColumnAttributer("ac_3_3_2")]
	public string ac_3_3_2;
	[CSVColumnAttributer("ac_3_3_3")]
	public string ac_3_3_3;
	[CSVColumnAttributer("ac_3_3_4")]
	public string ac_3_3_4;
	[CSVColumnAttributer("ac_3_3_5")]
	public string ac_3_3_5;
	[CSVColumnAttributer("ac_3_3_6")]
	public string ac_3_3_6;
	[CSVColumnAttributer("ac_3_3_7")]
	public string ac_3_3_7;
	[CSVColumnAttributer("ac_3_3_8")]
	public string ac_3_3_8;
	[CSVColumnAttributer("ac_3_3_9")]
	public string ac_3_3_9;
	[CSVColumnAttributer("ac_3_3_10")]
	public string ac_3_3_10;
	[CSVColumnAttributer("ac_3_3_11")]
	public string ac_3_3_11;
	[CSVColumnAttributer("ac_3_3_12")]
	public string ac_3_3_12;
	[CSVColumnAttributer("ac_3_3_13")]
	public string ac_3_3_13;
	[CSVColumnAttributer("ac_3_3_14")]
	public string ac_3_3_14;
	[CSVColumnAttributer("ac_3_3_15")]
	public string ac_3_3_15;
	/// <summary>
	/// ac_3_4_1 is at ac position 196.
	/// </summary>
	[CSVColumnAttributer("ac_3_4_1")]
	public string ac_3_4_1;
	[CSVColumnAttributer("ac_3_4_2")]
	public string ac_3_4_2;
	[CSVColumnAttributer("ac_3_4_3")]
	public string ac_3_4_3;
	[CSVColumnAttributer("ac_3_4_4")]
	public string ac_3_4_4;
	[CSVColumnAttributer("ac_3_4_5")]
	public string ac_3_4_5;
	[CSVColumnAttributer("ac_3_4_6")]
	public string ac_3_4_6;
	[CSVColumnAttributer("ac_3_4_7")]
	public string ac_3_4_7;
	[CSVColumnAttributer("ac_3_4_8")]
	public string ac_3_4_8;
	[CSVColumnAttributer("ac_3_4_9")]
	public string ac_3_4_9;
	[CSVColumnAttributer("ac_3_4_10")]
	public string ac_3_4_10;
	[CSVColumnAttributer("ac_3_4_11")]
	public string ac_3_4_11;
	[CSVColumnAttributer("ac_3_4_12")]
	public string ac_3_4_12;
	[CSVColumnAttributer("ac_3_4_13")]
	public string ac_3_4_13;
	[CSVColumnAttributer("ac_3_4_14")]
	public string ac_3_4_14;
	[CSVColumnAttributer("ac_3_4_15")]
	public string ac_3_4_15;
	/// <summary>
	/// ac_3_5_1 is at ac position 211. The a = 3 block ends at position 225, which is 3 × 75.
	/// </summary>
	[CSVColumnAttributer("ac_3_5_1")]
	public string ac_3_5_1;
	[CSVColumnAttributer("ac_3_5_2")]
	public string ac_3_5_2;
	[CSVColumnAttributer("ac_3_5_3")]
	public string ac_3_5_3;
	[CSVColumnAttributer("ac_3_5_4")]
	public string ac_3_5_4;
	[CSVColumnAttributer("ac_3_5_5")]
	public string ac_3_5_5;
	[CSVColumnAttributer("ac_3_5_6")]
	public string ac_3_5_6;
	[CSVColumnAttributer("ac_3_5_7")]
	public string ac_3_5_7;
	[CSVColumnAttributer("ac_3_5_8")]
	public string ac_3_5_8;
	[CSVColumnAttributer("ac_3_5_9")]
	public string ac_3_5_9;
	[CSVColumnAttributer("ac_3_5_10")]
	public string ac_3_5_10;
	[CSVColumnAttributer("ac_3_5_11")]
	public string ac_3_5_11;
	[CSVColumnAttributer("ac_3_5_12")]
	public string ac_3_5_12;
	[CSVColumnAttributer("ac_3_5_13")]
	public string ac_3_5_13;
	[CSVColumnAttributer("ac_3_5_14")]
	public string ac_3_5_14;
	[CSVColumnAttributer("ac_3_5_15")]
	public string ac_3_5_15;
	/// <summary>
	/// ac_4_1_1 opens the a = 4 block at ac position 226, which is field 1247 overall. Layout and
	/// defaults match the earlier blocks: 25 groups of 15 across the whole grid, each string null
	/// until assigned.
	/// </summary>
	[CSVColumnAttributer("ac_4_1_1")]
	public string ac_4_1_1;
	[CSVColumnAttributer("ac_4_1_2")]
	public string ac_4_1_2;
	[CSVColumnAttributer("ac_4_1_3")]
	public string ac_4_1_3;
	[CSVColumnAttributer("ac_4_1_4")]
	public string ac_4_1_4;
	[CSVColumnAttributer("ac_4_1_5")]
	public string ac_4_1_5;
	[CSVColumnAttributer("ac_4_1_6")]
	public string ac_4_1_6;
	[CSVColumnAttributer("ac_4_1_7")]
	public string ac_4_1_7;
	[CSVColumnAttributer("ac_4_1_8")]
	public string ac_4_1_8;
	[CSVColumnAttributer("ac_4_1_9")]
	public string ac_4_1_9;
	[CSVColumnAttributer("ac_4_1_10")]
	public string ac_4_1_10;
	[CSVColumnAttributer("ac_4_1_11")]
	public string ac_4_1_11;
	[CSVColumnAttributer("ac_4_1_12")]
	public string ac_4_1_12;
	[CSVColumnAttributer("ac_4_1_13")]
	public string ac_4_1_13;
	[CSVColumnAttributer("ac_4_1_14")]
	public string ac_4_1_14;
	[CSVColumnAttributer("ac_4_1_15")]
	public string ac_4_1_15;
	/// <summary>
	/// ac_4_2_1 is at ac position 241.
	/// </summary>
	[CSVColumnAttributer("ac_4_2_1")]
	public string ac_4_2_1;
	[CSVColumnAttributer("ac_4_2_2")]
	public string ac_4_2_2;
	[CSVColumnAttributer("ac_4_2_3")]
	public string ac_4_2_3;
	[CSVColumnAttributer("ac_4_2_4")]
	public string ac_4_2_4;
	[CSVColumnAttributer("ac_4_2_5")]
	public string ac_4_2_5;
	[CSVColumnAttributer("ac_4_2_6")]
	public string ac_4_2_6;
	[CSVColumnAttributer("ac_4_2_7")]
	public string ac_4_2_7;
	[CSVColumnAttributer("ac_4_2_8")]
	public string ac_4_2_8;
	[CSVColumnAttributer("ac_4_2_9")]
	public string ac_4_2_9;
	[CSVColumnAttributer("ac_4_2_10")]
	public string ac_4_2_10;
	[CSVColumnAttributer("ac_4_2_11")]
	public string ac_4_2_11;
	[CSVColumnAttributer("ac_4_2_12")]
	public string ac_4_2_12;
	[CSVColumnAttributer("ac_4_2_13")]
	public string ac_4_2_13;
	[CSVColumnAttributer("ac_4_2_14")]
	public string ac_4_2_14;
	[CSVColumnAttributer("ac_4_2_15")]
	public string ac_4_2_15;
	/// <summary>
	/// ac_4_3_1 is at ac position 256.
	/// </summary>
	[CSVColumnAttributer("ac_4_3_1")]
	public string ac_4_3_1;
	[CSVColumnAttributer("ac_4_3_2")]
	public string ac_4_3_2;
	[CSVColumnAttributer("ac_4_3_3")]
	public string ac_4_3_3;
	[CSVColumnAttributer("ac_4_3_4")]
	public string ac_4_3_4;
	[CSVColumnAttributer("ac_4_3_5")]
	public string ac_4_3_5;
	[CSVColumnAttributer("ac_4_3_6")]
	public string ac_4_3_6;
	[CSVColumnAttributer("ac_4_3_7")]
	public string ac_4_3_7;
	[CSVColumnAttributer("ac_4_3_8")]
	public string ac_4_3_8;
	[CSVColumnAttributer("ac_4_3_9")]
	public string ac_4_3_9;
	[CSVColumnAttributer("ac_4_3_10")]
	public string ac_4_3_10;
	[CSVColumnAttributer("ac_4_3_11")]
	public string ac_4_3_11;
	[CSVColumnAttributer("ac_4_3_12")]
	public string ac_4_3_12;
	[CSVColumnAttributer("ac_4_3_13")]
	public string ac_4_3_13;
	[CSVColumnAttributer("ac_4_3_14")]
	public string ac_4_3_14;
	[CSVColumnAttributer("ac_4_3_15")]
	public string ac_4_3_15;
	/// <summary>
	/// ac_4_4_1 is at ac position 271.
	/// </summary>
	[CSVColumnAttributer("ac_4_4_1")]
	public string ac_4_4_1;
	[CSVColumnAttributer("ac_4_4_2")]
	public string ac_4_4_2;
	[CSVColumnAttributer("ac_4_4_3")]
	public string ac_4_4_3;
	[CSVColumnAttributer("ac_4_4_4")]
	public string ac_4_4_4;
	[CSVColumnAttributer("ac_4_4_5")]
	public string ac_4_4_5;
	[CSVColumnAttributer("ac_4_4_6")]
	public string ac_4_4_6;
	[CSVColumnAttributer("ac_4_4_7")]
	public string ac_4_4_7;
	[CSVColumnAttributer("ac_4_4_8")]
	public string ac_4_4_8;
	[CSVColumnAttributer("ac_4_4_9")]
	public string ac_4_4_9;
	[CSVColumnAttributer("ac_4_4_10")]
	public string ac_4_4_10;
	[CSVColumnAttributer("ac_4_4_11")]
	public string ac_4_4_11;
	[CSVColumnAttributer("ac_4_4_12")]
	public string ac_4_4_12;
	[CSVColumnAttributer("ac_4_4_13")]
	public string ac_4_4_13;
	[CSVColumnAttributer("ac_4_4_14")]
	public string ac_4_4_14;
	[CSVColumnAttributer("ac_4_4_15")]
	public string ac_4_4_15;
	/// <summary>
	/// ac_4_5_1 is at ac position 286. The a = 4 block ends at position 300, which is 4 × 75.
	/// </summary>
	[CSVColumnAttributer("ac_4_5_1")]
	public string ac_4_5_1;
	[CSVColumnAttributer("ac_4_5_2")]
	public string ac_4_5_2;
	[CSVColumnAttributer("ac_4_5_3")]
	public string ac_4_5_3;
	[CSVColumnAttributer("ac_4_5_4")]
	public string ac_4_5_4;
	[CSVColumnAttributer("ac_4_5_5")]
	public string ac_4_5_5;
	[CSVColumnAttributer("ac_4_5_6")]
	public string ac_4_5_6;
	[CSVColumnAttributer("ac_4_5_7")]
	public string ac_4_5_7;
	[CSVColumnAttributer("ac_4_5_8")]
	public string ac_4_5_8;
	[CSVColumnAttributer("ac_4_5_9")]
	public string ac_4_5_9;
	[CSVColumnAttributer("ac_4_5_10")]
	public string ac_4_5_10;
	[CSVColumnAttributer("ac_4_5_11")]
	public string ac_4_5_11;
	[CSVColumnAttributer("ac_4_5_12")]
	public string ac_4_5_12;
	[CSVColumnAttributer("ac_4_5_13")]
	public string ac_4_5_13;
	[CSVColumnAttributer("ac_4_5_14")]
	public string ac_4_5_14;
	[CSVColumnAttributer("ac_4_5_15")]
	public string ac_4_5_15;
	/// <summary>
	/// ac_5_1_1 opens the last a-block, at ac position 301 and field 1322 overall. No a = 6 block
	/// exists, so a key such as "ac_6_1_1" matches no field.
	/// </summary>
	[CSVColumnAttributer("ac_5_1_1")]
	public string ac_5_1_1;
	[CSVColumnAttributer("ac_5_1_2")]
	public string ac_5_1_2;
	[CSVColumnAttributer("ac_5_1_3")]
	public string ac_5_1_3;
	[CSVColumnAttributer("ac_5_1_4")]
	public string ac_5_1_4;
	[CSVColumnAttributer("ac_5_1_5")]
	public string ac_5_1_5;
	[CSVColumnAttributer("ac_5_1_6")]
	public string ac_5_1_6;
	[CSVColumnAttributer("ac_5_1_7")]
	public string ac_5_1_7;
	[CSVColumnAttributer("ac_5_1_8")]
	public string ac_5_1_8;
	[CSVColumnAttributer("ac_5_1_9")]
	public string ac_5_1_9;
	[CSVColumnAttributer("ac_5_1_10")]
	public string ac_5_1_10;
	[CSVColumnAttributer("ac_5_1_11")]
	public string ac_5_1_11;
	[CSVColumnAttributer("ac_5_1_12")]
	public string ac_5_1_12;
	[CSVColumnAttributer("ac_5_1_13")]
	public string ac_5_1_13;
	[CSVColumnAttributer("ac_5_1_14")]
	public string ac_5_1_14;
	[CSVColumnAttributer("ac_5_1_15")]
	public string ac_5_1_15;
	/// <summary>
	/// ac_5_2_1 is at ac position 316.
	/// </summary>
	[CSVColumnAttributer("ac_5_2_1")]
	public string ac_5_2_1;
	[CSVColumnAttributer("ac_5_2_2")]
	public string ac_5_2_2;
	[CSVColumnAttributer("ac_5_2_3")]
	public string ac_5_2_3;
	[CSVColumnAttributer("ac_5_2_4")]
	public string ac_5_2_4;
	[CSVColumnAttributer("ac_5_2_5")]
	public string ac_5_2_5;
	[CSVColumnAttributer("ac_5_2_6")]
	public string ac_5_2_6;
	[CSVColumnAttributer("ac_5_2_7")]
	public string ac_5_2_7;
	[CSVColumnAttributer("ac_5_2_8")]
	public string ac_5_2_8;
	[CSVColumnAttributer("ac_5_2_9")]
	public string ac_5_2_9;
	[CSVColumnAttributer("ac_5_2_10")]
	public string ac_5_2_10;
	[CSVColumnAttributer("ac_5_2_11")]
	public string ac_5_2_11;
	[CSVColumnAttributer("ac_5_2_12")]
	public string ac_5_2_12;
	[CSVColumnAttributer("ac_5_2_13")]
	public string ac_5_2_13;
	[CSVColumnAttributer("ac_5_2_14")]
	public string ac_5_2_14;
	[CSVColumnAttributer("ac_5_2_15")]
	public string ac_5_2_15;
	/// <summary>
	/// ac_5_3_1 is at ac position 331.
	/// </summary>
	[CSVColumnAttributer("ac_5_3_1")]
	public string ac_5_3_1;
	[CSVColumnAttributer("ac_5_3_2")]
	public string ac_5_3_2;
	[CSVColumnAttributer("ac_5_3_3")]
	public string ac_5_3_3;
	[CSVColumnAttributer("ac_5_3_4")]
	public string ac_5_3_4;
	[CSVColumnAttributer("ac_5_3_5")]
	public string ac_5_3_5;
	[CSVColumnAttributer("ac_5_3_6")]
	public string ac_5_3_6;
	[CSVColumnAttributer("ac_5_3_7")]
	public string ac_5_3_7;
	[CSVColumnAttributer("ac_5_3_8")]
	public string ac_5_3_8;
	[CSVColumnAttributer("ac_5_3_9")]
	public string ac_5_3_9;
	[CSVColumnAttributer("ac_5_3_10")]
	public string ac_5_3_10;
	[CSVColumnAttributer("ac_5_3_11")]
	public string ac_5_3_11;
	[CSVColumnAttributer("ac_5_3_12")]
	public string ac_5_3_12;
	[CSVColumnAttributer("ac_5_3_13")]
	public string ac_5_3_13;
	[CSVColumnAttributer("ac_5_3_14")]
	public string ac_5_3_14;
	[CSVColumnAttributer("ac_5_3_15")]
	public string ac_5_3_15;
	/// <summary>
	/// ac_5_4_1 is at ac position 346.
	/// </summary>
	[CSVColumnAttributer("ac_5_4_1")]
	public string ac_5_4_1;
	[CSVColumnAttributer("ac_5_4_2")]
	public string ac_5_4_2;
	[CSVColumnAttributer("ac_5_4_3")]
	public string ac_5_4_3;
	[CSVColumnAttributer("ac_5_4_4")]
	public string ac_5_4_4;
	[CSVColumnAttributer("ac_5_4_5")]
	public string ac_5_4_5;
	[CSVColumnAttributer("ac_5_4_6")]
	public string ac_5_4_6;
	[CSVColumnAttributer("ac_5_4_7")]
	public string ac_5_4_7;
	[CSVColumnAttributer("ac_5_4_8")]
	public string ac_5_4_8;
	[CSVColumnAttributer("ac_5_4_9")]
	public string ac_5_4_9;
	[CSVColumnAttributer("ac_5_4_10")]
	public string ac_5_4_10;
	[CSVColumnAttributer("ac_5_4_11")]
	public string ac_5_4_11;
	[CSVColumnAttributer("ac_5_4_12")]
	public string ac_5_4_12;
	[CSVColumnAttributer("ac_5_4_13")]
	public string ac_5_4_13;
	[CSVColumnAttributer("ac_5_4_14")]
	public string ac_5_4_14;
	[CSVColumnAttributer("ac_5_4_15")]
	public string ac_5_4_15;
	/// <summary>
	/// ac_5_5_1 starts the final group of 15, at ac position 361.
	/// </summary>
	[CSVColumnAttributer("ac_5_5_1")]
	public string ac_5_5_1;
	[CSVColumnAttributer("ac_5_5_2")]
	public string ac_5_5_2;
	[CSVColumnAttributer("ac_5_5_3")]
	public string ac_5_5_3;
	[CSVColumnAttributer("ac_5_5_4")]
	public string ac_5_5_4;
	[CSVColumnAttributer("ac_5_5_5")]
	public string ac_5_5_5;
	[CSVColumnAttributer("ac_5_5_6")]
	public string ac_5_5_6;
	[CSVColumnAttributer("ac_5_5_7")]
	public string ac_5_5_7;
	[CSVColumnAttributer("ac_5_5_8")]
	public string ac_5_5_8;
	[CSVColumnAttributer("ac_5_5_9")]
	public string ac_5_5_9;
	[CSVColumnAttributer("ac_5_5_10")]
	public string ac_5_5_10;
	[CSVColumnAttributer("ac_5_5_11")]
	public string ac_5_5_11;
	[CSVColumnAttributer("ac_5_5_12")]
	public string ac_5_5_12;
	[CSVColumnAttributer("ac_5_5_13")]
	public string ac_5_5_13;
	[CSVColumnAttributer("ac_5_5_14")]
	public string ac_5_5_14;
	/// <summary>
	/// ac_5_5_15 is the last field, at ac position (4 × 75) + (4 × 15) + 15 = 375 and field 1,396
	/// overall. That total is 2 ints, 1,000 plain elements, 19 suffixed elements and 375 ac fields.
	/// A field declared after this one takes position 1,397 and leaves every earlier position
	/// unchanged.
	/// </summary>
	[CSVColumnAttributer("ac_5_5_15")]
	public string ac_5_5_15;
}
