/*
 * Switches a character object between a faded "shadow" look and its normal look, and can hide its
 * sprites. The shadow method disables the object's Animator and sets every child sprite's alpha to
 * 0.3. The original method re-enables the Animator and sets the alpha to 1. The third method
 * deactivates the GameObject of each sprite it finds.
 */
using UnityEngine;

public class RendererUtils : MonoBehaviour {
    public static void setCharacterTransparencyShadow(GameObject targetObj) {
        float opacity = 0.3f;

        Animator targetAni = targetObj.GetComponent<Animator>();
        // The Animator is turned off so any animation it plays stops while the object is shown
        // faded.
        if (targetAni != null && targetAni.isActiveAndEnabled) {
            targetAni.enabled = false;
        }

        // This also finds a SpriteRenderer on targetObj itself; by default it skips sprites on
        // inactive objects.
        SpriteRenderer[] childRenderers = targetObj.GetComponentsInChildren<SpriteRenderer>();
        Color spriteColor;
        foreach (SpriteRenderer childSprite in childRenderers) {
            spriteColor = childSprite.color;
            // Only alpha changes and RGB is kept; Color is a struct, so the edited copy must be
            // assigned back.
            spriteColor.a = opacity;
            childSprite.color = spriteColor;
        }
    }

    public static void setCharacterTransparencyOriginal(GameObject targetObj) {
        // Alpha is set to 1, not to whatever it was before the fade.
        float opacity = 1f;

        Animator targetAni = targetObj.GetComponent<Animator>();
        if (targetAni != null && !targetAni.isActiveAndEnabled) {
            targetAni.enabled = true;
        }

        SpriteRenderer[] childRenderers = targetObj.GetComponentsInChildren<SpriteRenderer>();
        Color spriteColor;
        foreach (SpriteRenderer childSprite in childRenderers) {
            spriteColor = childSprite.color;
            spriteColor.a = opacity;
            childSprite.color = spriteColor;
        }
    }

    public static void setInactiveChildRenderers(GameObject targetObj) {
        SpriteRenderer[] childRenderers = targetObj.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer childSprite in childRenderers) {
            // Deactivated sprites are skipped by later GetComponentsInChildren calls, so the fade
            // methods no longer reach them.
            childSprite.gameObject.SetActive(false);
        }
    }
}
