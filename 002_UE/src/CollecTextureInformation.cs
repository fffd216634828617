using UnityEngine;

/// <summary>
/// Icon names for one collection entry, in its normal and completed states.
/// </summary>
public class CollecTextureInformation
{
	/// <summary>
	/// The index of the collection.
	/// </summary>
	[CSVColumnAttributer("CollectionId")]
	public int CollectionId;
	/// <summary>
	/// The normal texture icon name of the collection
	/// </summary>
	[CSVColumnAttributer("CollectionIcon")]
	public string CollectionIcon;
	/// <summary>
	/// The texture icon name of the collection when had brought.
	/// </summary>
	[CSVColumnAttributer("CollectionCompleteIcon")]
	public string CollectionCompleteIcon;
	
	public CollecTextureInformation()
	{
		
	}
}
