/*
 * Boots the scene from Start. It sets the global time scale, reaches the data singletons,
 * initializes the UI controllers in a fixed order and starts the tutorial. It then polls in
 * loading until the stage data holds more than one entry before fading the screen in. The
 * gameManager and tutorialController fields are filled from their singletons in Start, so init
 * must run after Start has set them.
 */
using System.Collections;
using UnityEngine;

public class InitiallizingController : MonoBehaviour {
    GameManager gameManager;
    TutorialController tutorialController;
    public CMixController cMixController;
    public CInventoryController    cInventoryController;
    public FadeInOut fadeInOut;
    public PopBuyCharacterController popBuyCharacterController;
    public CStatusDetailController cStatusDetailController;
    public CharacterListController characterListController;

    void Start() {
        Debug.Log("< Start initializing >");
        //게임속식 초기화
        Time.timeScale = Constants.GAME_SPEED;
        if (gameManager == null) gameManager = Singleton<GameManager>.GetInstance;
        if (tutorialController == null) tutorialController = Singleton<TutorialController>.GetInstance;

        init();
    }

    private void init() {
        Debug.LogError("initiallizingController - init");
        //데이터 단계
        CDao cDao = CDao.Instance;
        SDao sDao = SDao.Instance;
        StageDao stageDao = StageDao.Instance;
        PSDao psDao = PSDao.Instance;

        //UI 단계
        gameManager.initialize();
        cMixController.initialize();
        cInventoryController.initialize();
        Singleton<CaptureController>.GetInstance.initialize();
        Singleton<RewardsController>.GetInstance.initialize();
        Singleton<CSlotController>.GetInstance.initialize();
        Singleton<MatchSlotController>.GetInstance.initialize();
        tutorialController.initialize();
        tutorialController.runTutorial();
        popBuyCharacterController.initialize();
        Singleton<UserCharacterController>.GetInstance.initialize();
        Singleton<MenuController>.GetInstance.initialize();
        Singleton<EconomyController>.GetInstance.initialize();
        Singleton<StatController>.GetInstance.initialize();

        StartCoroutine(loading());
    }

    private IEnumerator loading() {
        Debug.LogError("try to load");
        bool isCompleted = false;
        int tryCnt = 0;

        // Retries once a second, with no limit on tries. Each pass reapplies the user data,
        // respawns slot 0 and reapplies passive skills. The loop ends only when SDao's sList holds
        // more than one entry.
        while (!isCompleted) {
            yield return new WaitForSeconds(1f);
            Debug.LogError("Login Info : " + Singleton<LoginManager>.GetInstance.nowUser.toString());
            Singleton<LoginManager>.GetInstance.applyUData(); //유저값 세팅
            // A missing team, missing team data or a zero hero sequence is treated as a new user.
            // A base hero is created and its character list entry refreshed before slot 0 is
            // spawned.
            if (CDao.Instance.currentTeam == null || Singleton<LoginManager>.GetInstance.nowUser.tData == null || Singleton<LoginManager>.GetInstance.nowUser.tData.heroSeq == 0) {            //팀데이터가 null일 때 즉, 신규생성 일 때
                //기초영웅 설정
                int heroSeq = CDao.Instance.addNewBaseHeroCharacter();
                characterListController.updateOneObject(CDao.Instance.CList[heroSeq], CDao.Instance.CList[heroSeq].cLevel.ToString());
                Singleton<CSlotController>.GetInstance.respawnCharacter(0);
                Singleton<PSkillFactory>.GetInstance.applyPassiveSkills();
            } else {
                Singleton<CSlotController>.GetInstance.respawnCharacter(0);
                Singleton<PSkillFactory>.GetInstance.applyPassiveSkills();
            }
            if(SDao.Instance.sList.Count > 1) {
                isCompleted = true;
            }
            Debug.LogError("tryCnt = " + ++tryCnt);
        }

        //fade In
        fadeInOut.runFadeIn();
    }
}
