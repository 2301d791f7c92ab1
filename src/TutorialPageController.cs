/*
 * Shows one page of pageList at a time and enables Back and Next only where a move is possible.
 * nowPage is the shared position. setPage hides every page and sets both buttons for its target.
 * next and back move by one page and change only the buttons whose state flips. Start opens page
 * 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialPageController : MonoBehaviour {

    public List<GameObject> pageList;   
    public int nowPage;
    public UIButton btn_next, btn_back;

    // Use this for initialization
    void Start () {        
        setPage(0);           
    }

    /// <summary>
    /// Switches every page at once and leaves nowPage and the buttons untouched.
    /// </summary>
    public void setPagesActive(bool tobe)
    {
        foreach(var page in pageList)
        {
            page.SetActive(tobe);
        }
    }

    /// <summary>
    /// pagenum must be within 0 to Count-1. The first-page check comes first, so with a single page
    /// Next stays enabled and next only logs.
    /// </summary>
    public void setPage(int pagenum)
    {
        foreach(var page in pageList)
        {
            page.SetActive(false);
        }
        nowPage = pagenum;
        pageList[nowPage].SetActive(true);
        if (nowPage == 0)
        {
            btn_back.isEnabled = false;
            btn_next.isEnabled = true;
            btn_back.SetState(UIButtonColor.State.Disabled, true);
            btn_next.SetState(UIButtonColor.State.Normal, true);
        }
        else if (nowPage == pageList.Count - 1)
        {
            btn_back.isEnabled = true;
            btn_next.isEnabled = false;
            btn_next.SetState(UIButtonColor.State.Disabled, true);
            btn_back.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            btn_back.isEnabled = true;
            btn_next.isEnabled = true;
            btn_next.SetState(UIButtonColor.State.Normal, true);
            btn_back.SetState(UIButtonColor.State.Normal, true);
        }
    }

    public void next()
    {
        // At the last page nothing moves and only a message is logged.
        if (nowPage == pageList.Count - 1)
        {
            Debug.Log("마지막 페이지입니다.");
        }
        else
        {
            // Post-increment hides the current page before nowPage points at the next one. From
            // page 1, page 1 is hidden and page 2 shown.
            pageList[nowPage++].SetActive(false);
            pageList[nowPage].SetActive(true);
            // Moving forward from page 0 must re-enable Back, on the last page too.
            btn_back.isEnabled = true;
            btn_back.SetState(UIButtonColor.State.Normal, true);
            if (nowPage == pageList.Count - 1)
            {
                btn_next.isEnabled = false;
                btn_next.SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }

    public void back()
    {
        // On the first page nothing moves and only a message is logged.
        if (nowPage == 0)
        {
            Debug.Log("첫번째 페이지입니다.");
        }
        else
        {
            // Post-decrement hides the current page before nowPage points at the previous one.
            // From page 2, page 2 is hidden and page 1 shown.
            pageList[nowPage--].SetActive(false);
            pageList[nowPage].SetActive(true);
            // Moving back from the last page must re-enable Next, on the first page too.
            btn_next.isEnabled = true;
            btn_next.SetState(UIButtonColor.State.Normal, true);
            if (nowPage == 0)
            {
                btn_back.isEnabled = false;
                btn_back.SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }
}
