using System;

namespace DrasaZa
{
	/// <summary>
	/// Guest login reply. In this model notice is a float, while Login_Data reads it as a string.
	/// </summary>
	[Serializable]
	public class GuestLogin_Data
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
		/// <summary>
		/// Value 2 marks a guest account.
		/// </summary>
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

		//期权时间
		public int spare_date;
		//注册时间
		public int create_time;
		//Set彈窗 . . . . . .　点击往往說明：如QQ,微信，电话，等
		public float notice;
		//右上角付款按鈕是否顯示 1_顯示 0_不顯示
		public int is_showPay;
		//游客已经获得解锁绘本本数
		public int unlockNum;
	}

	/// <summary>
	/// Reply to the guest login request.
	/// </summary>
	[Serializable]
	public class GuestLogin : AbstractData
	{
		public GuestLogin_Data data;
	}
}
