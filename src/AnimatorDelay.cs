/*
 * Each time AnimateFinish is invoked, the Animator on this object stops for DelayTime seconds and
 * then starts again; with AutoHide set, the UI Image is hidden for the same time.
 */
using UnityEngine;
using System.Collections;

public class AnimatorDelay : MonoBehaviour {

    public bool AutoHide;
    public float DelayTime = 2f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void AnimateFinish()
    {
        StartCoroutine(ShowShopAnim());
    }

    IEnumerator ShowShopAnim()
    {
        var animator = GetComponent<Animator>();
        var renderer = GetComponent<UnityEngine.UI.Image>();
        animator.enabled = false;
        // With no Image component, renderer is null and AutoHide has no effect.
        if (AutoHide && renderer)
        {
            renderer.enabled = false;
        }

        // WaitForSeconds counts scaled time, so a timeScale of 0 holds the pause.
        yield return new WaitForSeconds(DelayTime);

        animator.enabled = true;
        if (AutoHide && renderer)
        {
            renderer.enabled = true;
        }
    }
}
