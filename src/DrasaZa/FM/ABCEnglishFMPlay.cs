/*
 * Single-finger tap handler that calls FMAssetsManager.ButtonPlay from its input hook and uses its
 * GameObject's name as its sign name.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
namespace DrasaZa.FM
{
    public class ABCEnglishFMPlay : UITouchClick
    {
        protected override int SetFingerNumber()
        {
            return 1;
        }

        protected override void _InputFunction()
        {
            MonoSingleton<FMAssetsManager>.My.ButtonPlay();
        }

        public override string SignName()
        {
            return this.gameObject.name;
        }
    }
}
