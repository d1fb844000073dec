/*
 * Single-finger tap handler that calls FMAssetsManager.ButtonBack from its input hook and uses its
 * GameObject's name as its sign name.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

namespace DrasaZa.FM
{
    public class ButtonBack : UITouchClick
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
            MonoSingleton<FMAssetsManager>.My.ButtonBack();
        }
    }
}
