/// <summary>
/// Declares no members, so it behaves exactly like RoleBase.
/// </summary>
public class Role_23_Kunzite : RoleBase
{
}
