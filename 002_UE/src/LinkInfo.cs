/// <summary>
/// Tracks link counters; Add raises three together, IsCanInput needs goodLinkCount and
/// canInputCount both zero, and Clear zeroes all but linkTime.
/// </summary>
public class LinkInfo
{
	public int linkCount;
	public int goodLinkCount;
	public int tempLinkCount;
	public float linkTime;
	public int canInputCount;
	public int moveStep;
	public bool IsCanInput
	{
		get
		{
			return (goodLinkCount == 0) && (canInputCount == 0);
		}
	}
	public void Add(int delta, bool isInput = true)
	{
		linkCount += delta;
		goodLinkCount += delta;
		canInputCount += delta;
		// Passing isInput false changes the counts without counting a move step.
		if (isInput)
		{
			moveStep++;
		}
	}
	public void Clear()
	{
		linkCount = 0;
		goodLinkCount = 0;
		tempLinkCount = 0;
		canInputCount = 0;
		moveStep = 0;
	}
}
