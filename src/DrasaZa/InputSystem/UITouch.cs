/*
 * Groups UI touch components under the Touch type, names them after their GameObject and fixes the
 * finger count at one.
 */
using UnityEngine;


namespace DrasaZa.InputSystem
{
    public abstract class UITouch : AbstractTouch
    {
      

        public override string GroupName()
        {
            return ObjectType.Touch.ToString();
        }

        public override string SignName()
        {
            return gameObject.name;
        }

        protected override int SetFingerNumber()
        {
            return 1;
        }
    }
}
