// Stand-in for the YiJie (1SDK) channel SDK's SFOnlineUser: the signed-in channel user, as the login callback builds it.
public class SFOnlineUser
{
    public readonly long id;
    public readonly string channelId;
    public readonly string channelUserId;
    public readonly string userName;
    public readonly string token;
    public readonly string productCode;

    public SFOnlineUser(long id, string channelId, string channelUserId, string userName, string token, string productCode)
    {
        this.id = id;
        this.channelId = channelId;
        this.channelUserId = channelUserId;
        this.userName = userName;
        this.token = token;
        this.productCode = productCode;
    }
}
