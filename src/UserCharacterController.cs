/*
 * Steers one user character with an on-screen joystick named "UserCharacter" and marks whichever
 * object the user selects. activateJoystick acts only when the requested state differs from the
 * current one and Constants allows joystick use. Turning it on picks the character, enables the
 * joystick and starts a polling coroutine; every 0.1 s that coroutine moves the character along
 * the stick axes and stops it once on release. setSelected and cancelSelected share
 * selectedTargetBackground, so at most one marker exists, parented to the selected object, and the
 * info popup follows the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserCharacterController : Singleton<UserCharacterController>
{
    public GameObject joystickView;
    public CActionController userCharacter;
    /// <summary>
    /// Mirrors whether the joystick is on. The polling loop rechecks it on each pass and ends when
    /// it turns false.
    /// </summary>
    private bool is_active_joystick;
    /// <summary>
    /// True while the stick was held on the previous pass, so that stopJoystick runs only on the
    /// first pass after release.
    /// </summary>
    private bool is_joystick_using;
    private float h;
    private float v;
    private Vector3 movementDirection;
    private GameObject selectedTargetBackground;
    public PopInfoController selectedCInfoPopup;

    public void initialize()
    {
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        // Activates the object briefly and hides it again after at least one frame.
        gameObject.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        gameObject.SetActive(false);
    }

    public void activateJoystick(bool value)
    {
        // True only when value differs from is_active_joystick, so repeated calls with the same
        // value do nothing.
        if ((!is_active_joystick && value)||(is_active_joystick&&!value))
        {
            if(Constants.IS_JOYSTICK_USE)
            {
                gameObject.SetActive(value);
                is_active_joystick = value;
                if(value)
                {
                    setUserCharacter();
                    UltimateJoystick.EnableJoystick("UserCharacter");
                    StartCoroutine(ActivateJoystick());
                }
                else
                {
                    UltimateJoystick.DisableJoystick("UserCharacter");
                    StopCoroutine(ActivateJoystick());
                }
            }
        }
    }

    public IEnumerator ActivateJoystick()
    {
        while(is_active_joystick && Constants.IS_JOYSTICK_USE)
        {
            if(UltimateJoystick.GetJoystickState("UserCharacter"))
            {
                is_joystick_using = true;
                h = UltimateJoystick.GetHorizontalAxis("UserCharacter");
                v = UltimateJoystick.GetVerticalAxis("UserCharacter");
                // Maps the stick onto the ground plane, with horizontal to x, vertical to z and y
                // fixed at 0. For example, h 0.5 and v -1 give (0.5, 0, -1).
                movementDirection = new Vector3(h, 0f, v);
                // Any push off the centre moves, a purely horizontal or vertical one too.
                if((h != 0 || v != 0) && userCharacter.cStatus != ActionController.Status.Dead)
                {
                    Debug.Log("h : " + h + " , v : " + v);
                    userCharacter.moveByJoystick(movementDirection);
                    // A target is picked again after every joystick move.
                    userCharacter.getAutoTarget();
                }
            }
            else if(is_joystick_using)
            {
                is_joystick_using = false;
                userCharacter.stopJoystick();
            }
            else
            {
                Debug.Log("오토사냥중");
            }
            yield return new WaitForSeconds(0.1f);
        }
        
        // Runs only after the loop ends and leaves no leftover direction.
        movementDirection = Vector3.zero;
    }

    public void setUserCharacter()
    {
        userCharacter = CSlotController.GetInstance.ACList[-1];
    }

    public void setSelected(GameObject obj)
    {
        // Selecting the object already shown in the popup does nothing and keeps its marker.
        if(selectedCInfoPopup.currentCac != null && selectedCInfoPopup.currentCac.gameObject == obj)
        {
            return;
        }
        
        cancelSelected();
        Object resource = Resources.Load(Constants.FILE_PATH_2D_UI_PREFAB + "selected");
        // Places the marker at height 2 and 0.08 back on z from the object, tilted 85 degrees
        // about x.
        selectedTargetBackground = Instantiate(resource, new Vector3(obj.transform.position.x, 2f, obj.transform.position.z - 0.08f), Quaternion.identity) as GameObject;
        selectedTargetBackground.transform.eulerAngles = new Vector3(85f, 0, 0);
        // Markers on bosses (nonzero cIsBoss) are 0.8 larger on each axis.
        if(obj.GetComponent<CActionController>().cData.cIsBoss != 0)
        {
            selectedTargetBackground.transform.localScale += new Vector3(0.8f, 0.8f, 0.8f);
        }
        // Parenting makes the marker follow the object and get destroyed along with it.
        selectedTargetBackground.transform.parent = obj.transform;
        // The popup opens only in a game mode other than None; the marker is placed in every mode.
        if(GameManager.GetInstance.gGameMode != GameManager.GAMEMODE.None)
        {
            selectedCInfoPopup.popupMessage(obj.GetComponent<CActionController>());
        }
    }

    public void cancelSelected()
    {
        selectedCInfoPopup.setActiveFalse();
        // The field is not reset, but Unity compares a destroyed object equal to null, so later
        // calls skip the Destroy.
        if(selectedTargetBackground != null)
        {
            Destroy(selectedTargetBackground);
        }
    }
}
