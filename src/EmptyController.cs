/*
 * Handles mouse input on a sprite object. A press opens the status detail mode of
 * CStatusDetailController and swaps in a pressed sprite. Releasing, or leaving the collider,
 * restores the original sprite. Presses are ignored while the equipment popup, rewards, loading
 * window, challenge list or release view is open, or while a game mode other than None is active.
 */
using UnityEngine;

public class EmptyController : MonoBehaviour {
    public SpriteRenderer spriteRenderer; // SpriteRenderer 컴포넌트
    public Sprite originalSprite; // 원래의 스프라이트
    public Sprite clickedSprite; // 클릭된 상태의 스프라이트

    /// <summary>
    /// Set on an accepted press and cleared on release or exit; nothing here reads it.
    /// </summary>
    private bool isClicked;
        
    protected void OnMouseDown()
    {
        if (Singleton<EquipmentController>.GetInstance.equipmentPopObj.activeSelf || Singleton<RewardsController>.GetInstance.rewardsUI.activeSelf 
            || Singleton<MatchController>.GetInstance.isLoadingWindowOpened || Singleton<GameManager>.GetInstance.gGameMode != GameManager.GAMEMODE.None 
            || Singleton<CStatusDetailController>.GetInstance.isReleaseOpened || Singleton<ChallengeController>.GetInstance.challengeListUI.activeSelf) { Debug.LogError("2"); return; }
        isClicked = true;

        // 스프라이트 변경
        if (originalSprite != null && clickedSprite != null) {
            spriteRenderer.sprite = clickedSprite; // 클릭 시 클릭된 스프라이트로 변경
        }

        Singleton<CStatusDetailController>.GetInstance.setActiveStatusMode(true);

        Debug.LogError("OnMouseDown");
    }

    protected void OnMouseDrag()
    {
        Debug.LogError("OnMouseDrag");
    }

    /// <summary>
    /// Leaving the collider resets the pressed state just as releasing does, so dragging off the
    /// object also restores the original sprite.
    /// </summary>
    protected void OnMouseExit()
    {
        isClicked = false;

        // 스프라이트 복귀
        if (originalSprite != null && clickedSprite != null) {
            spriteRenderer.sprite = originalSprite; // 원래 스프라이트로 변경
        }

        Debug.LogError("OnMouseExit");
    }

    protected void OnMouseUp()
    {
        isClicked = false;

        // 스프라이트 복귀
        if (originalSprite != null && clickedSprite != null) {
            spriteRenderer.sprite = originalSprite; // 원래 스프라이트로 변경
        }

        Debug.LogError("OnMouseUp");
    }
}
