using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inventory: the items of IDao in a grid, one object per item (its sprite, and the count of a
/// stackable one on "CNT").
/// </summary>
public class CInventoryController : Singleton<CInventoryController>
{
    // Equipment slots, in the order of CData.cItems (item type - 1).
    public enum MENU
    {
        WEAPON = 0,
        ARMOR = 1,
        ACCESSORY = 2
    }

    public UIGrid inventory_grid;
    public UIScrollView inventory_scrollView;
    // A UISprite with a child CNT (UILabel).
    public GameObject gridItem;

    public void initialize()
    {
        initInventoryGrid();
    }

    public void addItem(IData iData)
    {
        IDao.Instance.addItem(iData);
        initInventoryGrid();
    }

    public void initInventoryGrid()
    {
        for (int i = inventory_grid.transform.childCount - 1; i >= 0; i--)
        {
            NGUITools.Destroy(inventory_grid.transform.GetChild(i).gameObject);
        }
        inventory_grid.transform.DetachChildren();

        foreach (KeyValuePair<int, IData> item in IDao.Instance.IList)
        {
            GameObject obj = NGUITools.AddChild(inventory_grid.gameObject, gridItem);
            obj.SetActive(true);
            obj.GetComponent<UISprite>().spriteName = item.Value.iSpriteName;
            obj.transform.Find("CNT").gameObject.SetActive(item.Value.isStackable == 1);
            obj.transform.Find("CNT").GetComponent<UILabel>().text = item.Value.iCount.ToString();
        }
        inventory_grid.Reposition();
        inventory_scrollView.ResetPosition();
    }
}
