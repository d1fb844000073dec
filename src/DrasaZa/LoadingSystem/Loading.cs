/*
 * Drives a loading-scene slider. Update copies GM.My's asynchronous load progress into
 * _slider.value every frame, so _slider must be assigned in the scene. AwakeLoad asks GM.My which
 * direction the last move took and requests either the next or the last main and common scenes,
 * with no loading scene.
 */
using DrasaZa.MonoSingleton;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace DrasaZa.LoadingSystem
{
    public class Loading : MonoBehaviour
    {
        #region MEMBERS

        public Slider _slider;

        private void Awake()
        {
            //场景加载中间逻辑
        }//场景加载逻辑示例

        private void AwakeLoad()
        {
            if (GM.My.IsLoadNext())
            {
                GM.My.LoadSceneAsync(GM.My.GetNextMainSceneName(), GM.My.GetNextCommonSceneName(), null);
            }
            else
            {
                GM.My.LoadSceneAsync(GM.My.GetLastMainSceneName(), GM.My.GetLastCommonSceneName(), null);

            }
        }

        private void Update()
        {
            _slider.value = GM.My.GetAsyncOperationProgress();
        }
        #endregion
    }
}
