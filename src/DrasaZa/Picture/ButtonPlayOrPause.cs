/*
 * Click handler that passes its configured getterEnum, isAnswer and answerNumber to
 * PictureBookManager.ButtonPlayOrPause.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Picture
{
    public class ButtonPlayOrPause : UITouchClick
    {
        public GetterEnum getterEnum;
        public bool isAnswer;
        public int answerNumber;

        /// <summary>
        /// Joins all three settings, so with isAnswer true and answerNumber 2 the name ends in
        /// True2.
        /// </summary>
        public override string SignName()
        {
            return "ButtonPlayOrPause" + getterEnum.ToString() + isAnswer + answerNumber.ToString();
        }

        protected override void _InputFunction()
        {
            MonoSingleton<PictureBookManager>.My.ButtonPlayOrPause(getterEnum, isAnswer, answerNumber);
        }
    }
}
