/*
 * A touch-click button that pulses its scale without end and, when clicked, hands the submit to
 * the FTEPictureBookManager singleton's FTEPointSubmit.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using DG.Tweening;

public class ButtonFTESubmitInput : UITouchClick
{
    private void Start()
    {
        gameObject.transform.DOBlendableScaleBy(new UnityEngine.Vector3(0.1f, 0.1f, 0f), 0.4f).SetLoops(-1, LoopType.Yoyo);
    }

    protected override void _InputFunction()
    {
        MonoSingleton<DrasaZa.Picture.FTEPictureBookManager>.My.FTEPointSubmit();
        return;
    }
}
