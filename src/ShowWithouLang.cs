using UnityEngine;

public class ShowWithouLang : MonoBehaviour
{
    public SystemLanguage[] Languages;
    void Start()
    {
        // Hidden only when the device language is in the list; an empty list always shows it.
        gameObject.SetActive(System.Array.IndexOf(Languages, Application.systemLanguage) <0);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
