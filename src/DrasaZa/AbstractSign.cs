/*
 * A MonoBehaviour base class that registers each instance with GM.My under a group name and a sign
 * name, both supplied by the subclass. Awake works out the two names, makes the sign name unique,
 * and then registers the instance, while OnDestroy unregisters it. The rename and regroup methods
 * remove the entry under the old names before changing the fields, then add it again under the new
 * ones.
 */
using System;
using UnityEngine;

namespace DrasaZa
{
    public abstract class AbstractSign : MonoBehaviour
    {
        //绑定的数据

        [Tooltip("该对象所在组的ID")]
        public string groupName;
        [Tooltip("该对象ID")]
        public string signName;

        //子类重写，用于区分组别
        public abstract string GroupName();
        //子类重写，用于区分每个对象
        public abstract string SignName();

        //对象开始时，将自己放入GM管理类
        public virtual void Awake()
        {
            // Both fields must be set before Add, since Add reads them to build the registration.
            groupName = GroupName();
            //初始化对象名（要不伪装成克隆体）
            signName = InitName();
            //将自己放入管理类
            Add();
        }

        protected virtual string InitName()
        {
            // The "(Clone)" suffix Unity gives instantiated copies is stripped, so a copy first
            // tries its base name.
            string tmpName = SignName().Replace("(Clone)", string.Empty);
            int count = 0;
            // Each pass raises count by one until GM.My no longer reports the candidate as taken,
            // giving "Door 1", then "Door 2".
            while (GM.My.IsContainSign(tmpName))
            {
                count++;
                // Retries start from the first space-separated token of the GameObject name, not
                // from SignName(), so an object named "Door (Clone)" yields "Door 1".
                string[] str = gameObject.name.Split(new char[] { ' ' });
                tmpName = str[0] + ' ' + count;
            }
            return tmpName;
        }
        //把自己添加进管理类
        protected virtual void Add()
        {
            GM.My.AddObjectData<AbstractSign>(groupName, signName, this);
        }
        //从管理类中移除自己
        protected virtual void Remove()
        {
            //游戏正常运行中，访问GM.My
            if (GM.My != null)
            {
                GM.My.ReleaseSign(groupName, signName);
            }
        }
        //主动修改自身名字
        public void ReName(string newName)
        {     
            //主动修改属性，先移除信号
            Remove();
            //修改自身的名字属性
            this.signName = newName;
            //添加新的信号
            Add();
        }
        /// <summary>
        /// 主动修改自身组别
        /// </summary>
        /// <param name="newGroup">新的组别</param>
        public void ReGroup(string newGroup)
        {
            //主动修改属性，先移除信号
            Remove();
            //修改自身的组别属性
            this.groupName = newGroup;
            //添加新的信号
            Add();
        }

        /// <summary>
        /// 同时更改组名和对象名信息
        /// </summary>
        /// <param name="newGroup">新的组名</param>
        /// <param name="newName">新的对象名</param>
        public void ReNameAndReGroup(string newGroup, string newName)
        {
            //主动修改属性，先移除信号
            Remove();
            //修改自身的属性
            this.groupName = newGroup;
            this.signName = newName;
            //添加新的信号
            Add();
        }
        
        //对象销毁时，将自己从GM管理类中移除
        public virtual void OnDestroy()
        {
            //访问OnDestroy时，常常是游戏退出阶段，此时GM.My可能为null
            //这种情况下，直接调用Remove会引发异常
            Remove();
        }
    }
}
