/*
 * Models a response carrying one token string under the shared code and msg.
 */
using System;

namespace DrasaZa
{
	[Serializable]
	public class Qiniu_Token_Data
    {
		public string token;
	}

	[Serializable]
	public class Qiniu_Token : AbstractData
    {
		public Qiniu_Token_Data data;
	}
}
