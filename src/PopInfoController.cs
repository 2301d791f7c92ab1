using UnityEngine;

/// <summary>
/// An info popup (its own object): a fighter's info, or a message about a character.
/// </summary>
public class PopInfoController : MonoBehaviour
{
    public UISprite sprite_icon;
    public UILabel label_name;
    public UILabel label_message;

    // The fighter shown, null for a message.
    public CActionController currentCac;

    public void popupMessage(CActionController cac)
    {
        currentCac = cac;
        show(cac.cData, "Lv " + cac.cData.cLevel);
    }

    public void popupMessage(string message, CData cData)
    {
        currentCac = null;
        show(cData, message);
    }

    public void setActiveFalse()
    {
        currentCac = null;
        gameObject.SetActive(false);
    }

    private void show(CData cData, string message)
    {
        sprite_icon.spriteName = cData.cStatusPrefab;
        label_name.text = cData.cName;
        label_message.text = message;
        gameObject.SetActive(true);
    }
}
