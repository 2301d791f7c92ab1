using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Status mode of the player's slots (backgrounds, add buttons and levels shown, the empty overlay
/// off) and the detail panel of the character last picked.
/// </summary>
public class CStatusDetailController : Singleton<CStatusDetailController>
{
    public bool isStatus;
    // The release popup is open.
    public bool isReleaseOpened;

    // Detail panel, shown in status mode.
    public GameObject statusDetailUI;
    public UISprite sprite_character_icon;
    public UILabel label_name;
    public UILabel label_level;
    public UILabel label_hp;
    public UILabel label_attack;

    private int selectedCSeq;

    public void setActiveStatusMode(bool value)
    {
        isStatus = value;
        statusDetailUI.SetActive(value);
        CSlotController cSlotController = Singleton<CSlotController>.GetInstance;
        if (value)
        {
            cSlotController.showSlotBackground();
        }
        else
        {
            cSlotController.closeSlotBackground();
        }
        cSlotController.setAllSlotAddEnable(value);
        cSlotController.levelShowAll(value);
        // Reads isStatus: the empty overlay is off in status mode.
        cSlotController.setSlotAllEmpty();
    }

    // Shows a character of CDao's list; other fighters (monsters) have no entry there.
    public void attainedCharacterDetail(int cSeq)
    {
        CData cData;
        if (!CDao.Instance.CList.TryGetValue(cSeq, out cData))
        {
            return;
        }
        selectedCSeq = cSeq;
        sprite_character_icon.spriteName = cData.cStatusPrefab;
        label_name.text = cData.cName;
        label_level.text = "Lv " + cData.cLevel;
        label_hp.text = cData.cMaxHP.ToString();
        label_attack.text = cData.cAttack.ToString();
    }

    /// <summary>
    /// Redraws after a change of equipment: this panel, the hero status window when open, and the
    /// stats of the player's fighters.
    /// </summary>
    public void refresh()
    {
        attainedCharacterDetail(selectedCSeq);
        if (Singleton<HeroStatusDetailController>.GetInstance.isHeroDetailOpened)
        {
            Singleton<HeroStatusDetailController>.GetInstance.refresh();
        }
        foreach (KeyValuePair<int, CActionController> item in Singleton<CSlotController>.GetInstance.ACList)
        {
            item.Value.refreshStat();
        }
    }
}
