using UnityEngine;

/// <summary>
/// Which menu window is open. The hero status window opens and closes only through setMenu.
/// </summary>
public class MenuController : Singleton<MenuController>
{
    public enum Status
    {
        NONE,
        HERO_STATUS_DETAIL
    }

    public Status mStatus;
    public Animator animator;

    public void initialize()
    {
        setMenu(Status.NONE);
    }

    public void setMenu(Status status)
    {
        mStatus = status;
        Singleton<HeroStatusDetailController>.GetInstance.hero_Status_Detail_Info_UI.SetActive(status == Status.HERO_STATUS_DETAIL);
    }
}
