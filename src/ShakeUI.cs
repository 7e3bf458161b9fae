/*
 * Grows the object by a fifth on Start, then each frame moves it to a random local point within 20
 * units; OnDisable sets scale to one and position to zero, not to earlier values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeUI : MonoBehaviour
{
    void Start()
    {
        transform.localScale *= 1.2f;
        StartCoroutine(Shaking());
    }

    IEnumerator Shaking()
    {
        while (true)
        {
            this.transform.localPosition = Random.insideUnitSphere * 20;
            yield return null;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }
}
