/*
 * Handles touch-and-drag swapping of the user's characters between slots. On touch down it gates
 * on open windows and the game mode, then selects the character and shows its details. For a
 * usable kind-C character it also makes a foreground copy, fades the original and records the
 * offset from the touch. Each drag moves the copy under the finger and highlights the slot
 * background beneath it. Touch up destroys the copy and calls cleanDraggedCharacter, which swaps
 * the touched character with the highlighted slot's occupant or re-highlights its own slot.
 * touchedCharacter, selectedCharacterByDrag and the copy are shared across these calls, which must
 * run in down, drag, up order.
 */
using UnityEngine;

public class UserTouchController : Singleton<UserTouchController>
{
    public CSlotController cSlotController;
    public CStatusDetailController cSlotDetailController;
    private bool isAbleToClick;
    private bool isChracterDragging;
    private Vector3 firstClickedPosition;
    /// <summary>
    /// Holds the offset from the touch point to the character. Adding it during the drag keeps the
    /// copy from jumping to the finger.
    /// </summary>
    private Vector3 differrenceClickedPosition;
    private GameObject cloneChacterObjForDrag;
    private GameObject selectedCharacterByDrag;
    private bool isSelectedCharacterByDrag;
    private Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Set only by setTouchedCharacter and cleared by cleanDraggedCharacter.
    /// </summary>
    public ActionController touchedCharacter{ get; internal set;}

