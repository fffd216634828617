/// <summary>
/// A RoleBase subclass that, in Awake after base setup, assigns index values to inherited fields
/// such as Died, Hit0 and Show01. The values are not in name order: JumpUp is 6, LoseIndex 7 and
/// Show01 22.
/// </summary>
public class Role_17_PrincessSerenity : RoleBase
{
	public override void Awake()
	{
		base.Awake();
		this.init();
	}

	private void init()
	{
		this.Crisis = 0;
		this.Died = 1;
		this.Hit0 = 2;
		this.Hit1 = 3;
		this.Hit2 = 4;
		this.JumpDown = 5;
		this.LoseIndex = 7;
		this.JumpUp = 6;
		this.Pose10a = 8;
		this.Pose10b = 9;
		this.Skill0 = 10;
		this.Skill1 = 11;
		this.Talk0 = 12;
		this.Talk1 = 13;
		this.Wait0 = 14;
		this.Wait1 = 15;
		this.WinIndex = 16;
		this.Show01 = 22;
	}

	public override void Start()
	{
		base.Start();
	}
}
