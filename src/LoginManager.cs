using UnityEngine;

/// <summary>
/// Holds the user; sign-in is not rebuilt, so a new local user is made on Awake.
/// </summary>
public class LoginManager : Singleton<LoginManager>
{
    public UData nowUser;

    private void Awake()
    {
        nowUser = new UData();
    }

    // Puts the user's team, if any, into CDao.
    public void applyUData()
    {
        if (nowUser.tData != null)
        {
            CDao.Instance.setTeam(nowUser.tData);
        }
    }
}
