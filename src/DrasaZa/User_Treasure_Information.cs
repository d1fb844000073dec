/*
 * Models a user info response whose record holds account and child fields. notice is an integer
 * here, while the other profile models keep it as a string or a float.
 */
using System;

namespace DrasaZa
{
	[Serializable]
	public class User_Treasure_Information : AbstractData
	{
		public User_Treasure_Data data;
	}

	[Serializable]
	public class User_Treasure_Data
	{
		public string open_id;
		public string nickname;
		public string phone;
		public int baby_sex;
		public string baby_birthday;
		public string head_img;
		public string uuid;
		public int grade;
		public int type;
		public int subcribe;
		public int school_type;
		public string token;
		public int level;
		public int expire_time;
		public int create_time;
		public int notice;
		public int spare_date;
		public int is_showPay;
		public string book_nums;
	}
}
