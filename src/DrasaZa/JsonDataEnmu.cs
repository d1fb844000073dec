/*
 * Lists named JSON data entries, which take implicit values from zero in order.
 */
using UnityEngine;
namespace DrasaZa
{
    public enum JsonDataEnmu
    {
        // 获取阅读时间测试
        getReadTime,
        // 获取用户信息
        info,
        // 获取用户私教课
        orderRoot,
        // 获取配置数据
        confData,
        getListOne,
        edit_Baby_Info,
    }
}
