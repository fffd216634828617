using UnityEngine;

/// <summary>
/// 引导对话 (mapInfo/LeadMsg) 的一行, found by its id (CommonTools.GetLeadTalkMsg)
/// </summary>
public class LeadTalkMsgInfo {
	[CSVColumnAttributer("id")]
	public int Id;
}
