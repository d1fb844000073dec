using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 翻页方向
/// </summary>
public enum FlipMode
{
    RightToLeft,
    LeftToRight
}

/// <summary>
/// 自动翻页 (on "BookController"): FlipPage runs a page turn over AnimationFramesCount frames,
/// isFlipping is true meanwhile, and onEnd runs when it is over.
/// </summary>
public class AutoFlip : MonoBehaviour
{
    /// <summary>
    /// True while a page turn runs; the picture-book managers also clear it when their own flip
    /// ends.
    /// </summary>
    public static bool isFlipping;

    /// <summary>
    /// 翻页动画帧数
    /// </summary>
    public int AnimationFramesCount = 40;

    public void FlipPage(object page, Action onEnd)
    {
        StartCoroutine(Flip(onEnd));
    }

    IEnumerator Flip(Action onEnd)
    {
        isFlipping = true;
        for (int i = 0; i < AnimationFramesCount; i++)
        {
            yield return null;
        }
        isFlipping = false;
        if (onEnd != null)
        {
            onEnd();
        }
    }
}
