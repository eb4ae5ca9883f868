/*
 * Groups an unsigned ID with a SangoAvatar and a Move into one struct value, set together through
 * its constructor.
 */
using UnityEngine;

public struct TPlayerNpcData
{
    public uint MainID;
    public SangoAvatar RoleAvatar;
    public Move RoleMove;

    public TPlayerNpcData(uint iMainID, SangoAvatar iRoleAvatar, Move iRoleMove)
    {
        MainID = iMainID;
        RoleAvatar = iRoleAvatar;
        RoleMove = iRoleMove;
    }
}
