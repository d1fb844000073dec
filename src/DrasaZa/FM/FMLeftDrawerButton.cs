/*
 * Single-finger tap handler that calls FMAssetsManager.ButtonLeftDrawer from its input hook and
 * uses its GameObject's name as its sign name.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;

namespace DrasaZa.FM
{
    public class FMLeftDrawerButton : UITouchClick
    {
        public override string SignName()
        {
            return this.gameObject.name;
        }

        protected override int SetFingerNumber()
        {
            return 1;
        }

        protected override void _InputFunction()
        {
            MonoSingleton<FMAssetsManager>.My.ButtonLeftDrawer();
        }
    }
}
