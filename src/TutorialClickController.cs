/*
 * Runs a guided, click-by-click mix tutorial. Each call to play carries out the current step,
 * moves a click area and pointer over the next button to press, and advances nowClickPointer.
 * initMixTutorial must run first: it sets the MIX_BTN step and shows the object over the mix
 * toggle. The steps go in order through the mix toggle, the add buttons of status objects 1 and 2,
 * and then the "MixButton" under cMixController. Pressing that last button mixes the characters
 * and hides the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialClickController : MonoBehaviour
{
    /// <summary>
    /// Holds the current step as an int that play casts to Status. It is incremented after each of
    /// the first three steps and stays at MIX_PROCESS after the last one.
    /// </summary>
    public int nowClickPointer;
    public string nameOfTutorial;
    public BoxCollider clickTrigger;
    public List<UISprite> btnSpriteList;
    public GameObject pointerObj;
    public CMixController cMixController;
    public CStatusController cStatusController;
    public UIToggle mixToggleBtn;

    void Start()
    {
        // Hides the object once it first runs, so nothing shows until setTriggerSizePos activates
        // it.
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    public void initMixTutorial()
    {
        nowClickPointer = (int)Status.MIX_BTN;
        startMixTutorial();
    }

    /// <summary>
    /// Keep this order, because play moves on by incrementing the int rather than by naming the
    /// next value.
    /// </summary>
    public enum Status
    {
        MIX_BTN,
        CHARACTER_CLICK_1,
        CHARACTER_CLICK_2,
        MIX_PROCESS
    }

    private void startMixTutorial()
    {
        setTriggerSizePos(mixToggleBtn.gameObject.GetComponent<UISprite>());
    }

    public void play()
    {
        Debug.Log("nowClickPointer : " + nowClickPointer);

        switch((Status)nowClickPointer)
        {
            case Status.MIX_BTN:
                // Setting the toggle performs the click the user was guided to. The trigger then
                // moves to the add button of status object 1.
                mixToggleBtn.value = true;
                setTriggerSizePosCharacterAddButton(1);
                nowClickPointer++;
                break;
            case Status.CHARACTER_CLICK_1:
                cMixController.addOneMixCharacterList(1);
                setTriggerSizePosCharacterAddButton(2);
                nowClickPointer++;
                break;
            case Status.CHARACTER_CLICK_2:
                cMixController.addOneMixCharacterList(2);
                setTriggerSizePos(cMixController.transform.Find("MixButton").GetComponent<UISprite>());
                nowClickPointer++;
                break;
            case Status.MIX_PROCESS:
                cMixController.mixCharactersInList();
                // There is no increment here: the tutorial ends by deactivating this object.
                completeMixTutorial();
                break;
        }
    }

    /// <summary>
    /// Activates the object and copies the button sprite's local size onto the BoxCollider (z
    /// becomes 0 from the Vector2) and onto the pointer's "clickTrigger" sprite. It also moves the
    /// pointer onto the button. The sizes are rounded: 120.4 x 59.6 gives 120 x 60.
    /// </summary>
    private void setTriggerSizePos(UISprite btnSprite)
    {
        gameObject.SetActive(true);

        Vector2 size = btnSprite.localSize;
        clickTrigger.size = size; 
        pointerObj.transform.position= btnSprite.transform.position;
        
        pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().width = Mathf.RoundToInt(size.x);
        pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().height = Mathf.RoundToInt(size.y);

        Debug.Log(pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().width + " " +
            pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().height);
    }

    /// <summary>
    /// Does the same sizing for the "Mix_Add_Button" child of statusObjList[statusObjSeq]. It does
    /// not activate the object, which is already shown from the MIX_BTN step.
    /// </summary>
    private void setTriggerSizePosCharacterAddButton(int statusObjSeq)
    {
        GameObject obj = cStatusController.statusObjList[statusObjSeq];
        Debug.Log("obj.name : " + obj.name);
        UISprite btnSprite = obj.transform.Find("Mix_Add_Button").GetComponent<UISprite>();

        Vector2 size = btnSprite.localSize;
        clickTrigger.size = size; 
        pointerObj.transform.position= btnSprite.transform.position;
        
        pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().width = Mathf.RoundToInt(size.x);
        pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().height = Mathf.RoundToInt(size.y);

        Debug.Log(pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().width + " " +
            pointerObj.transform.Find("clickTrigger").GetComponent<UISprite>().height);
    }

    private void completeMixTutorial()
    {
        gameObject.SetActive(false);
    }
}
