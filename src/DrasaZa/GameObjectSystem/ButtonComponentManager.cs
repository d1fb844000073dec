/*
 * Adds pointer-event pass-through to a Button-bound component manager: PassEvent raycasts again at
 * the pointer position and hands the same event to an object lying under the one that received it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrasaZa.GameObjectSystem
{
    public class ButtonComponentManager : MyComponentManager<UnityEngine.UI.Button>, IEventSystemHandler
    {
        public bool isCouldBeUsed = true;
        /// <summary>
        /// 将事件穿透至位于事件对象下方的另一个检测对象
        /// <para>eg:在OnPointerClick的代码块中使用 PassEvent<IPointerClickHandler>(data, ExecuteEvents.pointerClickHandler);</para>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        ///<param name="isPassOne"></param>
        /// <param name="function"></param>
        public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function, bool isPassOne = true) where T : IEventSystemHandler
        {
            if (data == null)
            {
                return;
            }

            var results = new List<RaycastResult>();
            // RaycastAll returns every hit front to back. Skipping the current raycast target
            // sends the event to objects below it: only the first one when isPassOne is true,
            // otherwise every one of them.
            EventSystem.current.RaycastAll(data, results);//获取未穿透前所检测的对象
            GameObject current = data.pointerCurrentRaycast.gameObject;//获取实际检测指向的对象
            for (int i = 0; i < results.Count; i++)
            {
                if (current != results[i].gameObject)
                {
                    ExecuteEvents.Execute(results[i].gameObject, data, function);//结合新的脚本对象接收输入信息 使用原来的脚本事件代码
                    if (isPassOne)
                    {
                        break;
                    }

                }
            }
        }
    }
}
