/// <summary>
/// Units are friends only when their player ids match; the opposing id of p is 1 - p, swapping 0
/// and 1.
/// </summary>
public class FactionRelationship
{
    public static bool IsFriendByPlayerId(int playerId1, int playerId2)
    {
        return playerId1 == playerId2;
    }

    public static bool IsFriend(Unit u1, Unit u2)
    {
        return IsFriendByPlayerId(u1.playerId, u2.playerId);
    }

    public static int GetOppPlayerId(int playerId)
    {
        return 1 - playerId;
    }
}
