/*
 * Defines the pay data shapes. CouponData and ProductData are components that sit on UI objects,
 * where ButtonChooseCoupons and ButtonChooseProducts read them. The serializable classes nest as
 * code/msg/data replies: a V1 commodity reply with fixed half-year and one-year slots, a V2 reply
 * with a price list, and an order reply that carries pay parameters. Money fields are whole fen,
 * so 1990 means 19.90.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mirrors the coupon list entries field for field as a component, so a coupon's values can sit on
/// its button object. It lives in the global namespace, unlike ProductData.
/// </summary>
public class CouponData : MonoBehaviour {

    public int coupons_id;       //优惠券id
    public int type;             //优惠券减免种类，1-getCommodityData，2-getWXPayInfo
    public int coupons_money;    //优惠券试用金额，分
    public string coupons_name;  //优惠券名称
    public int use_scope;        //优惠券类型，1现金抵用券，2商品折扣券
    public string start_date;    //优惠券开始时间
    public string end_date;      //优惠券结束时间
    public int price;            //真正价格，分
    public double discount;      //折扣价，每件商品都有 eg：8折填写0.8
    public string product_id;    //商品id


}

/// <summary>
/// Serializable, so Unity's serializer reads and writes these public fields by name; renaming a
/// field changes which key it maps to.
/// </summary>
[System.Serializable]
public class GetCommodityDataV1_Half_year
{
    public string product_id;    //半年产品ID
    public int price;            //半年价格 单位分
}
[System.Serializable]
public class GetCommodityDataV1_One_year
{
    public string product_id;    //一年产品ID
    public int price;            //一年价格 单位分
}
[System.Serializable]
public class GetCommodityDataV1_CouponsList
{
    public int coupons_id;       //优惠券id
    public int type;             //优惠券减免种类，1-getCommodityData，2-getWXPayInfo
    public int coupons_money;    //优惠券试用金额，分
    public string coupons_name;  //优惠券名称
    public int use_scope;        //优惠券类型，1现金抵用券，2商品折扣券
    public string start_date;    //优惠券开始时间
    public string end_date;      //优惠券结束时间
    public int price;            //真正价格，分
    public double discount;      //折扣价，每件商品都有 eg：8折填写0.8
    public string product_id;    //商品id
}
/// <summary>
/// The V1 payload holds exactly one half-year product slot and one one-year product slot, plus a
/// list of coupons.
/// </summary>
[System.Serializable]
public class GetCommodityDataV1_Data
{
    public GetCommodityDataV1_Half_year half_year;
    public GetCommodityDataV1_One_year one_year;
    public List<GetCommodityDataV1_CouponsList> couponsList;
}

/// <summary>
/// Reply envelope: code and msg describe the outcome, and data holds the payload.
/// </summary>
[System.Serializable]
public class GetCommodityDataV1
{
    public int code;               //接口状态码
    public string msg;             //提示内容
    public GetCommodityDataV1_Data data;
}
//------------------------------------第一版的数据结构

[System.Serializable]
public class GetCommodityData_PriceList
{
    public string product_id;    //商品ID
    public int price;            //价格，单位：分
    public int type;             //商品类型：1-365天，2-182天
    public string product_name;  //商品名称
}

[System.Serializable]
public class GetCommodityData_CouponsList
{
    public int coupons_id;       //优惠券id
    public int type;             //优惠券减免种类，1-getCommodityData，2-getWXPayInfo
    public int coupons_money;    //优惠券试用金额，分
    public string coupons_name;  //优惠券名称
    public int use_scope;        //优惠券类型，1现金抵用券，2商品折扣券
    public string start_date;    //优惠券开始时间
    public string end_date;      //优惠券结束时间
    public int price;            //真正价格，分
    public double discount;      //折扣价，每件商品都有 eg：8折填写0.8
    public string product_id;    //商品id

}

[System.Serializable]
public class GetCommodityData_Data
{
    public List<GetCommodityData_PriceList> priceList;
    public List<GetCommodityData_CouponsList> couponsList;
}

/// <summary>
/// V2 reply: the same code/msg envelope as V1, but data holds lists of products and coupons instead
/// of fixed slots.
/// </summary>
[System.Serializable]
public class GetCommodityDataV2
{
    public int code;               //接口状态码
    public string msg;             //提示内容
    public GetCommodityData_Data data;
}




//---第二版本的数据结构
//-----------------------------------------------------------------

[System.Serializable]
public class GetCreateOrderData_Pay
{
    /// <summary>
    /// All seven fields are strings, timestamp included, whereas create_time in
    /// GetCreateOrderData_Data is an int.
    /// </summary>
    public string appid;
    public string noncestr;
    public string package;
    public string partnerid;
    public string prepayid;
    public string timestamp;
    public string sign;
}

/// <summary>
/// Order reply payload; its pay member carries the GetCreateOrderData_Pay parameters next to both
/// order numbers.
/// </summary>
[System.Serializable]
public class GetCreateOrderData_Data
{
    public string pay_order_no;                 //支付单号
    public string merchant_order_no;            //本地订单号
    public string product_id;                 //商品ID
    public string payment_type;                 //支付类型
    public int create_time;             //创建时间

    public GetCreateOrderData_Pay pay;
}

[System.Serializable]
public class GetCreateOrderData
{
    public int code;               //接口状态码
    public string msg;             //提示内容
    public GetCreateOrderData_Data data;
}
//----------------------------------------------------------------------------
namespace DrasaZa.Pay
{
    /// <summary>
    /// Component copy of a V2 price list entry, read through GetComponent by ButtonChooseProducts
    /// and handed to PayManager.SetProductOpen.
    /// </summary>
    public class ProductData : MonoBehaviour
    {
        public string product_id;    //商品ID
        public int price;            //价格，单位：分
        public int type;             //商品类型：1-365天，2-182天
        public string product_name;  //商品名称
    }

}
