/*
 * Single-finger tap handler that calls FMAssetsManager.ButtonUp from its input hook and uses its
 * GameObject's name as its sign name.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
namespace DrasaZa.FM
{
    public class ABCEnglishFMUp : UITouchClick
    {
        protected override int SetFingerNumber()
        {
            return 1;
        }

        protected override void _InputFunction()
        {
            MonoSingleton<FMAssetsManager>.My.ButtonUp();
        }

        public override string SignName()
        {
            return this.gameObject.name;
        }
    }
}
