using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the screen's cover in and out, then calls the given action.
/// </summary>
public class Fade : MonoBehaviour
{
    [SerializeField]private Image image;

    /// <summary>
    /// Takes the cover to opaque over time seconds; a time of 0 sets it and calls action at once.
    /// </summary>
    public void FadeIn(float time , Action action = null)
    {
        StartCoroutine(FadeTo(1 , time , action));
    }

    public void FadeOut(float time , Action action = null)
    {
        StartCoroutine(FadeTo(0 , time , action));
    }

    private IEnumerator FadeTo(float alpha , float time , Action action)
    {
        float from = image.color.a;
        for(float t = 0; t < time; t += Time.deltaTime)
        {
            SetAlpha(Mathf.Lerp(from , alpha , t / time));
            yield return null;
        }
        SetAlpha(alpha);
        if(action != null)
        {
            action();
        }
    }

    private void SetAlpha(float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
