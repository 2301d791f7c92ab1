/*
 * Picks a tutorial from the logged-in user's stored uTutorial progress, read as a Status.
 * initialize must run before runTutorial or skipTutorial, since both use the loginManager it
 * caches. For a new user with no characters, a coroutine waits five seconds, shows tutorial_0 and
 * pauses the game; skipTutorial closes that popup and restores the game speed. runTutorial_1
 * separately shows tutorial_1 and hands control to its click-driven mix tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : Singleton<TutorialController>
{
    public enum Status
    {
        NEW_USER,
        HOW_TO_MIX,
        HOW_TO_SPELL,
        HOW_TO_USE_ITEM,
        HOW_TO_REINCARNATION,
        HOW_TO_GO_DUNGEON,
    }

    private LoginManager loginManager;
    private GameManager gameManager;
    public PopInfoController popInfoController;
    public GameObject tutorial_0, tutorial_1;

    public void initialize()
    {
        Debug.Log("----- TutorialController Initialize Start -----");
        loginManager = LoginManager.GetInstance;
        gameManager = GameManager.GetInstance;
        
        Debug.Log("----- TutorialController Initialize End -----");
    }

    /// <summary>
    /// Casts the stored integer directly, so stored values must match this enum's order.
    /// </summary>
    private Status nowStatus()
    {
        Debug.Log("(Status)loginManager.nowUser.uTutorial : " + (Status)loginManager.nowUser.uTutorial);
        return (Status)loginManager.nowUser.uTutorial;
    }

    private int nowStage()
    {
        return StageDao.Instance.maxRound;
    }

    public void runTutorial()
    {
        switch(nowStatus())
        {
            case Status.NEW_USER:
                runNewUserProcess();
                break;
            case Status.HOW_TO_MIX:
                break;
        }
    }

    private void runNewUserProcess()
    {
        Debug.Log("runNewUserProcess()");
        // Only a user whose character list is empty gets tutorial_0.
        if (CDao.Instance.CList.Count == 0) 
        {
            StartCoroutine(runTutorial_0());
        }
    }

    public void skipTutorial()
    {
        // The user moves on to HOW_TO_MIX only if a character now exists; otherwise the popup
        // closes and uTutorial stays NEW_USER. Either way the pause set in runTutorial_0 ends.
        if(CDao.Instance.CList.Count != 0)
        {
            loginManager.nowUser.uTutorial = (int)Status.HOW_TO_MIX;
            tutorial_0.SetActive(false);
            Time.timeScale = Constants.GAME_SPEED;
        }
        else
        {
            tutorial_0.SetActive(false);
            Time.timeScale = Constants.GAME_SPEED;
            Debug.Log("캐릭을 추가하는데에 에러가 발생했습니다.");
        }
    }

    IEnumerator runTutorial_0()
    {
        Debug.Log("tutorial_0.activeSelf : " + tutorial_0.activeSelf);
        // WaitForSeconds uses scaled time, so this delay runs out before timeScale is zeroed.
        // Everything scaled then stays frozen until skipTutorial sets Constants.GAME_SPEED.
        yield return new WaitForSeconds(5f);
        tutorial_0.SetActive(true);
        Time.timeScale = 0.0f;
    }

    public void runTutorial_1()
    {
        StartCoroutine(RunTutorial_1());
    }

    IEnumerator RunTutorial_1()
    {
        tutorial_1.SetActive(true);
        Debug.Log("tutorial_1.activeSelf : " + tutorial_1.activeSelf);
        // The wait lets TutorialClickController.Start, which runs once after activation and hides
        // the object, happen first. Then initMixTutorial shows it again already positioned.
        yield return new WaitForSeconds(0.5f);
        tutorial_1.GetComponent<TutorialClickController>().initMixTutorial();
    }
}
