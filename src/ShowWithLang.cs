using UnityEngine;

public class ShowWithLang : MonoBehaviour
{
    public SystemLanguage[] Languages;
    void Start()
    {
        // Shown only when the device language is in the list; an empty list hides it.
        gameObject.SetActive(System.Array.IndexOf(Languages, Application.systemLanguage) >= 0);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
