using System;
using System.Collections;
using UnityEngine;
using DrasaZa;
using DrasaZa.Picture;

/// <summary>
/// 翻页方向
/// </summary>
public enum FlipMode
{
    RightToLeft,
    LeftToRight
}

/// <summary>
/// Page-curl maths that both picture-book managers take in with `using static LogicFunction;`.
/// </summary>
public static class LogicFunction
{
    /// <summary>
    /// 翻页几何: c is where the dragged page corner is, bookCorner the bottom corner it left.
    /// The fold is the perpendicular bisector of c and bookCorner: it passes their midpoint t0
    /// and meets the bottom edge (y = bookCorner.y) at t1. Returns the angle of t0 -> t1 in
    /// degrees; a corner that has not left the bottom edge gives a vertical fold (90).
    /// </summary>
    public static float Calc_T0_T1_Angle(Vector3 c, Vector3 bookCorner, out Vector3 t1)
    {
        Vector3 t0 = (c + bookCorner) / 2;
        float dy = bookCorner.y - t0.y;
        float dx = bookCorner.x - t0.x;
        // Walking from t0 along the bisector down to the bottom edge moves x by -dy * dy / dx.
        t1 = new Vector3(dx == 0 ? t0.x : t0.x - dy * dy / dx, bookCorner.y, 0);
        if (dy == 0)
            return 90;
        return Mathf.Atan2(t1.y - t0.y, t1.x - t0.x) * Mathf.Rad2Deg;
    }
}

/// <summary>
/// 自动翻页 (on "BookController"): FlipPage curls the page of the picture-book manager in the scene
/// over AnimationFramesCount frames, forward (right page to the left) when the chosen page is after
/// the last one and back otherwise, then releases it so the manager's Flip runs onEnd.
/// isFlipping is true meanwhile.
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
        isFlipping = true;
        StartCoroutine(Flip(onEnd));
    }

    IEnumerator Flip(Action onEnd)
    {
        bool rightToLeft = ABCGDM.My.CurrentChooseNumber > ABCGDM.My.LastChooseNumber;
        Vector3 ebl, ebr;
        Action<Vector3> drag, update;
        Action<Action<int>, Action> release;
        PictureBookManager book = FindObjectOfType<PictureBookManager>();
        if (book != null)
        {
            ebl = book.EndBottomLeft;
            ebr = book.EndBottomRight;
            drag = rightToLeft ? (Action<Vector3>)book.DragRightPageToPoint : book.DragLeftPageToPoint;
            update = rightToLeft ? (Action<Vector3>)book.UpdateBookRTLToPoint : book.UpdateBookLTRToPoint;
            release = (back, end) => book.ReleasePage(back, end);
        }
        else
        {
            FTEPictureBookManager fte = FindObjectOfType<FTEPictureBookManager>();
            ebl = fte.EndBottomLeft;
            ebr = fte.EndBottomRight;
            drag = rightToLeft ? (Action<Vector3>)fte.DragRightPageToPoint : fte.DragLeftPageToPoint;
            update = rightToLeft ? (Action<Vector3>)fte.UpdateBookRTLToPoint : fte.UpdateBookLTRToPoint;
            release = (back, end) => fte.ReleasePage(back, end);
        }

        // The corner travels along a parabola from one bottom corner over the middle of the book
        // towards the other (0.9 of the half width and of the depth below the middle).
        float xc = (ebr.x + ebl.x) / 2;
        float xl = (ebr.x - ebl.x) / 2 * 0.9f;
        float h = Mathf.Abs(ebr.y) * 0.9f;
        float dx = xl * 2 / AnimationFramesCount * (rightToLeft ? -1 : 1);
        float x = rightToLeft ? xc + xl : xc - xl;
        drag(new Vector3(x, -h, 0));
        for (int i = 0; i < AnimationFramesCount; i++)
        {
            update(new Vector3(x, -h / (xl * xl) * (x - xc) * (x - xc), 0));
            yield return null;
            x += dx;
        }

        // Released past the middle, the manager tweens the page over and its Flip runs onEnd and
        // clears isFlipping; a page that springs back ends the turn too.
        release(n =>
        {
            isFlipping = false;
            if (onEnd != null)
            {
                onEnd();
            }
        }, onEnd);
    }
}
