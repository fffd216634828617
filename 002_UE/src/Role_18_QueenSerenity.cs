/// <summary>
/// Assigns the Talk0 and Talk1 indices in Start, before calling the base Start.
/// </summary>
public class Role_18_QueenSerenity : RoleBase
{
	public void init()
	{
		this.Talk0 = 0;
		this.Talk1 = 1;
	}

	public override void Start()
	{
		this.init();
		base.Start();
	}
}
