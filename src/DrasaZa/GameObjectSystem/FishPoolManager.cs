/*
 * Pools fish GameObjects up to a cap. Recycled fish are parented under this object, deactivated
 * and kept in a list, and GetFish hands out the first inactive one again. Awake creates the list,
 * so every other member needs Awake to have run first. Handed-out fish stay in the list, because
 * GetFish only reactivates an entry. Lowering FishMaxCount trims entries from the end.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// 对象池Demo固定鱼池类
    /// </summary>
    public class FishPoolManager : MonoBehaviour
    {
        /// <summary>
        /// 鱼列表
        /// </summary>
        List<GameObject> fishes;

        /// <summary>
        /// 鱼的最大数量
        /// </summary>
        int fishMaxCount = 5;
        /// <summary>
        /// 鱼的最大数量
        /// </summary>
        public int FishMaxCount
        {
            get
            {
                return fishMaxCount;
            }

            set
            {
                fishMaxCount = value;
                // Trims to the new cap by clearing [cap, Count). With 5 fish and a new cap of 3,
                // ClearFish(3, 5) destroys and removes indices 3 and 4. Raising the cap to 8 gives
                // ClearFish(8, 5), which returns at once because end <= start.
                ClearFish(fishMaxCount, fishes.Count);
            }
        }

        #region Unity回调
        /// <summary>
        /// 初始化
        /// </summary>
        void Awake()
        {
            fishes = new List<GameObject>();
        }
        #endregion

        #region 类内方法

        /// <summary>
        /// 获取当前鱼对象数量
        /// </summary>
        /// <returns></returns>
        public int GetCurrentFishesCount()
        {
            return fishes.Count;
        }

        /// <summary>
        /// 回收鱼
        /// </summary>
        /// <param name="fish"></param>
        public void RecycleFish(GameObject fish)
        {
            // A fish already in the list is only re-parented and hidden again. An unknown fish is
            // added only while Count is below the cap, so this path never grows the list past
            // fishMaxCount.
            if (!fishes.Contains(fish))
            {
                if (fishes.Count >= fishMaxCount)
                {
                    //摧毁未收入对象池的鱼
                    DestroyFish(fish);
                    return;
                }
                else
                {
                    fishes.Add(fish);
                }
            }
            fish.transform.parent = this.transform;
            fish.SetActive(false);
        }

        /// <summary>
        /// 获取可用鱼
        /// </summary>
        /// <returns></returns>
        public GameObject GetFish()
        {
            //无可用对象
            if (fishes.Count == 0)
            {
                return null;
            }

            //获取已不操作鱼
            foreach (var item in fishes)
            {
                // Returns the first entry whose own active flag is off. If all are active, the
                // code after the loop returns GM.My.InstantiateGameObject for fishes[0], and that
                // result is not in the list until it is recycled.
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                    return item;
                }
            }

            //实例鱼
            return GM.My.InstantiateGameObject(fishes[0], null, false);
        }

        //销毁鱼
        public void DestroyFish(GameObject fish)
        {
            if (fishes.Contains(fish))
            {
                fishes.Remove(fish);
            }
            Destroy(fish, 0.01f);
        }

        /// <summary>
        /// 清空所有鱼
        /// </summary>
        public void ClearFish()
        {
            ClearFish(0, fishes.Count);
        }

        /// <summary>
        /// 清空某个区域内的鱼,区域为左闭右开区间
        /// </summary>
        /// <param name="startIndex">开始下标</param>
        /// <param name="endIndex">结束下标</param>
        public void ClearFish(int startIndex, int endIndex)
        {
            // Ranges past the list end and empty ranges are ignored. Objects are destroyed 0.01 s
            // later, but their entries leave the list at once.
            if (fishes.Count < endIndex)
            {
                return;
            }

            if (endIndex <= startIndex)
            {
                return;
            }

            //摧毁
            for (int i = startIndex; i < endIndex; i++)
            {
                Destroy(fishes[i], 0.01f);
            }

            //移除
            fishes.RemoveRange(startIndex, endIndex - startIndex);
        }

        /// <summary>
        /// 摧毁池（所有的鱼也会一起摧毁）
        /// </summary>
        public void DestroyPool()
        {
            //清空鱼
            ClearFish(0, fishes.Count);
            //摧毁鱼池
            Destroy(this.gameObject, 0.01f);
        }
        #endregion
    }
}
