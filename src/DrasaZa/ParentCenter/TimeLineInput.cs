/*
 * Keeps a time string in mytime. On a click, it passes that string and its own GameObject to
 * ParentCenterManager.ButtonInputTimeLine.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class TimeLineInput : UITouchClick
    {
        public string mytime;
        /// <summary>
        /// Returns 1, the same value that the pay buttons return from this override.
        /// </summary>
        protected override int SetFingerNumber()
        {
            return 1;
        }
        protected override void _InputFunction()
        {
            MonoSingleton<ParentCenterManager>.My.ButtonInputTimeLine(mytime, this.gameObject);
        }
    }
}
