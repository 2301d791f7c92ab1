/*
 * Builds and maintains the on-screen party slots. For each filled slot in
 * CDao.Instance.currentTeam.posList it instantiates a 2D character prefab under spawn2DPoint[i]
 * and a 3D Agent prefab under spawn3DPoint[i], links them, and records both objects plus the
 * CActionController in three dictionaries keyed by slot index, with the hero under key -1.
 * initialize must run first, since it creates those dictionaries and loads the shared Agent
 * prefab. respawnCharacter(0) tears everything down and rebuilds it from team data, and
 * replacePosition relies on that after moving a character in CDao. The other methods drive slot
 * visuals (background tint, add buttons, empty overlay, level labels) and read the stored
 * controllers for experience and live-character queries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The slot index i is shared across posList, spawn2DPoint, spawn3DPoint, slotPosBackgroundList,
/// slotPosAddButtonList and the dictionary keys, so these arrays must line up entry for entry.
/// </summary>
public class CSlotController : Singleton<CSlotController>
{
    // 히어로 스폰 영역
    public GameObject heroSpawn2DPoint;
    public GameObject heroSpawn3DPoint;
    protected GameObject heroPos2DObj;
    protected GameObject heroPos3DObj;

    // 플레이어 스폰 영역
    public GameObject[] spawn2DPoint;
    /// <summary>
    /// Needs at least currentTeam.maxCnt entries, parallel to spawn2DPoint; a filled slot spawns
    /// under both.
    /// </summary>
    public GameObject[] spawn3DPoint;

    // 캐릭터 오브젝트 컨트롤러 해시맵. 캐릭터 존재하는 슬롯에 한해서만 접근 가능.
    protected Dictionary<int, CActionController> aCList;
    protected Dictionary<int, GameObject> pos2DObjs;
    protected Dictionary<int, GameObject> pos3DObjs;

    // 슬롯 디테일 컨트롤러
    public CStatusDetailController slotCDetailController;

    // 슬롯 추가 컨트롤러
    public CharacterAddController characterAddController;

    /// <summary>
    /// Agent prefab loaded once in initialize and reused for every 3D object, including the hero's.
    /// </summary>
    protected Object obj3D;

    // 슬롯 배경 컨트롤러
    public GameObject[] slotPosBackgroundList;

    // 슬롯 추가 버튼 컨트롤러
    public GameObject[] slotPosAddButtonList;

    // 캐릭터 레벨 표시
    public List<GameObject> levelShowList;

    // 슬롯 빈공간 컨트롤러
    public GameObject slotPosEmpty;

    // 레벨 렌더러
    public GameObject levelRenderer;
    /// <summary>
    /// True while level labels replace the HP bars; levelShowAll reads it to ignore a hide request
    /// when labels are already hidden.
    /// </summary>
    public bool isLevelShow;

    // hpBar
    public Sprite hpBar;

    // 슬롯 초기화
    public void initialize()
    {
        // Must run before respawnCharacter, spawnForNewCharacter or levelShowAll, which add to or
        // iterate these collections.
        this.aCList = new Dictionary<int, CActionController>();
        this.pos2DObjs = new Dictionary<int, GameObject>();
        this.pos3DObjs = new Dictionary<int, GameObject>();
        obj3D = Resources.Load("Prefabs/Agent");
        this.levelShowList = new List<GameObject>();
    }

    // 슬롯에 따른 캐릭터 생성 - goNext인 경우 캐릭터 정보가 변경된 것,
    // 그렇지 않다면 위치정보만 변경된 것으로 각 캐릭터 개체의 위치만 조정.
    public void respawnCharacter(int goNext)
    {
        // 들어오는 파라미터가 0인 경우 슬롯에 변화가 일어난 경우
        if (goNext == 0)
        {
            // Destroy only marks objects for removal at frame end, so the dictionaries are cleared
            // next; the rebuild re-adds every key, and Dictionary.Add would throw on a leftover
            // one.
            destroyChildGameObject();
            if (this.aCList != null)
            {
                aCList.Clear();
                pos2DObjs.Clear();
                pos3DObjs.Clear();
            }

            // 2D 캐릭터를 배치.
            int[] pannelPosList = CDao.Instance.currentTeam.posList;
            SortedDictionary<int, CData> orgCList = CDao.Instance.CList;
            Dictionary<string, CData> cInitInfoList = CDao.Instance.CInitInfoList;

            // 히어로가 존재하는 경우에만 히어로 위치 세팅
            if (CDao.Instance.currentTeam.heroSeq > 0)
            {
                // 히어로는 위치에 대한 키가 -1임. 
                CData cData = CDao.Instance.CList[CDao.Instance.currentTeam.heroSeq];
                // heroSeq keys into CList, so a missing entry throws KeyNotFoundException; the
                // prefab path is the 2D prefab folder plus cActionPrefab.
                Object obj = Resources.Load(Constants.FILE_PATH_2D_C_PREFAB + cData.cActionPrefab);
                // Spawned at the point's world position, then reparented; setting transform.parent
                // keeps world position, so the object stays on the point.
                GameObject c2DObj = Instantiate(obj, heroSpawn2DPoint.transform.position, Quaternion.identity) as GameObject;
                c2DObj.name = "C_Pos_hero";
                c2DObj.transform.parent = heroSpawn2DPoint.transform;
                c2DObj.transform.eulerAngles = new Vector3(90, 0, 0);
                c2DObj.GetComponent<CActionController>().cKind = "C";
                c2DObj.GetComponent<CActionController>().isHero = true;
                // Key -1 keeps the hero apart from slot indices 0..maxCnt-1: loops over pos2DObjs
                // reach the hero, loops over posList do not.
                pos2DObjs.Add(-1, c2DObj);

                GameObject c3DAgentObj = Instantiate(obj3D, heroSpawn3DPoint.transform.position, Quaternion.identity) as GameObject;
                c3DAgentObj.name = "C3D_Pos_hero";
                c3DAgentObj.transform.parent = heroSpawn3DPoint.transform;
                // 아군 히어로는 크기를 키우지만 적군 히어로는 키우지 않음.                
                c2DObj.transform.localScale += new Vector3(0.5f, 0.5f, 0.5f);

                heroPos3DObj = c3DAgentObj;

                pos3DObjs.Add(-1, heroPos3DObj);

                c2DObj.GetComponent<CActionController>().cData = cData;
                aCList.Add(-1, c2DObj.GetComponent<CActionController>());
                // Gives the 2D controller its agentObj and NavMeshAgent after all three dictionary
                // entries exist, the same order the slot loop uses.
                connectToAgent(c2DObj, c3DAgentObj);
            }

            // Refreshes the empty-slot overlay from nowCnt and the detail-view state before the
            // slots are filled.
            setSlotAllEmpty();
            // A posList value of 0 or less means an empty slot, which gets no objects and no
            // dictionary key.
            for (int i = 0; i < CDao.Instance.currentTeam.maxCnt; i++)
            {
                if (CDao.Instance.currentTeam.posList[i] > 0)
                {

                    // posList holds character seq numbers (pannelPosList is the same array), which
                    // key into CList.
                    CData cData = CDao.Instance.CList[pannelPosList[i]];
                    Object obj = Resources.Load(Constants.FILE_PATH_2D_C_PREFAB + cData.cActionPrefab);
                    GameObject c2DObj = Instantiate(obj, spawn2DPoint[i].transform.position, Quaternion.identity) as GameObject;
                    // hpBar 이미지 불러오기
                    c2DObj.transform.Find("HPBar").Find("bg_inner").GetComponent<SpriteRenderer>().sprite = hpBar;
                    // The names C_Pos_i and C3D_Pos_i are what characterRepositioning finds by
                    // scene path, so both must stay in this form.
                    c2DObj.name = "C_Pos_" + i;
                    c2DObj.transform.parent = spawn2DPoint[i].transform;
                    c2DObj.transform.eulerAngles = new Vector3(90, 0, 0);
                    c2DObj.GetComponent<CActionController>().cKind = "C";
                    pos2DObjs.Add(i, c2DObj);

                    GameObject c3DAgentObj = Instantiate(obj3D, spawn3DPoint[i].transform.position, Quaternion.identity) as GameObject;
                    c3DAgentObj.name = "C3D_Pos_" + i;
                    c3DAgentObj.transform.parent = spawn3DPoint[i].transform;
                    // 아군 캐릭터는 크기를 유지하지만 적군은 작은 사이즈로 유지함.
                    if (cData.isUserCharacter == false)
                    {
                        Debug.Log("보스몹");
                        // Non-user characters shrink by 0.2 per axis, e.g. scale 1 becomes 0.8.
                        c2DObj.transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
                    }
                    pos3DObjs.Add(i, c3DAgentObj);

                    c2DObj.GetComponent<CActionController>().cData = cData;
                    aCList.Add(i, c2DObj.GetComponent<CActionController>());
                    connectToAgent(c2DObj, c3DAgentObj);
                }
            }
            // Rebuilds level labels for every 2D object and hides their HP bars; the hero is
            // skipped inside LevelShow.
            levelShowAll(true);
        }
        // 1인 경우 pos만 변경한 경우라서 pos만 변경해줌.
        else if (goNext == 1)
        {
            // goNext 1 only snaps existing objects back to their spawn points; any other value
            // besides 0 does nothing.
            characterRepositioning();
        }
    }

    // 신규 캐릭터 생성을 통한 스폰 
    public CActionController spawnForNewCharacter(int pos, int cSeq)
    {
        // Adds one character at pos without rebuilding the rest; pos must not already be a key,
        // since Dictionary.Add throws on a duplicate, and cSeq must exist in CList.
        setSlotAllEmpty();
        Debug.Log("posInfo.Value : " + cSeq + " posInfo.Key : " + pos);

        Debug.Log("cList[posInfo.Value].cActionPrefab : " + Constants.FILE_PATH_2D_C_PREFAB + CDao.Instance.CList[cSeq].cActionPrefab);
        Object obj = Resources.Load(Constants.FILE_PATH_2D_C_PREFAB + CDao.Instance.CList[cSeq].cActionPrefab);
        GameObject c2DObj = Instantiate(obj, spawn2DPoint[pos].transform.position, Quaternion.identity) as GameObject;
        // hpBar 이미지 불러오기
        c2DObj.transform.Find("HPBar").Find("bg_inner").GetComponent<SpriteRenderer>().sprite = hpBar;
        c2DObj.name = "C_Pos_" + pos;
        c2DObj.transform.parent = spawn2DPoint[pos].transform;
        c2DObj.transform.eulerAngles = new Vector3(90, 0, 0);
        c2DObj.GetComponent<CActionController>().cKind = "C";
        if (CDao.Instance.CList[cSeq].isUserCharacter == false)
        {
            Debug.Log("Resizing");
            c2DObj.transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
        }

        pos2DObjs.Add(pos, c2DObj);

        GameObject c3DAgentObj = Instantiate(obj3D, spawn3DPoint[pos].transform.position, Quaternion.identity) as GameObject;
        c3DAgentObj.name = "C3D_Pos_" + pos;
        c3DAgentObj.transform.parent = spawn3DPoint[pos].transform;
        pos3DObjs.Add(pos, c3DAgentObj);

        c2DObj.GetComponent<CActionController>().cData = CDao.Instance.CList[cSeq];
        aCList.Add(pos, c2DObj.GetComponent<CActionController>());
        connectToAgent(c2DObj, c3DAgentObj);

        // Always adds a level label and hides the HP bar, whatever isLevelShow is.
        LevelShow(c2DObj);

        // 캐릭터 등장 연출 이펙트
        StartCoroutine(newCharacterEffect(c2DObj));

        // The returned controller is the same one stored in aCList[pos].
        return c2DObj.GetComponent<CActionController>();
    }

    // 캐릭터 슬롯 배경 이미지 활성화
    public void showSlotBackground()
    {
        foreach (GameObject slotPosBackground in slotPosBackgroundList)
        {
            slotPosBackground.SetActive(true);
        }
    }

    // 캐릭터 슬롯 배경 이미지 비활성화
    public void closeSlotBackground()
    {
        foreach (GameObject slotPosBackground in slotPosBackgroundList)
        {
            slotPosBackground.SetActive(false);
            // Resets the tint to the unselected alpha 0.427 so the next show starts with no slot
            // highlighted; the selected tint is alpha 0.7.
            slotPosBackground.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.427f);
        }
    }
    /// <summary>
    /// Changes only the given slot; setSlotBackgroundDark resets the others as well.
    /// </summary>
    public void setSlotBackgroundSelected(int pos, bool value)
    {
        if (value)
        {
            slotPosBackgroundList[pos].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.7f);
        }
        else
        {
            slotPosBackgroundList[pos].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.427f);
        }
    }

    // 캐릭터 슬롯 비우기
    public void setSlotAllEmpty()
    {
        // 캐릭터 work status check 하는 부분
        // 캐릭터가 없는 경우
        if (CDao.Instance.currentTeam.nowCnt == 0 && !CStatusDetailController.GetInstance.isStatus)
        {
            // Three cases: with no characters and the detail view closed, the overlay shows with
            // its background; with characters and the view closed, only the background is hidden
            // and the collider stays on; whenever isStatus is true, the overlay is hidden and
            // unclickable.
            slotPosEmpty.SetActive(true);
            slotPosEmpty.transform.Find("background").gameObject.SetActive(true);
            slotPosEmpty.GetComponent<Collider>().enabled = true;
        }
        else if (CDao.Instance.currentTeam.nowCnt > 0 && !CStatusDetailController.GetInstance.isStatus)
        {
            slotPosEmpty.SetActive(true);
            slotPosEmpty.transform.Find("background").gameObject.SetActive(false);
            slotPosEmpty.GetComponent<Collider>().enabled = true;
        }
        else
        {
            slotPosEmpty.SetActive(false);
            slotPosEmpty.GetComponent<Collider>().enabled = false;
        }
    }

    // 캐릭터 슬롯 비우기
    public void setSlotAllEmpty(bool value)
    {
        // Sets visibility directly, but the collider is turned off for either value.
        slotPosEmpty.SetActive(value);
        slotPosEmpty.GetComponent<Collider>().enabled = false;
    }

    // 캐릭터 추가 버튼 열기 메서드
    public void setSlotAddEnable(int pos, bool value)
    {
        // Each call restores ClickController.originalSprite, undoing any sprite swap, and the
        // collider follows value so hidden buttons take no clicks.
        slotPosAddButtonList[pos].SetActive(value);
        slotPosAddButtonList[pos].GetComponent<SpriteRenderer>().sprite = slotPosAddButtonList[pos].GetComponent<ClickController>().originalSprite;
        slotPosAddButtonList[pos].GetComponent<Collider>().enabled = value;
    }
    // 캐릭터 추가 버튼 열기 메서드
    public void setSlotAddEnable(int pos)
    {
        // 해당 위치가 슬롯이 아닌경우만 OK.
        if (CDao.Instance.currentTeam.posList[pos] > 0)
        {
            // A posList value above 0 means the slot is occupied, so its add button is hidden.
            setSlotAddEnable(pos, false);
        }
        else
        {
            setSlotAddEnable(pos, true);
        }
    }
    /// <summary>
    /// Showing walks only the first maxCnt slots and enables buttons on empty ones; hiding walks
    /// every button in slotPosAddButtonList, so buttons past maxCnt are only ever turned off.
    /// </summary>
    public void setAllSlotAddEnable(bool value)
    {
        // 추가가 가능한 슬록만 보여야 함. 색깔은 Default로 딱히 조절 x
        TData currentTeam = CDao.Instance.currentTeam;
        if (value)
        {
            for (int i = 0; i < currentTeam.maxCnt; i++)
            {
                // 해당 위치에 캐릭터가 존재하면 꺼야함.
                if (currentTeam.posList[i] > 0)
                {
                    setSlotAddEnable(i, false);
                }
                // 존재하지 않으면 켜야 함.
                else
                {
                    setSlotAddEnable(i, true);
                }
            }
        }
        else
        {
            for (int i = 0; i < slotPosAddButtonList.Length; i++)
            {
                setSlotAddEnable(i, false);
            }
        }
    }

    // 주어진 위치(Transform) 에서 슬롯을 찾아 반환하는 메서드
    public GameObject getBackgroundInThisPos(Vector3 pos)
    {
        // Box test of ±0.28 on x and ±0.22 on z around each background, ignoring y; e.g. a
        // background at x=1, z=2 matches pos (1.2, y, 1.9). If boxes overlap, the last match wins,
        // and the result is null when none match.
        GameObject val = null;
        foreach (GameObject slotPosBackground in slotPosBackgroundList)
        {
            if (slotPosBackground.transform.position.x - 0.28f < pos.x &&
                slotPosBackground.transform.position.x + 0.28f > pos.x &&
                slotPosBackground.transform.position.z - 0.22f < pos.z &&
                slotPosBackground.transform.position.z + 0.22f > pos.z)
            {
                val = slotPosBackground;
            }
        }
        return val;
    }

    // 두 객체의 position을 바꿔주는 메서드
    public bool replacePosition(GameObject fromObj, GameObject targetObj)
    {
        // 같은 객체인 경우 위치 내용을 변경할 필요 x
        if (fromObj == targetObj)
        {
            // Dropping an object on itself returns true with no data change and no respawn.
            return true;
        }

        CActionController from = fromObj.GetComponent<CActionController>();
        int tempPosition = from.cData.cPosition;

        // 변경할 위치에 캐릭터가 있으면 그 위치를, 없으면 배경 오브젝트의 위치를 찾아 Dao에 전송하여 변경
        CActionController target = targetObj.GetComponent<CActionController>();
        if (target != null)
        {
            // Target is a character, so from is moved to that character's cPosition;
            // CDao.setPosition decides what happens to the occupant.
            setSlotBackgroundDark(target.cData.cPosition);
            CDao.Instance.setPosition(CDao.Instance.currentTeam, from.cData.cSeq, target.cData.cPosition);
        }
        else
        {
            // Target is a background, and its array index is the slot number; if targetObj is not
            // in the list, index stays 0.
            int index = 0;
            for (int i = 0; i < slotPosBackgroundList.Length; i++)
            {
                if (slotPosBackgroundList[i] == targetObj)
                {
                    index = i;
                }
            }
            // targetObj가 들어온 부분은 BackgroundObject이므로 위치를 찾아서 index에 넣어줌.
            CDao.Instance.setPosition(CDao.Instance.currentTeam, from.cData.cSeq, index);
            setSlotBackgroundDark(index);
        }
        // Refreshes the detail panel for the moved character before the rebuild.
        CStatusDetailController.GetInstance.attainedCharacterDetail(from.cData.cSeq);

        // Full rebuild from the updated team data, which destroys the current character objects,
        // so callers must not use fromObj or targetObj as characters afterwards; the add buttons
        // are then reset for the new layout.
        respawnCharacter(0);
        setAllSlotAddEnable(true);
        return true;
    }

    /// <summary>
    /// A pos missing from pos2DObjs makes the indexer throw KeyNotFoundException before anything
    /// changes, and the method returns false and logs. Team data in CDao is not touched.
    /// </summary>
    public bool deleteSlotCharacterByPos(int pos)
    {
        bool val = false;
        try
        {
            Destroy(pos2DObjs[pos]);
            Destroy(pos3DObjs[pos]);
            pos2DObjs.Remove(pos);
            pos3DObjs.Remove(pos);
            aCList.Remove(pos);
            val = true;
        }
        catch (System.Exception e)
        {
            val = false;
            Debug.LogError("pos : " + pos + " 해당 위치 deleteSlot 실패 - " + e.Message);
        }
        return val;
    }

    // 슬롯 이펙트
    private IEnumerator newCharacterEffect(GameObject targetObj)
    {
        // The effect spawns at y=2, 0.15 further along z than the character, and is parented to it
        // so it follows the character until it is destroyed after 2 seconds.
        Object prefab = Resources.Load(Constants.FILE_PATH_2D_EFFECTS_PREFAB + "new_character");
        GameObject effectObj = Instantiate(prefab, new Vector3(targetObj.transform.position.x, 2f, targetObj.transform.position.z + 0.15f), Quaternion.identity) as GameObject;
        effectObj.transform.parent = targetObj.transform;
        if (effectObj != null)
        {
            // Turning it off and on runs OnDisable and OnEnable again on its components.
            effectObj.SetActive(false);
            effectObj.SetActive(true);
        }

        yield return new WaitForSeconds(2);

        Destroy(effectObj);

    }

    // 레벨 표시 - 특정 캐릭터 Obj에 대하여
    private void LevelShow(GameObject targetObj)
    {
        // The hero never gets a level label and keeps its HP bar.
        if (targetObj.GetComponent<CActionController>().isHero)
        {
            return;
        }
        Object prefab = Resources.Load(Constants.FILE_PATH_2D_UI_PREFAB + "LevelRenderer");
        // The label sits at y=2, offset +0.1 on x and -0.2 on z from the character.
        GameObject levelObj = Instantiate(prefab, new Vector3(targetObj.transform.position.x + 0.1f, 2f, targetObj.transform.position.z - 0.2f), Quaternion.identity) as GameObject;
        levelObj.transform.parent = targetObj.transform;
        levelObj.transform.eulerAngles = new Vector3(90, 0, 0);
        levelObj.GetComponent<NumberRenderer>().RenderNumber(targetObj.GetComponent<CActionController>().cData.cLevel);
        // 이전 레벨바는 Invisible
        targetObj.GetComponent<CActionController>().mHpControl.Invisible();
        // Tracked so levelShowAll can destroy it on the next toggle.
        levelShowList.Add(levelObj);

    }

    // 모든 레벨 표기 가시화
    public void levelShowAll(bool value)
    {
        // 보여지지 않는 상태에서 끄라고 요구하면 아무것도 하지 않음.
        if (!isLevelShow && value == false)
        {
            // Hiding while hidden does nothing; showing always rebuilds, so a second show replaces
            // the labels with current levels.
            return;
        }
        // 보여주라는 플래그가 참이면 이전 것을 삭제하고 새롭게 만들어서 생성하여 최신 레벨을 표시
        if (value)
        {
            // 이전 레벨 렌더러 삭제
            foreach (GameObject levelObj in levelShowList)
            {
                // Unity's == null is true for destroyed objects, so labels already destroyed with
                // their parent character are skipped.
                if (levelObj != null)
                {
                    Destroy(levelObj);
                }
            }
            levelShowList.Clear();
            // 레벌 표시
            foreach (KeyValuePair<int, GameObject> item in pos2DObjs)
            {
                // Iterates every key including -1; LevelShow returns early for the hero.
                LevelShow(item.Value);
            }
            isLevelShow = true;
        }
        // 꺼주라는 플래그면 레벨 렌더러를 삭제하고 이전 레벨바를 다시 보여줌
        else
        {
            // 이전 레벨 렌더러 삭제
            foreach (GameObject levelObj in levelShowList)
            {
                if (levelObj != null)
                {
                    Destroy(levelObj);
                }
            }
            levelShowList.Clear();
            // 이전 레벨바 다시 표시
            foreach (KeyValuePair<int, GameObject> item in pos2DObjs)
            {
                // Restores HP bars on every 2D object, including the hero, whose bar was never
                // hidden.
                item.Value.GetComponent<CActionController>().mHpControl.visible();
            }
            isLevelShow = false;
        }
    }

    /// <summary>
    /// Finds each filled slot's objects by scene path, e.g. slot 2 as PATH_2D_C_SLOT +
    /// "pos_2/C_Pos_2". GameObject.Find returns null when the path is absent, so the hierarchy
    /// built by respawnCharacter must be in place; the hero is not moved.
    /// </summary>
    private void characterRepositioning()
    {
        for (int i = 0; i < CDao.Instance.currentTeam.maxCnt; i++)
        {
            // This finds objects by the names "C_Pos_i" and "C3D_Pos_i" given in respawnCharacter,
            // which spawns only the filled slots.
            if (CDao.Instance.currentTeam.posList[i] == 0) continue;
            GameObject t2DPos = GameObject.Find(Constants.PATH_2D_C_SLOT + "pos_" + i + "/C_Pos_" + i);
            t2DPos.transform.position = spawn2DPoint[i].transform.position;
            GameObject t3DPos = GameObject.Find(Constants.PATH_3D_C_SLOT + "pos_" + i + "/C3D_Pos_" + i);
            t3DPos.transform.position = spawn3DPoint[i].transform.position;
            t2DPos.GetComponent<ActionController>().reposition();
        }
    }

    // 캐릭터 2D 오브젝트와 3D Agent 오브젝트를 연결하는 메서드
    private void connectToAgent(GameObject cObj, GameObject c3DAgentObj)
    {
        // agentObj and agent refer to the same 3D object, the agent being its NavMeshAgent
        // component.
        cObj.GetComponent<CActionController>().agentObj = c3DAgentObj;
        cObj.GetComponent<CActionController>().agent = c3DAgentObj.GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    // 하위 객체 제거
    private void destroyChildGameObject()
    {
        // Destroys only objects tracked in the dictionaries and leaves the entries for the caller
        // to clear.
        foreach (KeyValuePair<int, GameObject> item in pos2DObjs)
        {
            Destroy(item.Value);
        }
        foreach (KeyValuePair<int, GameObject> item in pos3DObjs)
        {
            Destroy(item.Value);
        }
    }

    // 경험치를 캐릭터마다 정산해주는 메서드
    public void getExp(int mosterExpSum)
    {
        // Every 2D object, hero included, receives the full mosterExpSum rather than a share, e.g.
        // 100 exp with three characters gives each 100. levelUp runs once per call whenever
        // gainExp returns more than 0.
        foreach (KeyValuePair<int, GameObject> item in pos2DObjs)
        {
            if (item.Value.GetComponent<CActionController>().cData.gainExp(mosterExpSum) > 0)
            {
                item.Value.GetComponent<CActionController>().levelUp();
            }
        }
    }

    /// <summary>
    /// These return the live dictionaries, not copies, so changes made by callers affect this
    /// controller.
    /// </summary>
    public Dictionary<int, GameObject> Pos2DObjs { get { return pos2DObjs; } }
    public Dictionary<int, CActionController> ACList { get { return aCList; } }

    // 죽은 캐릭터는 제거한 상태에서 반환.
    public CActionController[] getLiveACArray()
    {
        // Builds a new array on each call and filters by cStatus; dead controllers remain in
        // aCList.
        List<CActionController> liveACList = new List<CActionController>();
        foreach (KeyValuePair<int, CActionController> item in ACList)
        {
            if (item.Value.cStatus != ActionController.Status.Dead)
            {
                liveACList.Add(item.Value);
            }
        }
        return liveACList.ToArray();
    }

    // 슬롯 디테일을 열어주는 메서드
    public void showSlotCharacterDetail(int cSeq, int pos)
    {
        // Opens the detail panel for cSeq and highlights only slot pos.
        slotCDetailController.attainedCharacterDetail(cSeq);
        setSlotBackgroundDark(pos);

    }
    /// <summary>
    /// Resets every background to alpha 0.427, then raises pos to 0.7, so exactly one slot is
    /// highlighted; pos must be a valid index into the array.
    /// </summary>
    public void setSlotBackgroundDark(int pos)
    {
        for(int i = 0; i<slotPosBackgroundList.Length; i++)
        {
            slotPosBackgroundList[i].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.427f);
        }
        slotPosBackgroundList[pos].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.7f);

    }

}
