/*
 * Models order data. OrderList wraps rows of orders together with a total count. OrderRoot wraps a
 * single order record with its status, amounts, callback addresses and member id. Both inherit the
 * shared code and msg fields.
 */
using System.Collections.Generic;
using System;

namespace DrasaZa
{
	[Serializable]
	public class OrderList_RowsItem
	{
		public string order_no;
		public string pay_order_no;
		public string goods_name;
		public int goods_type;
		/// <summary>
		/// An integer amount, like money_paid below.
		/// </summary>
		public int total_price;
		public int money_paid;
		public int order_status;
		public int pay_status;
		public int create_time;
		/// <summary>
		/// Text, unlike the integer create_time beside it.
		/// </summary>
		public string pay_time;
		public string product;
	}

	[Serializable]
	public class OrderList_Data
	{
		public List<OrderList_RowsItem> rows;
		public int total;
	}

	[Serializable]
	public class OrderList : AbstractData
	{
		public OrderList_Data data;
	}

	[Serializable]
	public class OrderData
	{
		//水滴生成的支付订单号
		public string pay_order_no;
		//对应商家系统订单号
		public string merchant_order_no;
		public int goods_type;
		//0等待支付 1已支付 2全部退款 3部分退款
		public int status;
		//消费总额，单位元
		public int total_price;
		//前端回调地址
		public string front_url;
		//后台回调地址
		public string return_url;
		//本笔退款总金额
		public int refund_price;
		//订单所属会员id
		public int member_id;
	}

	[Serializable]
	public class OrderRoot : AbstractData
	{
		/// <summary>
		/// A single order, where OrderList holds rows plus a total.
		/// </summary>
		public OrderData data;
	}
}
