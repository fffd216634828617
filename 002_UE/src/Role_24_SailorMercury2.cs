/// <summary>
/// Assigns its indices in Start, before the base Start runs. JumpDown shares 4 with Hit2, and no
/// Talk1 value is set.
/// </summary>
public class Role_24_SailorMercury2 : RoleBase
{
	public void init()
	{
		this.Crisis = 0;
		this.Died = 1;
		this.Hit0 = 2;
		this.Hit1 = 3;
		this.Hit2 = 4;
		this.JumpDown = 4;
		this.LoseIndex = 6;
		this.JumpUp = 5;
		this.Skill0 = 7;
		this.Skill1 = 8;
		this.Talk0 = 9;
		this.Wait0 = 10;
		this.Wait1 = 11;
		this.WinIndex = 12;
	}

	public override void Start()
	{
		this.init();
		base.Start();
	}
}
