/*
 * Holds the inventory's scroll bar and scroll view. Only setStep has an effect, setting the bar's
 * number of steps.
 */
using UnityEngine;

public class InventoryScrollBarController : MonoBehaviour {
    //UI 및 GameObject 
    public GameObject scrollBar_obj;
    public UIScrollBar scrollbar;
    public UIScrollView inventoryScrollView;

    void initialize() {

    }

    private void Update() {
    }

    void setScrollValue() {
    }

    public void setStep(int step) {
        scrollbar.numberOfSteps = step;
    }
}
