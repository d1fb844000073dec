/*
 * Single-finger tap handler that calls FMAssetsManager.ButtonDrawer from its input hook and uses
 * its GameObject's name as its sign name.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
namespace DrasaZa.FM
{
    public class FMDrawerButton : UITouchClick
    {
        protected override int SetFingerNumber()
        {
            return 1;
        }

        protected override void _InputFunction()
        {
            MonoSingleton<FMAssetsManager>.My.ButtonDrawer();
        }

        public override string SignName()
        {
            return this.gameObject.name;
        }
    }
}
