/*
 * Click handler that calls PictureBookManager.ChooseStar with its own GameObject and Number in
 * every scene, and reports a finger number of 2 to the base class.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Picture
{
    public class ButtonFullScreen : UITouchClick
    {
        public int Number;
        public override string SignName()
        {
            return gameObject.name;
        }

        protected override int SetFingerNumber()
        {
            return 2;
        }
        protected override void _InputFunction()
        {
            
            MonoSingleton<PictureBookManager>.My.ChooseStar(gameObject, Number);
        }
    }
}