    /// <summary>
    /// Copies the touched character's "Character" child under the same parent, so the copy sits
    /// beside the original. Every SpriteRenderer goes to the "PlayForeground" layer so the copy
    /// draws on top.
    /// </summary>
    public GameObject getCloneCharacterForDrag()
    {
        GameObject character = touchedCharacter.transform.Find("Character").gameObject;
        GameObject clone = GameObject.Instantiate(character, touchedCharacter.transform.parent);
        SpriteRenderer[] spriteRenderers = clone.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer s in spriteRenderers)
        {
            s.sortingLayerName = "PlayForeground";
        }
        return clone;
    }
    
    public void onTouchDownCharacter(ActionController ac)
    {
        Debug.LogError("1");
        // Any of these open windows, or any game mode other than None, stops the touch from being
        // handled at all.
        if(EquipmentController.GetInstance.equipmentPopObj.activeSelf ||
            RewardsController.GetInstance.rewardsUI.activeSelf ||
            MatchController.GetInstance.isLoadingWindowOpened ||
            GameManager.GetInstance.gGameMode != GameManager.GAMEMODE.None ||
            CStatusDetailController.GetInstance.isReleaseOpened ||
            ChallengeController.GetInstance.challengeListUI.activeSelf)
        {
            Debug.LogError("현재 열리지 않음");
            return;
        }

        // While the status detail is closed, a touch only selects. While it is open, touching the
        // character that is still selected also returns, so a drag starts only on the touch that
        // newly selects a character.
        if(!cSlotDetailController.isStatus)
        {
            setTouchedCharacter(ac);
            Debug.LogError("4");
            return;
        }
        else
        {
            if(!setTouchedCharacter(ac))
            {
                Debug.LogError("5");
                
                return;
            }
        }
        
        Debug.LogError("6 ac.cKind : " + ac.cKind + " ac.cMode : " + ac.cMode);

        // Only kind C characters that are not in DisAble mode can be dragged.
        if(ac.cKind.Equals(UtilController.KIND.C.ToString()) && ac.cMode != ActionController.Mode.DisAble)
        {
            // Only a drag copy made here may be dragged.
            ac.clicked = true;
            firstClickedPosition = ac.transform.position;
            cloneChacterObjForDrag = getCloneCharacterForDrag();
            if(cloneChacterObjForDrag == null)
            {
                Debug.LogError("cloneChacterObjForDrag = null");
            }
            else
            {
                Debug.LogError("cloneChacterObjForDrag != null");
            }

            RendererUtils.setCharacterTransparencyShadow(ac.gameObject);

            // The character's z is passed as the depth when the touch is converted to world space.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ac.transform.position.z));
            differrenceClickedPosition = new Vector3(ac.transform.position.x - mousePos.x, ac.transform.position.y - mousePos.y,
                ac.transform.position.z - mousePos.z);
            // The animator stays off for the whole drag and is turned back on at touch up.
            ac.cAnimator.enabled = false;
            Debug.Log("character clicked : " + ac.cData.toString());
        }
        
    }

    public void onTouchDragCharacter(ActionController ac)
    {
        if (ac.clicked)
        {
            // The highlight uses the copy's position from before this frame's move.
            getSelectedCharacterByDrag(cloneChacterObjForDrag.transform.position);
            
            Vector3 changedPosStart = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ac.transform.position.z));
            Vector3.SmoothDamp(cloneChacterObjForDrag.transform.position, new Vector3(changedPosStart.x + differrenceClickedPosition.x, ac.transform.position.y, changedPosStart.z + differrenceClickedPosition.z), ref velocity, 0.4f);
            // The copy keeps the original's y and follows the touch on x and z plus the stored
            // offset. A touch at x 3 with offset -0.5 puts the copy at x 2.5.
            cloneChacterObjForDrag.transform.position = new Vector3(changedPosStart.x + differrenceClickedPosition.x, ac.transform.position.y, changedPosStart.z + differrenceClickedPosition.z);            
            Debug.Log("cloneChacterObjForDrag.transform.position - x : " + cloneChacterObjForDrag.transform.position.x +
                " y : " + cloneChacterObjForDrag.transform.position.y + " z : " + cloneChacterObjForDrag.transform.position.z);
        }
    }

    public void onTouchUpCharacter(ActionController ac)
    {
        if(ac.cKind == UtilController.KIND.C.ToString() && ac.cMode != ActionController.Mode.DisAble)
        {
            if (ac.clicked)
            {
                // Puts the original back at its starting spot; any actual swap happens in
                // cleanDraggedCharacter below.
                ac.transform.position = firstClickedPosition;
                Destroy(cloneChacterObjForDrag);
                cloneChacterObjForDrag = null; 
                Debug.LogError("cloneChacterObjForDrag clear");
            }
            else
            {
                Debug.Log("inappropriate click");
            }
            ac.cAnimator.enabled = true;
            firstClickedPosition = Vector3.zero;
            differrenceClickedPosition = Vector3.zero;
        }

        // This runs for every kind, so touching a monster also clears the current selection.
        ac.clicked = false;
        cleanDraggedCharacter();
    }

    // Other Objects change their colors while you are dragging around. Return selectedObject
    private GameObject getSelectedCharacterByDrag(Vector3 pos)
    {
        // Returns the slot background under pos, or null when pos is outside every slot.
        GameObject slotObj = cSlotController.getBackgroundInThisPos(pos);

        // An alpha of 0.7 marks the highlighted slot, and 0.427 is the normal shade.
        if(slotObj != null)
        {
            if(selectedCharacterByDrag != null)
            {
                // If the drag is still over the same slot (matched by name), that slot stays
                // selected without being recoloured.
                if(selectedCharacterByDrag.name.Equals(slotObj.name))
                {
                    selectedCharacterByDrag = slotObj;
                }
                else
                {
                    // precObj return origin color and select new color
                    setBackgroundColor(selectedCharacterByDrag, new Color(0f, 0f, 0f, 0.427f));
                    selectedCharacterByDrag = slotObj;
                    setBackgroundColor(selectedCharacterByDrag, new Color(0f, 0f, 0f, 0.7f));

                    isSelectedCharacterByDrag = true;
                }
            }
            else
            {
                selectedCharacterByDrag = slotObj;
                setBackgroundColor(selectedCharacterByDrag, new Color(0f, 0f, 0f, 0.7f));
                isSelectedCharacterByDrag = true;
            }
        }
        else if(slotObj == null && isSelectedCharacterByDrag == true)
        {
            setBackgroundColor(selectedCharacterByDrag, new Color(0f, 0f, 0f, 0.427f));
            isSelectedCharacterByDrag = false;
            selectedCharacterByDrag = null;
        }
        
        return selectedCharacterByDrag;
    }

    public void cleanDraggedCharacter()
    {
        if(touchedCharacter != null)
        {
            RendererUtils.setCharacterTransparencyOriginal(touchedCharacter.gameObject);
            if(selectedCharacterByDrag != null)
            {
                // Swaps the touched character with the highlighted slot's occupant, or with the
                // background itself when the slot is empty.
                cSlotController.replacePosition(touchedCharacter.gameObject, getCharacterObjFromBackgroundObj(selectedCharacterByDrag));
                isSelectedCharacterByDrag = false;
                selectedCharacterByDrag = null;
            }
            else
            {
                // Without a target slot, the touched character's own slot background gets the 0.7
                // highlight shade.
                setBackgroundColor(CSlotController.GetInstance.slotPosBackgroundList[touchedCharacter.cData.cPosition], new Color(0f, 0f, 0f, 0.7f));
            }
            touchedCharacter = null;
        }
    }

    public GameObject getCharacterObjFromBackgroundObj(GameObject obj)
    {
        // Finds the slot under Constants.PATH_2D_C_SLOT by the background's parent name. When that
        // slot holds no CActionController, the background is returned instead.
        GameObject target = GameObject.Find(Constants.PATH_2D_C_SLOT + obj.transform.parent.name);
        Debug.Log("path : " + Constants.PATH_2D_C_SLOT + obj.transform.parent.name);
        CActionController aCharacter = target.GetComponentInChildren<CActionController>();
        if(aCharacter == null)
        {
            return obj;
        }
        return target.GetComponentInChildren<CActionController>().gameObject;
    }

    /// <summary>
    /// Returns true only when ac is non-null and differs from the current selection. In that case
    /// ac becomes touchedCharacter and the slot detail shows its cSeq and cPosition. Otherwise it
    /// just logs and returns false.
    /// </summary>
    public bool setTouchedCharacter(ActionController ac)
    {
        if(ac == null)
        {
            Debug.LogError(" ac null");
        }
        if(touchedCharacter == ac)
        {
            Debug.LogError("ac.name : " + ac.name + " is already selected");
        }

        if(ac != null && touchedCharacter != ac)
        {
            touchedCharacter = ac;
            CSlotController.GetInstance.showSlotCharacterDetail(ac.cData.cSeq, ac.cData.cPosition);
            
            if(ac.cKind.Equals(UtilController.KIND.C.ToString()))
            {
                Debug.Log("User Character is Clicked - " + ac.cData.ToString());
            }
            else if(ac.cKind.Equals(UtilController.KIND.M.ToString()))
            {
                Debug.Log("Monster is Clicked - " + ac.cData.ToString());
            }
            
            return true;
        }

        return false;
    }

    public void setBackgroundColor(GameObject targetObj, Color color)
    {
        // targetObj must have a SpriteRenderer.
        targetObj.GetComponent<SpriteRenderer>().color = color;
    }
}
