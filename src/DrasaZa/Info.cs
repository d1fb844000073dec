using System;
using System.Collections.Generic;

namespace DrasaZa
{
	/// <summary>
	/// Full member info, adding course dates, lookList and the QR display window.
	/// </summary>
	[Serializable]
	public class Info_Data
	{
		public int member_id;
		public string nickname;
		public string phone;
		public string baby_name;
		public int baby_sex;        //宝宝性别，1=male,2=female
		public string baby_birthday;
		public string head_img;
		public string uuid;
		public int grade;
		public int type;            //1:mobile用戶 2:游客
		public int subcribe;        //关注微信公众號时间

		public int school_type; //1_普通幼兒園 2_國際幼兒園
		public int read_continue_days; //小朋友连续读绘本天数
		public string token;

		//记录用户是在第几等级（用来返回书架）
		public int level;
		//记录用户上次设置的音效调节
		public int sound;
		//记录用户上次设置的音乐调节
		public int music;
		//记录用户上次设置的是否需要声音提示休息
		public int rest_time;
		//过期时间
		public int expire_time;
		//注册时间
		public int create_time;
		//Set彈窗 . . . . . .　点击往往說明：如QQ,微信，电话，等
		public float notice;
		//课程开启时间
		public string start_date;
		//课程结束时间
		public string end_date;
		//期权时间
		public int spare_date;
		//右上角付款按鈕是否顯示 1_顯示 0_不顯示
		public int is_showPay;
		//用户拥有绘本数
		public string book_nums;
		//Set彈窗 . . . . . .　提示購買說明
		public string buy_notice;

		public List<string> lookList;
		//二维码倒计时显示
		public int qrcode_time;
		//二维码显示开始时间
		public int qrcode_start_time;
		//二维码显示结束时间
		public int qrcode_end_time;
	}

	/// <summary>
	/// Reply to the member info request.
	/// </summary>
	[Serializable]
	public class Info : AbstractData
	{
		public Info_Data data;
	}
}
