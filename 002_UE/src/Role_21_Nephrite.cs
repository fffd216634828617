/// <summary>
/// Declares no members, so it behaves exactly like RoleBase.
/// </summary>
public class Role_21_Nephrite : RoleBase
{
}
