/// <summary>
/// Assigns its indices in Start, before the base Start runs. It sets no Died or Talk1 value, so
/// Hit0 takes index 1.
/// </summary>
public class Role_25_SailorMercury3 : RoleBase
{
	public void init()
	{
		this.Crisis = 0;
		this.Hit0 = 1;
		this.Hit1 = 2;
		this.Hit2 = 3;
		this.JumpDown = 4;
		this.JumpUp = 5;
		this.LoseIndex = 6;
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
