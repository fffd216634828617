/*
 * Holds one teaching entry: an integer TechId, a string icon name, and three integer indexes into
 * text, for the title, a short description and a summary.
 */
using UnityEngine;

/// <summary>
/// Every text field is an int, not a string, so the actual wording has to be looked up elsewhere by
/// that number.
/// </summary>
public class ActiveTeachInformationIn
{
	
	[CSVColumnAttributer("TechId")]/*教学Id*/
	public int TechId;
	[CSVColumnAttributer("IconForInformation")]/*教学文本Icon*/
	public string IconForInformation;
	[CSVColumnAttributer("TipsNameIndex")]/*标题文本*/
	public int TipsNameIndex;
	[CSVColumnAttributer("DescriptionIndex")]/*便捷文本*/
	public int DescriptionIndex;
	[CSVColumnAttributer("AllDescriptionIndex")]/*总结文本*/
	public int AllDescriptionIndex;

}
