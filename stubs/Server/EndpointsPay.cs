// Stand-in for the app's web server: products and coupons, orders and their status. An order is
// created unpaid (status 1) and stays so; only ServerInstance.MarkOrderPaid (a test's own call)
// turns it paid and subscribes the account.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace StandIn.Server
{
    static partial class Endpoints
    {
        public static void MapPay(Api api)
        {
            var state = api.State;
            var cat = api.Catalogue;

            api.Map("/pay/order/get-payment-info", true, r =>
            {
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                return Reply.Ok(new
                {
                    priceList = cat.Products.Select(p => new { product_id = p.ProductId, price = p.Price, type = p.Type, product_name = p.ProductName }).ToList(),
                    couponsList = cat.Coupons.Where(c => string.CompareOrdinal(c.EndDate, today) >= 0).Select(c => new
                    {
                        coupons_id = c.CouponsId,
                        type = c.Type,
                        coupons_money = c.CouponsMoney,
                        coupons_name = c.CouponsName,
                        use_scope = c.UseScope,
                        start_date = c.StartDate,
                        end_date = c.EndDate,
                        price = c.Price,
                        discount = c.Discount,
                        product_id = c.ProductId,
                    }).ToList(),
                });
            });

            api.Map("/pay/order/add", true, r =>
            {
                var product = cat.FindProduct(r.Get("product_id"));
                if (product == null) return Reply.Fail(Codes.NotFound, "商品不存在");
                if (r.Int("total_price", -1) != product.Price) return Reply.Fail(Codes.PriceMismatch, "价格有误");
                int couponId = 0;
                int expected = product.Price;
                if (r.Get("pay_type") == "5")
                {
                    var coupon = cat.FindCoupon(r.Int("coupons_id", -1));
                    if (coupon == null || coupon.ProductId != product.ProductId
                        || string.CompareOrdinal(coupon.EndDate, DateTime.Now.ToString("yyyy-MM-dd")) < 0)
                        return Reply.Fail(Codes.NotFound, "优惠券不可用");
                    couponId = coupon.CouponsId;
                    expected = coupon.Price;
                }
                if (r.Int("money_paid", -1) != expected) return Reply.Fail(Codes.PriceMismatch, "价格有误");

                var o = state.NewOrder(r.Account);
                o.ProductId = product.ProductId;
                o.GoodsName = r.Get("goods_name") ?? product.ProductName;
                o.GoodsType = r.Int("goods_type", product.Type);
                o.TotalPrice = product.Price;
                o.MoneyPaid = expected;
                o.PayType = r.Get("pay_type");
                o.PaymentType = r.Get("payment_type");
                o.TradeType = r.Get("trade_type");
                o.CouponId = couponId;

                var c = cat.Config;
                string nonce = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
                // The prepay id is made from random bytes instead of coming from the payment
                // provider, which issues one only for an order placed with it, so this signed pay
                // block has the right fields and signature but names no order the provider knows.
                string prepay = "wx" + Convert.ToHexString(RandomNumberGenerator.GetBytes(14)).ToLowerInvariant();
                string timestamp = r.Now.ToString(CultureInfo.InvariantCulture);
                // The pay request is signed by the server with its merchant key (the payment
                // provider's rule: MD5 of the sorted fields + "&key=", upper case).
                string signSource = "appid=" + c.PayAppId + "&noncestr=" + nonce + "&package=Sign=WXPay&partnerid=" + c.PayPartnerId
                                    + "&prepayid=" + prepay + "&timestamp=" + timestamp + "&key=" + c.PayKey;
                string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(signSource)));
                return Reply.Ok(new
                {
                    pay_order_no = o.OrderNo,
                    merchant_order_no = o.MerchantOrderNo,
                    product_id = o.ProductId,
                    payment_type = o.PaymentType ?? "",
                    create_time = (int)o.CreateTime,
                    pay = new
                    {
                        appid = c.PayAppId,
                        noncestr = nonce,
                        package = "Sign=WXPay",
                        partnerid = c.PayPartnerId,
                        prepayid = prepay,
                        timestamp,
                        sign,
                    },
                });
            });

            api.Map("/pay/order/get-status", true, r =>
            {
                var o = state.Orders.FirstOrDefault(x => x.OrderNo == r.Get("pay_order_no") && x.MemberId == r.Account.MemberId);
                if (o == null) return Reply.Fail(Codes.NotFound, "订单不存在");
                return Reply.Ok(new
                {
                    pay_order_no = o.OrderNo,
                    merchant_order_no = o.MerchantOrderNo,
                    goods_type = o.GoodsType,
                    status = o.Status,
                    total_price = o.TotalPrice,
                    front_url = "",
                    return_url = "",
                    refund_price = 0,
                    member_id = o.MemberId,
                });
            });

            api.Map("/member/member/order-list", true, r =>
            {
                var orders = state.Orders.Where(x => x.MemberId == r.Account.MemberId).OrderByDescending(x => x.CreateTime).ToList();
                return Reply.Ok(new
                {
                    rows = orders.Select(o => new
                    {
                        order_no = o.MerchantOrderNo,
                        pay_order_no = o.OrderNo,
                        goods_name = o.GoodsName,
                        goods_type = o.GoodsType,
                        total_price = o.TotalPrice,
                        money_paid = o.MoneyPaid,
                        order_status = o.Status,
                        pay_status = o.Status == 2 ? 1 : 0,
                        create_time = (int)o.CreateTime,
                        pay_time = o.PayTime == 0 ? "" : DateTimeOffset.FromUnixTimeSeconds(o.PayTime).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
                        product = cat.FindProduct(o.ProductId)?.ProductName ?? o.ProductId,
                    }).ToList(),
                    total = orders.Count,
                });
            });
        }
    }
}
