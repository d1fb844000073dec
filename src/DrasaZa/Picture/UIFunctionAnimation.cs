/*
 * Plain class whose PlayAnimation method performs no action when called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DrasaZa.Picture
{
    public class UIFunctionAnimation
    {
        public void PlayAnimation()
        {
            
        }
    }
}
