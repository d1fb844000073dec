/*
 * Adds its GameObject to PictureBookManager's stars list on Start. When clicked, it passes Number
 * to the manager's ButtonGradeChoose.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Picture
{
    public class ButtonGradeChoose : UITouchClick
    {
        public int Number;

        protected override int SetFingerNumber()
        {
            return 1;
        }

        void Start()
        {
            MonoSingleton<PictureBookManager>.My.stars.Add(gameObject);
        }
        protected override void _InputFunction()
        {
            MonoSingleton<PictureBookManager>.My.ButtonGradeChoose(Number);
        }

        /// <summary>
        /// For example, Number 3 gives the sign name ButtonGradeChoose3.
        /// </summary>
        public override string SignName()
        {
            return "ButtonGradeChoose" + Number;
        }
    }
}
