using System;

namespace DrasaZa
{
	/// <summary>
	/// Payment record nested inside the PayAdd reply.
	/// </summary>
	[Serializable]
	public class Payment
	{
		//自己服务器返回用户订单id
		public int order_id;
		//水滴返回的交易流水
		public string pay_order_no;
		//后台统一传递相同的交易流水号【传值给水滴支付】
		public string merchant_order_no;
		//商品价格【传值给水滴支付】
		public string price;
		//商品id【传值给水滴支付】
		public string product_id;
		//商品名称【传值给水滴支付】
		public string goods_name;
		//订单备注
		public string remark;
		//支付类型 inipay-ip 【传值给水滴支付】
		public string payment_type;
		//快捷支付交易类型 h5 -QUICKPAY_H5 app -QUICKPAY_APP【传值给水滴支付】
		public string trade_type;
		//创建时间
		public int create_time;
	}

	[Serializable]
	public class PayAdd_Data
	{
		public string pay_order_no;
		public string merchant_order_no;
		public string product_id;
		public string payment_type;
		public int create_time;
		public Payment pay;
	}

	[Serializable]
	public class PayAdd : AbstractData
	{
		public PayAdd_Data data;
	}
}
