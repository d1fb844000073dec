using UnityEngine;
using UnityEngine.UI;
using DrasaZa.InputSystem;

namespace DrasaZa.Pay
{
    /// <summary>
    /// A MonoBehaviour with a static num string, a prepayId string, and two ints, type and value,
    /// that each start at 10.
    /// </summary>
    public class WeiXinPayTest : MonoBehaviour
    {
        public static string num;

        public string prepayId;
        public int type=10;
        public  int value=10;

        void OnGUI()
        {

        }
    }
}
