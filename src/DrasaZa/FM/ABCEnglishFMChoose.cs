/*
 * Single-finger tap handler that passes its id to FMAssetsManager.ButtonChoose and uses its
 * GameObject's name as its sign name.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;



namespace DrasaZa.FM
{
    /// <summary>
    /// FM音频部分点击选择
    /// </summary>
    public class ABCEnglishFMChoose : UITouchClick
    {
        /// <summary>
        /// Sent unchanged to ButtonChoose on every tap.
        /// </summary>
        public int id;

        protected override int SetFingerNumber()
        {
            return 1;
        }

        protected override void _InputFunction()
        {
            MonoSingleton<FMAssetsManager>.My.ButtonChoose(id);
        }

        public override string SignName()
        {
            return this.gameObject.name;
        }
    }
}
