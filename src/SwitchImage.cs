/*
 * Shows one of two assigned objects at start: ImageCn when the system language is Simplified
 * Chinese, ImageEn for any other language.
 */
using UnityEngine;

public class SwitchImage : MonoBehaviour {

    public GameObject ImageCn;
    public GameObject ImageEn;

	    // Use this for initialization
	    void Start () 
	    {
	        // If either reference is unassigned, neither object's active state is changed.
	        if (ImageEn != null && ImageCn != null )
	        {
	            ImageEn.SetActive(true);
                ImageCn.SetActive(true);
                if (Application.systemLanguage.Equals(SystemLanguage.ChineseSimplified))
                {
                    ImageEn.SetActive(false);
                }
                else
                {
                    ImageCn.SetActive(false);
                }
	        }
	    }
	
	    // Update is called once per frame
	    void Update () 
	    {
	    }
}
